/*
 * Sends new clan settings (description, join type, badge, rank point requirement and location)
 * and, on reply, copies the echoed values into ADDataManager.myClanInfo.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using System.Text;
using UnityEngine;

public class ChangeClanSettingRequest : SGUBaseRequest
{
    public string description;
    public int joinType;
    public int badgeId;
    public int rankPointRequired;
    public string location;

    public ChangeClanSettingRequest(string _description, int _rankPointRequired, int _joinType, int _badgeId = 0, string _location = "EN")
    {
        description = _description;
        joinType = _joinType;
        badgeId = _badgeId;
        location = _location;
        rankPointRequired = _rankPointRequired;
        this.RequestType = RequestType.CHANGE_CLAN_SETTING;
    }
}

public class ChangeClanSettingResponse : SGUBaseReceiveResponse
{
    public string description;
    public int joinType;
    public int badgeId;
    public int rankPointRequired;
    public string location;

    public ChangeClanSettingResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {
        description = reader.GetString();
        joinType = reader.GetInt();
        badgeId = reader.GetInt();
        rankPointRequired = reader.GetInt();
        location = reader.GetString();
    }

    public override void Execute()
    {
        // Writes jt, desc, lg and rp from the reply and resets cw to 0; the location read in Read
        // is not written. myClanInfo must already exist.
        ADDataManager.myClanInfo.jt = joinType;
        ADDataManager.myClanInfo.desc = description;
        ADDataManager.myClanInfo.lg = badgeId;
        ADDataManager.myClanInfo.cw = 0;
        ADDataManager.myClanInfo.rp = rankPointRequired;
    }
}
