/*
 * Shows the end-of-match result dialog. A caller first stores the match figures in the static
 * battleResultData, then opens the dialog with a GameController.ResultMatch as Parameter. Shown
 * reads both to play the title animation, fill the reward slots, set the rank point labels and
 * choose which buttons appear by game mode, replay state and battle type. In a normal battle with
 * autoNext on, a seven-second countdown coroutine ends by calling OnNextMatch, which asks the
 * server for a new opponent and loads the battle scene for the returned map. Hidden clears
 * battleResultData, so it must be set again before each showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UltimateReplay;
using RALNEREX.UnityNetwork;

/// <summary>
/// Holds one match's results for the dialog; Shown treats each reward field above zero as something
/// to list.
/// </summary>
public class BattleResultData
{
    public int bonusRankPoint;
    public int goldReward;
    public int goldBoostReward;
    public int goldWinstreakReward;
    public int expReward;
    public int expBoostReward;
    public int gemReward;// Add material and gem reward
    public int material1Reward;// Add material and gem reward
    /// <summary>
    /// May be negative; Shown prefixes "+" only when positive, so 12 shows "+12", -8 shows "-8" and
    /// 0 shows "0".
    /// </summary>
    public int rankPointChanged;
    public NotiChestReward notiChest;
    public PFBattleLogInfo playerLogInfo;
    public PFBattleLogInfo challengerLogInfo;
}

public class ResultDialogUI : UIDialog
{
    /// <summary>
    /// Static so it can be filled before the dialog opens; when it is null, Shown lists no rewards,
    /// shows "0" rank points and reports zeros to analytics.
    /// </summary>
    public static BattleResultData battleResultData = null;

    public Text lbResult;
    public Text lbRankPointChanged;
    public Text lbRankPointBonus;
    public Text lbTimeCountdownNextMatch;

    //Rank reward
    public GameObject rankWin;
    public GameObject rankDraw;
    public GameObject rankLose;

    //Reward
    public GameObject rewardContent;
    /// <summary>
    /// Template for reward slots; AddRewardItemObjects clones it only when rewardContent has fewer
    /// children than rewards to show.
    /// </summary>
    public RewardBattleItemComp rewardPrefab;

    public Animator animResultDialog;

    public GameObject btn_Detail;
    public GameObject btn_NextMatch;

    //Animation
    public GameObject resultVictoryParent;
    public GameObject resultDefeatedParent;
    public GameObject resultDrawParent;

    public GameObject resultVictoryAnimation;
    public GameObject resultDefeatedAnimation;
    public GameObject resultDrawAnimation;

    /// <summary>
    /// Invoked at the start of Shown and at the end of Hidden, so other UI can react to the dialog
    /// opening and closing.
    /// </summary>
    public static Action OnShowPopup;
    public static Action OnHidePopup;

    /// <summary>
    /// Receives the detail and next-match buttons, in that order, after Shown has decided whether
    /// each is visible.
    /// </summary>
    public static Action<GameObject[]> OnShowBattleResult;

    /// <summary>
    /// Kept so a running countdown can be stopped before another starts, or when the player opens
    /// the detail view or moves on.
    /// </summary>
    private Coroutine countdownNextMatchRoutine = null;
    /// <summary>
    /// Cached in Shown; OnClickedOK uses it to choose between loading scene_ui and reloading the
    /// current scene.
    /// </summary>
    private bool isBattleScene = false;
    /// <summary>
    /// Hides the template so it is not displayed as a reward slot of its own.
    /// </summary>
    public override void Init()
    {
        base.Init();

        //Setting for prefab
        rewardPrefab.gameObject.SetActive(false);
    }
    public override void Shown()
    {
        base.Shown();

        //Hide popup setting
        if (OnShowPopup != null)
            OnShowPopup();

        isBattleScene = SceneName.IsBattleScene;

        Debug.Log("Bat dau show result dialog");

        // Recording is stopped here so a replay being recorded ends at the result screen.
        if (ReplayManager.IsRecording)
            ReplayManager.StopRecording();

        // Draw is the fallback when no Parameter is given; no title animation plays then, but the
        // rank rows and analytics below still use Draw.
        GameController.ResultMatch resultMatch = GameController.ResultMatch.Draw;

        if (Parameter != null)
        {
            // Parameter must hold a boxed ResultMatch; any other type makes this cast throw.
            resultMatch = (GameController.ResultMatch)Parameter;

            //Result title & animation
            switch (resultMatch)
            {
                case GameController.ResultMatch.Draw:
                    animResultDialog.Play("ResultDialog_Draw");

                    PlaySpineAnim(resultDrawParent, resultDrawAnimation);
                    break;
                case GameController.ResultMatch.Win:
                    animResultDialog.Play("ResultDialog_Victory");

                    PlaySpineAnim(resultVictoryParent, resultVictoryAnimation);
                    break;
                case GameController.ResultMatch.Lose:
                    animResultDialog.Play("ResultDialog_Defeated");

                    PlaySpineAnim(resultDefeatedParent, resultDefeatedAnimation);
                    break;
                default:
                    break;
            }
        }

        // Visible only when there is exp or gold; a gem, material or chest reward on its own does
        // not turn the panel on here.
        rewardContent.SetActive(battleResultData != null && (battleResultData.expReward > 0 || battleResultData.goldReward > 0));

        lbRankPointBonus.gameObject.SetActive(false);

        lbRankPointChanged.text = "0";

        // These locals stay zero without result data and are reported to analytics at the end of
        // Shown.
        int goldReward = battleResultData != null ? battleResultData.goldReward : 0;
        int expReward = battleResultData != null ? battleResultData.expReward : 0;

        int point = battleResultData != null ? battleResultData.rankPointChanged : 0;

        // Hides every slot left from an earlier showing; AddRewardItemObjects re-enables only the
        // slots it fills.
        SGGameObjectUtils.SetActiveAllChild(rewardContent, false);

        if (battleResultData != null)
        {
            string pointStr = battleResultData.rankPointChanged > 0 ? "+" : string.Empty;

            lbRankPointChanged.text = string.Format("{0}{1}", pointStr, battleResultData.rankPointChanged.ToString());

            lbRankPointBonus.gameObject.SetActive(battleResultData.bonusRankPoint > 0);

            if (battleResultData.bonusRankPoint > 0)
            {
                lbRankPointBonus.text = string.Format("(+{0})", battleResultData.bonusRankPoint);
            }

            //Result reward
            SGGameObjectUtils.SetActiveAllChild(rewardContent, false);

            // Rewards are listed only on a win; on a draw or a loss every slot stays hidden.
            if (resultMatch == GameController.ResultMatch.Win)
            {
                // Counts the slots filled so far; each AddRewardItemObjects call fills the child
                // at this index and then advances it.
                int index = 0;

                // Because && binds tighter than ||, the gold slot appears when gold is above zero,
                // or when the daily limit is reached outside PVE; in the latter case gold can be
                // 0, and the slot then shows its limited marker. The bracketed extra is boost plus
                // winstreak gold.
                if (battleResultData.goldReward > 0|| SGPlayersManager.PlayerMe.HasReachedDailyLimitReward() && Singleton<GameModeManager>.Instance.gameMode != GameMode.VS_PVE)
                {
                    AddRewardItemObjects(battleResultData.goldReward, SGResourceManager.GetCommonIcon("sp_gold"), ref index, BattleResultRewardType.GOLD, battleResultData.goldBoostReward + battleResultData.goldWinstreakReward);
                }

                if (battleResultData.expReward > 0)
                {
                    AddRewardItemObjects(battleResultData.expReward, SGResourceManager.GetCommonIcon("sp_exp"), ref index, BattleResultRewardType.EXP, battleResultData.expBoostReward);
                }

                if (battleResultData.gemReward > 0)
                {
                    AddRewardItemObjects(battleResultData.gemReward, SGResourceManager.GetCommonIcon("sp_gem"), ref index, BattleResultRewardType.GEM);
                }

                if (battleResultData.material1Reward > 0)
                {
                    AddRewardItemObjects(battleResultData.material1Reward, SGResourceManager.GetCommonIcon("sp_material1"), ref index, BattleResultRewardType.MATERIAL1);
                }

                // NONE and FULL add no chest slot; each listed chest type picks its own icon.
                if (battleResultData.notiChest != NotiChestReward.NONE && battleResultData.notiChest != NotiChestReward.FULL)
                {
                    string chestIconName = string.Empty;

                    switch (battleResultData.notiChest)
                    {
                        case NotiChestReward.SILVER:
                            chestIconName = "sp_chest_silver";
                            break;
                        case NotiChestReward.GOLDEN:
                            chestIconName = "sp_chest_gold";
                            break;
                        case NotiChestReward.PLATINUM:
                            chestIconName = "sp_chest_platinum";
                            break;
                        case NotiChestReward.CRYSTAL:
                            chestIconName = "sp_chest_crystal";
                            break;
                        default:
                            break;
                    }

                    // A chest is always shown as a quantity of 1.
                    AddRewardItemObjects(1, SGResourceManager.GetCommonIcon(chestIconName), ref index, BattleResultRewardType.CHEST);
                }

                // Makes sure slots past the last filled one stay hidden; with two rewards and five
                // children, children 2 to 4 are hidden.
                for (int i = index; i < rewardContent.transform.childCount; i++)
                {
                    rewardContent.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        // Rank rows show only in VS_1_1_AUTO and outside a tutorial; a missing TutorialController
        // counts as no tutorial.
        rankWin.SetActive(resultMatch == GameController.ResultMatch.Win && Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_AUTO && (TutorialController.instance == null || !TutorialController.instance.isTutorial));
        rankDraw.SetActive(resultMatch == GameController.ResultMatch.Draw && Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_AUTO && (TutorialController.instance == null || !TutorialController.instance.isTutorial));
        rankLose.SetActive(resultMatch == GameController.ResultMatch.Lose && Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_AUTO && (TutorialController.instance == null || !TutorialController.instance.isTutorial));

        // Same rule as the rank rows: rank point changes are shown only in VS_1_1_AUTO outside a
        // tutorial.
        lbRankPointChanged.gameObject.SetActive(Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_AUTO && (TutorialController.instance == null || !TutorialController.instance.isTutorial));

        // Replay match
        if (Singleton<MatchTypeManager>.Instance.IsReplayMatch)
        {
            // A replay match hides buttons, rewards and rank info, overriding what was set above,
            // so this block must stay after those steps.
            btn_Detail.SetActive(false);
            btn_NextMatch.SetActive(false);
            rewardContent.SetActive(false);
            lbRankPointBonus.gameObject.SetActive(false);
            lbRankPointChanged.gameObject.SetActive(false);
            rankWin.SetActive(false);
            rankDraw.SetActive(false);
            rankLose.SetActive(false);
        }
        else
        {
            // PVE results offer neither detail nor next match.
            if (Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_PVE)
            {
                btn_Detail.SetActive(false);
                btn_NextMatch.SetActive(false);
            }
            else
            {
                btn_Detail.SetActive(true);

                // Next match is offered only when the dialog is shown inside a battle scene.
                if (isBattleScene)
                {
                    switch (GameModeManager.battleType)
                    {
                        case BattleType.NORMAL:
                        {
                            btn_NextMatch.SetActive(true);

                            // Stops any earlier countdown so two never run at once and call
                            // OnNextMatch twice.
                            if (countdownNextMatchRoutine != null)
                                StopCoroutine(countdownNextMatchRoutine);

                            if (GameModeManager.autoNext)
                            {
                                // Starts the seven-second countdown that moves on to the next
                                // match by itself.
                                countdownNextMatchRoutine = StartCoroutine(CountdownNextMatch_Coroutine(7));
                            }
                            else
                            {
                                // Without autoNext the countdown label's parent is hidden.
                                lbTimeCountdownNextMatch.transform.parent.gameObject.SetActive(false);
                            }
                            break;
                        }
                        // Revenge and rematch battles cannot chain into another match, so the
                        // button is hidden and any countdown stopped.
                        case BattleType.REVENGE:
                        case BattleType.REMATCH:
                        {
                            btn_NextMatch.SetActive(false);

                            if (countdownNextMatchRoutine != null)
                                StopCoroutine(countdownNextMatchRoutine);

                            break;
                        }
                    }
                }
                else
                {
                    btn_NextMatch.SetActive(false);
                }
            }
        }

        // Index 0 is always the detail button and index 1 the next-match button;
        // OnShowBattleResult receives them in this order.
        GameObject[] goBtns = new GameObject[2];
        goBtns[0] = btn_Detail;
        goBtns[1] = btn_NextMatch;

        if (OnShowBattleResult != null)
        {
            OnShowBattleResult(goBtns);
        }

        // Analytics are sent only when a TutorialController exists and is not in a tutorial;
        // unlike the checks above, a missing controller skips them.
        if (TutorialController.instance != null && !TutorialController.instance.isTutorial)
        {
            // Tower level is reported only for PVE matches and is 0 otherwise.
            int towerLevel = Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_PVE ? SGPlayersManager.PlayerMe.Property.TowerLevel : 0;

            ADAnalytic.MatchEnd(Singleton<GameModeManager>.Instance.gameMode, SGPlayersManager.PlayerMe, resultMatch, ManualSingletonMono<GameController>.Instance.matchDuration, point, goldReward, expReward, towerLevel);
            ADAnalytic.AbilityUseInMatch(Singleton<GameModeManager>.Instance.gameMode, SGPlayersManager.PlayerMe, resultMatch.ToString());
            ADAnalytic.CharacterUseInMatch(Singleton<GameModeManager>.Instance.gameMode, SGPlayersManager.PlayerMe, resultMatch.ToString());
            ADAnalytic.EquipmentUseInMatch(Singleton<GameModeManager>.Instance.gameMode, SGPlayersManager.PlayerMe, resultMatch.ToString());
        }

        // Outside PVE and tutorials, the match replay is uploaded under the challenger's battle
        // log id.
        if(battleResultData != null && Singleton<GameModeManager>.Instance.gameMode != GameMode.VS_PVE
            && TutorialController.instance != null && !TutorialController.instance.isTutorial)
        {
            FilesReplayManager.filesReplay.UploadReplayAtResultDialog(battleResultData.challengerLogInfo.lId);
        }
            
        Debug.Log("Ket thuc show result dialog");
    }

    /// <summary>
    /// Removes earlier copies of the animation, whose names carry "(Clone)" from Instantiate, and
    /// then adds a fresh copy, so repeated showings do not stack animations; a null anim does
    /// nothing.
    /// </summary>
    public void PlaySpineAnim(GameObject parent, GameObject anim)
    {
        if (anim != null)
        {
            foreach (Transform child in parent.transform)
            {
                // destroy object Anim
                if (child.name.Contains("Clone"))
                {
                    Destroy(child.gameObject);
                }
            }

            GameObject imgAnim = Instantiate(anim);
            imgAnim.transform.SetParent(parent.transform);
            // SetParent keeps the world position by default, so the template's local position and
            // scale are copied after reparenting.
            imgAnim.transform.localPosition = anim.transform.localPosition;
            imgAnim.transform.localScale = anim.transform.localScale;
            imgAnim.SetActive(true);
        }
    }

    /// <summary>
    /// Clearing the static data here means the next showing sees null unless a caller sets it
    /// again.
    /// </summary>
    public override void Hidden()
    {
        base.Hidden();

        //Result content
        battleResultData = null;

        #region Hide popup setting

        if (OnHidePopup != null)
            OnHidePopup();

        #endregion
    }

    /// <summary>
    /// The back key acts as the OK button.
    /// </summary>
    public override void OnEscapePress()
    {
        OnClickedOK();
    }

    #region Reward
    /// <summary>
    /// Fills the slot at idx, reusing an existing child or cloning the template, then advances idx.
    /// A value of 50 with extraBoostValue 20 shows "50" followed by a green "(+20)"; an extra of 0
    /// shows only "50".
    /// </summary>
    void AddRewardItemObjects(int value, Sprite icon, ref int idx, BattleResultRewardType battleResultRewardType, int extraBoostValue = 0)
    {
        RewardBattleItemComp item = null;

        if (idx < rewardContent.transform.childCount)
        {
            item = rewardContent.transform.GetChild(idx).GetComponent<RewardBattleItemComp>();
        }
        else
        {
            GameObject go = SGGameObjectUtils.LoadGameObject(rewardContent.transform, rewardPrefab.gameObject, true);

            item = go.GetComponent<RewardBattleItemComp>();
        }
        item.value = value;
        item.lbValue.text = extraBoostValue > 0 ? string.Format("{0}<color=#{1}>(+{2})</color>", value, "00FF00", extraBoostValue) : value.ToString();
        // The limited marker appears for a value of zero or less, which is how the daily-limit
        // gold case is shown.
        item.limitedGO.SetActive(value <= 0);
        // Slots are reused, so the winstreak marker is reset for each one; only MATERIAL1 outside
        // PVE turns it on again.
        item.winstreakRewardGO.SetActive(false);
        item.icon.sprite = icon;
        item.rewardType = battleResultRewardType;

        switch (battleResultRewardType)
        {
            case BattleResultRewardType.GOLD:

                item.iconBackGround.sprite = SGResourceManager.GetCommonIcon("gold_bgd");

                break;

            case BattleResultRewardType.EXP:

                item.iconBackGround.sprite = SGResourceManager.GetCommonIcon("exp_bgd");

                break;

            case BattleResultRewardType.CHEST:

                item.iconBackGround.sprite = SGResourceManager.GetCommonIcon("chest_bgd");

                break;
            case BattleResultRewardType.GEM:

                item.iconBackGround.sprite = SGResourceManager.GetCommonIcon("chest_bgd");

                break;

            // Add material and gem
            case BattleResultRewardType.MATERIAL1:

                item.iconBackGround.sprite = SGResourceManager.GetCommonIcon("material1_bgd");

                if (Singleton<GameModeManager>.Instance.gameMode != GameMode.VS_PVE)
                    item.winstreakRewardGO.SetActive(true);

                break;

        }
        // The multiplier marker is always hidden on these slots.
        item.xRewardGO.SetActive(false);
        item.gameObject.SetActive(true);

        idx++;
    }
    #endregion

    /// <summary>
    /// Shows the remaining seconds once per second; starting at 7 it shows 7 down to 1 and calls
    /// OnNextMatch about seven seconds later.
    /// </summary>
    IEnumerator CountdownNextMatch_Coroutine(int timeCountdown)
    {
        lbTimeCountdownNextMatch.transform.parent.gameObject.SetActive(true);

        while (timeCountdown > 0)
        {
            // WaitForSeconds uses scaled time, so the time scale is forced back to 1 on each tick
            // to keep the countdown from stalling.
            Time.timeScale = 1;
            lbTimeCountdownNextMatch.text = timeCountdown.ToString();

            yield return new WaitForSeconds(1);

            timeCountdown--;
        }

        lbTimeCountdownNextMatch.transform.parent.gameObject.SetActive(false);

        //Auto next
        OnNextMatch();
    }

    #region Button Event

    /// <summary>
    /// Stops any replay playback and restores the time scale; in a battle scene it plays menu music
    /// and loads scene_ui, elsewhere it reloads the active scene.
    /// </summary>
    public void OnClickedOK()
    {
        if (ReplayManager.IsReplaying)
        {
            ReplayManager.StopPlayback(true);
        }

        SfxController.Sound.BtnCancel();

        CloseDialog();

        Time.timeScale = 1;

        if (isBattleScene)
        {
            MusicController.Music.BGMenu();
           SGSceneManager.LoadLevel("scene_ui");
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Stops the auto-next countdown so the match does not change while the battle log is open;
    /// without challenger log data it only hides the countdown.
    /// </summary>
    public void OnClickedDetail()
    {
        SfxController.Sound.MenuBtnTap();

        if(countdownNextMatchRoutine != null)
            StopCoroutine(countdownNextMatchRoutine);

        lbTimeCountdownNextMatch.transform.parent.gameObject.SetActive(false);

        if (battleResultData == null || battleResultData.challengerLogInfo == null)
            return;

        BattleLogDetailParam battleLogDetailParam = new BattleLogDetailParam();
        battleLogDetailParam.challengerInfo = battleResultData.challengerLogInfo;
        battleLogDetailParam.playerInfo = battleResultData.playerLogInfo;

        UIManager.ShowDialog(UIDialogName.PopupBattleLog_Share, battleLogDetailParam);
    }
    
    /// <summary>
    /// Only plays the confirm sound.
    /// </summary>
    public void OnClickedAds()
    {
        SfxController.Sound.BtnConfirm();
    }

    /// <summary>
    /// Called by the button or at the end of the countdown. It returns to the menu once the
    /// opponent list has ended; otherwise it shows loading and requests a new fight.
    /// </summary>
    public  void OnNextMatch()
    {
        SfxController.Sound.MenuBtnTap();

        if (ReplayManager.IsReplaying)
        {
            ReplayManager.StopPlayback(true);
        }

        // Runs the pool manager's active-object check before the next scene starts.
        ADPoolManager.instance.CheckActiveObjInPool();

        Time.timeScale = 1;

        if (countdownNextMatchRoutine != null)
            StopCoroutine(countdownNextMatchRoutine);

        if (SGPlayersManager.PlayerMe.EndListOpponent(Singleton<GameModeManager>.Instance.gameMode))
        {
            CloseDialog_NoSound();
            MusicController.Music.BGMenu();
            SGSceneManager.LoadLevel("scene_ui");
        }
        else
        {
            UIManager.ShowLoading();

            // The callback handles only the Completed and Timeout states; each hides the loading
            // indicator before showing a result.
            ManualSingletonMono<SGUNet>.Instance.Request(new FightBattleRequest(Singleton<GameModeManager>.Instance.gameMode, false), (FightBattleResponse res, SGURequestUnit.State state, SGURequestUnit unit) => {
                if (state == SGURequestUnit.State.Completed)
                {
                    UIManager.HideLoading();

                    if (res.ErrorCode == ErrorCode.Success)
                    {
                        // Builds a fresh challenger model from the response before the battle
                        // scene loads.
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
                        for (int i = 0; i < res.listItemIds.Count; i++)
                        {
                            var itemRes = res.listItemIds[i];
                            // Items are sorted by itemClass: Weapon and Equipment go to
                            // ItemsEquipped, Ability to AbilityEquipped, Character to
                            // CharacterEquipped; other classes are not kept.
                            if (itemRes.itemClass.Equals("Weapon") || itemRes.itemClass.Equals("Equipment"))
                            {
                                SGPlayersManager.Challenger.ItemsEquipped.Add(itemRes);
                            }
                            else if (itemRes.itemClass.Equals("Ability"))
                            {
                                SGPlayersManager.Challenger.AbilityEquipped.Add(itemRes);
                            }
                            else if (itemRes.itemClass.Equals("Character"))
                            {
                                SGPlayersManager.Challenger.CharacterEquipped.Add(itemRes);
                            }
                        }

                        CloseDialog();
                        Singleton<MatchTypeManager>.Instance.matchType = MatchType.NormalMatch;
                        // mapId 0 loads the floating island battle and 1 the ground-on-fire
                        // battle; any other id sets no map and loads no scene.
                        switch (res.mapId)
                        {
                            case 0:
                                Singleton<GameModeManager>.Instance.map = Map.FloatingIsland;
                                SGSceneManager.LoadLevel("scene_battle_floatingisland");
                                break;
                            case 1:
                                Singleton<GameModeManager>.Instance.map = Map.GroundOnFire;
                                SGSceneManager.LoadLevel("scene_battle_groundonfire");
                                break;
                        }
                    }
                    else if(res.ErrorCode == ErrorCode.AccountNotFound)
                    {
                        // Reported when the server cannot find the opponent's account.
                        UIManager.ShowMessage("This Opponent had been blocked for some reason.", (MessageBox.DialogResult cb) =>
                        {
                            return true;
                        });
                    }
                    else if(res.ErrorCode == ErrorCode.USER_HAD_SHIELD)
                    {
                        // Reported when the chosen opponent is protected by a shield.
                        UIManager.ShowMessage("This Opponent had activated shield.", (MessageBox.DialogResult cb) =>
                        {
                            return true;
                        });
                    }
                    else
                    {
                        // All other error codes go to the shared server error handler.
                        ServerErrorHandler.HandleError(res.ErrorCode);
                    }
                }
                else if (state == SGURequestUnit.State.Timeout)
                {
                    UIManager.HideLoading();
                    UIManager.ShowMessage("Request Timeout!\nPlease check your network and try again");
                }
            }, 10);
        }
    }

    #endregion
}
