/// <summary>
/// Skill ids in which the digit after the leading 30 groups them (301xxxx up to 306xxxx), and every
/// id is a multiple of 100. Declaration order does not follow value order: Meditate (3011000) comes
/// before RagingBlast (3010800). Compare skills by value, not by position in the list.
/// </summary>
public enum SkillDef
{
    Summon2         = 3010100,
    Hook            = 3010200,
    Return          = 3010300,
    DarkFlight      = 3010400,
    Fervor          = 3010500,
    Enrage          = 3010600,
    Shackles        = 3010700,
    Meditate        = 3011000,
    RagingBlast     = 3010800,
    
    Kamehameha      = 3020100,
    Ensnare         = 3020200,
    Monsoon         = 3020300,
    Kaioken         = 3020400,
    Intervention    = 3020500,
    Reincarnation   = 3020600,
    MudGolem        = 3021000,
    
    LifeSteal       = 3030100,
    CoupDeGrace     = 3030200,
    Summon1         = 3030300,
    Ravage          = 3030400,
    Deflect         = 3030600,
    LivingShadow    = 3030700,
    TrueForm        = 3030800,
    AlphaStrike     = 3030900,
    
    OnePunch        = 3040100,
    FinalExplosion  = 3040200,
    PickASpell      = 3040300,
    Feast           = 3040400,
    DingDingDing    = 3040500,
    ChainFrost      = 3040600,
    PetrifyingGaze  = 3040700,

    SlowTime        = 3050500,

    Transformer     = 3050800,

    DividedWeStand  = 3060100,
    DeafeningBlast  = 3060200,
}
