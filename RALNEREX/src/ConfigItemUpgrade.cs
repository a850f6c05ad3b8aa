/*
 * Growth table whose first row, cached in record by RebuildIndex, supplies compound growth factors
 * for base and sub stats. Both growth methods read record directly, so RebuildIndex must first run
 * on a non-empty table.
 */
using System;
using UnityEngine;


public class ConfigItemUpgrade : SGConfigDataTable<ConfigItemUpgradeRecord>
{
    public ConfigItemUpgradeRecord record;
    public override void RebuildIndex()
    {
        RebuildIndexByField("id");
        if(Records.Count > 0)
        {
            record = Records[0];
        }
        else
        {
            Debug.LogWarning("Empty Record");
            record = null;
        }
    }
    public ConfigItemUpgradeRecord GetConfigByLevel(int _id)
    {
        return GetRecordByIndex("id", _id);
    }
    /// <summary>
    /// Each tier step counts as six levels of growth. Tier 2 level 3 gives exponent 8, so 100 with
    /// factor 0.1 becomes 100×1.1^8 ≈ 214.36 → 214.
    /// </summary>
    public float GetBaseStatsGrowth(float BaseStats, int tier, int level)
    {
        float result = BaseStats;        
        result *= (float)System.Math.Pow(1 + record.BaseStatsGrowthFactor, level - 1 + (6 * (tier - 1)));

        return (float)System.Math.Round(result);
    }
    public float GetSubStatsGrowth(float SubStats, int tier, int level)
    {
        float result = SubStats;
        result *= (float)System.Math.Pow(1 + record.SubStatsGrowthFactor, level - 1);

        return (float)System.Math.Round(result);
    }
}
