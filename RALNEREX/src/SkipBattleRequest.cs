/*
 * Requests skipping a battle; only the request type is set.
 */
using RALNEREX.UnityNetwork;

public class SkipBattleRequest : SGUBaseRequest
{
    public SkipBattleRequest(bool _refreshNew = false)
    {
        RequestType = RequestType.SKIP_BATTLE;
    }
}
