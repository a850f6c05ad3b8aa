/// <summary>
/// Action an effect is told to take: none, execute or stop.
/// </summary>
public enum EffectActionType {
    None,
    Execute,
    Stop
}
