/*
 * Dialog that compares one battle between two sides: it fills a stats panel for each side and
 * draws proportional bars for physical damage, ability damage and healing. Shown takes a
 * BattleLogDetailParam from Parameter. If its playerInfo is already set, the dialog renders at
 * once. If not, RequestGetBattleLog reads the target's read-only PlayFab user data and looks for
 * the matching entry, then renders that. Both paths call LoadBattleDetailUI for each side and then
 * LoadSliderBattleStats. Content stays hidden behind the loading label until a render succeeds.
 * Hidden reopens the dialog named by prevDialog.
 */
using PlayFab;
using PlayFab.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupBattleDetailUI : UIDialog
{
    //-------------------------------------------------------
    // PUBLIC VARIABLES
    //-------------------------------------------------------
    public GameObject UIContent;
    /// <summary>
    /// Panels for the two sides; each receives level, rank points, name, result title, abilities,
    /// equipment, character, clan and rank icon.
    /// </summary>
    public BattleLogComp playerLogComp;
    public BattleLogComp challengerLogComp;
    /// <summary>
    /// Bars resized by LoadSliderBattleStats: player bars move their right edge, challenger bars
    /// move their left edge.
    /// </summary>
    public RectTransform sliderPlayerPhysDmg;
    public RectTransform sliderPlayerAbilityDmg;
    public RectTransform sliderPlayerHeal;
    public RectTransform sliderChallengerPhysDmg;
    public RectTransform sliderChallengerAbilityDmg;
    public RectTransform sliderChallengerHeal;
    public Text lbLoading;
    public Text lbTime;
    public Text lbGameMode;
    public Text lbPlayerPhysDmg;
    public Text lbPlayerAbilityDmg;
    public Text lbPlayerHeal;
    public Text lbChallengerPhysDmg;
    public Text lbChallengerAbilityDmg;
    public Text lbChallengerHeal;

    //-------------------------------------------------------
    // PRIVATE VARIABLES
    //-------------------------------------------------------
    private BattleLogDetailParam logDetail;
    /// <summary>
    /// Horizontal range of the bars, in local units; with 88 and 756 the usable length is 668. The
    /// field is readonly, so the code uses these initial values.
    /// </summary>
    [SerializeField]
    private readonly Vector2 minMaxSliderPadding = new Vector2(88f, 756f);
    /// <summary>
    /// Extra inset added to each moved bar edge, so the two bars stay 10 units apart from the
    /// computed split point.
    /// </summary>
    [SerializeField]
    private readonly float leftRightSliderMargin = 10f;

    //-------------------------------------------------------
    // PUBLIC METHODS
    //-------------------------------------------------------
    public override void Init()
    {
        base.Init();
    }

    public override void Shown()
    {
        base.Shown();

        // Hides the main menu's top renders and the profile panel while the dialog is open; Hidden
        // here does not turn them back on.
        if (MainMenuUI.instance != null)
            MainMenuUI.instance.ActiveTopRenders(false);

        if (UserProfileUI.instance != null)
            UserProfileUI.instance.gameObject.SetActive(false);

        // Starts in the loading state with content hidden; each branch below either reveals
        // content or replaces the label text.
        lbLoading.text = I2.Loc.ScriptLocalization.UI_LOAD_DATA;
        lbLoading.gameObject.SetActive(true);
        UIContent.SetActive(false);

        // A null parameter leaves the dialog in the loading state with nothing requested.
        logDetail = (BattleLogDetailParam)Parameter;
        if (logDetail != null)
        {
            // With no player entry yet, the matching entry has to be fetched using the
            // challenger's id and log type.
            if (logDetail.playerInfo == null)
            {
                RequestGetBattleLog(logDetail.challengerInfo.id, logDetail.challengerInfo.tl);
            }
            else
            {
                // An entry without an id or nickname counts as empty: the label shows "no record"
                // and the content stays hidden.
                if (string.IsNullOrEmpty(logDetail.playerInfo.id) || string.IsNullOrEmpty(logDetail.playerInfo.nn))
                {
                    lbLoading.text = I2.Loc.ScriptLocalization.UI_NO_RECORD;
                }
                else
                {
                    // The time comes from challengerInfo here, but from the fetched entry in
                    // RequestGetBattleLog; zero or negative values show as "--".
                    int timeConvert = logDetail.challengerInfo.tm;
                    lbTime.text = timeConvert > 0 ? Utils.GetStringTimeByTotalSeconds(timeConvert) : "--";

                    // The player panel is loaded with the flag set to true and the challenger
                    // panel with the default false.
                    LoadBattleDetailUI(playerLogComp, logDetail.playerInfo, true);
                    LoadBattleDetailUI(challengerLogComp, logDetail.challengerInfo);
                    LoadSliderBattleStats(logDetail.playerInfo, logDetail.challengerInfo);

                    UIContent.SetActive(true);
                    lbLoading.gameObject.SetActive(false);

                    // A gm of 0 selects the auto 1v1 label; any other value selects the manual
                    // label.
                    lbGameMode.text = logDetail.playerInfo.gm == 0 ? string.Format(I2.Loc.ScriptLocalization.UI_1V1_AUTO) : string.Format(I2.Loc.ScriptLocalization.UI_1V1_MANUAL);
                }
            }
        }
    }

    public override void Hidden()
    {
        base.Hidden();

        // Dialog chaining: when a previous dialog was recorded, it is shown again once this one
        // closes.
        if (logDetail != null && logDetail.prevDialog != UIDialogName.None)
        {
            UIManager.ShowDialog(logDetail.prevDialog);
        }
    }

    //-------------------------------------------------------       
    // PRIVATE METHODS        
    //-------------------------------------------------------   
    private void RequestGetBattleLog(string targetPFId, int typeLog)
    {
        // A typeLog of 0 reads the DefenseLog key, and any other value reads the AttackLog key;
        // only one key is requested.
        List<string> keys = new List<string>();
        if (typeLog == 0)
            keys.Add("DefenseLog");
        else
            keys.Add("AttackLog");

        lbLoading.text = I2.Loc.ScriptLocalization.UI_LOAD_DATA;
        lbLoading.gameObject.SetActive(true);

        var request = new PlayFab.ClientModels.GetUserDataRequest()
        {
            PlayFabId = targetPFId,
            Keys = keys
        };

        PlayFabClientAPI.GetUserReadOnlyData(request, res =>
        {
            string data = string.Empty;
            // DefenseLog is checked first, and AttackLog only when DefenseLog is absent.
            if (res.Data.ContainsKey("DefenseLog"))
            {
                data = res.Data["DefenseLog"].Value;
            }
            else if (res.Data.ContainsKey("AttackLog"))
            {
                data = res.Data["AttackLog"].Value;
            }

            // Missing or empty data skips the search and falls through to the "no record" state
            // below.
            if (!string.IsNullOrEmpty(data))
            {
                var logCollection = JsonWrapper.DeserializeObject<PFBattleLogCollection>(data);
                for (int i = 0; i < logCollection.logs.Count; i++)
                {
                    // The callback reads the logDetail field when the response arrives. The first
                    // entry whose lId equals the challenger's oId wins, and the early return skips
                    // the "no record" branch.
                    if (logCollection.logs[i].lId == logDetail.challengerInfo.oId)
                    {
                        // Stores the fetched entry on the parameter, so later code and the
                        // caller's component see the same object.
                        logDetail.playerInfo = logCollection.logs[i];
                        int timeConvert = logCollection.logs[i].tm;
                        lbTime.text = timeConvert > 0 ? Utils.GetStringTimeByTotalSeconds(timeConvert) : "--";

                        LoadBattleDetailUI(playerLogComp, logDetail.playerInfo, true);
                        LoadBattleDetailUI(challengerLogComp, logDetail.challengerInfo);
                        LoadSliderBattleStats(logDetail.playerInfo, logDetail.challengerInfo);

                        UIContent.SetActive(true);
                        lbLoading.gameObject.SetActive(false);

                        lbGameMode.text = logDetail.playerInfo.gm == 0 ? string.Format(I2.Loc.ScriptLocalization.UI_1V1_AUTO) : string.Format(I2.Loc.ScriptLocalization.UI_1V1_MANUAL);

                        // Passes the found entry back to the component that opened the dialog,
                        // when one was given.
                        if (logDetail.refPlayerLogComp != null)
                        {
                            logDetail.refPlayerLogComp.playerLogInfo = logDetail.playerInfo;
                        }

                        return;
                    }
                }
            }

            // Reached when there is no data or no entry matches: the content is hidden and "no
            // record" is shown.
            UIContent.SetActive(false);
            lbLoading.text = I2.Loc.ScriptLocalization.UI_NO_RECORD;
            lbLoading.gameObject.SetActive(true);

            // On a miss the caller's component gets a new, empty PFBattleLogInfo in place of its
            // previous value.
            if (logDetail.refPlayerLogComp != null)
            {
                logDetail.refPlayerLogComp.playerLogInfo = new PFBattleLogInfo();
            }
            return;
        }, err =>
        {
            // A failed request is only logged, so the dialog keeps showing the loading label.
            Debug.LogError(err.GenerateErrorReport());
            return;
        });
    }

    /// <summary>
    /// Fills one side's panel from a log entry. The flag chooses which three stat labels receive
    /// tpd, tad and th: false writes the lbPlayer labels, true writes the lbChallenger labels.
    /// </summary>
    private void LoadBattleDetailUI(BattleLogComp logComp, PFBattleLogInfo logInfo, bool isChallengeStats = false)
    {
        logComp.lbLevel.text = logInfo.lv.ToString();
        logComp.lbRankPoint.text = logInfo.rp.ToString();
        logComp.lbNickname.text = logInfo.nn;
        // An r of 1 shows victory, 0 shows defeat and 2 shows draw; any other value shows none of
        // the three titles.
        logComp.titleVictory.SetActive(logInfo.r == 1);
        logComp.titleDefeat.SetActive(logInfo.r == 0);
        logComp.titleDraw.SetActive(logInfo.r == 2);
        if (!isChallengeStats)
        {
            lbPlayerPhysDmg.text = logInfo.tpd.ToString();
            lbPlayerAbilityDmg.text = logInfo.tad.ToString();
            lbPlayerHeal.text = logInfo.th.ToString();
        }
        else
        {
            lbChallengerPhysDmg.text = logInfo.tpd.ToString();
            lbChallengerAbilityDmg.text = logInfo.tad.ToString();
            lbChallengerHeal.text = logInfo.th.ToString();
        }

        // All ability slots are hidden first, so slots left over from a previous fill do not stay
        // visible.
        SGGameObjectUtils.SetActiveAllChild(logComp.abilityContent, false);
        if (logInfo.skl != null)
        {
            int counter = 0;
            for (int i = 0; i < logInfo.skl.Count; i++)
            {
                // The loop stops when the source index reaches the number of slots. Skipped
                // abilities therefore still use up source positions, even though they take no
                // slot.
                if (i >= logComp.abilityComp.Count)
                    break;

                BaseSkill ability = SGResourceManager.GetAbilityByID(logInfo.skl[i].id);
                // Unknown ability ids are skipped without advancing counter, so the shown
                // abilities are packed into the first slots.
                if (ability == null)
                    continue;
                logComp.abilityComp[counter].image.sprite = ability.GetSpriteIcon;
                logComp.abilityComp[counter].level.text = I2.Loc.ScriptLocalization.UI_LEVEL + " " + logInfo.skl[i].lvl;
                logComp.abilityComp[counter].gameObject.SetActive(true);
                counter++;
            }
        }

        // Every equipment slot is reset before filling, so unequipped slots show their default
        // state.
        for (int i = 0; i < logComp.itemComp.Count; i++)
            logComp.itemComp[i].SetDefault();
        if (logInfo.item != null)
        {
            int counter = 0;
            for (int i = 0; i < logInfo.item.Count; i++)
            {
                if (i >= logComp.itemComp.Count)
                    break;

                int itemId = logInfo.item[i].id;
                // Each item goes to a fixed slot by type: weapon 0, helmet 1, accessory 2, armor
                // 3, gloves 4, boots 5. Other types are ignored, and the fixed indices need at
                // least six item slots.
                switch (ADSharedUtils.GetEquipmentTypeById(itemId))
                {
                    case EquipmentType.Weapon:
                        logComp.itemComp[0].LoadUIByItemId(itemId);
                        break;
                    case EquipmentType.Helmet:
                        logComp.itemComp[1].LoadUIByItemId(itemId);
                        break;
                    case EquipmentType.Accessory:
                        logComp.itemComp[2].LoadUIByItemId(itemId);
                        break;
                    case EquipmentType.Armor:
                        logComp.itemComp[3].LoadUIByItemId(itemId);
                        break;
                    case EquipmentType.Gloves:
                        logComp.itemComp[4].LoadUIByItemId(itemId);
                        break;
                    case EquipmentType.Boots:
                        logComp.itemComp[5].LoadUIByItemId(itemId);
                        break;
                }
                counter++;
            }
        }

        // If the character id is not found, the icon and name keep whatever they showed before.
        ConfigCharacterRecord charac = SGConfigManager.configCharacter.GetCharacterByID(logInfo.cId);
        if (charac != null)
        {
            logComp.iconChar.sprite = SGResourceManager.GetCharacterIcon(charac.avatar);
            logComp.lbCharName.text = I2.Loc.LocalizationManager.GetLocalizeWithName(charac.displayName);
        }

        logComp.lbClanName.text = logInfo.cl;
        // The clan icon appears only when a clan name exists, and its sprite comes from lg.
        logComp.iconClan.gameObject.SetActive(!string.IsNullOrEmpty(logInfo.cl) ? true : false);
        if (!string.IsNullOrEmpty(logInfo.cl))
        {
            logComp.iconClan.sprite = SGResourceManager.LoadIconClan(logInfo.lg);
        }
        // The rank icon is always set, from lr.
        logComp.iconRank.sprite = SGResourceManager.LoadIconRankMini(logInfo.lr);
    }

    /// <summary>
    /// Splits each stat between the two sides by share of the total. Example with tpd 300 against
    /// 100: total 400, player share 0.75, challenger share 0.25. That gives newMaxPlayer 88+501=589
    /// and newMinChallenger 88+167=255, so the player offsetMax.x becomes -599 and the challenger
    /// offsetMin.x becomes 265.
    /// </summary>
    private void LoadSliderBattleStats(PFBattleLogInfo playerLogInfo, PFBattleLogInfo challengerLogInfo)
    {
        int totalPhysDmg = playerLogInfo.tpd + challengerLogInfo.tpd;
        // A total of zero gives both shares 0, which avoids dividing by zero; both bars are then
        // placed at the start of the range and hidden.
        float valueChallengerPhysDmg = totalPhysDmg > 0 ? ((float)challengerLogInfo.tpd / totalPhysDmg) : 0f;
        float valuePlayerPhysDmg = totalPhysDmg > 0 ? ((float)playerLogInfo.tpd / totalPhysDmg) : 0f;
        // 756 - 88 = 668; the same length is recomputed before each of the two later stats.
        float sliderLength = minMaxSliderPadding.y - minMaxSliderPadding.x;
        float newMinChallengerPhysDmg = minMaxSliderPadding.x + (sliderLength * valueChallengerPhysDmg);
        float newMaxPlayerPhysDmg = minMaxSliderPadding.x + (sliderLength * valuePlayerPhysDmg);

        // Moving the right inset shrinks the player bar. offsetMax.y is set to the negated
        // offsetMin.y, so the top and bottom insets match.
        sliderPlayerPhysDmg.offsetMax = new Vector2(-(newMaxPlayerPhysDmg + leftRightSliderMargin), -sliderPlayerPhysDmg.offsetMin.y);
        sliderChallengerPhysDmg.offsetMin = new Vector2(newMinChallengerPhysDmg + leftRightSliderMargin, sliderChallengerPhysDmg.offsetMin.y);

        // Each bar's visibility follows the other side's share: the player bar shows only when the
        // challenger's share is above zero, and the challenger bar only when the player's share
        // is.
        sliderPlayerPhysDmg.gameObject.SetActive(valueChallengerPhysDmg > 0 ? true : false);
        sliderChallengerPhysDmg.gameObject.SetActive(valuePlayerPhysDmg > 0 ? true : false);

        int totalAbilityDmg = playerLogInfo.tad + challengerLogInfo.tad;
        float valueChallengerAbilityDmg = totalAbilityDmg > 0 ? ((float)challengerLogInfo.tad / totalAbilityDmg) : 0f;
        float valuePlayerAbilityDmg = totalAbilityDmg > 0 ? ((float)playerLogInfo.tad / totalAbilityDmg) : 0f;
        sliderLength = minMaxSliderPadding.y - minMaxSliderPadding.x;
        float newMinChallengerAbilityDmg = minMaxSliderPadding.x + (sliderLength * valueChallengerAbilityDmg);
        float newMaxPlayerAbilityDmg = minMaxSliderPadding.x + (sliderLength * valuePlayerAbilityDmg);

        sliderPlayerAbilityDmg.offsetMax = new Vector2(-(newMaxPlayerAbilityDmg + leftRightSliderMargin), -sliderPlayerAbilityDmg.offsetMin.y);
        sliderChallengerAbilityDmg.offsetMin = new Vector2(newMinChallengerAbilityDmg + leftRightSliderMargin, sliderChallengerAbilityDmg.offsetMin.y);

        sliderPlayerAbilityDmg.gameObject.SetActive(valueChallengerAbilityDmg > 0 ? true : false);
        sliderChallengerAbilityDmg.gameObject.SetActive(valuePlayerAbilityDmg > 0 ? true : false);

        int totalHealDmg = playerLogInfo.th + challengerLogInfo.th;
        float valueChallengerHealDmg = totalHealDmg > 0 ? ((float)challengerLogInfo.th / totalHealDmg) : 0f;
        float valuePlayerHealDmg = totalHealDmg > 0 ? ((float)playerLogInfo.th / totalHealDmg) : 0f;
        sliderLength = minMaxSliderPadding.y - minMaxSliderPadding.x;
        float newMinChallengerHealDmg = minMaxSliderPadding.x + (sliderLength * valueChallengerHealDmg);
        float newMaxPlayerHealDmg = minMaxSliderPadding.x + (sliderLength * valuePlayerHealDmg);

        sliderPlayerHeal.offsetMax = new Vector2(-(newMaxPlayerHealDmg + leftRightSliderMargin), -sliderPlayerHeal.offsetMin.y);
        sliderChallengerHeal.offsetMin = new Vector2(newMinChallengerHealDmg + leftRightSliderMargin, sliderChallengerHeal.offsetMin.y);

        sliderPlayerHeal.gameObject.SetActive(valueChallengerHealDmg > 0 ? true : false);
        sliderChallengerHeal.gameObject.SetActive(valuePlayerHealDmg > 0 ? true : false);
    }

    //-------------------------------------------------------   
    // EVENT HANDLERS 
    //-------------------------------------------------------   
    public void OnClickedOk()
    {
        // The confirm sound plays here, so the dialog closes through the variant that plays no
        // sound of its own.
        SfxController.Sound.BtnConfirm();
        CloseDialog_NoSound();
    }
}
