/*
 * Gem shop table keyed by string id, giving lookup of one shop entry by that id.
 */
using UnityEngine;

public class ConfigGemShop : SGConfigDataTable<ConfigGemShopRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("id");
    }

    public ConfigGemShopRecord GetConfigById(string _id)
    {
        return GetRecordByIndex("id", _id);
    }
}
