/*
 * Tier pack offers, with their product, chest and currency rewards, are indexed by the integer
 * tier and fetched with GetConfigByTier.
 */
using System;

[Serializable]
public class ConfigTierPackRecord
{
    public int tier;
    public string header;
    public string title;
    public string productId;
    public string chestIdReward;
    public int gemReward;
    public int goldReward;
    public string titleDiscount;
}

public class ConfigTierPack : SGConfigDataTable<ConfigTierPackRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("tier");
    }

    public ConfigTierPackRecord GetConfigByTier(int _tier)
    {
        return GetRecordByIndex<int>("tier", _tier);
    }
}
