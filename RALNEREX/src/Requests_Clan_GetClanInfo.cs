/*
 * Requests a clan's details by group id and name and caches the reply in ADDataManager, but only
 * when the clan is the player's own. Read expects, in order: the group id, an online count, a
 * string array of online members, then length-prefixed blobs for clan info, members and, if bytes
 * remain, applications.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class GetClanInfoRequest : SGUBaseRequest
{
    public string groupId;
    public string groupName;
    public bool isMyClan;

    public GetClanInfoRequest(string _groupId, string _groupName, bool _isMyClan = false)
    {
        groupId = _groupId;
        groupName = _groupName;
        isMyClan = _isMyClan;
        this.RequestType = RequestType.GET_CLAN_INFO;
    }
}

public class GetClanInfoResponse : SGUBaseReceiveResponse
{
    public string groupId;
    public int countMemberOnline;
    public string[] membersOnline;
    public PFGroupObjectInfo clanInfo;
    public Dictionary<string, PFMemberInfoDetail> members;
    public Dictionary<string, PFMemberInfoDetail> applications;

    public GetClanInfoResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {
        groupId = reader.GetString();
        countMemberOnline = reader.GetInt();
        membersOnline = reader.GetStringArray();
        clanInfo = SerializeData.FromBinary<PFGroupObjectInfo>(reader.GetBytesWithLength());
        members = SerializeData.FromBinary<Dictionary<string, PFMemberInfoDetail>>(reader.GetBytesWithLength());
        if (reader.AvailableBytes > 0)
        {
            applications = SerializeData.FromBinary<Dictionary<string, PFMemberInfoDetail>>(reader.GetBytesWithLength());
        }
    }

    public override void Execute()
    {
        // The reply's groupId is compared with memberMeInfo.clanId. Looking up another clan
        // therefore fills this object but leaves the player's cached clan data untouched.
        if (clanInfo != null && (SGPlayersManager.PlayerMe.memberMeInfo != null && SGPlayersManager.PlayerMe.memberMeInfo.clanId.Equals(groupId)))
        {
            ADDataManager.myClanInfo = clanInfo;
            ADDataManager.countMemberOnline = countMemberOnline;
            ADDataManager.membersOnline = membersOnline.ToList();
            // Both maps are replaced with empty ones before the payload is checked. A null or
            // empty members or applications map thus clears the old cache rather than keeping
            // stale entries.
            ADDataManager.myMembersInfo = new Dictionary<string, PFMemberInfoDetail>();
            if (members != null && members.Count > 0)
            {
                ADDataManager.myMembersInfo = members;
            }
            ADDataManager.myApplicantsInfo = new Dictionary<string, PFMemberInfoDetail>();
            if (applications != null && applications.Count > 0)
            {
                ADDataManager.myApplicantsInfo = applications;
            }
        }
    }
}
