/*
 * Turns one server message into local state: rank points, exp, win streak and opponent progress
 * are written onto PlayerMe, and granted items and the challenger log are added. Static fields on
 * the result, chest, level-up and rank popups are filled for those screens to read later. Process
 * runs top to bottom with no early exit, and each optional part is skipped when its field is null.
 */
using RALNEREX.UnityNetwork;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Applies a PVP battle result from the server to the local player (the PVP form of
/// MS_UpdateUserDataPVE): the opponent list of that mode records the result at idxOpponent and its
/// win count, and the result dialog, chest, level-up and rank popups get what they show.
/// </summary>
public class MS_UpdateUserData : SGUBaseMessageFromServer
{
    public int gameMode;
    public int idxOpponent;
    public int resultBattle;
    public int countWin;
    public int winStreak;
    public int userExp;
    public int expReward;
    public int expBoostReward;
    public int goldWinstreakReward;
    public int rankPointChanged;
    public int bonusRankPoint;
    public List<ItemGrantResponse> listItems;
    public PFBattleLogInfo playerLog;
    public PFBattleLogInfo challengerLog;
    public PFBattleWinReward battleWinReward;
    public PFAccountLevelChangedInfo levelChangedInfo;
    public PFRankChangedInfo rankChangedInfo;

    public MS_UpdateUserData() { }

    public override void Process()
    {
        PlayerMeModel me = SGPlayersManager.PlayerMe;
        // Change and bonus are added, then clamped to 0..9999999. For example, 10 points with a
        // change of -30 gives 0.
        me.RankPoint = Mathf.Clamp(me.RankPoint + rankPointChanged + bonusRankPoint, 0, 9999999);
        me.Property.Exp = userExp;

        // Only VS_1_1_MANUAL uses the manual opponents and streak. Every other mode uses the
        // normal ones.
        bool manual = gameMode == (int)GameMode.VS_1_1_MANUAL;
        PFListOpponent opponents = manual ? me.opponentsManual : me.opponents;
        if (manual) me.Property.WinStreakManual = winStreak; else me.Property.WinStreak = winStreak;
        if (opponents != null)
        {
            opponents.totalWin = countWin;
            // Moves on to the next opponent, capped at 8. For example, idxOpponent 7 or higher
            // gives 8.
            opponents.idx = Mathf.Min(idxOpponent + 1, 8);
            // A result is written only for an index inside the list. Otherwise the results stay as
            // they are.
            if (opponents.results != null && idxOpponent >= 0 && idxOpponent < opponents.results.Count)
            {
                opponents.results[idxOpponent] = resultBattle;
            }
        }

        // A fresh object replaces the last one each time, so reward fields left unset below stay
        // at their defaults, such as goldReward 0 when battleWinReward is null.
        ResultDialogUI.battleResultData = new BattleResultData();
        ResultDialogUI.battleResultData.rankPointChanged = rankPointChanged;
        ResultDialogUI.battleResultData.bonusRankPoint = bonusRankPoint;
        ResultDialogUI.battleResultData.expReward = expReward;
        ResultDialogUI.battleResultData.expBoostReward = expBoostReward;
        ResultDialogUI.battleResultData.goldWinstreakReward = goldWinstreakReward;
        ResultDialogUI.battleResultData.playerLogInfo = playerLog;
        ResultDialogUI.battleResultData.challengerLogInfo = challengerLog;

        if (listItems != null)
        {
            for (int i = 0; i < listItems.Count; i++)
            {
                me.Inventory.AddItem(listItems[i]);
            }
        }

        if (challengerLog != null)
        {
            // tl 0 goes to attack logs and any other value to defense logs. The newest entry goes
            // to the front.
            PFBattleLogCollection logs = challengerLog.tl == 0 ? me.attackLogs : me.defenseLogs;
            if (logs.logs == null)
            {
                logs.logs = new List<PFBattleLogInfo>();
            }
            logs.logs.Insert(0, challengerLog);
        }

        if (battleWinReward != null)
        {
            // Gold, Gem and Material1 are replaced with the server's totals, not added to. Setting
            // Material1 raises material1Changed.
            me.Property.Gold = battleWinReward.userGold;
            me.Property.Gem = battleWinReward.userGem;
            me.Property.Material1 = battleWinReward.userMaterial1;
            ResultDialogUI.battleResultData.goldReward = battleWinReward.goldReward;
            ResultDialogUI.battleResultData.goldBoostReward = battleWinReward.goldBoostReward;
            ResultDialogUI.battleResultData.gemReward = battleWinReward.gemReward;
            ResultDialogUI.battleResultData.material1Reward = battleWinReward.material1Reward;
            ResultDialogUI.battleResultData.notiChest = (NotiChestReward)battleWinReward.chestReward;
            PopupOpenChest.chestRewardRes = battleWinReward.chestRewardRes;
            PopupOpenChest.chestType = (ChestType)battleWinReward.chestType;
        }

        if (levelChangedInfo != null)
        {
            // The level-up gems are added after Gem was set from battleWinReward above, so this
            // must stay below that block.
            me.Property.Gem = me.Property.Gem + levelChangedInfo.gemReward;
            PopupAccountLevelUp.levelUpContent = levelChangedInfo;
            me.Level = levelChangedInfo.newLevel;
            RALNEREX.PFLog.LogEvent.AccountLevelUp(me.Level);
            ADAnalytic.AccountLevelUp(levelChangedInfo.newLevel);
        }

        if (rankChangedInfo != null)
        {
            PopupRankUpDown.rankChangedInfo = rankChangedInfo;
            me.Rank = rankChangedInfo.newRank;
            RALNEREX.PFLog.LogEvent.AccountRankUp(me.Rank);
            ADAnalytic.PlayerRankUp(me.Rank, ADSharedUtils.GetRankNameDefination(me.Rank));
        }
    }
}
