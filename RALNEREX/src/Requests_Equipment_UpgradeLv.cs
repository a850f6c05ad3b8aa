/*
 * Requests a level upgrade for one item, using the listed material item ids. The reply carries the
 * item's id, new level and experience, the player's coin total and, if bytes remain, a serialized
 * list of material ids.
 */
using LiteNetLib.Utils;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class EquipmentUpgradeLvRequest : RALNEREX.UnityNetwork.SGUBaseRequest
{
    public string ItemInstenceID;
    public List<string> ItemMaterials;
    public EquipmentUpgradeLvRequest(string _itemInstenceID, List<string> _itemMaterials)
    {
        Debug.LogWarning(string.Format("EquipmentUpgradeLvRequest client ID:{0}, ", _itemInstenceID));
        ItemInstenceID = _itemInstenceID;

        ItemMaterials = _itemMaterials;
        this.RequestType = RALNEREX.UnityNetwork.RequestType.UPGRADE_LV_ITEM;
    }
}

public class EquipmentUpgradeLvResponse : RALNEREX.UnityNetwork.SGUBaseReceiveResponse
{
    public string ItemInstenceID;
    public int Item_Level;
    public int Item_Exp;
    public int Coin;
    public List<string> ItemMaterials;
    public EquipmentUpgradeLvResponse(int errorCode) : base(errorCode)
    {

    }

    public override void Read(NetDataReader reader)
    {
        ItemInstenceID = reader.GetString();
        Item_Level = reader.GetInt();
        Item_Exp = reader.GetInt();
        Coin = reader.GetInt();
        if (reader.AvailableBytes > 0)
        {
            ItemMaterials = SerializeData.FromBinary<List<string>>(reader.GetBytesWithLength());
        }
    }

    /// <summary>
    /// Replaces Gold with the returned coin total and logs the level and experience. The item's
    /// level, experience and material list are not applied to the inventory here, so any inventory
    /// update happens outside this method.
    /// </summary>
    public override void Execute()
    {
        SGPlayersManager.PlayerMe.Property.Gold = Coin;
        Debug.LogWarning(string.Format("EquipmentUpgradeLvRequest client ID:{0}, Level: {1} ,Exp: {2}", ItemInstenceID, Item_Level, Item_Exp));
    }
}
