/*
 * Handles a server notice by asking PlayFab for only the COMMON key of the player's read-only
 * data. When the key is present, its value goes to UpdateCommonData. A missing key changes
 * nothing, and a failed call is only logged.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;

/// <summary>
/// The server changed the player's COMMON read-only data; it is read again from PlayFab.
/// </summary>
public class MS_NotiUpdateCommonData : SGUBaseMessageFromServer
{
    public MS_NotiUpdateCommonData() { }

    public override void Process()
    {
        GetUserDataRequest request = new GetUserDataRequest
        {
            PlayFabId = SGPlayersManager.PlayerMe.PlayFabId,
            Keys = new List<string> { "COMMON" }
        };
        PlayFabClientAPI.GetUserReadOnlyData(request, (GetUserDataResult res) => {
            if (res.Data.ContainsKey("COMMON"))
            {
                SGPlayersManager.PlayerMe.UpdateCommonData(res.Data["COMMON"].Value);
            }
        }, (error) => {
            Debug.LogError(error.GenerateErrorReport());
        }, null, null);
    }
}
