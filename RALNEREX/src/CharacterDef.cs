/// <summary>
/// Playable character ids, declared out of numeric order. Every value lies between
/// CharacterType.PlayableChar (1000000) and CharacterType.Summon (2000000).
/// </summary>
public enum CharacterDef
{
    Galen   = 1050101,
    Jill    = 1010101,
    BigDaddy= 1010201,
    Sally   = 1030101,
    UltronBoy= 1010301,
    Tank    = 1040101,
    Sig     = 1020101,
    BigMom  = 1030201
}
