/*
 * Applies a daily-deal purchase result to the local player. Read takes the deal id and the new
 * gold, gem and battle-star totals. It then reads up to two optional length-prefixed blocks:
 * granted items, then chest content. Execute overwrites the three balances and adds each granted
 * item to the inventory with an analytics event. It then marks the deal as bought, and applies and
 * reports the chest content.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using UnityEngine.Analytics;
using AcquisitionType = UnityEngine.Analytics.AcquisitionType;

public class BuyDailyDealResponse : SGUBaseReceiveResponse
{
    public int id;
    public int userGold;
    public int userGem;
    public int userBattleStar;
    public List<ItemGrantResponse> itemsReward;
    public ChestRewardResponse chestRewardContent;
    
    public BuyDailyDealResponse(int errorCode) : base(errorCode)
    {
    }

    public override void Read(NetDataReader reader)
    {
        id = reader.GetInt();
        userGold = reader.GetInt();
        userGem = reader.GetInt();
        userBattleStar = reader.GetInt();
        // The blocks are read in fixed order, so a chest block can only arrive as the second
        // block, after an items block.
        if (reader.AvailableBytes > 0)
            itemsReward = SerializeData.FromBinary<List<ItemGrantResponse>>( reader.GetBytesWithLength());
        if (reader.AvailableBytes > 0)
            chestRewardContent = SerializeData.FromBinary<ChestRewardResponse>( reader.GetBytesWithLength());
    }

    public override void Execute()
    {
        // Balances are replaced with the received values rather than incremented.
        SGPlayersManager.PlayerMe.Property.Gold = userGold;
        SGPlayersManager.PlayerMe.Property.Gem = userGem;
        SGPlayersManager.PlayerMe.Property.BattleStar = userBattleStar;
        if (itemsReward != null && itemsReward.Count > 0)
        {
            for (int i = 0; i < itemsReward.Count; i++)
            {
                SGPlayersManager.PlayerMe.Inventory.AddItem(itemsReward[i]);
                //AnalyticsData
                ADAnalytic.ItemAcquired("daily_deal", 1,itemsReward[i].id,0,AcquisitionType.Soft);
            }
        }
        
        // Sets b to 1 on the deal with the matching id; if no deal has this id, nothing changes.
        PFDailyDealDetail newestRefreshItem = SGPlayersManager.PlayerMe.dailyDeal.list.Find(r => r.id == id);
        if (newestRefreshItem != null)
        {
            newestRefreshItem.b = 1;
        }

        if (chestRewardContent != null)
        {
            if (chestRewardContent.itemsReward != null && chestRewardContent.itemsReward.Count > 0)
            {
                for (int i = 0; i < chestRewardContent.itemsReward.Count; i++)
                {
                    SGPlayersManager.PlayerMe.Inventory.AddItem(chestRewardContent.itemsReward[i]);
                }
            }
            if (chestRewardContent.itemsExp != null && chestRewardContent.itemsExp.Count > 0)
                SGPlayersManager.PlayerMe.Inventory.UpdateItemsExp(chestRewardContent.itemsExp);
            
            
            // chestType is cast to ChestType to look up the chest id used in the analytics event.
            string chestId = ADSharedUtils.GetChestIdByType((ChestType)chestRewardContent.chestType);
            ADAnalytic.ChestOpenEnd(chestId,chestRewardContent.itemsReward, chestRewardContent.itemsExp, chestRewardContent.goldReward);
        }
    }
}
