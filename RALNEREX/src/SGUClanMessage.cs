using System;

/// <summary>
/// A clan chat line (packet 1202), sent and relayed as JSON to the members of the sender's clan.
/// </summary>
[Serializable]
public class SGUClanMessage
{
    public string senderId;
    public ClanChatInfo content;
}
