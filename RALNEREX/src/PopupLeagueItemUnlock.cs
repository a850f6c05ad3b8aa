/*
 * Shows the league arenas in a recycled scrolling list, with one entry per record in
 * ConfigLeagueMatch.ListArenaInfo. Init sizes the list from that collection and registers
 * OnGetItemByIndex, which the list view calls to get a row for an index and fill it from the arena
 * record at that position. Shown calls the main menu's ActiveTopRenders with false and hides the
 * user profile UI. Hidden opens the leaderboard popup. The arrow buttons jump the panel to an item
 * that is currently on screen.
 */
using SuperScrollView;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PopupLeagueItemUnlock : UIDialog
{
    public GameObject content;
    public LeagueItemUnlockComp itemPrefab;
    public ScrollRect scrollRect;

    public LoopListView2 mLoopListView;

    #region Override

    public override void Init()
    {
        base.Init();
        itemPrefab.gameObject.SetActive(false);
        // The item count is taken once, from the size of ListArenaInfo at this moment; nothing
        // here resizes the list if that collection changes later.
        mLoopListView.InitListView(ConfigLeagueMatch.ListArenaInfo.Count, OnGetItemByIndex);

    }

    public override void Shown()
    {
        base.Shown();
        if (MainMenuUI.instance != null)
            MainMenuUI.instance.ActiveTopRenders(false);
        if (UserProfileUI.instance != null)
            UserProfileUI.instance.gameObject.SetActive(false);
    }

    public override void Hidden()
    {
        base.Hidden();
        // Closing this popup always opens the leaderboard dialog, with no parameter.
        UIManager.ShowDialog(UIDialogName.PopupLeaderBoard, null);

    }

    #endregion

    #region LoopListView

    #region Event Handler

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0 || index >= ConfigLeagueMatch.ListArenaInfo.Count)
        {
            return null;
        }
        // ElementAt walks the collection in its enumeration order, so rows appear in that order,
        // and each call walks up to the requested index.
        LeagueArenaInfo arenaInfo = ConfigLeagueMatch.ListArenaInfo.ElementAt(index).Value;
        if (arenaInfo == null)
        {
            return null;
        }
        // The row comes from the list view by prefab name and may be a reused one, so LoadUIComp
        // refills it on every call.
        LoopListViewItem2 item = listView.NewListViewItem("LeagueArenaPrefab");
        LeagueItemUnlockComp itemScript = item.GetComponent<LeagueItemUnlockComp>();
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }
        if (arenaInfo != null)
        {
            itemScript.LoadUIComp(arenaInfo);
            itemScript.gameObject.SetActive(true);
        }
        return item;
    }
    #endregion
    #endregion

    #region Main Methods

    public void OnClickedArrow(int step)
    {
        SfxController.Sound.MenuBtnTap();
        if (step > 0)
        {
            // When step is positive, the scan runs from the last index down and moves the panel to
            // the highest-index item now shown. For example, if items 3 to 5 are visible, the
            // panel moves to item 5. If no item is shown, nothing moves.
            for (int i = ConfigLeagueMatch.ListArenaInfo.Count - 1; i >= 0; i--)
            {
                LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(i);
                if (item != null)
                {
                    if (i < ConfigLeagueMatch.ListArenaInfo.Count)
                    {
                        mLoopListView.MovePanelToItemIndex(i, 0);
                    }
                    break;
                }
            }
        }
        else
        {
            // Otherwise the scan runs upward from 0 and moves the panel to the lowest-index item
            // now shown.
            for (int i = 0; i < ConfigLeagueMatch.ListArenaInfo.Count; i++)
            {
                LoopListViewItem2 item = mLoopListView.GetShownItemByItemIndex(i);
                if (item != null)
                {
                    if (i >= 0)
                    {
                        mLoopListView.MovePanelToItemIndex(i, 0);
                    }
                    break;
                }
            }
        }
    }

    #endregion Main Methods
}
