/// <summary>
/// Criteria for choosing a PvE match replay, numbered 0 to 2.
/// </summary>
public enum PVEMatchReplayType 
{
    PLAYER_MIN_TIME_MATCH = 0,
    PLAYER_MIN_HP = 1,
    PLAYER_FIRST_COMPLETE = 2
}
