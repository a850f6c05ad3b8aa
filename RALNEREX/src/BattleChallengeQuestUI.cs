/*
 * Shows the battle pass daily and weekly quests in a recycled scroll view. Quest progress is read
 * from battlePassUI and merged with per-quest config from SGConfigManager into listQuest. That
 * list is sorted and handed to mLoopListView, whose item callback binds each row from listQuest by
 * index. CurTabIndex picks which list OnEnable and ChangeTab load, and WeeklyIndex tracks the week
 * shown and bounds the arrow buttons. isInit makes the list view initialise once and only be
 * resized afterwards, while UpdateData marks a quest as claimed both in listQuest and in the
 * player's stored quest data.
 */
using System;
using System.Collections.Generic;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class BattleChallengeQuestUI : MonoBehaviour
{
    public BattlePassUI battlePassUI;
    public Button Btn_Arrow_Left;
    public Button Btn_Arrow_Right;
    public Text Txt_Weekly;
    public Text Txt_Day;

    public List<Toggle> ListTabToggle;
    public bool isInit;
    /// <summary>
    /// 0 is the daily tab and 1 the weekly tab; only these two values are handled by OnEnable and
    /// ChangeTab.
    /// </summary>
    private int CurTabIndex;
    /// <summary>
    /// Week being shown, kept within 0 to 3 by LoadDataListWeeklyQuest and ChangeWeekly; it can
    /// differ from the current week while the player browses with the arrows.
    /// </summary>
    private int WeeklyIndex;

    [Header("SuperList")] public LoopListView2 mLoopListView;

    /// <summary>
    /// Rows for whichever tab is shown; both load methods clear and refill it, so the list view
    /// reflects the last tab or week loaded.
    /// </summary>
    public List<QuestItemData> listQuest;

    /// <summary>
    /// Reloads the current tab each time the panel is shown; the weekly tab reopens on the current
    /// week rather than on the last week browsed.
    /// </summary>
    private void OnEnable()
    {
        switch (CurTabIndex)
        {
            case 0:
                LoadDataListDailyQuest();
                break;
            case 1:
                if (battlePassUI.WeeklyQuest != null)
                {
                    LoadDataListWeeklyQuest(battlePassUI.WeeklyQuest.CurWeekly);
                    WeeklyIndex = battlePassUI.WeeklyQuest.CurWeekly;
                }
                break;
        }
    }

    public void OnDisable()
    {
    }

    public void ChangeTab(int index)
    {
        SfxController.Sound.TapSwitch();
        // The tap sound plays even when the call is ignored. The call only proceeds for the toggle
        // that is now on and differs from the current tab, so switching the old toggle off or
        // re-selecting the same tab does nothing.
        if (!ListTabToggle[index].isOn || CurTabIndex == index)
            return;

        switch (index)
        {
            case 0:
                if (battlePassUI.DailyQuest != null) LoadDataListDailyQuest();
                CurTabIndex = 0;
                break;
            case 1:
                if (battlePassUI.WeeklyQuest != null)
                {
                    LoadDataListWeeklyQuest(battlePassUI.WeeklyQuest.CurWeekly);
                    WeeklyIndex = battlePassUI.WeeklyQuest.CurWeekly;
                }

                // CurTabIndex moves to 1 whether or not weekly data exists; when it is null,
                // listQuest keeps the rows it already had.
                CurTabIndex = 1;
                break;
        }

        // The weekly header carries the week label and the daily header the day counter, so only
        // one of them is visible per tab.
        if (index == 1)
        {
            Txt_Weekly.gameObject.SetActive(true);
            Txt_Day.gameObject.SetActive(false);
        }
        else
        {
            Txt_Weekly.gameObject.SetActive(false);
            Txt_Day.gameObject.SetActive(true);
        }
    }

    public void LoadDataListDailyQuest()
    {
        // Leaves the list and the day label untouched when there is no daily data or it is empty.
        if (battlePassUI.DailyQuest == null || battlePassUI.DailyQuest.DataQuest.Count <= 0)
            return;
        if (listQuest == null)
            listQuest = new List<QuestItemData>();

        if (battlePassUI.WeeklyQuest != null)
        {
            // The day number is 28 minus what GetEndDaySeason returns for the current UTC time and
            // current week; for example, a return of 25 shows day 3.
            Txt_Day.text = string.Format("{0} {1}", I2.Loc.ScriptLocalization.UI_DAY,
                28 - ADSharedUtils.GetEndDaySeason(DateTime.UtcNow, battlePassUI.WeeklyQuest.CurWeekly));
        }
        else
        {
            Txt_Day.text = I2.Loc.ScriptLocalization.UI_DAY;
        }

        listQuest.Clear();
        for (int i = 0; i < battlePassUI.DailyQuest.DataQuest.Count; i++)
        {
            // The config lookup supplies type, star reward and target for each quest id, while
            // progress, completion and claim flags come from the server cell, where 1 means true.
            var tempConfig =
                SGConfigManager.configBattlePass.GetQuestByIDandQuestCategory("DailyQuest",
                    battlePassUI.DailyQuest.DataQuest[i].id);
            listQuest.Add(new QuestItemData()
            {
                ID = battlePassUI.DailyQuest.DataQuest[i].id,
                QuestCategory = "DailyQuest",
                Count = battlePassUI.DailyQuest.DataQuest[i].c,
                isCompleted = battlePassUI.DailyQuest.DataQuest[i].f == 1 ? true : false,
                isClam = battlePassUI.DailyQuest.DataQuest[i].cl == 1 ? true : false,
                QuestType = tempConfig.questType,
                Star = tempConfig.rewardBattleStars,
                QuestTarget = (int)tempConfig.questTarget,
                QuestParameter = battlePassUI.DailyQuest.DataQuest[i].q
            });
        }

        // Quests of the same type sort by star reward, then by target, both ascending. Between
        // different types, QuestDone comes first; otherwise stars and then target decide, so a
        // 2-star quest precedes a 5-star one whatever its type.
        listQuest.Sort((QuestItemData a, QuestItemData b) =>
        {
            if (a.QuestType.Equals(b.QuestType))
            {
                if (a.Star == b.Star)
                {
                    return a.QuestTarget.CompareTo(b.QuestTarget);
                }

                return a.Star.CompareTo(b.Star);
            }

            if (a.QuestType.Equals("QuestDone"))
            {
                return -1;
            }

            if (b.QuestType.Equals("QuestDone"))
            {
                return 1;
            }

            if (a.Star == b.Star)
            {
                return a.QuestTarget.CompareTo(b.QuestTarget);
            }

            return a.Star.CompareTo(b.Star);
        });
        // InitListView runs only the first time and registers OnGetItemByIndex; later loads just
        // resize the list, and RefreshAllShownItem rebinds the rows already visible so reused
        // items show the new data.
        if (isInit)
        {
            mLoopListView.SetListItemCount(listQuest.Count, false);
        }
        else
        {
            mLoopListView.InitListView(listQuest.Count, OnGetItemByIndex);
            isInit = true;
        }           

        mLoopListView.RefreshAllShownItem();
    }

    public void LoadDataListWeeklyQuest(int _Weeklyindex)
    {
        // Only weeks 0 to 3 are accepted; any other index returns before anything changes.
        if (_Weeklyindex > 3 || _Weeklyindex < 0)
            return;

        WeeklyIndex = _Weeklyindex;
        // The label and arrow buttons update before the data check, so they follow the chosen week
        // even when that week has no quests.
        CheckStatusWeekly();

        if (battlePassUI.WeeklyQuest == null ||
            battlePassUI.WeeklyQuest.WeeklyIndex[_Weeklyindex].DataQuest.Count <= 0)
            return;
        if (listQuest == null)
            listQuest = new List<QuestItemData>();

        listQuest.Clear();
        for (int i = 0; i < battlePassUI.WeeklyQuest.WeeklyIndex[_Weeklyindex].DataQuest.Count; i++)
        {
            var tempConfig =
                SGConfigManager.configBattlePass.GetQuestByIDandQuestCategory("WeeklyQuest",
                    battlePassUI.WeeklyQuest.WeeklyIndex[_Weeklyindex].DataQuest[i].id);
            listQuest.Add(new QuestItemData()
            {
                ID = battlePassUI.WeeklyQuest.WeeklyIndex[_Weeklyindex].DataQuest[i].id,
                QuestCategory = "WeeklyQuest",
                Count = battlePassUI.WeeklyQuest.WeeklyIndex[_Weeklyindex].DataQuest[i].c,
                isCompleted = battlePassUI.WeeklyQuest.WeeklyIndex[_Weeklyindex].DataQuest[i].f == 1 ? true : false,
                isClam = battlePassUI.WeeklyQuest.WeeklyIndex[_Weeklyindex].DataQuest[i].cl == 1 ? true : false,
                QuestType = tempConfig.questType,
                Star = tempConfig.rewardBattleStars,
                QuestTarget = (int)tempConfig.questTarget,
                isLock = !(_Weeklyindex == battlePassUI.WeeklyQuest.CurWeekly)
            });
        }

        listQuest.Sort((QuestItemData a, QuestItemData b) =>
        {
            if (a.QuestType.Equals(b.QuestType))
            {
                if (a.Star == b.Star)
                {
                    return a.QuestTarget.CompareTo(b.QuestTarget);
                }

                return a.Star.CompareTo(b.Star);
            }

            if (a.QuestType.Equals("QuestDone"))
            {
                return -1;
            }

            if (b.QuestType.Equals("QuestDone"))
            {
                return 1;
            }

            if (a.Star == b.Star)
            {
                return a.QuestTarget.CompareTo(b.QuestTarget);
            }

            return a.Star.CompareTo(b.Star);
        });

        if(isInit)
        {
            mLoopListView.SetListItemCount(listQuest.Count, false);
        }
        else
        {
            mLoopListView.InitListView(listQuest.Count, OnGetItemByIndex);
            isInit = true;
        }            

        mLoopListView.RefreshAllShownItem();
    }

    /// <summary>
    /// Marks quest id as claimed in the shown rows and in the player's stored battle pass data,
    /// then calls the static BattlePassUI.Updatedata.
    /// </summary>
    public void UpdateData(string id, string questCategory)
    {
        var datachange = listQuest.Find((QuestItemData r) => { return r.ID == id; });
        datachange.isClam = true;
        if (questCategory == "DailyQuest")
        {
            QuestCell tempquest = SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest.DataQuest.Find((QuestCell r) =>
            {
                return r.id == id;
            });
            tempquest.cl = 1;
        }
        else if (questCategory == "WeeklyQuest")
        {
            // The quest's week is not passed in, so every week is searched and the first cell with
            // a matching id is marked.
            for (int i = 0; i < SGPlayersManager.PlayerMe.BattlePassQuest.WeeklyQuest.WeeklyIndex.Count; i++)
            {
                QuestCell tempquest = SGPlayersManager.PlayerMe.BattlePassQuest.WeeklyQuest.WeeklyIndex[i].DataQuest.Find((QuestCell r) =>
                {
                    return r.id == id;
                });
                if (tempquest != null)
                {
                    tempquest.cl = 1;
                    break;
                }
            }
        }

        BattlePassUI.Updatedata();
    }

    //-------change week----
    public void ChangeWeekly(int value)
    {
        SfxController.Sound.TapSwitch();
        // value is a step such as -1 or 1; a step past week 0 or week 3 is ignored.
        if (WeeklyIndex + value > 3 || WeeklyIndex + value < 0)
            return;
        LoadDataListWeeklyQuest(WeeklyIndex + value);
    }

    private void CheckStatusWeekly()
    {
        Txt_Weekly.text = string.Format("Weekly {0}", WeeklyIndex + 1);
        // Week 3 disables the right arrow and week 0 the left one, so the buttons cannot step
        // outside the range LoadDataListWeeklyQuest accepts.
        if (WeeklyIndex == 3)
        {
            Btn_Arrow_Right.interactable = false;
            Btn_Arrow_Left.interactable = true;
        }
        else if (WeeklyIndex == 0)
        {
            Btn_Arrow_Left.interactable = false;
            Btn_Arrow_Right.interactable = true;
        }
        else
        {
            Btn_Arrow_Right.interactable = true;
            Btn_Arrow_Left.interactable = true;
        }
    }

    //  ----------- SUPER LIST+++++++++++++++++++++++++++
    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // Negative indexes get no item.
        if (index < 0)
        {
            return null;
        }            

        // Takes an item of the named prefab from the list view, then binds the row at the same
        // index in listQuest.
        LoopListViewItem2 item = listView.NewListViewItem("QuestItemPrefab");

        QuestItemPrefab itemScript = item.GetComponent<QuestItemPrefab>();

        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }
        itemScript.SetItemData(listQuest[index],index);
        return item;
    }
}
