/*
 * Reads the player's new tower key and gem totals from a BUY_TOWER_KEY reply. Execute replaces the
 * local values with them.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using UnityEngine;

public class BuyTowerKeyResponse : SGUBaseReceiveResponse
{
    public int newUserTowerKey;
    public int newUserGem;

    public BuyTowerKeyResponse(int errorCode) : base(errorCode)
    {
    }

    public override void Read(NetDataReader reader)
    {
        newUserTowerKey = reader.GetInt();
        newUserGem = reader.GetInt();
        // Both values are logged to the Unity console on every read.
        Debug.Log("towrKey: " + newUserTowerKey);
        Debug.Log("gem: " + newUserGem);
    }

    public override void Execute()
    {
        SGPlayersManager.PlayerMe.Property.TowerKey = newUserTowerKey;
        SGPlayersManager.PlayerMe.Property.Gem = newUserGem;
    }
}
