/*
 * Requests the PVE leaderboard; the request carries no fields of its own.
 */
using RALNEREX.UnityNetwork;

public class GetPVELeaderboardRequest : SGUBaseRequest
{
    public GetPVELeaderboardRequest()
    {
        RequestType = RequestType.GET_PVE_LEADERBOARD;
    }
}
