/*
 * Empty request that asks the server for the ad-granted free chest.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class AdsGetFreeChestRequest : SGUBaseRequest
{
    public AdsGetFreeChestRequest() : base() {	
        this.RequestType = RequestType.ADS_GET_FREE_CHEST;
    }
}
