/*
 * Sends an invitation action for a group id and player id. When an invitation is accepted, the
 * returned clan becomes the player's own. Read takes the action and group id, then up to two
 * optional blobs, clan info and members, each read only while bytes remain.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class InvitationClanRequest : SGUBaseRequest
{
    public int action;
    public string groupIdtoJoin;
    public string pfId;

    public InvitationClanRequest(ClanAction _action, string _groupId, string _pfId)
    {
        action = (int)_action;
        pfId = _pfId;
        groupIdtoJoin = _groupId;
        this.RequestType = RequestType.INVITATION_CLAN;
    }
}
public class InvitationClanResponse : SGUBaseReceiveResponse
{
    public int action;
    public string groupId;
    public PFGroupObjectInfo clanInfo;
    public Dictionary<string, PFMemberInfoDetail> members;

    public InvitationClanResponse(int errorCode) : base(errorCode)
    {
    }

    public override void Read(NetDataReader reader)
    {
        action = reader.GetInt();
        groupId = reader.GetString();
        if (reader.AvailableBytes > 0)
        {
            clanInfo = SerializeData.FromBinary<PFGroupObjectInfo>(reader.GetBytesWithLength());
        }
        if (reader.AvailableBytes > 0)
        {
            members = SerializeData.FromBinary<Dictionary<string, PFMemberInfoDetail>>(reader.GetBytesWithLength());
        }
    }

    public override void Execute()
    {
        // Only ACCEPT with clan info present changes state. The member map is emptied first, so a
        // missing list leaves it empty. memberMeInfo is then rebuilt with the group id, the clan's
        // cn and mt 0.
        if (action == (int)ClanAction.ACCEPT && clanInfo != null)
        {
            ADDataManager.myClanInfo = clanInfo;
            ADDataManager.myMembersInfo = new Dictionary<string, PFMemberInfoDetail>();
            if (members != null && members.Count > 0)
            {
                ADDataManager.myMembersInfo = members;
            }
            SGPlayersManager.PlayerMe.memberMeInfo = new PFClanMemberInfo();
            SGPlayersManager.PlayerMe.memberMeInfo.clanId = groupId;
            SGPlayersManager.PlayerMe.memberMeInfo.cn = clanInfo.cn;
            SGPlayersManager.PlayerMe.memberMeInfo.mt = 0;
        }
    }
}
