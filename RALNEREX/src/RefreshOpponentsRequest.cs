/*
 * Asks for the opponent list of a game mode; refreshNew, false by default, is sent along.
 */
using RALNEREX.UnityNetwork;

public class RefreshOpponentsRequest : SGUBaseRequest
{
    public int gameMode;
    public bool refreshNew;

    public RefreshOpponentsRequest(GameMode _gameMode, bool _refreshNew = false)
    {
        RequestType = RequestType.REFRESH_LIST_OPPONENT;
        gameMode = (int)_gameMode;
        refreshNew = _refreshNew;
    }
}
