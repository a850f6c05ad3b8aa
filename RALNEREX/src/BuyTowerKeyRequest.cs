/*
 * Requests buying count tower keys from the server.
 */
using RALNEREX.UnityNetwork;

public class BuyTowerKeyRequest : SGUBaseRequest
{
    public int count;

    public BuyTowerKeyRequest(int _count)
    {
        count = _count;
        RequestType = RequestType.BUY_TOWER_KEY;
    }
}
