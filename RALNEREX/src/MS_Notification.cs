/*
 * Shows the server's message text as a system notification through UIManager.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class MS_Notification : SGUBaseMessageFromServer
{
    public string message;

    public MS_Notification() { }

    public override void Process()
    {
        UISingleton<UIManager>.Instance.AddNotifyMessage(message, UINotification.NotificationType.System);
    }
}
