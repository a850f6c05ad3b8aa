/*
 * Mirrors the demotion handler. It sets the local player's role when that player is the member and
 * in a clan, updates the cached member entry if present, and always raises OnMemberPromoted.
 */
using UnityEngine;
using System;
using RALNEREX.UnityNetwork;

public class MS_MemberPromoted : SGUBaseMessageFromServer
{
    public string memberPFId;
    public int memberType;

    public static Action<string, int> OnMemberPromoted;

    public MS_MemberPromoted() { }

    public override void Process()
    {
        Debug.LogWarning("member " + memberPFId + " promoted to " + (ClanMemberType)memberType);

        if (SGPlayersManager.PlayerMe.PlayFabId.Equals(memberPFId)
            && SGPlayersManager.PlayerMe.joinedClan)
        {
            SGPlayersManager.PlayerMe.memberMeInfo.mt = memberType;
        }

        if (ADDataManager.myMembersInfo != null
            && ADDataManager.myMembersInfo.ContainsKey(memberPFId))
        {
            ADDataManager.myMembersInfo[memberPFId].mt = memberType;
        }

        if (OnMemberPromoted != null)
        {
            OnMemberPromoted(memberPFId, memberType);
        }
    }
}
