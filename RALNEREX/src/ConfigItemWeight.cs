/*
 * Weight table keyed by rarity; the enum is cast to its int value for each lookup.
 */
using UnityEngine;

public class ConfigItemWeight : SGConfigDataTable<ConfigItemWeightRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("rarity");
    }
    public ConfigItemWeightRecord GetConfigByRarity(ItemRarity _rarity)
    {
        return GetRecordByIndex("rarity", (int)_rarity);
    }
    /// <summary>
    /// A rarity with no row yields weight 0 instead of failing.
    /// </summary>
    public int GetWeightByRarity(ItemRarity _rarity)
    {
        int weight = 0;

        ConfigItemWeightRecord record = GetRecordByIndex("rarity", (int)_rarity);
        if (record != null)
        {
            weight = record.weight;
        }

        return weight;
    }
}
