/*
 * Decodes the server's reply to a gift box claim and applies it to the local player. Read takes
 * the new gold, gem and material totals, a chest type, the claimed box's instance id and, when
 * bytes remain, a serialized chest reward. Execute then overwrites the player's currency, adds the
 * rewarded items and item experience to the inventory, removes the claimed box and raises
 * OnClaimedGiftbox.
 */
using LiteNetLib.Utils;
using System.Collections.Generic;
using System.Text;

public class ClaimGiftBoxResponse : RALNEREX.UnityNetwork.SGUBaseReceiveResponse
{
    public int userGold;
    public int userGem;
    public int userMaterial;
    public int chestType;
    public string itemInstanceId;
    public ChestRewardResponse chestContent;

    public ClaimGiftBoxResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {
        userGold = reader.GetInt();
        userGem = reader.GetInt();
        userMaterial = reader.GetInt();
        chestType = reader.GetInt();
        itemInstanceId = reader.GetString();
        // The chest reward is optional on the wire; with no trailing bytes chestContent stays null
        // and Execute skips the inventory step.
        if (reader.AvailableBytes > 0)
        {
            chestContent = SerializeData.FromBinary<ChestRewardResponse>(reader.GetBytesWithLength());
        }
    }

    public override void Execute()
    {
        // Totals are assigned, not added, so the server's numbers replace whatever the client
        // held.
        SGPlayersManager.PlayerMe.Property.Gold = userGold;
        SGPlayersManager.PlayerMe.Property.Gem = userGem;
        SGPlayersManager.PlayerMe.Property.Material1 = userMaterial;
        if (chestContent != null)
        {
            if (chestContent.itemsReward != null && chestContent.itemsReward.Count > 0)
            {
                for (int i = 0; i < chestContent.itemsReward.Count; i++)
                {
                    SGPlayersManager.PlayerMe.Inventory.AddItem(chestContent.itemsReward[i]);
                }
            }
            if (chestContent.itemsExp != null && chestContent.itemsExp.Count > 0)
            {
                SGPlayersManager.PlayerMe.Inventory.UpdateItemsExp(chestContent.itemsExp);
            }
        }
        if (!string.IsNullOrEmpty(itemInstanceId))
        {
            SGPlayersManager.PlayerMe.giftboxes.Remove(itemInstanceId);
            SGPlayersManager.PlayerMe.Inventory.TryRemoveDailyWeeklyRewards(itemInstanceId);
        }
        if (SGPlayersManager.PlayerMe.OnClaimedGiftbox != null)
        {
            SGPlayersManager.PlayerMe.OnClaimedGiftbox();
        }
    }
}
