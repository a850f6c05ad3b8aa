using System;

/// <summary>
/// An account level-up: new level, gems given, levels gained.
/// </summary>
[Serializable]
public class PFAccountLevelChangedInfo
{
    public int newLevel;
    public int gemReward;
    public int levelBalanceChanged;
}
