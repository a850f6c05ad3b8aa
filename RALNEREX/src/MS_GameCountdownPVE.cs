/*
 * Forwards the PVE countdown time in seconds to BattleNetworking.MsgGameCountdownPVE.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class MS_GameCountdownPVE : SGUBaseMessageFromServer
{
    public int time;

    public MS_GameCountdownPVE() { }

    public override void Process()
    {
        ManualSingletonMono<BattleNetworking>.Instance.MsgGameCountdownPVE(time);
    }
}
