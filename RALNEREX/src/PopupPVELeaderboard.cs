/*
 * Shows the PVE leaderboard in a recycling scroll list. Awake sets the static flag, and OnEnable
 * fetches from the server only while that flag is set; a successful reply clears it and stores the
 * rows. Rows with a zero stat value are removed. The list view is then either initialised the
 * first time or given the new count. The view calls OnGetItemByIndex for each visible row to fill
 * a pooled item.
 */
using System.Collections.Generic;
using UnityEngine;
using SuperScrollView;

public class PopupPVELeaderboard : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance of this popup.
    /// </summary>
    public static bool requestGetPVELeaderboard = false;
    private List<PFLeaderboardPVEInfo> pveLeaderboard;
    public LoopListView2 mLoopListView;
    bool initializedView = false;

    void Awake()
    {
        requestGetPVELeaderboard = true;
    }

    void OnEnable()
    {
        RequestPVELeaderboard();
    }

    public void RequestPVELeaderboard()
    {
        if (requestGetPVELeaderboard)
        {
            ManualSingletonMono<SGUNet>.Instance.Request<GetPVELeaderboardResponse>(
                new GetPVELeaderboardRequest(),
                (res, state, unit) =>
                {
                    // A failed or incomplete reply leaves the flag set, so the next OnEnable tries
                    // again.
                    if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed &&
                        res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.OK)
                    {
                        requestGetPVELeaderboard = false;
                        pveLeaderboard = res.pveLeaderboard;
                        InitPVELeaderboard();
                    }
                });
        }
    }

    void InitPVELeaderboard()
    {
        if (pveLeaderboard == null)
        {
            pveLeaderboard = new List<PFLeaderboardPVEInfo>();
        }
        // The filtering runs before the count is handed to the view, so view indices match list
        // indices.
        RemoveUserLeaderboard();
        if (initializedView == false)
        {
            // InitListView is called only once per instance; later refreshes only change the item
            // count.
            mLoopListView.InitListView(pveLeaderboard.Count, OnGetItemByIndex);
            initializedView = true;
        }
        else
        {
            mLoopListView.SetListItemCount(pveLeaderboard.Count, false);
        }
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // The view may ask for indices outside the filtered list; returning null yields no item.
        if (index < 0 || index >= pveLeaderboard.Count)
            return null;

        PFLeaderboardPVEInfo pfData = pveLeaderboard[index];
        if (pfData == null)
            return null;

        LoopListViewItem2 item = listView.NewListViewItem("LinePlayer");
        PVELeaderboardItemComp itemComp = item.GetComponent<PVELeaderboardItemComp>();

        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }
        if (pfData != null)
        {
            itemComp.pfId = pfData.playFabId;
            itemComp.groupId = pfData.clanId;
            // idxTowerLevel is zero-based, so an index of 0 is shown as rank 1.
            itemComp.lbIndex.text = (pfData.idxTowerLevel + 1).ToString();
            itemComp.lbNickname.text = pfData.displayName;
            itemComp.lbClanName.text = pfData.clanName;
            itemComp.lbLevel.text = pfData.level.ToString();
            itemComp.lbTowerLevel.text = pfData.statValue.ToString();
            // The label shows the size of the change, and the arrows show its direction. A change
            // of -3 shows "3" with the down arrow; a change of 0 hides the label and both arrows.
            itemComp.lbTowerLevelChanged.text = Mathf.Abs(pfData.towerLevelChanged).ToString();
            itemComp.towerLevelUp.SetActive(pfData.towerLevelChanged > 0);
            itemComp.towerLevelDown.SetActive(pfData.towerLevelChanged < 0);
            itemComp.lbTowerLevelChanged.gameObject.SetActive(pfData.towerLevelChanged != 0);
            itemComp.iconClan.sprite = SGResourceManager.LoadIconClan(pfData.badgeId);
            // The clan icon is hidden for players whose clan name is null or empty.
            itemComp.iconClan.gameObject.SetActive(!string.IsNullOrEmpty(pfData.clanName));

            // Pooled items are reused, so removing the handler before adding it keeps exactly one
            // subscription per item.
            itemComp.OnSelected -= OnSelectedItemLeaderboard;
            itemComp.OnSelected += OnSelectedItemLeaderboard;

            itemComp.gameObject.SetActive(true);
        }
        return item;
    }

    void RemoveUserLeaderboard()
    {
        for (int i = 0; i < pveLeaderboard.Count; i++)
        {
            // After RemoveAt, the next entry moves into slot i, so i is stepped back to check it.
            // For example, with values [5,0,0,7], index 1 is removed twice and 7 remains at index
            // 1.
            if (pveLeaderboard[i].statValue == 0)
            {
                pveLeaderboard.RemoveAt(i);
                i--;
            }
        }
    }

    void OnSelectedItemLeaderboard(PVELeaderboardItemComp leaderboardItemComp)
    {
    }

    public void OnClickButtonClose()
    {
        SfxController.Sound.BtnCancel();
        gameObject.SetActive(false);
    }
}
