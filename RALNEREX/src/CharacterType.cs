/// <summary>
/// Base ids for the character kinds, one million apart.
/// </summary>
public enum CharacterType
{
    PlayableChar     = 1000000,
    Summon           = 2000000
}
