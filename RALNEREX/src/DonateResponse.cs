using System.Collections.Generic;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

/// <summary>
/// Reply to DonateRequest. REQUEST: logChatInfo is the new request line of the clan chat. DONATE:
/// numCardReceived is the request's new card count; the donor gave one card of userAbilityId. Both
/// carry the player's daily donation count as the server keeps it.
/// </summary>
public class DonateResponse : SGUBaseReceiveResponse
{
    public int numCardReceived;
    public int userAbilityId;
    public int userDonation;
    public ClanChatInfo logChatInfo;

    public DonateResponse(int errorCode) : base(errorCode) { }

    public override void Read(NetDataReader reader)
    {
        numCardReceived = reader.GetInt();
        userAbilityId = reader.GetInt();
        userDonation = reader.GetInt();
        if (reader.AvailableBytes > 0)
        {
            logChatInfo = SerializeData.FromBinary<ClanChatInfo>(reader.GetBytesWithLength());
        }
    }

    public override void Execute()
    {
        SGPlayersManager.PlayerMe.Donation = userDonation;
        if (logChatInfo == null && SGPlayersManager.PlayerMe.Inventory.listAbility.ContainsKey(userAbilityId))
        {
            SGPlayersManager.PlayerMe.Inventory.listAbility[userAbilityId].Exp--;
        }
        if (logChatInfo != null)
        {
            if (ADDataManager.myClanLogChat == null)
            {
                ADDataManager.myClanLogChat = new List<ClanChatInfo>();
            }
            ADDataManager.myClanLogChat.Add(logChatInfo);
        }
    }
}
