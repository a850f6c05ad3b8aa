/*
 * Product table keyed by string productId, giving lookup of a product's title and price.
 */
using UnityEngine;

public class ConfigLevelProduct : SGConfigDataTable<ConfigLevelProductRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("productId");
    }

    public ConfigLevelProductRecord GetConfigByProductId(string _productId)
    {
        return GetRecordByIndex("productId", _productId);
    }
}
