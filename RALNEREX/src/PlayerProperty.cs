/*
 * Keeps the player's counters as plain auto-properties. Only BattleStar and Material1 have backing
 * fields, and they raise their event with the new value on every set, even when the value did not
 * change.
 */
using System;

/// <summary>
/// The signed-in player's currencies and counters. BattleStar and Material1 tell their listeners
/// when they change.
/// </summary>
public class PlayerProperty
{
    private int battleStar;
    private int material1;

    /// <summary>
    /// Listeners get the value just stored. With no subscriber, the ?. skips the call.
    /// </summary>
    public event Action<int> battleStarChanged;
    public event Action<int> material1Changed;

    public int Gold { get; set; }
    public int Gem { get; set; }
    public int Exp { get; set; }
    public int TowerKey { get; set; }
    public int Win { get; set; }
    public int MatchPlayed { get; set; }
    public int TowerLevel { get; set; }
    public int WinStreak { get; set; }
    public int WinStreakManual { get; set; }
    public int CountChangedName { get; set; }
    public int CountDailyBattleReward { get; set; }
    public int TutorialStep { get; set; }

    public int BattleStar
    {
        get => battleStar;
        set
        {
            battleStar = value;
            battleStarChanged?.Invoke(value);
        }
    }

    public int Material1
    {
        get => material1;
        set
        {
            material1 = value;
            material1Changed?.Invoke(value);
        }
    }
}
