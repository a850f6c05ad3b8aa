/*
 * Clan leaderboard row that exposes labels, rank-change arrows and top-three sprites for a caller
 * to fill. This class itself only plays the tap sound on click and hands itself to OnSelected.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LeaderboardClanComp : MonoBehaviour
{
    public Text lbIndex;
    public Text lbClanName;
    public Text lbTotalRankPoint;
    public Text lbTotalMembers;
    public Text lbRankChanged;

    public GameObject rankUp;
    public GameObject rankDown;
    public GameObject highlightObj;

    public Image iconRank;
    public Image iconClan;
    public Image iconTop;
    public Sprite spTop1;
    public Sprite spTop2;
    public Sprite spTop3;
    public Sprite spNormal;

    /// <summary>
    /// pfId, groupId and groupName are not read here; listeners read them from the row passed to
    /// OnSelected.
    /// </summary>
    [HideInInspector] public string pfId;
    [HideInInspector] public string groupId;
    [HideInInspector] public string groupName;
    public Action<LeaderboardClanComp> OnSelected;

    public void OnClickedButton()
    {
        SfxController.Sound.MenuBtnTap();
        if(OnSelected != null)
            OnSelected(this);
    }
}
