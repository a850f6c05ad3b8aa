/*
 * Claims the free gift for a social subscription. The request sends the SubscritionType as an int.
 * The response echoes that type with the new gem total, and Execute sets the gem count and the
 * matching subscribe flag on the local player to 1.
 */
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class SubscribeFreeGiftRequest : SGUBaseRequest
{
	public int subsciptionType;

	public SubscribeFreeGiftRequest(SubscritionType _type)
	{
		subsciptionType = (int)_type;
		RequestType = RequestType.REWARD_SUBSCRIPTION;
	}
}

public class SubscribeFreeGiftResponse : SGUBaseReceiveResponse
{
	public int subsciptionType;
	public int newUserGem;

	public SubscribeFreeGiftResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {
		// The type is read before the gem total, matching the server's write order.
		subsciptionType = reader.GetInt();
		newUserGem = reader.GetInt();
    }

	public override void Execute()
	{
		SGPlayersManager.PlayerMe.Property.Gem = newUserGem;

		// A value outside the five listed cases falls to default and sets no flag, but the gem
		// total above is still written.
		switch (subsciptionType)
		{
		case (int)SubscritionType.Facebook:
			SGPlayersManager.PlayerMe.subscribeFB = 1;
			break;
		case (int)SubscritionType.YouTube:
			SGPlayersManager.PlayerMe.subscribeYoutube = 1;
			break;
		case (int)SubscritionType.Reddit:
			SGPlayersManager.PlayerMe.subscribeReddit = 1;
			break;
		case (int)SubscritionType.Twitter:
			SGPlayersManager.PlayerMe.subscribeTwitter = 1;
			break;
		case (int)SubscritionType.Discord:
			SGPlayersManager.PlayerMe.subscribeDiscord = 1;
			break;

		default:
			break;
		}
	}
}
