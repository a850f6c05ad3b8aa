/*
 * Claims a tier pack reward. The response reads the tier, the new gold and gem totals and an
 * optional chest. Execute applies the totals and chest contents, flags the matching tier pack,
 * raises the success callback and finally sets the tier pack timer to zero.
 */
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class RewardTierPackRequest : SGUBaseRequest
{
	public RewardTierPackRequest()
	{
		RequestType = RequestType.REWARD_TIER_PACK;
	}
}

public class RewardTierPackResponse : SGUBaseReceiveResponse
{
	public int tier;
	public int userGold;
	public int userGem;
	public ChestRewardResponse chestRewardContent;

	public RewardTierPackResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {
		tier = reader.GetInt();
		userGold = reader.GetInt();
		userGem = reader.GetInt();
		// A missing chest leaves the field null, and no items are granted.
		if(reader.AvailableBytes > 0)
		{
			chestRewardContent = SerializeData.FromBinary<ChestRewardResponse>(reader.GetBytesWithLength());
		}
    }

	public override void Execute()
	{
		SGPlayersManager.PlayerMe.Property.Gold = userGold;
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


			if(chestRewardContent.itemsExp != null && chestRewardContent.itemsExp.Count > 0)
			{
				SGPlayersManager.PlayerMe.Inventory.UpdateItemsExp(chestRewardContent.itemsExp);
			}
		}

		// The first pack with this tier gets b set to 1. If none matches, nothing is flagged, but
		// the callback and timer reset still run.
		PFUserTierPack _tierPack = SGPlayersManager.PlayerMe.tierPacks.Find(r => r.tier == tier);
		
		if(_tierPack != null)
		{
			_tierPack.b = 1;
		}

		

		if(SGPlayersManager.PlayerMe.OnRewardTierPackSuccess != null)
			SGPlayersManager.PlayerMe.OnRewardTierPackSuccess(tier);

		// The timer is zeroed after the callback, so handlers still see the previous
		// timeTierPackLeft.
		GlobalTimer.timeTierPackLeft = 0;
	}
}
