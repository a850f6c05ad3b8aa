/*
 * Runs the matchmaking screen for the 1v1 auto and 1v1 manual modes. It shows the player's
 * equipped character, clan and abilities, progress through a nine-match opponent list with a chest
 * tier earned from wins, the win-streak bonuses reached, and a scrolling list of opponents. The
 * current mode on GameModeManager decides which of the player's two opponent lists, detail
 * dictionaries, win streaks and refresh countdowns are read. On enable the screen fills the player
 * and reward panels and asks the server for the current list. A successful response reaches
 * LoadOpponentUI, which sizes the list view; OnGetItemByIndex then builds each row from
 * opponentDataDetails. Fighting sends a battle request, builds the Challenger model from the
 * response and loads a battle scene; timeouts are retried after a one-second delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using I2.Loc;
using Spine.Unity;
using SuperScrollView;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.UI;

public class MenuMatchmakingUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static MenuMatchmakingUI instance;

    public Text lbTitleUI;

    [Header("-------Player Info-------")]
    public GameObject panelMode;
    public Text lbPlayerNickname;
    public Text lbClanName;
    public Text lbCharName;
    public Text lbLevel;
    public Text lbCharLevel;
    public Text lbRankPoint;
    public Image iconClan;
    public Image iconCharacter;
    public Image frameCharacter;
    public GameObject abilityContent;
    public List<AbilityBattleLogComp> abilityComp;

    [Header("-------Reward Panel-------")]
    public Text lbMatchPlayed;
    public Text lbTotalWin;
    public Text lbCurrWinstreak;

    public Image progressBar;
    public List<Image> listRewards;
    public GameObject resultRewardGO;
    public GameObject popupCollect;
    public SkeletonGraphic itemCollect;
    public GameObject popupBonusWinstreak;
    public GameObject winstreakBonusContent;
    public UICommonComp winstreakBonusComp;
    public GameObject nextBonusGO;
    public UICommonComp winstreakNextBonus;
    public Text lbNextBonus;
    public Image iconReward;

    /// <summary>
    /// Base anchored position of the reward marker. LoadReward moves it 70 units right per win, so
    /// 4 wins gives x = 56 + 280 = 336.
    /// </summary>
    readonly Vector2 orgRewardAnchorPos = new Vector2(56, 70);
    /// <summary>
    /// Base anchored position of the win-streak popup. LoadBonusUIComp moves it down 20 units for
    /// each active bonus row.
    /// </summary>
    readonly Vector2 orgBonusWinstreakAnchorPos = new Vector2(336, 140);
    const float offsetRight = 576f;

    [Header("-------List Opponents-------")]
    public GameObject loading;
    public GameObject content;

    public LoopListView2 mLoopListView;
    public OpponentComp opponentPrefab;

    public Text lbTimeRefresh;
    public Text lbPriceRefresh;
    public GameObject priceGO;

    public ButtonInteractable btnFight;
    public ButtonInteractable btnRefresh;
    public Toggle toggleAutoNext;
    /// <summary>
    /// Guards the one-time InitListView call; later loads only change the item count.
    /// </summary>
    bool initializedView;

    /// <summary>
    /// Keyed by the id passed to each row as playFabId. It refers to one of PlayerMe's two
    /// dictionaries, chosen by mode in LoadOpponentUI. Row order follows the dictionary's
    /// enumeration order through ElementAt.
    /// </summary>
    Dictionary<string, OpponentDataDetail> opponentDataDetails;
    ChestType chestTypeCollect;

    static MessageBox.Callback cck;

    void Awake()
    {
        instance = this;
        // The template stays hidden. Rows are created by the list view from its prefab named
        // "OpponentPrefab".
        opponentPrefab.gameObject.SetActive(false);

        // Defaults to 1, so auto-next is on until the player turns it off. It is stored as an int
        // because PlayerPrefs has no bool type.
        var autoNextMatch = PlayerPrefs.GetInt("AutoNextMatch", 1);
        toggleAutoNext.isOn = autoNextMatch == 1;
        GameModeManager.autoNext = autoNextMatch == 1;
    }

    void OnEnable()
    {
        if (MainMenuUI.instance != null)
        {
            MainMenuUI.instance.ActiveTopRenders(false, true);
        }

        UserProfileUI.instance.ActiveHomeButton(true);

        // This re-applies the stored mode and activates the screen. For manual mode below the
        // required level it changes nothing visible.
        SetGameMode((int)Singleton<GameModeManager>.Instance.gameMode);
        LoadMainCharacter();
        LoadReward();
        // This disables both buttons until the server answers; LoadOpponentUI sets them again.
        RefreshListOpponent();

        // Only the countdown event for the current mode is subscribed. Other modes get no
        // countdown updates.
        if (Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_AUTO)
        {
            // This is called once right away so the label shows the current value before the first
            // timer event arrives.
            OnTimeRefreshChanged(GlobalTimer.timeRefreshListOpponentLeft);
            GlobalTimer.timeRefreshListOpponentLeftChanged += OnTimeRefreshChanged;
        }
        else if (Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_MANUAL)
        {
            OnTimeRefreshChanged(GlobalTimer.timeRefreshListOpponentManualLeft);
            GlobalTimer.timeRefreshListOpponentManualLeftChanged += OnTimeRefreshChanged;
        }

        UIManager.OnTouchUI += OnTouchUI;
        UIManager.OnShowLoading += OnShowLoading;
    }

    void OnDisable()
    {
        UserProfileUI.instance.ActiveHomeButton(false);

        // Both countdown handlers are removed whatever the mode; removing a delegate that was
        // never added has no effect.
        GlobalTimer.timeRefreshListOpponentLeftChanged -= OnTimeRefreshChanged;
        GlobalTimer.timeRefreshListOpponentManualLeftChanged -= OnTimeRefreshChanged;
        UIManager.OnTouchUI -= OnTouchUI;
        UIManager.OnShowLoading -= OnShowLoading;

        if (MenuGamemodeUI.instance != null)
        {
            MenuGamemodeUI.instance.gameObject.SetActive(true);
        }
        gameObject.SetActive(false);
    }

    void LoadMainCharacter()
    {
        lbPlayerNickname.text = SGPlayersManager.PlayerMe.Nickname;
        lbLevel.text = SGPlayersManager.PlayerMe.Level.ToString();

        // If nothing is equipped, the default character id is used. Its abilities are filtered
        // below by this same id.
        var idChar = SGPlayersManager.PlayerMe.CharacterEquipped != null && SGPlayersManager.PlayerMe.CharacterEquipped.Count > 0 ? SGPlayersManager.PlayerMe.CharacterEquipped[0].id : GameConst.DEFAULT_CHARACTER_ID;
        var char_cfg = SGConfigManager.configCharacter.GetCharacterByID(idChar);
        if (char_cfg != null)
        {
            lbCharName.text = char_cfg.displayName;
            // The icon name is the character's avatar name with "_low" appended.
            iconCharacter.sprite = SGResourceManager.GetCharacterIcon(char_cfg.avatar + "_low");
        }
        else
        {
            Debug.LogError("Cannot find configCharacter id = " + idChar);
        }
        // The level stays 1 when no character is equipped, matching the default-character fallback
        // above.
        var level = 1;
        if (SGPlayersManager.PlayerMe.CharacterEquipped != null && SGPlayersManager.PlayerMe.CharacterEquipped.Count > 0)
        {
            level = SGPlayersManager.PlayerMe.CharacterEquipped[0].level;
        }
        lbCharLevel.text = ScriptLocalization.UI_LEVEL + " " + level;
        // The clan name is empty and the clan icon hidden when the player has not joined a clan.
        lbClanName.text = SGPlayersManager.PlayerMe.joinedClan ? SGPlayersManager.PlayerMe.memberMeInfo.cn : string.Empty;
        iconClan.sprite = SGResourceManager.LoadIconClan(SGPlayersManager.PlayerMe.iconClan);
        iconClan.gameObject.SetActive(SGPlayersManager.PlayerMe.joinedClan);
        lbRankPoint.text = SGPlayersManager.PlayerMe.RankPoint.ToString();

        // All ability slots are hidden first, so slots filled for an earlier character do not stay
        // visible. Only slots whose skill resolves are shown again.
        SGGameObjectUtils.SetActiveAllChild(abilityContent, false);
        if ((SGPlayersManager.PlayerMe.AbilityEquipped != null) && (SGPlayersManager.PlayerMe.AbilityEquipped.Count > 0))
        {
            // Only abilities bound to the displayed character are kept. Index i maps straight to
            // abilityComp[i], so abilityComp needs at least as many slots as there are matches.
            var listItems = SGPlayersManager.PlayerMe.AbilityEquipped.FindAll(r => r.idChar == idChar);
            if (listItems != null)
            {
                for (var i = 0; i < listItems.Count; i++)
                {
                    var skill = SGResourceManager.GetSkillByDef((SkillDef)listItems[i].id);
                    if (skill != null)
                    {
                        abilityComp[i].image.sprite = skill.GetSpriteIcon;
                        abilityComp[i].level.text = ScriptLocalization.UI_LEVEL + " " + listItems[i].level;
                        abilityComp[i].gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    public void LoadReward()
    {
        // The collect popup is hidden first and shown again at the end only when a reward can be
        // claimed.
        popupCollect.SetActive(false);

        PFListOpponent opponents = null;
        int currWinStreak = 0;
        // In any other mode opponents stays null and the method returns early, leaving the reward
        // panel unchanged.
        switch (Singleton<GameModeManager>.Instance.gameMode)
        {
            case GameMode.VS_1_1_AUTO:
                opponents = SGPlayersManager.PlayerMe.opponents;
                currWinStreak = SGPlayersManager.PlayerMe.Property.WinStreak;
                break;

            case GameMode.VS_1_1_MANUAL:
                opponents = SGPlayersManager.PlayerMe.opponentsManual;
                currWinStreak = SGPlayersManager.PlayerMe.Property.WinStreakManual;
                break;
        }

        if (opponents == null)
        {
            return;
        }

        var totalWin = opponents != null ? opponents.totalWin : 0;
        lbCurrWinstreak.text = string.Format(I2.Loc.ScriptLocalization.UI_WINSTREAK + ": {0}", currWinStreak);
        // 9 is the fixed number of matches in one opponent list, as also used for idx and the
        // progress bar.
        lbTotalWin.text = string.Format(I2.Loc.ScriptLocalization.UI_WIN + ": {0}/9", totalWin);
        lbMatchPlayed.text = string.Format(I2.Loc.ScriptLocalization.UI_MATCH_PLAYED + " {0}/9", opponents.idx);

        // The progress bar has one child per win. The clamp to 9 keeps GetChild within the nine
        // slots, so the bar needs at least nine children.
        SGGameObjectUtils.SetActiveAllChild(progressBar.gameObject, false);
        if (opponents != null)
        {
            var numberWin = Mathf.Clamp(opponents.totalWin, 0, 9);
            for (var i = 0; i < numberWin; i++)
            {
                progressBar.transform.GetChild(i).gameObject.SetActive(true);
            }
        }

        // The chest icon appears from 3 wins, the lowest tier.
        iconReward.gameObject.SetActive(totalWin >= 3);

        // All tier images are made visible again, and the loop below hides the ones already
        // reached.
        for (var i = 0; i < listRewards.Count; i++)
        {
            listRewards[i].gameObject.SetActive(true);
        }
        // Example: with totalWin = 2 the marker sits at (56 + 140, 70) = (196, 70).
        resultRewardGO.GetComponent<RectTransform>().anchoredPosition = new Vector2(orgRewardAnchorPos.x + 70 * totalWin, orgRewardAnchorPos.y);
        // Tiers are 3–6 wins for silver (slot 0 hidden), 7–8 for gold (slots 0–1 hidden) and 9 or
        // more for platinum (slots 0–2 hidden). Each test fires for only one i, so at most one
        // tier applies. Example: totalWin = 7 matches only at i == 1. Below 3 wins,
        // chestTypeCollect keeps its previous value.
        for (var i = 0; i < listRewards.Count; i++)
        {
            if (i == 0 && totalWin >= 3 && totalWin <= 6)
            {
                listRewards[i].gameObject.SetActive(false);
                iconReward.sprite = SGResourceManager.GetIconChestByType(ChestType.SILVER);
                chestTypeCollect = ChestType.SILVER;
            }

            if (i == 1 && totalWin >= 7 && totalWin <= 8)
            {
                listRewards[0].gameObject.SetActive(false);
                listRewards[i].gameObject.SetActive(false);
                iconReward.sprite = SGResourceManager.GetIconChestByType(ChestType.GOLD);
                chestTypeCollect = ChestType.GOLD;
            }

            if (i == 2 && totalWin >= 9)
            {
                listRewards[0].gameObject.SetActive(false);
                listRewards[1].gameObject.SetActive(false);
                listRewards[i].gameObject.SetActive(false);
                iconReward.sprite = SGResourceManager.GetIconChestByType(ChestType.PLATINUM);
                chestTypeCollect = ChestType.PLATINUM;
            }

        }

        // When a finished list has an unclaimed reward, both buttons are disabled. LoadOpponentUI
        // applies the same check to btnRefresh.
        var canClaimReward = SGPlayersManager.PlayerMe.CanClaimRewardAfterFinishedList(Singleton<GameModeManager>.Instance.gameMode);
        if (canClaimReward)
        {
            btnFight.IsActive = false;
            btnRefresh.IsActive = false;
        }
        LoadBonusUIComp(currWinStreak);

        if (canClaimReward)
        {
            popupCollect.SetActive(true);
            // The chest animation follows the tier chosen in the loop above.
            itemCollect.skeletonDataAsset = SGResourceManager.GetSpineChestAnim(chestTypeCollect);
        }
    }

    public void LoadOpponentUI()
    {
        // This runs after a successful refresh and stores the mode's detail dictionary in the
        // field that OnGetItemByIndex reads.
        PFListOpponent opponents = null;
        switch (Singleton<GameModeManager>.Instance.gameMode)
        {
            case GameMode.VS_1_1_AUTO:
                opponents = SGPlayersManager.PlayerMe.opponents;
                opponentDataDetails = SGPlayersManager.PlayerMe.opponentDataDetails;
                break;

            case GameMode.VS_1_1_MANUAL:
                opponents = SGPlayersManager.PlayerMe.opponentsManual;
                opponentDataDetails = SGPlayersManager.PlayerMe.opponentManualDataDetails;
                break;
        }

        if ((opponents == null) || (opponentDataDetails == null))
        {
            return;
        }

        // This gives the time left from server time until the list's refresh time. An empty string
        // means a refresh is free now.
        var refreshTime = Utils.GetStringTimeByTimeSpan(GlobalTimer.timeServer, opponents.timeRefresh, false);
        lbTimeRefresh.text = refreshTime;
        lbPriceRefresh.text = SGConfigManager.configMatchmake.record.gemRefreshList.ToString();
        priceGO.SetActive(!string.IsNullOrEmpty(refreshTime));
        // The final text is the free-refresh label when no time is left, and empty otherwise; the
        // running countdown is written by OnTimeRefreshChanged.
        lbTimeRefresh.text = string.IsNullOrEmpty(refreshTime) ? ScriptLocalization.UI_FREE_REFRESH : string.Empty;
        // idx counts matches already played, so fighting is allowed only while fewer than 9 have
        // been played.
        btnFight.IsActive = opponents.idx < 9 ? true : false;
        btnRefresh.IsActive = !SGPlayersManager.PlayerMe.CanClaimRewardAfterFinishedList(Singleton<GameModeManager>.Instance.gameMode);

        if (!initializedView)
        {
            // The first call registers the item callback. Later calls only resize, and
            // RefreshAllShownItem below rebuilds the rows in view.
            mLoopListView.InitListView(opponentDataDetails.Count, OnGetItemByIndex, null);
            initializedView = true;
        }
        else
        {
            mLoopListView.SetListItemCount(opponentDataDetails.Count, false);
        }

        mLoopListView.RefreshAllShownItem();
        // This scrolls so that the opponent at index idx, the next one to fight, is in view with
        // zero offset.
        mLoopListView.MovePanelToItemIndex(opponents.idx, 0.0f);
    }

    void LoadBonusUIComp(int currWinStreak)
    {
        // Child 0 of winstreakBonusContent is treated as a header row and is always re-enabled
        // below. Bonus rows start at child 1.
        SGGameObjectUtils.SetActiveAllChild(winstreakBonusContent, false);

        nextBonusGO.SetActive(true);

        var bonusWinstreakCount = ConfigGlobalSetting.listBonusWinstreak.Count;
        var activeCount = 0;
        for (var i = 0; i < bonusWinstreakCount; i++)
        {
            var record = ConfigGlobalSetting.listBonusWinstreak[i];
            // Bonuses whose required streak is not yet reached are skipped, and activeCount counts
            // the reached ones. The next-bonus lookup reads index activeCount, so the list is
            // expected to be in ascending requiredWinstreak order. Example: requirements 3, 5, 10
            // with streak 6 give activeCount 2, and the next bonus shown is 10.
            if (currWinStreak < record.requiredWinstreak)
            {
                continue;
            }

            UICommonComp comp = null;
            // An existing row is reused when child i + 1 exists below childCount - 1. Otherwise a
            // row is cloned from winstreakBonusComp and moved to sibling index 1, right after the
            // header.
            if (i + 1 < winstreakBonusContent.transform.childCount - 1)
            {
                comp = winstreakBonusContent.transform.GetChild(i + 1).GetComponent<UICommonComp>();
            }
            else
            {
                var go = SGGameObjectUtils.LoadGameObject(winstreakBonusContent.transform, winstreakBonusComp.gameObject, true);
                comp = go.GetComponent<UICommonComp>();
                comp.transform.SetSiblingIndex(1);
            }

            // If a record sets more than one bonus, the later checks overwrite title, value and
            // icon, so gold wins over material, and material over rank point.
            if (record.bonusRankPoint > 0)
            {
                comp.lbTitle.text = "Rank Point";
                // Bonuses are stored as fractions and shown as percentages, so 0.1 becomes "+10%".
                comp.lbValue.text = string.Format("+{0}%", record.bonusRankPoint * 100f);
                comp.icon.sprite = SGResourceManager.GetCommonIcon("sp_trophy");
            }

            if (record.bonusMaterial > 0)
            {
                comp.lbTitle.text = I2.Loc.ScriptLocalization.INV_MATERIAL;
                comp.lbValue.text = string.Format("+{0}", record.bonusMaterial);
                comp.icon.sprite = SGResourceManager.GetCommonIcon("sp_material1");
            }

            if (record.bonusGold > 0)
            {
                comp.lbTitle.text = "Gold Bonus";
                comp.lbValue.text = string.Format("+{0}%", record.bonusGold * 100f);
                comp.icon.sprite = SGResourceManager.GetCommonIcon("sp_gold");
            }

            comp.gameObject.SetActive(true);
            activeCount++;
        }

        // Rows past the active ones, left over from an earlier call, are hidden.
        for (var i = activeCount + 1; i < winstreakBonusContent.transform.childCount; i++)
        {
            winstreakBonusContent.transform.GetChild(i).gameObject.SetActive(false);
        }

        winstreakBonusContent.transform.GetChild(0).gameObject.SetActive(true);

        var hasNextBonus = activeCount < ConfigGlobalSetting.listBonusWinstreak.Count;
        // The next-bonus panel is hidden once every configured bonus is reached.
        nextBonusGO.SetActive(hasNextBonus);

        if (hasNextBonus)
        {
            lbNextBonus.text = string.Format("Next Bonus: {0} Win Streaks", ConfigGlobalSetting.listBonusWinstreak[activeCount].requiredWinstreak);

            if (ConfigGlobalSetting.listBonusWinstreak[activeCount].bonusRankPoint > 0)
            {
                winstreakNextBonus.lbTitle.text = "Rank Point";
                winstreakNextBonus.lbValue.text = string.Format("+{0}%", ConfigGlobalSetting.listBonusWinstreak[activeCount].bonusRankPoint * 100f);
                winstreakNextBonus.icon.sprite = SGResourceManager.GetCommonIcon("sp_trophy");
            }

            if (ConfigGlobalSetting.listBonusWinstreak[activeCount].bonusMaterial > 0)
            {
                winstreakNextBonus.lbTitle.text = I2.Loc.ScriptLocalization.INV_MATERIAL;
                winstreakNextBonus.lbValue.text = string.Format("+{0}", ConfigGlobalSetting.listBonusWinstreak[activeCount].bonusMaterial);
                winstreakNextBonus.icon.sprite = SGResourceManager.GetCommonIcon("sp_material1");
            }

            if (ConfigGlobalSetting.listBonusWinstreak[activeCount].bonusGold > 0)
            {
                winstreakNextBonus.lbTitle.text = "Gold Bonus";
                winstreakNextBonus.lbValue.text = string.Format("+{0}%", ConfigGlobalSetting.listBonusWinstreak[activeCount].bonusGold * 100f);
                winstreakNextBonus.icon.sprite = SGResourceManager.GetCommonIcon("sp_gold");
            }
        }

        // Example: 3 active rows place the popup at (336, 140 - 60) = (336, 80).
        popupBonusWinstreak.GetComponent<RectTransform>().anchoredPosition = new Vector2(orgBonusWinstreakAnchorPos.x, orgBonusWinstreakAnchorPos.y - 20 * activeCount);
    }

    /// <summary>
    /// refreshNew = false fetches the current list. An internal server error or a timeout resends
    /// the request with delay 1, repeating until it succeeds. Any other error only hides the
    /// loading indicator and leaves both buttons disabled.
    /// </summary>
    void RefreshListOpponent(bool refreshNew = false, float timeDelay = 0)
    {
        btnFight.IsActive = false;
        btnRefresh.IsActive = false;
        loading.SetActive(true);

        ManualSingletonMono<SGUNet>.Instance.Request<RefreshOpponentsResponse>(new RefreshOpponentsRequest(Singleton<GameModeManager>.Instance.gameMode, refreshNew), (res, state, unit) =>
        {
            if (state == SGURequestUnit.State.Completed)
            {
                loading.SetActive(false);

                if (res.ErrorCode == ErrorCode.NONE)
                {
                    LoadOpponentUI();
                }
                else if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.INTERNAL_SERVER_ERROR)
                {
                    RefreshListOpponent(false, 1);
                }
            }
            else if (state == SGURequestUnit.State.Timeout)
            {
                loading.SetActive(false);
                RefreshListOpponent(false, 1);
            }
        }, 3f, timeDelay);
    }

    void OnDisconnected(LiteNetLib.DisconnectInfo disconnectInfo)
    {
        Debug.LogWarning("Matchmaking OnDisconnected");
        loading.SetActive(false);
        LoadOpponentUI();
    }

    public void OnClickedRefreshListOpponent()
    {
        SfxController.Sound.MenuBtnTap();

        var refreshTimeLeft = Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_MANUAL ? GlobalTimer.timeRefreshListOpponentManualLeft : GlobalTimer.timeRefreshListOpponentLeft;
        // Gems are needed only while the countdown runs; at zero the refresh is free.
        if (refreshTimeLeft > 0 && SGPlayersManager.PlayerMe.Property.Gem < SGConfigManager.configMatchmake.record.gemRefreshList)
        {
            UIManager.ShowMessage(I2.Loc.ScriptLocalization.UI_NOT_ENOUGH_GEM);
            return;
        }

        PFListOpponent opponents = null;
        switch (Singleton<GameModeManager>.Instance.gameMode)
        {
            case GameMode.VS_1_1_AUTO:
                opponents = SGPlayersManager.PlayerMe.opponents;
                break;

            case GameMode.VS_1_1_MANUAL:
                opponents = SGPlayersManager.PlayerMe.opponentsManual;
                break;
        }

        bool isSkipMatch = false;
        bool claimReward = SGPlayersManager.PlayerMe.CanClaimRewardAndSkipMatch(Singleton<GameModeManager>.Instance.gameMode);

        if (opponents != null)
        {
            // Example: idx 5 and totalWin 1 leave 4 matches, and 1 + 4 >= 3, so the three-win
            // silver tier is still reachable. A warning is shown before throwing the list away.
            var numberMatchSkip = 9 - opponents.idx;

            if ((numberMatchSkip > 0) && (opponents.totalWin + numberMatchSkip >= 3))
            {
                isSkipMatch = true;
            }
        }

        if (isSkipMatch || claimReward)
        {
            var message = claimReward ? I2.Loc.ScriptLocalization.UI_REFRESH_AND_CLAIM : I2.Loc.ScriptLocalization.UI_REFRESH_CONFIRM;
            var title = I2.Loc.ScriptLocalization.UI_WARNING;
            UIManager.ShowMessage(message, title, MessageBox.Buttons.YesNo, (cb) =>
            {
                if (cb == MessageBox.DialogResult.Yes)
                {
                    if(claimReward)
                    {
                        // The claim path opens the chest popup instead of refreshing. The tier
                        // uses the same thresholds as LoadReward: 9+ platinum, 7+ gold, otherwise
                        // silver.
                        var totalWin = Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_AUTO ? SGPlayersManager.PlayerMe.opponents.totalWin : SGPlayersManager.PlayerMe.opponentsManual.totalWin;
                        var data = new ChestInfoParam();
                        data.onClaimReward = true;
                        data.chestType = totalWin >= 9 ? ChestType.PLATINUM : totalWin >= 7 ? ChestType.GOLD : ChestType.SILVER;
                        data.chestRank = SGPlayersManager.PlayerMe.Rank;
                        UIManager.ShowDialog(UIDialogName.PopupChestInfo, data);
                    }
                    else
                    {
                        RequestRefreshListOpponent(true);
                    }
                }
                return true;
            });
        }
        else
        {
            // With nothing to lose, the refresh is sent without confirmation.
            loading.SetActive(true);
            RequestRefreshListOpponent(true);
        }
    }

    /// <summary>
    /// This matches the claim branch of the refresh button, but also sets rateBoxTrigger.
    /// </summary>
    public void OnClickedClaimReward()
    {
        SfxController.Sound.MenuBtnTap();

        var data = new ChestInfoParam();
        data.onClaimReward = true;
        var totalWin = Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_AUTO ? SGPlayersManager.PlayerMe.opponents.totalWin : SGPlayersManager.PlayerMe.opponentsManual.totalWin;
        data.chestType = totalWin >= 9 ? ChestType.PLATINUM : totalWin >= 7 ? ChestType.GOLD : ChestType.SILVER;
        data.rateBoxTrigger = true;
        data.chestRank = SGPlayersManager.PlayerMe.Rank;
        UIManager.ShowDialog(UIDialogName.PopupChestInfo, data);
    }

    public void OnClickedFight()
    {
        SfxController.Sound.MenuBattleBtnTap();

        SendFightBattleRequest();
    }

    void SendFightBattleRequest(float timeDelay = 0.0f)
    {
        // This uses the global loading overlay, which hides the local spinner through
        // OnShowLoading.
        UIManager.ShowLoading();

        var request = new FightBattleRequest (Singleton<GameModeManager>.Instance.gameMode, false);
        ManualSingletonMono<SGUNet>.Instance.Request<FightBattleResponse> (request, (res, state, unit) => {
            if (state == SGURequestUnit.State.Completed) {
                UIManager.HideLoading ();

                if (res.ErrorCode == ErrorCode.NONE) {
                    // The Challenger is rebuilt from scratch on every successful fight, so nothing
                    // carries over from an earlier opponent.
                    SGPlayersManager.Challenger = new PlayerModel();
                    SGPlayersManager.Challenger.Nickname = res.displayName;
                    SGPlayersManager.Challenger.Level = res.level;
                    SGPlayersManager.Challenger.Rank = res.rank;
                    SGPlayersManager.Challenger.RankPoint = res.rankingPoint;
                    SGPlayersManager.Challenger.clanName = res.clanName;
                    SGPlayersManager.Challenger.iconClan = res.badgeId;
                    SGPlayersManager.Challenger.InnateAbility = res.listInnateAbility;

                    SGPlayersManager.Challenger.ItemsEquipped = new List<GeneralItemEquipped>();
                    SGPlayersManager.Challenger.AbilityEquipped = new List<GeneralItemEquipped>();

                    // Items are sorted by their itemClass string. Classes other than the four
                    // named here are ignored.
                    for (var i = 0; i < res.listItemIds.Count; i++) {
                        var itemEquip = res.listItemIds[i];
                        if (itemEquip.itemClass.Equals("Weapon") || itemEquip.itemClass.Equals("Equipment")) {
                            SGPlayersManager.Challenger.ItemsEquipped.Add(itemEquip);
                        } else if (itemEquip.itemClass.Equals("Ability")) {
                            SGPlayersManager.Challenger.AbilityEquipped.Add(itemEquip);
                        } else if (itemEquip.itemClass.Equals("Character")) {
                            SGPlayersManager.Challenger.CharacterEquipped.Add(itemEquip);
                        }
                    }

                    // The main menu is marked to reopen on the game-mode screen when the battle
                    // ends.
                    CustomMainMenuUI.lastestMainMenuUI = LastestMainMenuUI.GAME_MODE;

                    Singleton<MatchTypeManager>.Instance.matchType = MatchType.NormalMatch;

                    // Only map ids 0 and 1 load a scene. Any other id leaves the player on this
                    // screen with loading hidden.
                    switch (res.mapId) {
                        case 0:
                            Singleton<GameModeManager>.Instance.map = Map.FloatingIsland;
                            SGSceneManager.LoadLevel("scene_battle_floatingisland");
                            break;

                        case 1:
                            Singleton<GameModeManager>.Instance.map = Map.GroundOnFire;
                            SGSceneManager.LoadLevel("scene_battle_groundonfire");
                            break;
                    }
                } else if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.AccountNotFound) {
                    // When the opponent's account is missing, the list is fetched again once the
                    // message is closed.
                    UIManager.ShowMessage (I2.Loc.ScriptLocalization.UI_OPPONENT_BLOCKED, (cb) => {
                        RefreshListOpponent();
                        return true;
                    });
                } else {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            } else if (state == SGURequestUnit.State.Timeout) {
                UIManager.HideLoading ();
                // On timeout the same fight request is resent with a one-second delay.
                SendFightBattleRequest(1);
            }
        }, 4f, timeDelay);
    }

    void OnTimeRefreshChanged(int timeLeft)
    {
        // "Claim & Refresh" replaces both the countdown and the free label whenever a reward can
        // be claimed. The price stays visible while time remains.
        var claimReward = SGPlayersManager.PlayerMe.CanClaimRewardAndSkipMatch(Singleton<GameModeManager>.Instance.gameMode);
        if (timeLeft > 0)
        {
            lbTimeRefresh.text = claimReward ? "Claim & Refresh" : Utils.GetStringTimeByTotalSeconds(timeLeft, false);
        }
        else
        {
            lbTimeRefresh.text = claimReward ? "Claim & Refresh" : ScriptLocalization.UI_FREE_REFRESH;
        }
        priceGO.SetActive(timeLeft > 0);
    }

    public void OnToggleAutoNextChanged()
    {
        SfxController.Sound.MenuBtnTap();

        // The toggle is saved under the key Awake reads, and the static flag is updated for the
        // current session.
        PlayerPrefs.SetInt("AutoNextMatch", toggleAutoNext.isOn ? 1 : 0);
        GameModeManager.autoNext = toggleAutoNext.isOn ? true : false;
    }

    void OnTouchUI()
    {
        // Any UI touch closes the win-streak bonus popup.
        popupBonusWinstreak.SetActive(false);
    }

    void OnShowLoading()
    {
        // Hiding the local spinner when the global loading shows leaves only one loading indicator
        // on screen.
        loading.SetActive(false);
    }

    public void OnClickedInfo()
    {
        SfxController.Sound.MenuBtnTap();
    }

    public void SetGameMode(int gameMode)
    {
        // The mode is stored before the level check, so a locked manual mode is still recorded
        // even though the screen is not activated.
        Singleton<GameModeManager>.Instance.gameMode = (GameMode)gameMode;

        switch (gameMode)
        {
            //1vs1 auto
            case 0:
                panelMode.SetActive(false);
                lbTitleUI.text = I2.Loc.ScriptLocalization.UI_1V1_AUTO;
                gameObject.SetActive(true);
                break;
            //1vs1 manual
            case 1:
                // Example: if the required level is 10, a level 9 player leaves here with the
                // title and panels unchanged.
                if (SGPlayersManager.PlayerMe.Level < SGConfigManager.configOpenAtLevel.GetConfigById(0).Manual1vs1LevelRequired)
                {
                    break;
                }
                panelMode.SetActive(false);
                lbTitleUI.text = I2.Loc.ScriptLocalization.UI_1V1_MANUAL;
                gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// refreshNew = true asks the server for a fresh list. On success the reward panel and the list
    /// are both reloaded. On timeout, TryRefreshListOpponent either shows cached data or fetches
    /// the current list. Other errors only hide the loading indicator.
    /// </summary>
    void RequestRefreshListOpponent(bool refreshNew)
    {
        loading.SetActive(true);

        ManualSingletonMono<SGUNet>.Instance.Request<RefreshOpponentsResponse>(new RefreshOpponentsRequest(Singleton<GameModeManager>.Instance.gameMode, refreshNew), (res, state, unit) =>
        {
            if (state == SGURequestUnit.State.Completed)
            {
                loading.SetActive(false);

                if (res.ErrorCode == ErrorCode.NONE)
                {
                    LoadReward();
                    LoadOpponentUI();
                }
            }
            else if (state == SGURequestUnit.State.Timeout)
            {
                loading.SetActive(false);
                TryRefreshListOpponent(true);
            }
        }, 3f, 0f);
    }

    void TryRefreshListOpponent(bool refreshNew)
    {
        // If the mode's list or details are missing, the current list is fetched; otherwise the
        // cached data is shown.
        if (Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_AUTO)
        {
            if (SGPlayersManager.PlayerMe.opponents == null || SGPlayersManager.PlayerMe.opponentDataDetails == null)
            {
                RefreshListOpponent();
                return;
            }
        }

        if (Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_MANUAL)
        {
            if (SGPlayersManager.PlayerMe.opponentsManual == null || SGPlayersManager.PlayerMe.opponentManualDataDetails == null)
            {
                RefreshListOpponent();
                return;
            }
        }

        LoadReward();
        LoadOpponentUI();
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // Returning null for an out-of-range index tells the list view there is no item there.
        if (index < 0 || index >= opponentDataDetails.Count)
        {
            return null;
        }

        var data = opponentDataDetails.ElementAt(index);

        // The name must match the prefab name set up on the list view. Items are recycled, so
        // every call reloads the row's data.
        LoopListViewItem2 item = listView.NewListViewItem("OpponentPrefab");
        var itemComp = item.GetComponent<OpponentComp>();
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
        }
        itemComp.playFabId = data.Key;
        itemComp.LoadUI(data.Value, index);
        itemComp.gameObject.SetActive(true);
        return item;
    }
}
