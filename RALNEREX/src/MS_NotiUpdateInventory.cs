/*
 * Reacts to an inventory-changed notice by fetching the full inventory and passing each item to
 * Inventory.AddItem. A failure only logs the error report.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;
using PlayFab;
using PlayFab.ClientModels;

public class MS_NotiUpdateInventory : SGUBaseMessageFromServer
{
    public MS_NotiUpdateInventory() { }

    public override void Process()
    {
        PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), (GetUserInventoryResult res) =>
        {
            for (int i = 0; i < res.Inventory.Count; i++)
            {
                SGPlayersManager.PlayerMe.Inventory.AddItem(res.Inventory[i]);
            }
        }, (PlayFabError err) =>
        {
            Debug.LogError( err.GenerateErrorReport() );
        }
        ); ;
    }
}
