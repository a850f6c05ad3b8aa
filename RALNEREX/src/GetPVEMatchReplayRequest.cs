/*
 * Requests the player's PVE match replays; only the request type is set.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class GetPVEMatchReplayRequest : SGUBaseRequest
{
    public GetPVEMatchReplayRequest()
    {
        RequestType = RequestType.GET_PVE_MATCH_REPLAY;
    }
}
