using System.Collections.Generic;
using System;

/// <summary>
/// The global chat log.
/// </summary>
[Serializable]
public class PFLogChatCollection
{
    public List<PFLogChatInfo> logs = new List<PFLogChatInfo>();
}
