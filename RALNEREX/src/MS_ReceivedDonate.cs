using RALNEREX.UnityNetwork;

/// <summary>
/// Another member donated to one of the clan's open requests: the request dId now holds
/// numCardReceived cards.
/// </summary>
public class MS_ReceivedDonate : SGUBaseMessageFromServer
{
    public string dId;
    public int numCardReceived;

    public MS_ReceivedDonate() { }

    public override void Process()
    {
        if (ADDataManager.myClanLogChat != null)
        {
            foreach (ClanChatInfo info in ADDataManager.myClanLogChat)
            {
                if (info.dInfo != null && info.dInfo.dId == dId)
                {
                    info.dInfo.cr = numCardReceived;
                }
            }
        }
        if (ManualSingletonMono<MainChatUI>.IsInstanceValid())
        {
            ManualSingletonMono<MainChatUI>.Instance.FindUpdateCardReceived(dId, numCardReceived);
        }
    }
}
