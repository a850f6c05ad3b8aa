/*
 * Overwrites the player's gold, gem, Material1 and tower key with the server's values, replacing
 * them rather than adding to them.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class MS_SyncVirtualCurrency : SGUBaseMessageFromServer
{
    public int userGold;
    public int usergem;
    public int material;
    public int towerKey;

    public MS_SyncVirtualCurrency() { }
    public override void Process()
    {
        SGPlayersManager.PlayerMe.Property.Gold = userGold;
        SGPlayersManager.PlayerMe.Property.Gem = usergem;
        SGPlayersManager.PlayerMe.Property.Material1 = material;
        SGPlayersManager.PlayerMe.Property.TowerKey = towerKey;
    }
}
