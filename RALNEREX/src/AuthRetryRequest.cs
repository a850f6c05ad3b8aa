/*
 * Request that re-authenticates the connection, carrying the PlayFab player id and session ticket.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class AuthRetryRequest : SGUBaseRequest
{
    public string playFabId;
    public string authTicket;

    public AuthRetryRequest(string _playFabId, string _authTicket) : base() {	
        this.RequestType = RequestType.AUTH_RETRY;

        this.playFabId = _playFabId;
        this.authTicket = _authTicket;
    }
}
