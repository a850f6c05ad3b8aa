using System;

/// <summary>
/// A tower leaderboard line: statValue is the tower level.
/// </summary>
[Serializable]
public class PFLeaderboardPVEInfo
{
    public string playFabId;
    public string displayName;
    public int level;
    public int statValue;
    public int towerLevelChanged;
    public int idxTowerLevel;
    public string clanId;
    public string clanName;
    public int badgeId;
}
