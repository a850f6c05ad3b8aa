/// <summary>
/// Notification categories, None = 0 and 1 to 5 for each area.
/// </summary>
public enum NotiType
{
    None = 0,
    Ability = 1,
    Fighter = 2,
    BattleLog = 3,
    Mail = 4,
    Shop = 5
}
