/*
 * Applies a claimed battle reward to the local player. Read takes, in wire order, the slot and
 * chest id of a new chest, the opponent list header and eleven parallel arrays describing each
 * opponent. It ends with an optional length-prefixed chest content block. Execute places the chest
 * in its slot and adds gold, items and item experience from the content. It then rebuilds the
 * opponent list and per-opponent details, and stores both under the auto or manual game mode with
 * that mode's refresh countdown.
 */
using RALNEREX.UnityNetwork;
using LiteNetLib.Utils;
using System.Collections.Generic;
using System.Linq;

public class ClaimBattleRewardResponse : SGUBaseReceiveResponse
{
    public int gameMode;
    public int slotIndex;
    public string chestId;

    //Opponents Modifier
    public int idx;
    public int totalWin;
    public string timeRefresh;
    public int[] results;
    public string[] pfIds;
    public string[] nicknames;
    public string[] clanNames;
    public int[] levels;
    public int[] ranks;
    public int[] rankPoints;
    public int[] charIds;
    public int[] charLevels;
    public string[] abilities;
    public string[] items;

    public ChestRewardResponse rewardContent;

    public ClaimBattleRewardResponse(int errorCode) : base(errorCode)
    {
    }

    /// <summary>
    /// Field order must match the server's write order exactly, because each Get call advances the
    /// reader.
    /// </summary>
    public override void Read(NetDataReader reader)
    {
        gameMode = reader.GetInt();
        slotIndex = reader.GetInt();
        chestId = reader.GetString();
        idx = reader.GetInt();
        totalWin = reader.GetInt();
        timeRefresh = reader.GetString();
        results = reader.GetIntArray();
        pfIds = reader.GetStringArray();
        nicknames = reader.GetStringArray();
        clanNames = reader.GetStringArray();
        levels = reader.GetIntArray();
        ranks = reader.GetIntArray();
        rankPoints = reader.GetIntArray();
        charIds = reader.GetIntArray();
        charLevels = reader.GetIntArray();
        abilities = reader.GetStringArray();
        items = reader.GetStringArray();

        if (reader.AvailableBytes > 0)
            rewardContent = SerializeData.FromBinary<ChestRewardResponse>(reader.GetBytesWithLength());
    }

    public override void Execute()
    {
        //Update new chest
        if (!string.IsNullOrEmpty(chestId))
        {
            // A null slot list is replaced with empty slots up to slotIndex.
            if (SGPlayersManager.PlayerMe.listChestSlots == null)
            {
                SGPlayersManager.PlayerMe.listChestSlots = new List<PFChestInfo>();
                // Example: slotIndex 2 adds three empty entries (indexes 0, 1 and 2), so the
                // assignment below stays in range.
                while (SGPlayersManager.PlayerMe.listChestSlots.Count <= slotIndex)
                    SGPlayersManager.PlayerMe.listChestSlots.Add(new PFChestInfo { id = string.Empty, t = string.Empty });
            }
            // The slot at slotIndex gets a fresh chest with c and spd at zero and r set to the
            // player's current rank; an empty chestId leaves every slot untouched.
            SGPlayersManager.PlayerMe.listChestSlots[slotIndex] = new PFChestInfo
            {
                id = chestId,
                c = 0,
                spd = 0,
                r = SGPlayersManager.PlayerMe.Rank
            };
        }

        // Gold from the content is added to the existing total rather than replacing it; the whole
        // block is skipped when no content was read.
        if (rewardContent != null)
        {
            //Gold
            SGPlayersManager.PlayerMe.Property.Gold += rewardContent.goldReward;

            //Items
            if (rewardContent.itemsReward != null && rewardContent.itemsReward.Count > 0)
            {
                for (int i = 0; i < rewardContent.itemsReward.Count; i++)
                {
                    SGPlayersManager.PlayerMe.Inventory.AddItem(rewardContent.itemsReward[i]);
                }
            }

            if (rewardContent.itemsExp != null && rewardContent.itemsExp.Count > 0)
                SGPlayersManager.PlayerMe.Inventory.UpdateItemsExp(rewardContent.itemsExp);
        }

        //Updating new Oponnents list
        PFListOpponent opponentModifier = new PFListOpponent();
        opponentModifier.idx = idx;
        opponentModifier.totalWin = totalWin;
        opponentModifier.timeRefresh = timeRefresh;
        // ToList copies the received arrays into lists for the stored opponent record.
        opponentModifier.results = results.ToList();
        opponentModifier.pfIds = pfIds.ToList();

        var opponentDetail = new Dictionary<string, OpponentDataDetail>();
        // The arrays are indexed in parallel by opponent position, so index i of every array
        // describes pfIds[i]. If an id repeats, only the last entry's details are kept.
        for (int i = 0; i < pfIds.Length; i++)
        {
            opponentDetail[pfIds[i]] = new OpponentDataDetail
            {
                nickname = nicknames[i],
                clanName = clanNames[i],
                level = levels[i],
                rank = ranks[i],
                rankPoint = rankPoints[i],
                charId = charIds[i],
                charLevel = charLevels[i],
                abilities = abilities[i],
                items = items[i]
            };
        }

        // Only the two 1v1 modes store the result; for any other gameMode the rebuilt list is
        // discarded. Each branch also restarts that mode's refresh countdown from timeRefresh.
        if (gameMode == (int)GameMode.VS_1_1_AUTO)
        {
            SGPlayersManager.PlayerMe.opponents = opponentModifier;
            SGPlayersManager.PlayerMe.opponentDataDetails = opponentDetail;
            GlobalTimer.SetTimeRefreshListOpponentCountdown(timeRefresh);
        }
        else if (gameMode == (int)GameMode.VS_1_1_MANUAL)
        {
            SGPlayersManager.PlayerMe.opponentsManual = opponentModifier;
            SGPlayersManager.PlayerMe.opponentManualDataDetails = opponentDetail;
            GlobalTimer.SetTimeRefreshListOpponentManualCountdown(timeRefresh);
        }
        
    }
}
