/// <summary>
/// Ways an ability picks or needs its target, numbered 0 to 9.
/// </summary>
public enum AbilityTargetType
{
    Passive,
    Summon,
    TargetArea,
    TargetUnit,
    AOE,
    Transform,
    NoTarget,
    ChargeBased,
    TargetDirection,
    Innate
}
