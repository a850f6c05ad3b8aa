/*
 * Requests a revenge battle against playFabId, tied to the defense log logId.
 */
using RALNEREX.UnityNetwork;

public class RevengeUserRequest : SGUBaseRequest
{
    public string playFabId;
    public int logId;

    public RevengeUserRequest(string _playFabId, int _logId)
    {
        RequestType = RequestType.REVENGE_USER;
        playFabId = _playFabId;
        logId = _logId;
    }
}
