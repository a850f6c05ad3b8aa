/*
 * Asks for the clan chat log with an empty request and replaces ADDataManager.myClanLogChat with
 * the list deserialized from the reply.
 */
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using System.Collections.Generic;
using UnityEngine;

public class GetClanChatRequest : SGUBaseRequest
{
    public GetClanChatRequest()
    {
        this.RequestType = RequestType.GET_CLAN_CHAT;
    }
}
public class GetClanChatResponse : SGUBaseReceiveResponse
{
    public List<ClanChatInfo> content;

    public GetClanChatResponse(int errorCode) : base(errorCode)
    {

    }
    public override void Read(NetDataReader reader)
    {

        if (reader.AvailableBytes > 0)
        {
            content = SerializeData.FromBinary<List<ClanChatInfo>>(reader.GetBytesWithLength());
        }
    }

    public override void Execute()
    {
        // Resetting to an empty list first means a reply with no payload leaves an empty, non-null
        // log instead of the previous messages.
        ADDataManager.myClanLogChat = new List<ClanChatInfo>();
        if (content != null)
        {
            ADDataManager.myClanLogChat = content;
        }
    }
}
