/*
 * Carries the PvP battle result and forwards it to BattleNetworking.MsgEndBattle.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class MS_EndBattle : SGUBaseMessageFromServer
{
    public int resultBattle;

    public MS_EndBattle() { }

    public override void Process()
    {
        ManualSingletonMono<BattleNetworking>.Instance.MsgEndBattle(resultBattle);
    }
}
