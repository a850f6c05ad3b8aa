/*
 * Tier store products are indexed by productId, and GetConfigByProductId returns the row for that
 * string id.
 */
using System;

[Serializable]
public class ConfigTierProductRecord
{
    public string productId;
    public string title;
    public string price;
}

public class ConfigTierProduct : SGConfigDataTable<ConfigTierProductRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("productId");
    }

    public ConfigTierProductRecord GetConfigByProductId(string _productId)
    {
        return GetRecordByIndex<string>("productId", _productId);
    }
}
