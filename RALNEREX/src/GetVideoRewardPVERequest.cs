/*
 * Empty request for the PVE reward granted after a video.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class GetVideoRewardPVERequest : SGUBaseRequest
{
    public GetVideoRewardPVERequest() : base() {	
        this.RequestType = RequestType.VIDEO_REWARD_PVE;
    }
}
