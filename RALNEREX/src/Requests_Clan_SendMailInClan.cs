/*
 * Sends a message to the clan and stores the cooldown text from the reply on the cached clan info.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using System.Text;
using UnityEngine;

public class SendMailInClanRequest : SGUBaseRequest
{
    public string msg;
    public SendMailInClanRequest(string _message)
    {
        this.RequestType = RequestType.SEND_MAIL_IN_CLAN;
        msg = _message;
    }
}

public class SendMailInClanResponse : SGUBaseReceiveResponse
{
    public string timeMailCooldown;
    public SendMailInClanResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {
        // The cooldown is optional. With no bytes left it stays null, and Execute then writes null
        // into dtRefreshCountMail.
        if (reader.AvailableBytes > 0)
        {
            timeMailCooldown = reader.GetString();
        }
    }

    public override void Execute()
    {
        // Skipped when no clan info is cached.
        if (ADDataManager.myClanInfo != null)
        {
            ADDataManager.myClanInfo.dtRefreshCountMail = timeMailCooldown;
        }
    }
}
