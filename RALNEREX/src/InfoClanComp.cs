/*
 * Clan list entry with labels and a badge. On click it plays the tap sound and passes groupId and
 * groupName to OnClicked when a listener is attached.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class InfoClanComp : MonoBehaviour
{
    public Text lbClanName;
    public Text lbJoinType;
    public Text lbCountMembers;
    public Text lbTotalRankPoint;

    public Image iconBadge;

    [HideInInspector] public string groupId;
    [HideInInspector] public string groupName;

    public Action<string, string> OnClicked;

    public void OnClickedButton() {
        SfxController.Sound.MenuBtnTap();
        if (OnClicked != null) OnClicked(groupId, groupName);
    }
}
