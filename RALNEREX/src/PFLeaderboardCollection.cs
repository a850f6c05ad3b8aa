using System.Collections.Generic;

/// <summary>
/// The locations that have a local leaderboard (PlayFab continent codes).
/// </summary>
public static class PFLeaderboardCollection
{
    public static readonly List<string> LOCATIONS = new List<string> { "AF", "AN", "AS", "EU", "NA", "OC", "SA" };
}
