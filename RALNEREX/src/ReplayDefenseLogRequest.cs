/*
 * Requests the replay of defense log logId for the player identified by playFabId.
 */
using RALNEREX.UnityNetwork;

public class ReplayDefenseLogRequest : SGUBaseRequest
{
    public string playFabId;
    public int logId;

    public ReplayDefenseLogRequest(string _playFabId, int _logId)
    {
        RequestType = RequestType.REPLAY_DEFENSE_LOG;
        playFabId = _playFabId;
        logId = _logId;
    }
}
