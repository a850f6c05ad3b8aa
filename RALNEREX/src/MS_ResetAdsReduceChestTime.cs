/*
 * Resets the player's count of ads used to reduce chest time to zero.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class MS_ResetAdsReduceChestTime : SGUBaseMessageFromServer
{
    public MS_ResetAdsReduceChestTime() { }

    public override void Process()
    {
        SGPlayersManager.PlayerMe.AdsCountReduceTimeChest = 0;
    }
}
