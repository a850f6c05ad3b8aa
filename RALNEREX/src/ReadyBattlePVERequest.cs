/*
 * Tells the server the player is ready for a PVE battle.
 */
using RALNEREX.UnityNetwork;

public class ReadyBattlePVERequest : SGUBaseRequest
{
    public ReadyBattlePVERequest()
    {
        RequestType = RequestType.READY_BATTLE_PVE;
    }
}
