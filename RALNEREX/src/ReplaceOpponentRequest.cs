/*
 * Asks to replace an opponent in a game mode, sending the mode and map as ints.
 */
using RALNEREX.UnityNetwork;

public class ReplaceOpponentRequest : SGUBaseRequest
{
    public int gameMode;
    public int map;

    public ReplaceOpponentRequest(GameMode _gameMode, Map _map)
    {
        gameMode = (int)_gameMode;
        map = (int)_map;
        RequestType = RequestType.REPLACE_OPPONENT;
    }
}
