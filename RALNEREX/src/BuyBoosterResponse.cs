/*
 * Applies the server's reply to a booster purchase. Read pulls the new gold and gem totals, the
 * server time and an optional booster table off the wire. Execute writes these into the local
 * player and restarts each booster's countdown from the server time.
 */
using System;
using System.Collections.Generic;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class BuyBoosterResponse : SGUBaseReceiveResponse
{
    public int newUserGold;
    public int newUserGem;
    public string timeServer;
    public Dictionary<string, PFBoosterCustomData> boosterTimeExpired;

    public BuyBoosterResponse(int errorCode) : base(errorCode)
    {
    }

    public override void Read(NetDataReader reader)
    {
        newUserGold = reader.GetInt();
        newUserGem = reader.GetInt();
        timeServer = reader.GetString();

        // The booster table is length-prefixed and is read only when bytes remain; otherwise the
        // field stays null.
        if (reader.AvailableBytes > 0)
            boosterTimeExpired =
                SerializeData.FromBinary<Dictionary<string, PFBoosterCustomData>>(reader.GetBytesWithLength());
    }

    public override void Execute()
    {
        SGPlayersManager.PlayerMe.Property.Gold = newUserGold;
        SGPlayersManager.PlayerMe.Property.Gem = newUserGem;
        
        // Server time is set before the loop because each countdown below is measured from it.
        GlobalTimer.timeServer = DateTime.Parse(timeServer);
        
        foreach (var item in boosterTimeExpired)
        {
            SGPlayersManager.PlayerMe.Inventory.boosters[item.Key] = item.Value;
            GlobalTimer.SetTimeBoostCountdown(item.Key, item.Value.timeExpiredByHour, GlobalTimer.timeServer);
        }
    }
}
