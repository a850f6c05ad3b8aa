using System;

/// <summary>
/// A tower replay: matchReplayType 0 fastest, 1 least HP lost, 2 first to clear.
/// </summary>
[Serializable]
public class PFPlayerMatchReplayPVEInfo
{
    public string playFabId;
    public string displayName;
    public string clanName;
    public int level;
    public int totalRankPoint;
    public int matchReplayType;
}
