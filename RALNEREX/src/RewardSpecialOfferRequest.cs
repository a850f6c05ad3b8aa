/*
 * Claims a special offer reward. The response carries the offer id, new gold, gem, material and
 * tower key totals, and an optional chest. Execute overwrites the four totals and grants the chest
 * items and item experience. It then drops the claimed offer from the player's list, restarts the
 * special offer countdown and raises the success callback with the offer id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class RewardSpecialOfferRequest : SGUBaseRequest
{
	public RewardSpecialOfferRequest()
	{
		RequestType = RequestType.REWARD_SPECIAL_OFFER;
	}
}


public class RewardSpecialOfferResponse : SGUBaseReceiveResponse
{
	public string offerId;
	public int userGold;
	public int userGem;
	public int userMaterial;
	public int userTowerKey;
	public ChestRewardResponse chestRewardContent;

	public RewardSpecialOfferResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {
		// This is the wire order: a string id, four ints, then the optional length-prefixed chest.
		offerId = reader.GetString();
        userGold = reader.GetInt();
        userGem = reader.GetInt();
        userMaterial = reader.GetInt();
        userTowerKey = reader.GetInt();
		if(reader.AvailableBytes > 0)
		{
			chestRewardContent = SerializeData.FromBinary<ChestRewardResponse>(reader.GetBytesWithLength());
		}
    }

	public override void Execute()
	{
		SGPlayersManager.PlayerMe.Property.Gold = userGold;
		SGPlayersManager.PlayerMe.Property.Gem = userGem;
		SGPlayersManager.PlayerMe.Property.Material1 = userMaterial;
		SGPlayersManager.PlayerMe.Property.TowerKey = userTowerKey;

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

		// Offers are matched by exact id string. If none matches, the list is left unchanged.
		PFUserSpecialOffer _offer = SGPlayersManager.PlayerMe.specialOffers.Find(r=>r.id.Equals(offerId));
		if(_offer != null)
		{
			SGPlayersManager.PlayerMe.specialOffers.Remove(_offer);
		}

		// The countdown is taken from whichever offer sits at index 0 after the removal.
		if(SGPlayersManager.PlayerMe.specialOffers.Count > 0)
		{
			GlobalTimer.SetTimeSpecialOfferCountdown(SGPlayersManager.PlayerMe.specialOffers[0].t);
		}
		else
		{
			// With the list empty there is no offer time to use, so the countdown gets a constant
			// instead.
			GlobalTimer.SetTimeSpecialOfferCountdown(GameConst.GAME_PAST_TIME.ToString());
		}


		// The callback runs after the list and countdown are updated, so handlers see the reduced
		// list.
		if(SGPlayersManager.PlayerMe.OnRewardSpecialOfferSuccess != null)
			SGPlayersManager.PlayerMe.OnRewardSpecialOfferSuccess(offerId);

	}
}
