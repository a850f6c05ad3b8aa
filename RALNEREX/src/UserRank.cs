/// <summary>
/// League ranks in order, as the rank statistic holds them; BRONZE is the first bronze rank.
/// </summary>
public enum UserRank
{
    UNRANKED = 0,
    BRONZE_I,
    BRONZE_II,
    BRONZE_III,
    SILVER_I,
    SILVER_II,
    SILVER_III,
    GOLD_I,
    GOLD_II,
    GOLD_III,
    PLATINUM_I,
    PLATINUM_II,
    PLATINUM_III,
    DIAMOND_I,
    DIAMOND_II,
    DIAMOND_III,
    MASTER_I,
    MASTER_II,
    MASTER_III,
    CHALLENGER_I,
    CHALLENGER_II,
    CHALLENGER_III,
    CHAMPION_I,
    CHAMPION_II,
    CHAMPION_III,
    LEGEND,
    BRONZE = BRONZE_I
}
