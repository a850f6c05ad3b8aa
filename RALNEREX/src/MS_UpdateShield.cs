/*
 * Stores the shield index from the server and starts the shield countdown from the expiry time
 * string.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class MS_UpdateShield : SGUBaseMessageFromServer
{
    public int idx;
    public string timeExpired;

    public MS_UpdateShield() { }

    public override void Process()
    {
        SGPlayersManager.PlayerMe.idxReduceShield = idx;
        GlobalTimer.SetTimeShieldCountdown(timeExpired);
    }
}
