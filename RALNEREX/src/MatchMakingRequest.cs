/*
 * Asks the server for matchmaking; only the request type is sent.
 */
using RALNEREX.UnityNetwork;

public class MatchMakingRequest : SGUBaseRequest
{
    public MatchMakingRequest()
    {
        RequestType = RequestType.MATCHMAKING;
    }
}
