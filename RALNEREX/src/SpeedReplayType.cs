/// <summary>
/// Replay speeds x1 = 0 and x2 = 1. Count equals 2, the number of speeds above it.
/// </summary>
public enum SpeedReplayType
{
    x1 = 0,
    x2,
    Count
}
