/*
 * Sends the name, description, rank point requirement, join type, logo and location for a new
 * clan. The reply gives the player's gold after the cost, and Execute records that balance and
 * reports the amount spent to analytics.
 */
using LiteNetLib.Utils;
using System.Text;
using RALNEREX.UnityNetwork;
using UnityEngine;

public class CreateClanRequest : SGUBaseRequest
{
    public string clanName;
    public string clanDesc;
    public int rankPointRequired;
    public int joinType;
    public int logoId;
    public string location;

    public CreateClanRequest(string _clanName, string _clanDesc, int _rankPointRequired, int _joinType, int _logoId = 0, string _location = "EN")
    {
        clanName = _clanName;
        clanDesc = _clanDesc;
        joinType = _joinType;
        logoId = _logoId;
        location = _location;
        rankPointRequired = _rankPointRequired;
        this.RequestType = RequestType.CREATE_CLAN;
    }
}

public class CreateClanResponse : SGUBaseReceiveResponse
{
    public int incrementId;
    public int newUserGold;
    public string adminId;
    public string groupId;
    public CreateClanResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {
        incrementId = reader.GetInt();
        newUserGold = reader.GetInt();
        adminId = reader.GetString();
        groupId = reader.GetString();
    }

    public override void Execute()
    {
        // The cost is the absolute gap between the old and new gold, read before the balance is
        // overwritten. For example, 5000 held and 4000 returned gives 1000; swapping these two
        // lines would report 0.
        var priceSpend = Mathf.Abs(SGPlayersManager.PlayerMe.Property.Gold - newUserGold);
        SGPlayersManager.PlayerMe.Property.Gold = newUserGold;
        ADAnalytic.SpendVirtualCurrency("Create Clan", string.Empty, string.Empty, "GO", "Coin", priceSpend);
    }
}
