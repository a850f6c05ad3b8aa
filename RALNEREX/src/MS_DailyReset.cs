/*
 * Handles the server's daily reset. It starts an asynchronous read of the player's read-only
 * COMMON data, then zeroes Donation and requests server time at once, without waiting for that
 * read to finish.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;

public class MS_DailyReset : SGUBaseMessageFromServer
{
    public MS_DailyReset() { }
    public override void Process()
    {
        var keys = new List<string>();
        keys.Add("COMMON");

        GetUserDataRequest request = new GetUserDataRequest
        {
            PlayFabId = SGPlayersManager.PlayerMe.PlayFabId,
            Keys = keys
        };

        PlayFabClientAPI.GetUserReadOnlyData(request, (GetUserDataResult res) => {
            // The result must contain a COMMON entry; its Value string is handed to
            // UpdateCommonData.
            SGPlayersManager.PlayerMe.UpdateCommonData(res.Data["COMMON"].Value);
        }, (error) => {
            Debug.LogError(error.GenerateErrorReport());
        }, null, null);

        SGPlayersManager.PlayerMe.Donation = 0;
        GlobalTimer.GetServerTime();
    }
}
