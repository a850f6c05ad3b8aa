/*
 * Applies a clan settings change pushed by the server. Subscribers to OnChangeSetting get the raw
 * values before the cached clan info is updated, so they see the old values in myClanInfo.
 */
using UnityEngine;
using System;
using RALNEREX.UnityNetwork;

public class MS_ChangedClanSetting : SGUBaseMessageFromServer
{
    public string description;
    public int joinType;
    public int badgeId;
    public int rankPointRequired;
    public string location;

    public static Action<string, int, int, int, string> OnChangeSetting;

    public MS_ChangedClanSetting() { }

    public override void Process()
    {
        Debug.LogWarning("Changed clan setting ne");
        if (OnChangeSetting != null)
        {
            OnChangeSetting(description, joinType, badgeId, rankPointRequired, location);
        }

        // The cache is written only if the clan info is already loaded, with the fields mapped to
        // desc, jt, lc, lg and rp.
        if (ADDataManager.myClanInfo != null)
        {
            ADDataManager.myClanInfo.desc = description;
            ADDataManager.myClanInfo.jt = joinType;
            ADDataManager.myClanInfo.lc = location;
            ADDataManager.myClanInfo.lg = badgeId;
            ADDataManager.myClanInfo.rp = rankPointRequired;
        }
    }
}
