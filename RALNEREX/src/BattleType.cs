/// <summary>
/// Battle kinds: normal, revenge or rematch, numbered 0 to 2.
/// </summary>
public enum BattleType
{
    NORMAL,
    REVENGE,
    REMATCH,
}
