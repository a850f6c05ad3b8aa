/// <summary>
/// String constants for booster kinds, with daily deal kinds in a second class.
/// </summary>
public class BoosterType
{
    public const string GOLD_BOOST = "GOLD_BOOST";
    public const string EXP_BOOST = "EXP_BOOST";
    public const string CHEST_SPEED_UP = "CHEST_SPEED_UP";
    /// <summary>
    /// Its value, TOWER_KEY_UNLIMITED, reverses the order of the constant's name.
    /// </summary>
    public const string UNLIMITED_TOWER_KEY = "TOWER_KEY_UNLIMITED";
}

public class DailyDealType
{
    public const string DAILY = "Daily";
    public const string MIX = "Mix";
    public const string FEATURED = "Featured";
}
