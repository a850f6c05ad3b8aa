/*
 * Forwards the chest-opened event to its popup, showing rewards and marking the first opening
 * complete.
 */
using UnityEngine;

public class Chest3DCtrl : MonoBehaviour
{
    public PopupOpenChest refPopupOpenChest = null;

    public void ChestOpened()
    {
        refPopupOpenChest.OnShowReward();
        refPopupOpenChest.isCompleteFirstOpen = true;
    }
}
