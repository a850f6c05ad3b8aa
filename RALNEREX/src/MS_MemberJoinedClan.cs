/*
 * Records a member who joined a clan. If the member list is loaded, the entry is added or
 * overwritten and the self-join branch is skipped, even for the local player. Otherwise, when the
 * local player is the one joining, it builds memberMeInfo, loads clan info, drops that clan from
 * the search results and raises meJoinedIntoClan. OnMemberJoined fires in every case.
 */
using UnityEngine;
using System;
using RALNEREX.UnityNetwork;

public class MS_MemberJoinedClan : SGUBaseMessageFromServer
{
    public string clanId;
    public string clanName;
    public string memberPFId;
    public PFMemberInfoDetail memberInfo;

    public static Action<string, PFMemberInfoDetail> OnMemberJoined;

    public MS_MemberJoinedClan() { }

    public override void Process()
    {
        Debug.LogWarning("member " + memberPFId + " had joined clan");
        // The log reads memberInfo.nn, so a message without memberInfo stops processing here.
        Debug.LogWarning("memberInfo.nickname = " + memberInfo.nn);
        if (ADDataManager.myMembersInfo != null)
        {
            ADDataManager.myMembersInfo[memberPFId] = memberInfo;
        }
        else if (SGPlayersManager.PlayerMe.PlayFabId.Equals(memberPFId))
        {
            SGPlayersManager.PlayerMe.memberMeInfo = new PFClanMemberInfo();
            SGPlayersManager.PlayerMe.memberMeInfo.clanId = clanId;
            SGPlayersManager.PlayerMe.memberMeInfo.cn = clanName;
            ADDataManager.TryGetClanMeInfo();
            if (ADDataManager.searchClanResults != null
                && ADDataManager.searchClanResults.ContainsKey(clanId))
            {
                ADDataManager.searchClanResults.Remove(clanId);
            }

            if (ADDataManager.meJoinedIntoClan != null) ADDataManager.meJoinedIntoClan(clanId);
        }
        if (OnMemberJoined != null) OnMemberJoined(memberPFId, memberInfo);
    }
}
