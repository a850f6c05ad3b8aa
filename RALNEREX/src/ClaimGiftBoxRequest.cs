/*
 * Request to claim a gift box, naming the item instance by its id.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class ClaimGiftBoxRequest : SGUBaseRequest
{
    public string itemInstanceId;

    public ClaimGiftBoxRequest(string _itemInstanceId) : base() {
        this.itemInstanceId = _itemInstanceId;
        this.RequestType = RequestType.CLAIM_GIFTBOX;
    }
}
