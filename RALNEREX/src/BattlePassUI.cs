/*
 * Drives the battle pass screen: it tracks the star count, builds the reward strip, shows daily
 * and weekly quest progress and season info, and switches between the sub-screens in Go_UI. The
 * first instance to run Start becomes Instance, which other panels use to change screens or set
 * BattleStar. Setting BattleStar and the player's battleStarChanged event both go through
 * UpdateReward, which redraws the level texts and every cell's fill. The static Updatedata action
 * triggers a full UpdateBattlePass. LoadDataBattlePass requests quest data only when local data is
 * missing, then feeds the result into LoadBattleReward and UpdateBattlePass.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using PlayFab.ClientModels;
using PlayFab.Json;
using I2.Loc;

[System.Serializable]
public class BattlePassUI : MonoBehaviour
{
    /// <summary>
    /// While this screen is enabled, this action carries UpdateBattlePass; OnDisable removes it
    /// again.
    /// </summary>
    public static Action Updatedata;

    public static BattlePassUI Instance;
    public Text Txt_Level, Txt_Star, Txt_NextLevel, Txt_SeasonEnd, Txt_SeasonName;
    public Button Btn_Challenges, Btn_BattlePass, Btn_SpecialEvent;
    public GameObject[] Go_UI;
    public Image Img_ExpStar, Img_InfoExpStar;
    public Image Img_Fill_DailyQuest;
    public Image Img_Fill_WeeklyQuest;
    public BattlePassRewardItem Go_PrefabItem;
    public List<BattlePassRewardItem> ListItemReward;
    public GameObject Go_List_Content;
    public GameObject Go_Content;
    public GameObject Go_Panel_PuschaseLevel;
    /// <summary>
    /// This is local time; once it passes, TimeCheck may reload. It is set from the server's
    /// TimeReset seconds.
    /// </summary>
    private DateTime TimeResetQuest;
    /// <summary>
    /// TimeCheck reloads only while this flag is true; LoadDataBattlePass and TimeCheck both clear
    /// it before loading.
    /// </summary>
    private bool isUpdateData;
    [HideInInspector]
    public QuestCollection DailyQuest;
    [HideInInspector]
    public WeeklyQuestCollection WeeklyQuest;

    /// <summary>
    /// Index of the active Go_UI screen. Screen 0 hides the home button, and screen 2 hides the
    /// season texts.
    /// </summary>
    private int IndexUI;
    private int battleStar;

    void Start()
    {
        // A later instance does not replace the first one.
        if (Instance == null)
        {
            Instance = this;
        }
        BattleStar = SGPlayersManager.PlayerMe.Property.BattleStar;
    }

    public void Shown()
    {
        UpdateBattlePass();
    }

    public void Hide()
    {
        UserProfileUI.instance.ActiveHomeButton(false);
        for (int i = 0; i < Go_UI.Length; i++)
        {
            // Hide always returns to screen 0, so the next opening starts on the main view.
            Go_UI[i].SetActive(i == 0);
        }
        IndexUI = 0;
        Txt_SeasonName.gameObject.SetActive(true);
        Txt_SeasonEnd.gameObject.SetActive(true);
    }

    private void OnEnable()
    {
        Go_Panel_PuschaseLevel.SetActive(false);
        // TimeCheck runs once a second while enabled; OnDisable cancels it.
        InvokeRepeating("TimeCheck", 1, 1);
        // Removing the handler before adding it stops repeated enabling from subscribing twice.
        SGPlayersManager.PlayerMe.Property.battleStarChanged -= UpdateReward;
        SGPlayersManager.PlayerMe.Property.battleStarChanged += UpdateReward;

        Updatedata -= UpdateBattlePass;
        Updatedata += UpdateBattlePass;
    }
    private void OnDisable()
    {
        CancelInvoke("TimeCheck");
        SGPlayersManager.PlayerMe.Property.battleStarChanged -= UpdateReward;

        Updatedata -= UpdateBattlePass;
    }

    public void TimeCheck()
    {
        if (DateTime.Now > TimeResetQuest && isUpdateData)
        {
            isUpdateData = false;
            LoadDataBattlePass();
        }
    }

    private void UpdateBattlePass()
    {
        // The strip is rebuilt only when a reward list exists; the quest sections below still run.
        if (SGPlayersManager.PlayerMe.BattlePassQuest != null && SGPlayersManager.PlayerMe.BattlePassQuest.Reward != null)
        {
            LoadBattleReward();
        }
        BattleStar = SGPlayersManager.PlayerMe.Property.BattleStar;
        if (SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest != null)
        {
            DailyQuest = SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest;
            List<QuestCell> listQuestSuccess = SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest.DataQuest.FindAll(r => r.f == 1);

            // Daily fill is completed quests (f == 1) over all quests; for example, 3 of 5 gives
            // 0.6.
            Img_Fill_DailyQuest.fillAmount = (float)listQuestSuccess.Count / (float)SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest.DataQuest.Count;
        }
        if (SGPlayersManager.PlayerMe.BattlePassQuest.WeeklyQuest != null)
        {
            WeeklyQuest = SGPlayersManager.PlayerMe.BattlePassQuest.WeeklyQuest;
            // Weekly progress counts only the quest set at index CurWeekly.
            List<QuestCell> ListQuestSuccessWeekly = SGPlayersManager.PlayerMe.BattlePassQuest.WeeklyQuest.WeeklyIndex[WeeklyQuest.CurWeekly].DataQuest.FindAll(r => r.f == 1);
            Img_Fill_WeeklyQuest.fillAmount = (float)ListQuestSuccessWeekly.Count / (float)SGPlayersManager.PlayerMe.BattlePassQuest.WeeklyQuest.WeeklyIndex[SGPlayersManager.PlayerMe.BattlePassQuest.WeeklyQuest.CurWeekly].DataQuest.Count;
            Txt_SeasonEnd.text = string.Format(ScriptLocalization.BPASS_SEASON_END + ": {0} " + ScriptLocalization.UI_DAY, ADSharedUtils.GetEndDaySeason(DateTime.UtcNow, WeeklyQuest.CurWeekly));
        }
        Txt_SeasonName.text = string.Format("{0} {1}", ScriptLocalization.PROFILE_SEASON, SGPlayersManager.PlayerMe.BattlePassQuest.CurSeason);
    }

    public void LoadBattleReward()
    {
        if (ListItemReward == null)
        {
            ListItemReward = new List<BattlePassRewardItem>();
            // The first build creates one cell per Reward entry. A cell is claimable when its
            // index is below the completed level count and its entry is 0.
            for (int i = 0; i < SGPlayersManager.PlayerMe.BattlePassQuest.Reward.Count; i++)
            {
                GameObject item = SGGameObjectUtils.LoadGameObject(Go_List_Content.transform, Go_PrefabItem.gameObject);
                BattlePassRewardItem battle = item.GetComponent<BattlePassRewardItem>();
                battle.SetDataLevel(i, (BattleStar / 10 > i && SGPlayersManager.PlayerMe.BattlePassQuest.Reward[i] == 0) ? true : false);
                ListItemReward.Add(battle);
            }
        }
        else
        {
            // Later builds reuse the existing cells, add any that are missing, and then destroy
            // extras from the end.
            for (int i = 0; i < SGPlayersManager.PlayerMe.BattlePassQuest.Reward.Count; i++)
            {
                BattlePassRewardItem battle;
                if(i < ListItemReward.Count) {
                    battle = ListItemReward[i];
                    battle.SetDataLevel(i, (BattleStar / 10 > i && SGPlayersManager.PlayerMe.BattlePassQuest.Reward[i] == 0) ? true : false);
                } else {
                    GameObject item = SGGameObjectUtils.LoadGameObject(Go_List_Content.transform, Go_PrefabItem.gameObject);
                    battle = item.GetComponent<BattlePassRewardItem>();
                    battle.SetDataLevel(i, (BattleStar / 10 > i && SGPlayersManager.PlayerMe.BattlePassQuest.Reward[i] == 0) ? true : false);
                    ListItemReward.Add(battle);
                }
            }
            while (SGPlayersManager.PlayerMe.BattlePassQuest.Reward.Count < ListItemReward.Count && SGPlayersManager.PlayerMe.BattlePassQuest.Reward.Count >= 0)
            {
                Destroy(ListItemReward[ListItemReward.Count - 1].gameObject);
                ListItemReward.RemoveAt(ListItemReward.Count - 1);
            }
        }
        // Width is the cell count times the cell width, plus one unit per gap; for example, 20
        // cells of 100 give 2019.
        Go_Content.GetComponent<RectTransform>().SetWidth((SGPlayersManager.PlayerMe.BattlePassQuest.Reward.Count * Go_PrefabItem.GetComponent<RectTransform>().sizeDelta.x) + (SGPlayersManager.PlayerMe.BattlePassQuest.Reward.Count - 1));
        // Fills are refreshed only after the cells exist, so each cell gets the current progress.
        UpdateReward(BattleStar);
    }

    public void LoadDataBattlePass()
    {
        isUpdateData = false;
        bool isOnline = false;
        // A request goes out only when the reward list is empty or either quest collection is
        // missing; otherwise nothing is loaded.
        if (SGPlayersManager.PlayerMe.BattlePassQuest.Reward == null || SGPlayersManager.PlayerMe.BattlePassQuest.Reward.Count == 0 || SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest == null || SGPlayersManager.PlayerMe.BattlePassQuest.WeeklyQuest == null)
        {
            isOnline = true;
            ManualSingletonMono<SGUNet>.Instance.Request(new GetBattlePassQuestRequest(isOnline), (GetBattlePassQuestResponse res, RALNEREX.UnityNetwork.SGURequestUnit.State state, RALNEREX.UnityNetwork.SGURequestUnit unit) => {
                // Results that are not Completed are ignored, and TimeResetQuest stays as it was.
                if (state != RALNEREX.UnityNetwork.SGURequestUnit.State.Completed) return;
                TimeResetQuest = System.DateTime.Now.AddSeconds(res.TimeReset);
                if (!string.IsNullOrEmpty(res.RewardLevel))
                {
                    // RewardLevel is a JSON list of ints that replaces the whole Reward list
                    // before the strip is rebuilt.
                    SGPlayersManager.PlayerMe.BattlePassQuest.Reward = JsonWrapper.DeserializeObject<List<int>>(res.RewardLevel);
                    LoadBattleReward();
                }
                SGPlayersManager.PlayerMe.BattlePassQuest.CurSeason = res.CurSeason;
                UpdateBattlePass();
            }, timeOut: 10);
            // This runs right after the request is sent, not after the response arrives.
            BattleStar = SGPlayersManager.PlayerMe.Property.BattleStar; 
        }
    }

    /// <summary>
    /// The setter always redraws through UpdateReward, even when the value is unchanged.
    /// </summary>
    public int BattleStar
    {
        get
        {
            return battleStar;
        }
        set
        {
            battleStar = value;
            UpdateReward(battleStar);
        }
    }

    /// <summary>
    /// The star count splits into completed levels (star / 10) and progress within a level (star %
    /// 10). For example, 37 stars shows level 4, 7/10 and next level 5, with cells 0 to 2 full,
    /// cell 3 at 0.7 and the rest empty.
    /// </summary>
    void UpdateReward(int star)
    {
        Txt_Level.text = (star >= 10 ? (star / 10 + 1) : 1).ToString();
        Txt_Star.text = string.Format("{0}/10", (star % 10));
        Txt_NextLevel.text = (star >= 10 ? star / 10 + 2 : 2).ToString();
        for (int i = 0; i < ListItemReward.Count; i++)
        {
            if (i < (star / 10))
            {
                ListItemReward[i].SetExpFill(10);
            }
            else if (i == (star / 10))
            {
                ListItemReward[i].SetExpFill(star % 10);
            }
            else
            {
                ListItemReward[i].SetExpFill(0);
            }
        }
        Img_InfoExpStar.fillAmount = (float)(star % 10) / 10f;
    }

    public void ChangeUINoSound(int index)
    {
        for (int i = 0; i < Go_UI.Length; i++)
        {
            // Only objects whose state must change are toggled. IndexUI changes only when the
            // target screen was inactive; if it is already active, IndexUI keeps its old value.
            if (Go_UI[i].activeInHierarchy)
            {
                if (i != index) Go_UI[i].SetActive(false);
            }
            else
            {
                if (i == index)
                {
                    Go_UI[i].SetActive(true);
                    IndexUI = i;
                }
            }
        }

        // Screen 2 hides the season name and end texts; every other screen shows them.
        if(IndexUI == 2)
        {
            Txt_SeasonName.gameObject.SetActive(false);
            Txt_SeasonEnd.gameObject.SetActive(false);
        } else
        {
            Txt_SeasonName.gameObject.SetActive(true);
            Txt_SeasonEnd.gameObject.SetActive(true);
        }

        // The home button is shown on every screen except 0.
        UserProfileUI.instance.ActiveHomeButton(IndexUI != 0);
    }

    public void ChangeUI(int index)
    {
        SfxController.Sound.MenuBtnTap();
        ChangeUINoSound(index);
    }

    public void OnClickBtnBack()
    {
        SfxController.Sound.BtnCancel();
        // Back on screen 0 leaves to the main menu; on any other screen it returns to screen 0
        // without the tap sound.
        if (IndexUI == 0)
        {
            MainMenuUI.instance.ChangeUI(0);
        }
        else
        {
            ChangeUINoSound(0);
        }
    }

    public void OnClickGoUI(int EventGoIndex)
    {
        SfxController.Sound.MenuBtnTap();
        // Negative indexes are ignored. 1 opens equipment, 11 opens clan chat or the clan popup,
        // and values above 11 do nothing; 0 and 2 to 10 go to MainMenuUI.ChangeUI.
        if (EventGoIndex >= 0)
        {
            if (EventGoIndex == 1)
            {
                if (InventoryUI.Instance != null)
                {
                    InventoryUI.Instance.ShowEquipmentUI();
                }
            } else if (EventGoIndex > 10)
            {
                if(EventGoIndex == 11)
                {
                    // A clan member is taken to the main menu and the chat button is pressed;
                    // anyone else sees the clan popup.
                    if (SGPlayersManager.PlayerMe.joinedClan)
                    {
                        MainMenuUI.instance.ChangeUI(0);
                        MainMenuUI.instance.btnChat.onClick.Invoke();
                    }
                    else {
                        UIManager.ShowDialog(UIDialogName.PopupClanMainUI);
                    }
                }

            }
            else
            {
                MainMenuUI.instance.ChangeUI(EventGoIndex);
            }
        }
    }
}
