/// <summary>
/// Innate skill ids, in the same 3000000 range as SkillDef.
/// </summary>
public enum InnateSkillDef
{
    ChargeAndRush   = 3000200,
    Warsong         = 3000400,
    TheForbiddenForce = 3000100
}
