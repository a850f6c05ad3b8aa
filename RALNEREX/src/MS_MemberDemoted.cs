/*
 * Applies a clan member's new role. It updates the local player's own role only when that player
 * is the member and is in a clan, then updates the cached member list if it holds that member.
 * OnMemberDemoted is raised even when neither cache changed.
 */
using UnityEngine;
using System;
using RALNEREX.UnityNetwork;

public class MS_MemberDemoted : SGUBaseMessageFromServer
{
    public string memberPFId;
    public int memberType;

    public static Action<string, int> OnMemberDemoted;

    public MS_MemberDemoted() { }

    public override void Process()
    {
        Debug.LogWarning("member " + memberPFId + " demoted to " + (ClanMemberType)memberType);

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

        if (OnMemberDemoted != null)
        {
            OnMemberDemoted(memberPFId, memberType);
        }

    }
}
