/*
 * Carries a season version and week count; its Process changes no state.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class MS_ResetSeason : SGUBaseMessageFromServer
{
    public int version;
    public int weekCount;

    public MS_ResetSeason() { }

    public override void Process()
    {

    }
}
