/*
 * Appends a donation request to the clan chat log, creating the list on first use. If the chat UI
 * exists, any earlier item from the same sender for the same dInfo.cId is removed before the new
 * one is added, so info.dInfo must be set.
 */
using RALNEREX.UnityNetwork;
using System.Collections.Generic;

public class MS_NewDonationRequest : SGUBaseMessageFromServer
{
    public ClanChatInfo info;

    public MS_NewDonationRequest() { }

    public override void Process()
    {
        if(ADDataManager.myClanLogChat == null)
        {
            ADDataManager.myClanLogChat = new List<ClanChatInfo>();
        }

        ADDataManager.myClanLogChat.Add(info);

        if (ManualSingletonMono<MainChatUI>.IsInstanceValid())
        {
            ManualSingletonMono<MainChatUI>.Instance.FindAndRemoveSameDonateAbility(info.s, info.dInfo.cId);
            ManualSingletonMono<MainChatUI>.Instance.AddClanChatGameObject(info);
        }
    }
}
