/*
 * Carries a battle pass version and week count; its Process changes no state.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class MS_WeeklyBattlePass : SGUBaseMessageFromServer
{
    public int version;
    public int weekCount;

    public MS_WeeklyBattlePass() { }

    public override void Process()
    {

    }
}
