/*
 * Asks the server to buy the daily deal with this id, paid through buyMethod.
 */
using RALNEREX.UnityNetwork;

public class BuyDailyDealRequest : SGUBaseRequest
{
    public int id;
    public int buyMethod;
    public BuyDailyDealRequest(int _id, int _buyMethod)
    {
        id = _id;
        buyMethod = _buyMethod;
        RequestType = RequestType.BUY_DAILY_DEAL;
    }
}
