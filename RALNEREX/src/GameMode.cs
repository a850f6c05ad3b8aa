/// <summary>
/// Only the first value is pinned; the rest take 1 to 3 by position.
/// </summary>
public enum GameMode
{
    VS_1_1_AUTO = 0 , // 1v1 with AI control
    VS_1_1_MANUAL,
    VS_LIVE,
    VS_PVE,
}
