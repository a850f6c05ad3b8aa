/*
 * Gold shop table keyed by integer id, giving lookup of one shop entry by that id.
 */
using UnityEngine;

public class ConfigGoldShop : SGConfigDataTable<ConfigGoldShopRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("id");
    }

    public ConfigGoldShopRecord GetConfigById(int _id)
    {
        return GetRecordByIndex("id", _id);
    }
}
