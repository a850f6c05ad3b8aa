/*
 * Applies the server's end-of-PVE-battle update to the local player and stages data for the result
 * screen and popups. Process clamps the new rank points, creates a fresh BattleResultData, grants
 * items and files the challenger log. After that, each optional block (win reward, level change,
 * rank change) runs only if the server sent it. Results are written into static fields on
 * ResultDialogUI, PopupOpenChest, PopupAccountLevelUp and PopupRankUpDown instead of being shown
 * directly.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using System.Collections.Generic;
using RALNEREX.PFLog;
using UnityEngine;

public class MS_UpdateUserDataPVE : SGUBaseMessageFromServer
{
    public int           countWin;
    public int           rankPointChanged;
    public List<ItemGrantResponse> listItems;
    public PFBattleLogInfo playerLog;
    public PFBattleLogInfo challengerLog;
    public PFBattleWinReward battleWinReward;
    public PFAccountLevelChangedInfo levelChangedInfo;
    public PFRankChangedInfo rankChangedInfo;

    public override void Process()
    {
        // Rank points are kept between 0 and 9999999; for example, 30 points with a change of -50
        // gives 0, not -20.
        SGPlayersManager.PlayerMe.RankPoint = Mathf.Clamp(SGPlayersManager.PlayerMe.RankPoint + rankPointChanged, 0, 9999999);
        // A new result object is made on every call, so the data from any earlier battle is
        // dropped.
        ResultDialogUI.battleResultData = new BattleResultData();
        ResultDialogUI.battleResultData.rankPointChanged = rankPointChanged;

        // listItems may be null, in which case no items are added; otherwise each item goes to the
        // inventory in list order.
        if (listItems != null)
        {
            for (int i = 0; i < listItems.Count; i++)
            {
                ItemGrantResponse item = listItems[i];
                SGPlayersManager.PlayerMe.Inventory.AddItem(item);
            }
        }

        // Both logs are copied to the result data only when a challenger log is present.
        if (challengerLog != null)
        {
            ResultDialogUI.battleResultData.playerLogInfo = playerLog;
            ResultDialogUI.battleResultData.challengerLogInfo = challengerLog;
            // A tl of 0 files the log under attack logs and any other value under defense logs;
            // inserting at index 0 keeps the newest log first.
            if (challengerLog.tl == 0)
            {
                // The log list may still be unset, so it is created on first use.
                if (SGPlayersManager.PlayerMe.attackLogs.logs == null)
                {
                    SGPlayersManager.PlayerMe.attackLogs.logs = new List<PFBattleLogInfo>();
                }
                SGPlayersManager.PlayerMe.attackLogs.logs.Insert(0, challengerLog);
            }
            else
            {
                if (SGPlayersManager.PlayerMe.defenseLogs.logs == null)
                {
                    SGPlayersManager.PlayerMe.defenseLogs.logs = new List<PFBattleLogInfo>();
                }
                SGPlayersManager.PlayerMe.defenseLogs.logs.Insert(0, challengerLog);
            }
        }

        if (battleWinReward != null)
        {
            Debug.Log("Win Reward ne");

            Debug.Log("userGold = " + battleWinReward.userGold);
            Debug.Log("userGem = " + battleWinReward.userGem);
            Debug.Log("userMaterial1 = " + battleWinReward.userMaterial1);
            Debug.Log("userTowerLevel = " + battleWinReward.userTowerLevel);

            Debug.Log("goldReward = " + battleWinReward.goldReward);
            Debug.Log("goldBoostReward = " + battleWinReward.goldBoostReward);
            Debug.Log("gemReward = " + battleWinReward.gemReward);
            Debug.Log("material1Reward = " + battleWinReward.material1Reward);

            // Currency and tower level are replaced with the server's totals rather than increased
            // by the reward amounts, which only feed the result screen.
            SGPlayersManager.PlayerMe.Property.Gold = battleWinReward.userGold;
            SGPlayersManager.PlayerMe.Property.Gem = battleWinReward.userGem;
            SGPlayersManager.PlayerMe.Property.Material1 = battleWinReward.userMaterial1;
            SGPlayersManager.PlayerMe.Property.TowerLevel = battleWinReward.userTowerLevel;         

            ResultDialogUI.battleResultData.goldReward = battleWinReward.goldReward;
            ResultDialogUI.battleResultData.goldBoostReward = battleWinReward.goldBoostReward;
            ResultDialogUI.battleResultData.gemReward = battleWinReward.gemReward;
            ResultDialogUI.battleResultData.material1Reward = battleWinReward.material1Reward;

            // The int chest fields are cast to their enums, and the chest reward and type are
            // handed to the open-chest popup.
            ResultDialogUI.battleResultData.notiChest = (NotiChestReward)battleWinReward.chestReward;
            ResultDialogUI.battleResultData.rankPointChanged = rankPointChanged;

            PopupOpenChest.chestRewardRes = battleWinReward.chestRewardRes;
            PopupOpenChest.chestType = (ChestType)battleWinReward.chestType;
        }


        if (levelChangedInfo != null)
        {
            // This block runs after the win block, so the level-up gem reward is added on top of
            // the gem total the server just sent.
            Debug.LogWarning("Level changed ne");
            Debug.Log("newLevel = " + levelChangedInfo.newLevel);
            Debug.Log("gemReward = " + levelChangedInfo.gemReward);

            //update data
            SGPlayersManager.PlayerMe.Property.Gem = SGPlayersManager.PlayerMe.Property.Gem + levelChangedInfo.gemReward;
            PopupAccountLevelUp.levelUpContent = levelChangedInfo;
            // The level is set before logging, so both analytics calls report the new level.
            SGPlayersManager.PlayerMe.Level = levelChangedInfo.newLevel;

            RALNEREX.PFLog.LogEvent.AccountLevelUp(SGPlayersManager.PlayerMe.Level);
            ADAnalytic.AccountLevelUp(levelChangedInfo.newLevel);
        }
        if (rankChangedInfo != null)
        {
            // The rank is updated first, so the logged rank and its name lookup use the new rank.
            PopupRankUpDown.rankChangedInfo = rankChangedInfo;
            SGPlayersManager.PlayerMe.Rank = rankChangedInfo.newRank;

            RALNEREX.PFLog.LogEvent.AccountRankUp(SGPlayersManager.PlayerMe.Rank);
            ADAnalytic.PlayerRankUp(SGPlayersManager.PlayerMe.Rank, ADSharedUtils.GetRankNameDefination(SGPlayersManager.PlayerMe.Rank));
        }
    }
}
