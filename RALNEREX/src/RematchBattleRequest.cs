/*
 * Requests a rematch in a game mode against the opponent at position idxOpponent.
 */
using RALNEREX.UnityNetwork;

public class RematchBattleRequest : SGUBaseRequest
{
    public int gameMode;
    public int idxOpponent;

    public RematchBattleRequest(GameMode _gameMode, int _idx)
    {
        gameMode = (int)_gameMode;
        idxOpponent = _idx;
        RequestType = RequestType.REMATCH_BATTLE;
    }
}
