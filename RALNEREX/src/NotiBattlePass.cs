/*
 * Shows a battle pass panel: season, level and star progress taken from the player's BattleStar
 * total, plus a daily-challenge counter and a collapsible list of daily quests. LoadData fills
 * everything; it runs at Start and whenever BattlePassUI raises Updatedata. While enabled,
 * battleStarChanged updates the level label by itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;

public class NotiBattlePass : MonoBehaviour
{
    public Text Txt_Season;
    public Text Txt_Level;
    public Text Txt_Star;

    public Text TXt_DailyChallenges;
    /// <summary>
    /// When true, LoadData still fills the quest rows but leaves them hidden.
    /// </summary>
    bool IsHideQuest = false;

    public List<QuestNotiPrefab> ListQuestPrefab;


    void Start()
    {
        LoadData();
        // Removing before adding keeps the handler from being registered twice.
        BattlePassUI.Updatedata -= LoadData;
        BattlePassUI.Updatedata += LoadData;
    }
    private void OnDestroy()
    {
        BattlePassUI.Updatedata -= LoadData;
    }
    void OnEnable()
    {
        if (RALNEREX.PlatformUtils.IsIphoneX)
        {
            // A zero-duration tween places the panel at once: x 140 when PlatformUtils.IsIphoneX
            // is set, otherwise 55.
            this.gameObject.transform.DOMoveX(140 , 0);
        }
        else
        {
            this.gameObject.transform.DOMoveX(55, 0);
        }
        
        OnBattleStarChanged(SGPlayersManager.PlayerMe.Property.BattleStar);
        SGPlayersManager.PlayerMe.Property.battleStarChanged += OnBattleStarChanged;
        

    }
    void OnDisable()
    {
        SGPlayersManager.PlayerMe.Property.battleStarChanged -= OnBattleStarChanged;
    }
    public void LoadData()
    {
        Txt_Season.text = ScriptLocalization.PROFILE_SEASON + " " + SGPlayersManager.PlayerMe.BattlePassQuest.CurSeason ;

        // Ten stars make one level: BattleStar 23 gives level 3 here and "3/10" on the star label.
        Txt_Level.text = ScriptLocalization.UI_LEVEL + " " + (SGPlayersManager.PlayerMe.Property.BattleStar/10 +1).ToString();

        Txt_Star.text = "" + SGPlayersManager.PlayerMe.Property.BattleStar % 10 + "/" + 10;

        for (int i = 0; i < ListQuestPrefab.Count; i++)
        {
            ListQuestPrefab[i].gameObject.SetActive(false);
        }

        if (SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest != null)
        {
            // The quest with id "d1" is shown as a c/t counter rather than as a row.
            QuestCell DailyChallenges = SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest.DataQuest.Find(r => r.id == "d1");
            if (DailyChallenges != null)
                TXt_DailyChallenges.text = $"{"DailyChallenges"} {DailyChallenges.c}/{DailyChallenges.t}";
            else
                TXt_DailyChallenges.text = "DailyChallenges";


            int index = 0;
            for (int i = 0; i < SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest.DataQuest.Count; i++)
            {
                QuestCell Item = SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest.DataQuest[i];
                // Quests whose cl is 1, and "d1", get no row; the others fill the prefabs in order
                // starting at index 0.
                if (Item.cl != 1 && Item.id != "d1")
                {
                    ListQuestPrefab[index].Setdata(Item);
                    ListQuestPrefab[index].gameObject.SetActive(!IsHideQuest);
                    index = index + 1;
                }

            }
        }

       

    }
    public void ShowHideQuest()
    {
        SfxController.Sound.MenuBtnTap();

        // Hiding only switches the rows off; showing them again calls LoadData, which refills and
        // reactivates them.
        IsHideQuest = !IsHideQuest;

        if(IsHideQuest)
        {
            for (int i = 0; i < ListQuestPrefab.Count; i++)
            {
                ListQuestPrefab[i].gameObject.SetActive(false);
            }
        }
        else
        {
            LoadData();
        }

    }
    void OnBattleStarChanged(int value)
    {
        Txt_Level.text = ScriptLocalization.UI_LV + " " + (value / 10 +1);
    }
}
