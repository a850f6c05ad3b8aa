/*
 * Requests a star upgrade for one item by instance id and logs the id when the request is built.
 * Read takes the id, the new star count and the player's material total, in that order.
 */
using LiteNetLib.Utils;
using System.Text;
using UnityEngine;

public class EquipmentUpgradeStarRequest : RALNEREX.UnityNetwork.SGUBaseRequest
{
    public string ItemInstenceID;

    public EquipmentUpgradeStarRequest(string _itemInstenceID)
    {
        Debug.LogWarning(string.Format("EquipmentUpgradeLvRequest client ID:{0} ", _itemInstenceID));
        ItemInstenceID = _itemInstenceID;

        this.RequestType = RALNEREX.UnityNetwork.RequestType.UPGRADE_STAR_ITEM;
    }
}

public class EquipmentUpgradeStarResponse : RALNEREX.UnityNetwork.SGUBaseReceiveResponse
{
    public string ItemInstenceID;
    public int Item_Star;
    public int Material1;
    public EquipmentUpgradeStarResponse(int errorCode) : base(errorCode)
    {

    }

    public override void Read(NetDataReader reader)
    {
        ItemInstenceID = reader.GetString();
        Item_Star = reader.GetInt();
        Material1 = reader.GetInt();
    }

    /// <summary>
    /// Replaces Material1 with the returned total and logs the new star count. Gold is left
    /// untouched by this reply.
    /// </summary>
    public override void Execute()
    {
        SGPlayersManager.PlayerMe.Property.Material1 = Material1;
        Debug.LogWarning(string.Format("EquipmentUpgradeStarRequest client ID:{0}, Star: {1}", ItemInstenceID, Item_Star));
    }
}
