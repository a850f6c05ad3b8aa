/// <summary>
/// Daily deal reward kinds, with NONE = 0 as the default value.
/// </summary>
public enum DailyDealItemReward
{
    NONE = 0,
    BATTLE_PASS = 1,
    CHARACTER_EXP = 2,
    ABILITY = 3,
    CHEST = 4,
    EQUIPMENT = 5,
    WEAPON = 6,
    CHARACTER = 7
}
