/*
 * Builds a GET_DAILY_DEAL request that sends only its request type.
 */
using RALNEREX.UnityNetwork;

public class GetDailyDealRequest : SGUBaseRequest
{
	public GetDailyDealRequest()
	{
		RequestType = RequestType.GET_DAILY_DEAL;
	}
}
