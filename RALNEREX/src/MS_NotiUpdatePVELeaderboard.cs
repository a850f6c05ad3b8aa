/*
 * Sets the PVE leaderboard popup's static request flag. No data is fetched in this handler.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;
using PlayFab;
using PlayFab.ClientModels;


public class MS_NotiUpdatePVELeaderboard : SGUBaseMessageFromServer
{
    public MS_NotiUpdatePVELeaderboard() { }

    public override void Process()
    {
        Debug.Log("Noti Update PVE Leaderboard ne");
        PopupPVELeaderboard.requestGetPVELeaderboard = true;
    }
}
