/*
 * Adds a clan applicant to the cached applicant list. It does so only when the list is loaded and
 * the pfId is new, so a repeat message keeps the first entry. OnNewApplicant is raised in all
 * cases.
 */
using UnityEngine;
using System;
using RALNEREX.UnityNetwork;

public class MS_NewApplicant : SGUBaseMessageFromServer
{
    public string pfId;
    public string entityId;
    public string nickname;
    public int level;
    public int rank;
    public int rankPoint;

    public static Action OnNewApplicant;

    public MS_NewApplicant() { }

    public override void Process()
    {
        Debug.LogWarning("New Applicant ne: " + pfId);
        if (ADDataManager.myApplicantsInfo != null
            && !ADDataManager.myApplicantsInfo.ContainsKey(pfId))
        {
            ADDataManager.myApplicantsInfo[pfId] = new PFMemberInfoDetail()
            {
                eId = entityId,
                nn = nickname,
                lv = level,
                r = rank,
                rp = rankPoint
            };
        }

        if (OnNewApplicant != null) OnNewApplicant();
    }
}
