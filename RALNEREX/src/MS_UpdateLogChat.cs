/*
 * Replaces the stored global and private chat logs on SGUNet and marks global chat as initialized.
 * If the chat UI exists, it is then rebuilt, and without the UI the data simply stays on SGUNet.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;
using System.Collections.Generic;

public class MS_UpdateLogChat : SGUBaseMessageFromServer
{
    public PFLogChatCollection globalLogChat;
    public List<SGUPrivateMessage> privateLogChat;
    
    public MS_UpdateLogChat() { }

    public override void Process()
    {
        ManualSingletonMono<SGUNet>.Instance.globalLogChat = globalLogChat;
        ManualSingletonMono<SGUNet>.Instance.privateLogChat = privateLogChat;
        SGUNet.globalChatInitialized = true;
        if (ManualSingletonMono<MainChatUI>.IsInstanceValid()) ManualSingletonMono<MainChatUI>.Instance.InitGlobalChatUI();
    }
}
