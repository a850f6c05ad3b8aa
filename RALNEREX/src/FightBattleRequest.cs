/*
 * Requests a fight against an opponent in the given game mode, sent as its int value.
 */
using RALNEREX.UnityNetwork;

public class FightBattleRequest : SGUBaseRequest
{
    public int gameMode;

    public FightBattleRequest(GameMode _gameMode, bool _refreshNew = false)
    {
        gameMode = (int)_gameMode;
        RequestType = RequestType.FIGHT_OPPONENT;
    }
}
