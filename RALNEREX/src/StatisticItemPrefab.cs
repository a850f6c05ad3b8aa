using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One character or ability in the profile's statistics list; tapping a character shows its
/// statistics.
/// </summary>
public class StatisticItemPrefab : MonoBehaviour
{
    public Image imageIcon;
    public Image imageBorder;
    public Text textLevel;
    public int itemId;
    public PopupUserProfileUI popupUserProfileUI;

    public void OnClickItem()
    {
        SfxController.Sound.MenuBtnTap();
        if (popupUserProfileUI != null)
            popupUserProfileUI.LoadStatisticCharacterInfo(itemId);
    }
}
