/*
 * Failure reasons for a network connection; codes 0 to 5 are contiguous, while 100 and 101 sit
 * apart.
 */
namespace RALNEREX.UnityNetwork
{
    public enum NetworkErrorCode
    {
        SocketReceiveError = 0,
        ConnectionFailed = 1,
        Timeout = 2,
        SocketSendError = 3,
        RemoteConnectionClose = 4,
        DisconnectPeerCalled = 5,
        RemoteKicked = 100,
        LoggedSameAccount = 101,
    }
}
