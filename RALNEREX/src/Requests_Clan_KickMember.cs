/*
 * Asks the server to remove a member by id and, on reply, drops that id from
 * ADDataManager.myMembersInfo.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class KickMemberClanRequest : SGUBaseRequest
{
    public string targetPlayFabId;

    public KickMemberClanRequest(string _targetPlayFabId)
    {
        targetPlayFabId = _targetPlayFabId;
        this.RequestType = RequestType.KICK_MEMBER_CLAN;
    }
}

public class KickMemberResponse : SGUBaseReceiveResponse
{
    public string targetPlayFabId;

    public KickMemberResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {
        targetPlayFabId = reader.GetString();
    }

    public override void Execute()
    {
        // The key check turns an id that is already absent from the map into a no-op.
        if (ADDataManager.myMembersInfo.ContainsKey(targetPlayFabId))
        {
            ADDataManager.myMembersInfo.Remove(targetPlayFabId);
        }
    }
}
