/*
 * Sends a block action, stored as the int value of ClanAction, against a target profile. The
 * reply's Read takes a single int, and Execute is empty, so the response leaves local state as it
 * was.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using UnityEngine;

public class BlockClanRequest : SGUBaseRequest
{
    public int action;
    public PFPlayerProfileID targetProfileIds;

    public BlockClanRequest(ClanAction _action, PFPlayerProfileID _targetProfileIds)
    {
        action = (int)_action;
        targetProfileIds = _targetProfileIds;
        this.RequestType = RequestType.BLOCK_CLAN;
    }
}
public class BlockClanResponse : SGUBaseReceiveResponse
{
    public int action;

    public BlockClanResponse(int errorCode) : base(errorCode)
    {
    }

    public override void Read(NetDataReader reader)
    {
        action = reader.GetInt();
    }

    public override void Execute()
    {

    }
}
