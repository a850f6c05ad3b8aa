/*
 * One chat line view with the sender's name, clan, rank, message, time and donate components. A
 * click plays the tap sound and passes this line to OnSelected. The hidden id and flag fields are
 * for whichever code handles the selection.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class LineChatItemComp : MonoBehaviour
{
  public GameObject panelClan;
  public GameObject panelMemberType;
  public GameObject highlightGO;
  public GameObject requestDonateGO;
  public Text lbNickname;
  public Text lbClanName;
  public Text lbMemberType;
  public Text lbMessage;
  public Text lbTime;
  public Image iconRank;
  public Image iconClan;

  [Header("Donate Components")]
  public GameObject abilityDonateGO;
  public AbilityDonateComp donateComp;

  public System.Action<LineChatItemComp> OnSelected;

  [HideInInspector]
  public string playFabId;
  [HideInInspector]
  public string groupId;
  [HideInInspector]
  public string groupName;
  [HideInInspector]
  public bool isGlobalChat;
  [HideInInspector]
  public bool sentInvitation;

  /// <summary>
  /// Wired to the line's button. The sound plays even when no OnSelected handler is attached.
  /// </summary>
  public void OnClickedButton()
  {
    SfxController.Sound.MenuBtnTap();
    if (OnSelected != null)
    {
      OnSelected.Invoke(this);
    }
  }
}
