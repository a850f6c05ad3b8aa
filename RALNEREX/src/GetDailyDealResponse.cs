/*
 * Reads the daily and featured refresh times and, if bytes remain, a binary daily deal. Execute
 * stores the times on GlobalTimer and the deal on the local player.
 */
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class GetDailyDealResponse : SGUBaseReceiveResponse
{
	public int timeDailyRefresh;
	public int timeFeaturedRefresh;
	public PFDailyDeal dailyDeal;

	public GetDailyDealResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {
        timeDailyRefresh = reader.GetInt();
		timeFeaturedRefresh = reader.GetInt();
		// With no trailing bytes dailyDeal stays null, and Execute then writes null into the
		// player's deal.
		if(reader.AvailableBytes > 0)
		{
			dailyDeal = SerializeData.FromBinary<PFDailyDeal>(reader.GetBytesWithLength());
		}
    }

	public override void Execute()
	{
		GlobalTimer.timeRefreshDailyDeal = timeDailyRefresh;
		GlobalTimer.timeRefreshFeatured = timeFeaturedRefresh;
		SGPlayersManager.PlayerMe.dailyDeal = dailyDeal;
	}
}
