/*
 * Store product rows are indexed by productId and fetched by that string through
 * GetConfigByProductId.
 */
using System;

[Serializable]
public class ConfigSpecialOfferProductRecord
{
    public string productId;
    public string title;
    public string price;
}

public class ConfigSpecialOfferProduct : SGConfigDataTable<ConfigSpecialOfferProductRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("productId");
    }

    public ConfigSpecialOfferProductRecord GetConfigByProductId(string _id)
    {
        return GetRecordByIndex<string>("productId", _id);
    }
}
