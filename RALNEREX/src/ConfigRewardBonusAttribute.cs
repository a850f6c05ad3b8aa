/*
 * Per-rarity reward bonus settings, indexed by rarity so GetConfigByRarity can fetch a row through
 * the base table's index lookup.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigRewardBonusAttributeRecord
{
    public int rarity;
    public string name;
    public int subStatsUnlocked;
    public int attributeUnlocked;
    public int weightIncrease;

    public ConfigRewardBonusAttributeRecord()
    {
 
    }
}

public class ConfigRewardBonusAttribute : SGConfigDataTable<ConfigRewardBonusAttributeRecord>
{
    public ConfigRewardBonusAttribute()
    {
    }

    public override void RebuildIndex()
    {
        // This record type has no id field, so rarity serves as the index key.
        RebuildIndexByField<Int32>("rarity");
    }

    public ConfigRewardBonusAttributeRecord GetConfigByRarity(int _rarity)
    {
        return GetRecordByIndex("rarity", _rarity);
    }
}
