/*
 * Star/tier table indexed on level, with stat formulas that fetch one row by tier and one by star.
 * Each formula combines those rows' rates with a base stat and an upgrade level.
 */
using System;
using UnityEngine;

public class ConfigEquipmentStarAndTierStats : SGConfigDataTable<ConfigEquipmentStarAndTierRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("level");
    }

    public ConfigEquipmentStarAndTierRecord GetConfigByLevel(int level)
    {
        return GetRecordByIndex("level", level);
    }

    /// <summary>
    /// The tier rates come from the row whose level equals tier, and the star bonus from the row
    /// whose level equals star. The result is BaseStats×rateTierUpgrade×(level−1) +
    /// BaseStats×rateTierBaseStats×rateBonusBaseStats, e.g. 100×0.1×4 + 100×1.2×1.5 = 220, rounded
    /// half away from zero.
    /// </summary>
    public double GetMathStatDamage_HP(float BaseStats, int tier, int star, int level)
    {
        float result = 0;
        var tierBaseStats = GetConfigByLevel(tier).GetTierStat().rateTierBaseStats;
        var tierUpgrade = GetConfigByLevel(tier).GetTierStat().rateTierUpgrade;
        var bonusBaseStats = GetConfigByLevel(star).GetStarStat().rateBonusBaseStats;

        float addUpgradeLVAmount = BaseStats * tierUpgrade;

        result = addUpgradeLVAmount * (level - 1) + (BaseStats * tierBaseStats * bonusBaseStats);
        return Math.Round(result, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Same formula using the tier's unique-stat rates, but the float result is returned unrounded.
    /// </summary>
    public float GetMathStatSubStat(float BaseStats, int tier, int star, int level)
    {
        float result = 0;
        var tierBaseStats = GetConfigByLevel(tier).GetTierStat().rateTierUniqueStats;
        var tierUpgrade = GetConfigByLevel(tier).GetTierStat().rateTierUpgradeUniqueStats;
        var bonusBaseStats = GetConfigByLevel(star).GetStarStat().rateBonusBaseStats;

        float addUpgradeLVAmount = BaseStats * tierUpgrade;

        result = addUpgradeLVAmount * (level - 1) + (BaseStats * tierBaseStats * bonusBaseStats);
        return result;
    }
}
