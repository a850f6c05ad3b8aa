/*
 * Authentication request for a connection, carrying the PlayFab id and ticket, the lobby id and an
 * isLocal flag; the constructor only stores them.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class AuthTicketRequest : SGUBaseRequest
{
    public string playFabId;
    public string authTicket;
    public string lobbyId;
    public bool isLocal;

    public AuthTicketRequest(string _playFabId, string _authTicket, string _lobbyId, bool _isLocal) : base() {	
        this.RequestType = RequestType.AUTH_CONNECTION;

        this.playFabId  = _playFabId;
        this.authTicket = _authTicket;
        this.lobbyId    = _lobbyId;
        this.isLocal    = _isLocal;
    }
}
