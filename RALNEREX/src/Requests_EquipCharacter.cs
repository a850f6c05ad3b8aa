/*
 * Sends the chosen character ids as a list. The reply carries no payload: Read consumes nothing
 * and Execute is empty, so the client changes no local state on receipt.
 */
using LiteNetLib.Utils;
using System.Collections.Generic;


public class EquipCharacterRequest : RALNEREX.UnityNetwork.SGUBaseRequest
{
    public List<int> listCharacterIds;

    public EquipCharacterRequest(List<int> _listCharacterIds)
    {
        listCharacterIds = _listCharacterIds;
        this.RequestType = RALNEREX.UnityNetwork.RequestType.EQUIP_CHARACTER;
    }
}


public class EquipCharacterResponse : RALNEREX.UnityNetwork.SGUBaseReceiveResponse
{
    public EquipCharacterResponse(int errorCode) : base(errorCode)
    {

    }

    public override void Read(NetDataReader reader)
    {
    }

    public override void Execute()
    {

    }
}
