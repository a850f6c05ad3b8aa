/*
 * Handles the reply to the free-chest ad request: reads the next countdown time and an optional
 * chest reward, then grants gold and items and restarts the free-chest countdown.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using UnityEngine;

public class AdsGetFreeChestResponse : SGUBaseReceiveResponse
{
    public string newTime;
    public ChestRewardResponse chestReward;


    public AdsGetFreeChestResponse(int errorCode) : base(errorCode) { }

    public override void Read(NetDataReader reader)
    {
        newTime = reader.GetString();
        // The reward is read only if bytes remain after the time string.
        if (reader.AvailableBytes > 0)
        {
            this.chestReward = SerializeData.FromBinary<ChestRewardResponse>(reader.GetBytesWithLength());
        }
    }

    public override void Execute()
    {
        if (chestReward != null)
        {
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
            // The countdown is reset only when a reward arrived; without one, nothing changes
            // locally.
            GlobalTimer.SetTimeGetFreeChestCountdown(newTime);
        }
    }
}
