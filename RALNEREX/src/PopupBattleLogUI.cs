/*
 * Dialog that lists the local player's attack or defense battle logs in a LoopListView2 virtual
 * list. The attack toggle picks which of the player's collections is shown. The list builds rows
 * on demand through OnGetItemByIndex, which reads the battleLogs field. The first load initializes
 * the list with that callback; later loads only change the item count and refresh the visible
 * rows. Opening the dialog clears the player's battle-log notification flag and raises the update
 * event, and the static reupdateLog flag makes Shown reload the list.
 */
using PlayFab.Json;
using PlayFab.ClientModels;
using PlayFab;
using System;
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class PopupBattleLogUI : UIDialog
{
    //-------------------------------------------------------
    // PUBLIC VARIABLES
    //-------------------------------------------------------
    public static bool reupdateLog = false;
    public GameObject Go_NotiBattleLog;
    public Text Txt_NotiBattleLog;
    public Toggle toggleAttack;
    public Toggle toggleDefense;
    public BattleLogComp battleLogPrefab;
    public GameObject battleLogContent;
    public LoopListView2 mLoopListView;

    //-------------------------------------------------------
    // PRIVATE VARIABLES
    //-------------------------------------------------------
    private bool initializedView = false;
    /// <summary>
    /// Refers to the player's own collection after LoadBattleLogs, not to a copy.
    /// </summary>
    private PFBattleLogCollection battleLogs = new PFBattleLogCollection();

    //-------------------------------------------------------        
    // PUBLIC METHODS        
    //-------------------------------------------------------  
    public override void Init()
    {
        base.Init();

        initializedView = false;
        LoadBattleLogs();
    }

    public override void Shown()
    {
        base.Shown();

        if (MainMenuUI.instance != null)
            MainMenuUI.instance.ActiveTopRenders(false);

        if (UserProfileUI.instance != null)
            UserProfileUI.instance.gameObject.SetActive(false);

        // Reloads only when the static flag is set; this method does not reset it.
        if (reupdateLog == true)
        {
            LoadBattleLogs();
        }

        // Clears the notification flag before raising the event, so listeners see it already
        // cleared.
        SGPlayersManager.PlayerMe.IsShowBattleLogNoti = false;
        if (UINotiEvent.CheckuUpdateBattleLog != null)
            UINotiEvent.CheckuUpdateBattleLog();
    }

    public override void Hidden()
    {
        base.Hidden();

        if (MainMenuUI.instance != null)
            MainMenuUI.instance.ActiveTopRenders(true);

        if (UserProfileUI.instance != null)
            UserProfileUI.instance.gameObject.SetActive(true);

        // Stops any coroutines still running on this dialog once it is hidden.
        StopAllCoroutines();
    }

    //-------------------------------------------------------   
    // EVENT HANDLERS 
    //-------------------------------------------------------   
    public void OnToggleChanged()
    {
        SfxController.Sound.TapSwitch();
        LoadBattleLogs();
    }

    //-------------------------------------------------------       
    // PRIVATE METHODS        
    //-------------------------------------------------------
    private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // Returns null for indexes outside the current collection and for null entries.
        if (index < 0 || index >= battleLogs.logs.Count)
            return null;

        PFBattleLogInfo battleLogInfo = battleLogs.logs[index];
        if (battleLogInfo == null)
            return null;

        // The name passed here has to match a prefab registered with the list view.
        LoopListViewItem2 item = listView.NewListViewItem("BattleLogPrefab");
        BattleLogComp battleLogComp = item.GetComponent<BattleLogComp>();

        if (!item.IsInitHandlerCalled)
        {
            item.IsInitHandlerCalled = true;
        }
        if (battleLogInfo != null)
        {
            // Clearing playerLogInfo drops any entry the reused item held for an earlier row.
            battleLogComp.challengerLogInfo = battleLogInfo;
            battleLogComp.playerLogInfo = null;
            battleLogComp.UpdateUIComp();
            battleLogComp.gameObject.SetActive(true);
        }
        return item;
    }

    private void LoadBattleLogs()
    {
        // The toggle is read at call time, so OnToggleChanged and Init both pick the collection
        // that is currently selected.
        battleLogs = toggleAttack.isOn ? SGPlayersManager.PlayerMe.attackLogs : SGPlayersManager.PlayerMe.defenseLogs;
        LoadBattleLogs(battleLogs);
    }

    private void LoadBattleLogs(PFBattleLogCollection _battleLogs)
    {
        // A null collection is replaced only in this local variable, so the field can stay null.
        // With a count of zero, the list never asks OnGetItemByIndex for a row.
        if (_battleLogs == null)
        {
            _battleLogs = new PFBattleLogCollection();
        }
        // A collection with null logs is fixed in place. Because it is the player's own object,
        // the field sees the new empty list too.
        if (_battleLogs.logs == null)
        {
            _battleLogs.logs = new List<PFBattleLogInfo>();
        }

        // InitListView runs once, to register the row callback; later calls only update the count.
        if (!initializedView)
        {
            mLoopListView.InitListView(_battleLogs.logs.Count, OnGetItemByIndex);
            initializedView = true;
        }
        else
        {
            mLoopListView.SetListItemCount(_battleLogs.logs.Count, false);
        }
        mLoopListView.RefreshAllShownItem();
    }
}
