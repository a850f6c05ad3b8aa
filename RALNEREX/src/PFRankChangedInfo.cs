using System;

/// <summary>
/// A rank change: new rank (UserRank), chest given, whether a character was given, ranks gained
/// (negative when down).
/// </summary>
[Serializable]
public class PFRankChangedInfo
{
    public int newRank;
    public ChestRewardResponse chestReward;
    public bool rewardNewCharacter;
    public int rankBalanceChanged;
}
