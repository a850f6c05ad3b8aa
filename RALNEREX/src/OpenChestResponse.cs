/*
 * Applies the result of opening a chest. Read takes the chest id, its slot key, the new gem total,
 * a bought flag and an optional reward block. Execute adds the gold, replaces the gems, grants
 * items and item experience, empties the opened slot and reports the opening to analytics.
 */
using Firebase.Analytics;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.Analytics;

public class OpenChestResponse : SGUBaseReceiveResponse
{
    public string chestId;
    public int chestKey;
    public int userGem;
    public bool isBuyChest;
    public ChestRewardResponse rewardContent;
    
    public OpenChestResponse(int errorCode) : base(errorCode)
    {
    }


    public override void Read(NetDataReader reader)
    {
        chestId = reader.GetString();
        chestKey = reader.GetInt();
        userGem = reader.GetInt();
        isBuyChest = reader.GetBool();

        // rewardContent stays null on an empty tail, and Execute checks for that.
        if (reader.AvailableBytes > 0)
            rewardContent = SerializeData.FromBinary<ChestRewardResponse>( reader.GetBytesWithLength());
    }


    public override void Execute()
    {
        if (rewardContent != null)
            SGPlayersManager.PlayerMe.Property.Gold += rewardContent.goldReward;
        // Gems are overwritten with the received total, while gold is added from the rewards.
        SGPlayersManager.PlayerMe.Property.Gem = userGem;

        if (rewardContent != null && rewardContent.itemsReward != null && rewardContent.itemsReward.Count > 0)
        {
            for (int i = 0; i < rewardContent.itemsReward.Count; i++)
            {
                SGPlayersManager.PlayerMe.Inventory.AddItem(rewardContent.itemsReward[i]);
            }
        }

        if (rewardContent != null && rewardContent.itemsExp != null && rewardContent.itemsExp.Count > 0)
            SGPlayersManager.PlayerMe.Inventory.UpdateItemsExp(rewardContent.itemsExp);
        
        // A chestKey of -1 or an empty chestId leaves every slot unchanged. Otherwise the slot's
        // id and c are cleared in place, so listChestSlots must already hold that index.
        if (!string.IsNullOrEmpty(chestId) && chestKey != -1)
        {
            SGPlayersManager.PlayerMe.listChestSlots[chestKey].id = string.Empty;
            SGPlayersManager.PlayerMe.listChestSlots[chestKey].c = 0;
        }
        
        // The chest id is turned back into a ChestType name for the analytics event.
        if (rewardContent != null)
            ADAnalytic.ChestOpenEnd(((ChestType) ADSharedUtils.GetChestTypeById(chestId)).ToString(),rewardContent.itemsReward, rewardContent.itemsExp, rewardContent.goldReward);
            
    }
}
