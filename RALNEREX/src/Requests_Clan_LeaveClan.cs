/*
 * Sends an empty leave request. The reply has no payload, and Execute clears the player's clan
 * data through ADDataManager.ClearClanMeData.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using UnityEngine;

public class LeaveClanRequest : SGUBaseRequest
{
    public LeaveClanRequest()
    {
        this.RequestType = RequestType.LEAVE_CLAN;
    }
}
public class LeaveClanResponse : SGUBaseReceiveResponse
{
    public LeaveClanResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {

    }
    public override void Execute()
    {
        ADDataManager.ClearClanMeData();
    }
}
