/*
 * Requests the battle reward for a game mode; isOpenNow defaults to false and is sent as given.
 */
using RALNEREX.UnityNetwork;

public class ClaimBattleRewardRequest : SGUBaseRequest
{
    public int gameMode;
    public bool isOpenNow;

    public ClaimBattleRewardRequest(GameMode _gameMode, bool _isOpenNow = false)
    {
        RequestType = RequestType.CLAIM_BATTLE_REWARD;
        gameMode = (int) _gameMode;
        isOpenNow = _isOpenNow;
    }
}
