/*
 * Holds chest shop prices keyed by int id. The static type mapping does not read the table: it
 * sends id 2 to PLATINUM, id 3 to CRYSTAL and every other id to GOLD.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigChestShopRecord
{
	public int id;
	public string title;
	public string icon;
	public int goldPrice;
	public int gemPrice;
}

public class ConfigChestShop : SGConfigDataTable< ConfigChestShopRecord >
{
    public ConfigChestShop() : base ()
    {
    }

    public override void RebuildIndex()
    {
        this.RebuildIndexByField<int>("id");
    }

    public ConfigChestShopRecord GetConfigById(int _id)
    {
        return this.GetRecordByIndex<int>("id", _id);
    }

    public static ChestType GetChestTypeByID(int _id)
    {
        switch (_id)
        {
            case 2:
                return ChestType.PLATINUM;
            case 3:
                return ChestType.CRYSTAL;
            default:
                break;
        }

        return ChestType.GOLD;
    }
}
