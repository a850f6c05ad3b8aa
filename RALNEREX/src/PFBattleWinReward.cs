using System;

/// <summary>
/// A won battle's reward: new totals, rewards, chest (NotiChestReward), its content and ChestType.
/// </summary>
[Serializable]
public class PFBattleWinReward
{
    public int userGold;
    public int userGem;
    public int userMaterial1;
    public int userTowerLevel;
    public int goldReward;
    public int goldBoostReward;
    public int gemReward;
    public int material1Reward;
    public int chestReward;
    public ChestRewardResponse chestRewardRes;
    public int chestType;
}
