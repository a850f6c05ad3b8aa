/// <summary>
/// Status effect ids numbered 1 to 11, so the value 0 names no effect.
/// </summary>
public enum StatusEffectDef
{
    Stun    = 1,
    Slow    = 2,
    Root    = 3,
    Silence = 4,
    Airborne   = 5,
    Charm       = 6,
    Flee        = 7,
    Taunt       = 8,
    Knockback   = 9,
    Petrify     = 10,
    Intervention = 11,
}
