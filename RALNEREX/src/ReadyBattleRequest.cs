/*
 * Signals readiness for a battle against challengerId, sending the game mode and map as their int
 * values.
 */
using RALNEREX.UnityNetwork;

public class ReadyBattleRequest : SGUBaseRequest
{
    public int gameMode;
    public int map;
    public string challengerId;

    public ReadyBattleRequest(string _challengerId, GameMode _gameMode, Map _map)
    {
        challengerId = _challengerId;
        gameMode = (int)_gameMode;
        map = (int)_map;
        RequestType = RequestType.READY_BATTLE;
    }
}
