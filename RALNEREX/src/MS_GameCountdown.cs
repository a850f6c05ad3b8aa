/*
 * Forwards the PvP countdown time in seconds to BattleNetworking.MsgGameCountdown.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class MS_GameCountdown : SGUBaseMessageFromServer
{
    public int time;

    public MS_GameCountdown() { }

    public override void Process()
    {
        ManualSingletonMono<BattleNetworking>.Instance.MsgGameCountdown(time);
    }
}
