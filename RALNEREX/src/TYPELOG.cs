/// <summary>
/// A battle log's side (PFBattleLogInfo.tl): 0 the player attacked, 1 the player was attacked.
/// </summary>
public enum TYPELOG
{
    ATTACK = 0,
    DEFENSE = 1
}
