using System;

/// <summary>
/// A leaderboard line (player or clan): index from 0 (idxRank), change since last time.
/// </summary>
[Serializable]
public class PFLeaderboardInfo
{
    public string playFabId;
    public string displayName;
    public int level;
    public int statValue;
    public int rank;
    public int idxRank;
    public int rankChanged;
    public string clanId;
    public string clanName;
    public int badgeId;
    public int totalMember;
    public int totalRankPoint;
}
