/*
 * Asks the server to enhance one item by instance id and logs the id as a warning when the request
 * is built. The reply gives the item's attribute level and the player's new coin and material
 * totals.
 */
using LiteNetLib.Utils;
using System.Text;
using UnityEngine;

public class EquipmentUpgradeEnhanceRequest : RALNEREX.UnityNetwork.SGUBaseRequest
{
    public string ItemInstenceID;

    public EquipmentUpgradeEnhanceRequest(string _itemInstenceID)
    {
        Debug.LogWarning(string.Format("EquipmentUpgradeLvRequest client ID:{0} ", _itemInstenceID));
        ItemInstenceID = _itemInstenceID;

        this.RequestType = RALNEREX.UnityNetwork.RequestType.UPGRADE_ENHANCE_ITEM;
    }
}

public class EquipmentUpgradeEnhanceResponse : RALNEREX.UnityNetwork.SGUBaseReceiveResponse
{
    public string ItemInstenceID;
    public int Item_Attribute_level;
    public int Coin;
    public int Material1;
    public EquipmentUpgradeEnhanceResponse(int errorCode) : base(errorCode)
    {

    }

    public override void Read(NetDataReader reader)
    {
        ItemInstenceID = reader.GetString();
        Item_Attribute_level = reader.GetInt();
        Coin = reader.GetInt();
        Material1 = reader.GetInt();
    }

    /// <summary>
    /// Only the totals are applied, replacing Gold and Material1. The attribute level and item id
    /// read from the reply are not written to the inventory here.
    /// </summary>
    public override void Execute()
    {
        SGPlayersManager.PlayerMe.Property.Material1 = Material1;
        SGPlayersManager.PlayerMe.Property.Gold = Coin;
    }
}
