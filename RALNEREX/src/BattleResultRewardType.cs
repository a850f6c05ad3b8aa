/// <summary>
/// Kinds of battle-result reward, numbered from GOLD = 0 to MATERIAL1 = 4.
/// </summary>
public enum BattleResultRewardType
{
    GOLD = 0,
    EXP,
    CHEST,
    GEM,
    MATERIAL1
}
