/*
 * Requests a shield purchase by item id. The response reads gold, gem, a server time string, a
 * shield expiry string and a binary shield cooldown map. Execute applies these to the local
 * totals, to GlobalTimer and to the shield inventory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class BuyShieldRequest : SGUBaseRequest
{
	public string itemId;

	public BuyShieldRequest(string _itemId)
	{
		itemId = _itemId;
		RequestType = RequestType.BUY_SHIELD;
	}
}

public class BuyShieldResponse : SGUBaseReceiveResponse
{
	public int newUserGold;
	public int newUserGem;
	public string timeServer;
	public string timeShieldExpired;
	public Dictionary<string, string> itemShieldCooldown;

	public BuyShieldResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {
		newUserGold = reader.GetInt();
		newUserGem = reader.GetInt();
		timeServer = reader.GetString();
		timeShieldExpired = reader.GetString();
		// The map arrives as a length-prefixed byte block that SerializeData decodes, and it comes
		// after the two strings on the wire.
		itemShieldCooldown = SerializeData.FromBinary<Dictionary<string, string>>(reader.GetBytesWithLength());
    }

	public override void Execute()
	{
		SGPlayersManager.PlayerMe.Property.Gold = newUserGold;
		SGPlayersManager.PlayerMe.Property.Gem = newUserGem;
		// DateTime.Parse throws a FormatException if the server string is not a date it can parse.
		GlobalTimer.timeServer = DateTime.Parse(timeServer);
		foreach (KeyValuePair<string, string> item in itemShieldCooldown)
		{
			SGPlayersManager.PlayerMe.Inventory.shields[item.Key] = item.Value;
			// This runs once per map entry with the same expiry value, so an empty map leaves the
			// shield countdown as it was.
			GlobalTimer.SetTimeShieldCountdown(timeShieldExpired);
		}
	}
}
