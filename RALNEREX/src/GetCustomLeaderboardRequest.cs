/*
 * Requests the leaderboard; local, false by default, is sent with the request.
 */
using RALNEREX.UnityNetwork;

public class GetCustomLeaderboardRequest : SGUBaseRequest
{
    public bool local;

    public GetCustomLeaderboardRequest(bool _local = false)
    {
        local = _local;
        RequestType = RequestType.GET_LEADERBOARD;
    }
}
