/*
 * Requests a gold purchase by item id. The response carries the player's new gold and gem totals,
 * and Execute writes both onto the local player.
 */
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class BuyGoldRequest : SGUBaseRequest
{
	public int itemId;

	public BuyGoldRequest(int _itemId)
	{
		itemId = _itemId;
		RequestType = RequestType.BUY_GOLD;
	}
}

public class BuyGoldResponse : SGUBaseReceiveResponse
{
	public int newUserGold;
	public int newUserGem;

	public BuyGoldResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {
		// Gold is read before gem, so the server must write the two ints in that same order.
		newUserGold = reader.GetInt();
		newUserGem = reader.GetInt();
    }

	public override void Execute()
	{
		SGPlayersManager.PlayerMe.Property.Gold = newUserGold;
		SGPlayersManager.PlayerMe.Property.Gem = newUserGem;
	}
}
