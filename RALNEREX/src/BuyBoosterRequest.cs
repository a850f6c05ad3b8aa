/*
 * Carries the id of a booster to buy in a BUY_BOOSTER request to the server.
 */
using RALNEREX.UnityNetwork;

public class BuyBoosterRequest : SGUBaseRequest
{
    public string itemId;

    public BuyBoosterRequest(string _itemId)
    {
        itemId = _itemId;
        RequestType = RequestType.BUY_BOOSTER;
    }
}
