/*
 * Fills one player leaderboard row from a PFLeaderboardInfo and reports clicks through OnSelected.
 * For the local player (isPlayerMe, which the caller sets before LoadUIComp), the nickname, clan,
 * level and rank icon come from SGPlayersManager.PlayerMe instead of the record.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LeaderboardItemComp : MonoBehaviour
{
    public Text lbIndex;
    public Text lbRankPoint;
    public Text lbNickname;
    public Text lbClanName;
    public Text lbLevel;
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

    [HideInInspector] public string pfId;
    [HideInInspector] public string groupId;
    [HideInInspector] public string groupName;
    [HideInInspector] public bool isPlayerMe;
    public Action<LeaderboardItemComp> OnSelected;

    public void LoadUIComp(PFLeaderboardInfo info) {
        pfId = info.playFabId;
        groupId = info.clanId;
        groupName = info.clanName;

        // idxRank is zero-based. Positions 1 to 100 are printed (idxRank 99 shows "100"); anything
        // beyond shows "--".
        lbIndex.text = info.idxRank + 1 <= 100 ? (info.idxRank+1).ToString() : "--";
        // Indices 0, 1 and 2 get the top-one, top-two and top-three sprites; every other index
        // gets spNormal.
        iconTop.sprite = info.idxRank == 0 ? spTop1 : info.idxRank == 1 ? spTop2 : info.idxRank == 2 ? spTop3 : spNormal;
        
        if (isPlayerMe) {
            lbNickname.text = SGPlayersManager.PlayerMe.Nickname;
            lbClanName.text = SGPlayersManager.PlayerMe.joinedClan ? SGPlayersManager.PlayerMe.memberMeInfo.cn : string.Empty;
            lbLevel.text = SGPlayersManager.PlayerMe.Level.ToString();
        } else {
            lbNickname.text = info.displayName;
            lbClanName.text = info.clanName;
            lbLevel.text = info.level.ToString();
        }

        lbRankPoint.text = info.statValue.ToString();
        // Only the magnitude is printed, and the arrows show the direction. For example, -3 shows
        // "3" with rankDown, while 0 hides the label and both arrows.
        lbRankChanged.text = Mathf.Abs(info.rankChanged).ToString();
        rankUp.SetActive(info.rankChanged > 0);
        rankDown.SetActive(info.rankChanged < 0);
        lbRankChanged.gameObject.SetActive(info.rankChanged != 0);

        iconRank.sprite = isPlayerMe ? SGResourceManager.LoadIconRankMini(SGPlayersManager.PlayerMe.Rank) : SGResourceManager.LoadIconRankMini(info.rank);
        iconClan.sprite = SGResourceManager.LoadIconClan(info.badgeId);
        // The clan badge shows only when the record has a clan name, even for the local player.
        iconClan.gameObject.SetActive(!string.IsNullOrEmpty(info.clanName));
    }

    /// <summary>
    /// Unlike the other rows, this handler plays no tap sound.
    /// </summary>
    public void OnClickedButton()
    {
        if(OnSelected != null)
            OnSelected(this);
    }
}
