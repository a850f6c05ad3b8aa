/*
 * Sends a purchase id as a BUY_GEM request. The response reads one int and writes it over the
 * local player's gem count, so the server's total replaces the old value instead of being added to
 * it.
 */
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class BuyGemRequest : SGUBaseRequest
{
	public string purchaseId;

	public BuyGemRequest(string _purchaseID)
	{
		purchaseId = _purchaseID;
		RequestType = RequestType.BUY_GEM;
	}
}

public class BuyGemResponse : SGUBaseReceiveResponse
{
	public int newUserGem;

	public BuyGemResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {
		newUserGem = reader.GetInt();
    }

	public override void Execute()
	{
		SGPlayersManager.PlayerMe.Property.Gem = newUserGem;
	}
}
