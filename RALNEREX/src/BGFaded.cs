/// <summary>
/// Two background fade variants, a simple one and an NPC one.
/// </summary>
public enum BGFaded
{
    SimpleType,
    NPCType
}
