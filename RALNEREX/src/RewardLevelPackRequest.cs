/*
 * Claims a level pack reward. The response gives the pack id, the new gem total and an optional
 * chest of items and item experience. Execute applies these to the local player, records the pack
 * as bought and raises the success callback.
 */
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class RewardLevelPackRequest : SGUBaseRequest
{
	public RewardLevelPackRequest()
	{
		RequestType = RequestType.REWARD_LEVEL_PACK;
	}
}

public class RewardLevelPackResponse : SGUBaseReceiveResponse
{
	public int id;
	public int userGem;
	public ChestRewardResponse chestRewardContent;

	public RewardLevelPackResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {
		id = reader.GetInt();
        userGem = reader.GetInt();
		// The chest block is optional. When it is absent chestRewardContent stays null, and
		// Execute grants no items.
		if(reader.AvailableBytes > 0)
		{
			chestRewardContent = SerializeData.FromBinary<ChestRewardResponse>(reader.GetBytesWithLength());
		}
    }

	public override void Execute()
	{
		SGPlayersManager.PlayerMe.Property.Gem = userGem;

		if(chestRewardContent != null)
		{
			if(chestRewardContent.itemsReward != null)
			{
				for(int i = 0; i < chestRewardContent.itemsReward.Count; i++)
				{
					SGPlayersManager.PlayerMe.Inventory.AddItem(chestRewardContent.itemsReward[i]);
				}
			}


			// UpdateItemsExp is called once with the whole list, and only when the list has
			// entries.
			if(chestRewardContent.itemsExp != null && chestRewardContent.itemsExp.Count > 0)
			{
				SGPlayersManager.PlayerMe.Inventory.UpdateItemsExp(chestRewardContent.itemsExp);
			}
		}

		// The id is recorded even when no chest arrived.
		SGPlayersManager.PlayerMe.LevelPackBought.Add(id);

		// The null check skips the call when the delegate has no subscribers.
		if(SGPlayersManager.PlayerMe.OnRewardLevelPackSuccess != null)
			SGPlayersManager.PlayerMe.OnRewardLevelPackSuccess(id);
	}
}
