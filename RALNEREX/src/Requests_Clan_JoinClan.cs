/*
 * Asks to join a clan by group id. If the reply's sentInvitation flag is set, Execute returns at
 * once and nothing local changes. Otherwise the returned clan, online count and members go to
 * ADDataManager, memberMeInfo is rebuilt with the group id, the clan's cn and mt 0, and
 * meJoinedIntoClan is raised with the group id.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class JoinClanRequest : SGUBaseRequest
{
    public string groupId;

    public JoinClanRequest(string _groupId)
    {
        groupId = _groupId;
        this.RequestType = RequestType.JOIN_CLAN;
    }
}

public class JoinClanResponse : SGUBaseReceiveResponse
{
    public string groupId;
    public int memberOnline;
    public bool sentInvitation;
    public PFGroupObjectInfo clanInfo;
    public Dictionary<string, PFMemberInfoDetail> members;
    public JoinClanResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {
        groupId = reader.GetString();
        memberOnline = reader.GetInt();
        sentInvitation = reader.GetBool();
        // One remaining-bytes check guards both blobs, so clan info and members are read together
        // or not at all.
        if (reader.AvailableBytes > 0)
        {
            clanInfo = SerializeData.FromBinary<PFGroupObjectInfo>(reader.GetBytesWithLength());
            members = SerializeData.FromBinary<Dictionary<string, PFMemberInfoDetail>>(reader.GetBytesWithLength());
        }
    }

    public override void Execute()
    {
        if (sentInvitation)
        {
            return;
        }
        ADDataManager.myClanInfo = clanInfo;
        ADDataManager.countMemberOnline = memberOnline;
        ADDataManager.myMembersInfo = new Dictionary<string, PFMemberInfoDetail>();
        if (members != null && members.Count > 0)
        {
            ADDataManager.myMembersInfo = members;
        }
        SGPlayersManager.PlayerMe.memberMeInfo = new PFClanMemberInfo();
        SGPlayersManager.PlayerMe.memberMeInfo.clanId = groupId;
        SGPlayersManager.PlayerMe.memberMeInfo.cn = clanInfo.cn;
        SGPlayersManager.PlayerMe.memberMeInfo.mt = 0;

        // The callback runs last, after all local state is set, so its listeners see the new clan.
        if (ADDataManager.meJoinedIntoClan != null)
        {
            ADDataManager.meJoinedIntoClan(groupId);
        }
    }
}
