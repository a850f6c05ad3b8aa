/*
 * Carries the PVE battle result and forwards it to BattleNetworking.MsgEndBattlePVE.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class MS_EndBattlePVE : SGUBaseMessageFromServer
{
    public int resultBattle;

    public MS_EndBattlePVE() { }

    public override void Process()
    {
        ManualSingletonMono<BattleNetworking>.Instance.MsgEndBattlePVE(resultBattle);
    }
}
