/*
 * Empty request that asks the server for the ad-based battle reward.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class AdsBattleRewardRequest : SGUBaseRequest
{
    public AdsBattleRewardRequest() : base() {	
        this.RequestType = RequestType.ADS_BATTLE_REWARD;
    }
}
