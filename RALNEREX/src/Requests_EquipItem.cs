/*
 * Sends the list of equipped gear entries. Read and Execute of the reply are both empty, so a
 * reply leaves the local player's data as it was.
 */
using LiteNetLib.Utils;
using System.Collections.Generic;


public class EquipItemRequest : RALNEREX.UnityNetwork.SGUBaseRequest
{
    public List<PFGearEquipped> listItemIds;

    public EquipItemRequest(List<PFGearEquipped> _listItemIds)
    {
        listItemIds = _listItemIds;
        this.RequestType = RALNEREX.UnityNetwork.RequestType.EQUIP_ITEM;
    }
}


public class EquipItemResponse : RALNEREX.UnityNetwork.SGUBaseReceiveResponse
{
    public EquipItemResponse(int errorCode) : base(errorCode)
    {

    }

    public override void Read(NetDataReader reader)
    {
    }

    public override void Execute()
    {

    }
}
