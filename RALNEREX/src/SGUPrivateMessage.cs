using System;

/// <summary>
/// A private chat line (packet 1201), sent and relayed as JSON; the server keeps the player's
/// private log of them (MS_UpdateLogChat).
/// </summary>
[Serializable]
public class SGUPrivateMessage
{
    public string sender;
    public string receiver;
    public string message;
}
