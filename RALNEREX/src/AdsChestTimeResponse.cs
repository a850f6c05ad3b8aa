/*
 * Applies the server's reply to an ad-based chest countdown reduction: the ad counters, the slot's
 * new time and, when a chest reward comes back, that reward. Read takes three ints and a string,
 * then an optional length-prefixed binary ChestRewardResponse. Execute updates the counters first,
 * then the slot, then grants gold and items.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using UnityEngine;

public class AdsChestTimeResponse : SGUBaseReceiveResponse
{
    public int idxSlot;
    public int countAdsReduceTimeChest;
    public int countAdsViewStreakChest;
    public string newTime;
    public ChestRewardResponse chestReward;

    public AdsChestTimeResponse(int errorCode) : base(errorCode) { }

    public override void Read(NetDataReader reader)
    {
        this.idxSlot = reader.GetInt();
        this.countAdsReduceTimeChest = reader.GetInt();
        this.countAdsViewStreakChest = reader.GetInt();
        this.newTime = reader.GetString();
        // The reward block is read only when bytes remain after the string; otherwise chestReward
        // stays null.
        if (reader.AvailableBytes > 0)
        {
            this.chestReward = SerializeData.FromBinary<ChestRewardResponse>(reader.GetBytesWithLength());
        }
    }

    public override void Execute()
    {
        SGPlayersManager.PlayerMe.AdsCountReduceTimeChest = this.countAdsReduceTimeChest;
        SGPlayersManager.PlayerMe.AdsCountViewStreakChest = this.countAdsViewStreakChest;
        // The slot is touched only when the index falls inside the local slot list, so an
        // out-of-range index skips the slot while the counters above still update.
        if (SGPlayersManager.PlayerMe.listChestSlots != null && idxSlot >= 0 && idxSlot < SGPlayersManager.PlayerMe.listChestSlots.Count)
        {
            SGPlayersManager.PlayerMe.listChestSlots[idxSlot].t = newTime;
            // A reward empties the slot by clearing its id and setting c to 0; without a reward,
            // the chest slots UI is reloaded if the main menu exists.
            if(chestReward != null)
            {
                SGPlayersManager.PlayerMe.listChestSlots[idxSlot].id = string.Empty;
                SGPlayersManager.PlayerMe.listChestSlots[idxSlot].c = 0;
            }
            else if (MainMenuUI.instance != null)
            {
                MainMenuUI.instance.LoadChestSlots();
            }
        }
        if (chestReward != null)
        {
            // Gold is added to the current total here, unlike responses that send the new total.
            SGPlayersManager.PlayerMe.Property.Gold += chestReward.goldReward;
            if (chestReward.itemsReward != null && chestReward.itemsReward.Count > 0)
            {
                for (int i = 0; i < chestReward.itemsReward.Count; i++)
                {
                    SGPlayersManager.PlayerMe.Inventory.AddItem(chestReward.itemsReward[i]);
                }
            }
            if (chestReward.itemsExp != null && chestReward.itemsExp.Count > 0)
            {
                SGPlayersManager.PlayerMe.Inventory.UpdateItemsExp(chestReward.itemsExp);
            }
            if (idxSlot >= 0 && idxSlot < SGPlayersManager.PlayerMe.listChestSlots.Count)
            {
                SGPlayersManager.PlayerMe.listChestSlots[idxSlot].id = string.Empty;
                SGPlayersManager.PlayerMe.listChestSlots[idxSlot].c = 0;
            }
        }
    }
}
