using System;

/// <summary>
/// A global chat line (packet 1200), sent and relayed as JSON.
/// </summary>
[Serializable]
public class SGUPublicMessage
{
    public PFLogChatInfo content;
}
