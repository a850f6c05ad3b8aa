/*
 * Asks the server to shorten a chest slot's countdown after an ad, naming the slot by its index.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class AdsChestTimeRequest : SGUBaseRequest
{
    public int idxSlot;
    public AdsChestTimeRequest(int _idxSlot) : base() {	
        idxSlot = _idxSlot;

        this.RequestType = RequestType.ADS_REDUCE_COUNTDOWN;
    }
}
