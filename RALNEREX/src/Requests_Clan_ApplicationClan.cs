/*
 * Sends a clan application action, stored as the int value of ClanAction, for a target profile.
 * The reply carries only a pfId string, and Execute is empty, so receiving it changes no local
 * clan state.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using System.Text;
using UnityEngine;

public class ApplicationClanRequest : SGUBaseRequest
{
    public int action;
    public PFPlayerProfileID targetProfileId;


    public ApplicationClanRequest(ClanAction _action, PFPlayerProfileID _targetProfileId)
    {
        action = (int)_action;
        targetProfileId = _targetProfileId;
        this.RequestType = RequestType.APPLICATION_CLAN;
    }
}

public class ApplicationClanResponse : SGUBaseReceiveResponse
{
    public string pfId;

    public ApplicationClanResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {
        pfId = reader.GetString();
    }

    public override void Execute()
    {
    }
}
