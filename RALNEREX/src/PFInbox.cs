using System.Collections.Generic;
using System;

/// <summary>
/// The player's inbox (user data "Inbox").
/// </summary>
[Serializable]
public class PFInbox
{
    public List<PFInboxDetail> listInboxes = new List<PFInboxDetail>();
}
