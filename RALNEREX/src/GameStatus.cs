/// <summary>
/// Game availability states: 0 normal, 1 maintain, 2 version mismatch.
/// </summary>
public enum GameStatus
{
    NORMAL = 0,
    MAINTAIN = 1,
    VERSION_MISMATCH = 2
}
