/// <summary>
/// Chest reward notice states: values 1 to 4 name chest grades, NONE is 0 and FULL is 10.
/// </summary>
public enum NotiChestReward
{
    NONE = 0,
    SILVER = 1,
    GOLDEN = 2,
    PLATINUM = 3,
    CRYSTAL = 4,
    FULL = 10
}
