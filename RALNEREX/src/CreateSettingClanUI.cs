/*
 * Backs one panel for both creating a clan and changing its settings. ShowCreateUI or
 * ShowSettingUI picks the visible controls and then activates the panel, which runs OnEnable to
 * reset the name field, the hints, the create button and any hold state. The rank-point label is
 * the only store of the required points: the +/- buttons and the held-button loop in Update write
 * it, and both submit methods parse it back. Each submit checks its input locally, shows loading,
 * sends a request through SGUNet, and on success writes the sent values into the local clan data
 * before switching to the my-clan view.
 */
using I2.Loc;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One panel used both to create a clan and to edit an existing one. createComps and settingComps
/// switch which controls are shown.
/// </summary>
public class CreateSettingClanUI : MonoBehaviour
{
    public GameObject createComps;
    public GameObject settingComps;

    public InputField inputClanName;
    public InputField inputDescription;

    public Text lbRankPointRequired;
    public Text lbJoinType;
    public Text lbClanName;

    public Image imgBadge;
    public Image imgLocation;

    /// <summary>
    /// Both requests send these values as they stand. Within this class only ShowSettingUI assigns
    /// them, so a create sends whatever they hold at that moment.
    /// </summary>
    [HideInInspector]
    public int badgeIcon = 0;
    [HideInInspector]
    public string location = string.Empty;
    /// <summary>
    /// OnEnable does not reset this field, so a create opened after the settings view starts from
    /// the last join type.
    /// </summary>
    private int joinType = 0; //0: open; 1: invitation; 2: closed

    public ButtonInteractable btnCreate;

    private void OnEnable()
    {
        // Only the name is cleared here. The description keeps its text, so the value
        // ShowSettingUI writes before activating survives.
        inputClanName.text = string.Empty;
        // The 3, 16 and 120 in these hints are fixed text. Validation uses the config limits, so
        // both must be changed together.
        inputClanName.placeholder.GetComponent<Text>().text = string.Format(ScriptLocalization.CLAN_TITLE_DESC, 3, 16);
        inputDescription.placeholder.GetComponent<Text>().text = string.Format(ScriptLocalization.CLAN_DESC_DESC, 120);
        // The gold check runs once per enable. A gold change while the panel is open does not
        // update the button.
        btnCreate.IsActive = (SGPlayersManager.PlayerMe.Property.Gold >= SGConfigManager.configClan.record.goldRequired);

        // A hold left active by a disable would keep stepping on the next open, so it is cleared
        // here.
        onHoldTrophyPoint = false;
        stepTrophyUpdate = 0;
    }

    /// <summary>
    /// These hold fields are written by OnHoldTrophyPoint and OnReleaseTrophyPoint and read by
    /// Update.
    /// </summary>
    private bool onHoldTrophyPoint = false;
    private int stepTrophyUpdate = 0;

    float currTimeUpdate = 0f;

    /// <summary>
    /// While a +/- button is held, the required points change by step every 0.1 s. For example, a
    /// one-second hold with step 10 gives about +100.
    /// </summary>
    void Update()
    {
        if(onHoldTrophyPoint)
        {
            currTimeUpdate += Time.deltaTime;
            // The timer is reset to 0 rather than reduced by 0.1, so overshoot is dropped. At 0.07
            // s frames it fires on the second frame (0.14 s), so each step takes 0.14 s.
            if(currTimeUpdate >= 0.1f)
            {
                OnChangedRankPointRequired(stepTrophyUpdate);
                currTimeUpdate = 0f;
            }
        }
    }

    public void OnClickedCreate()
    {
        SfxController.Sound.MenuBtnTap();
        // The gold check is repeated here because the button state was set only in OnEnable.
        if (SGPlayersManager.PlayerMe.Property.Gold < SGConfigManager.configClan.record.goldRequired)
        {
            UIManager.ShowMessage(ScriptLocalization.UI_NOT_ENOUGH_GOLD);
            return;
        }

        // The text is not trimmed, so spaces count toward the length. Both length bounds are
        // inclusive: a name exactly minClanName or maxClanName long passes.
        string clanName = inputClanName.text;
        string description = inputDescription.text;

        //C1: Check client
        if (clanName.Length < SGConfigManager.configClan.record.minClanName
            || clanName.Length > SGConfigManager.configClan.record.maxClanName)
        {
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30021);
            return;
        }

        // A bad word shows the same error code as a bad length, but with a warning title.
        if(SGConfigManager.configBadWord.ContainBadWord(clanName))
        {
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30021, ScriptLocalization.UI_WARNING);
            return;
        }

        if (description.Length > SGConfigManager.configClan.record.maxDescription)
        {
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30022, ScriptLocalization.UI_WARNING);
            return;
        }

        // The value is read back from the label. If parsing fails it stays 0, which passes the
        // check.
        int rankPointRequired = 0;
        int.TryParse(lbRankPointRequired.text, out rankPointRequired);
        if (rankPointRequired > SGConfigManager.configClan.record.maxRankPoint || rankPointRequired < 0)
        {
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30023, ScriptLocalization.UI_WARNING);
            return;
        }

        // Loading is hidden only on Completed or Timeout. Any other state passed to the callback
        // leaves it shown.
        PopupClanMainUI.instance.ShowLoading(true);

        ManualSingletonMono<SGUNet>.Instance.Request<CreateClanResponse>(
        new CreateClanRequest(clanName, description, rankPointRequired, joinType, badgeIcon, location),
        (res, state, unit) =>
        {
            if (state == SGURequestUnit.State.Completed)
            {
                PopupClanMainUI.instance.ShowLoading(false);

                // On a server error the panel stays open with the inputs intact, so the user can
                // retry.
                if (res.ErrorCode == ErrorCode.Success)
                {
                    // The local state is built from what was sent because the response gives only
                    // the group and increment ids. mt 10 is the member type given to the creator.
                    SGPlayersManager.PlayerMe.memberMeInfo = new PFClanMemberInfo();
                    SGPlayersManager.PlayerMe.memberMeInfo.mt = 10;
                    SGPlayersManager.PlayerMe.memberMeInfo.cn = clanName;
                    SGPlayersManager.PlayerMe.memberMeInfo.clanId = res.groupId;

                    ADDataManager.myClanInfo = new PFGroupObjectInfo();
                    ADDataManager.myClanInfo.cn = clanName;
                    ADDataManager.myClanInfo.jt = joinType;
                    ADDataManager.myClanInfo.desc = description;
                    ADDataManager.myClanInfo.lg = badgeIcon;
                    ADDataManager.myClanInfo.lc = location;
                    ADDataManager.myClanInfo.cw = 0;
                    ADDataManager.myClanInfo.rp = rankPointRequired;
                    ADDataManager.myClanInfo.incrId = res.incrementId;

                    // The inputs are cleared before switching views so the next open does not show
                    // the old values.
                    inputClanName.text = string.Empty;
                    inputDescription.text = string.Empty;

                    PopupClanMainUI.instance.ActiveMyClanUI();
                    // createComps stays active after this. The next ShowCreateUI or ShowSettingUI
                    // call sets both groups again.
                    gameObject.SetActive(false);
                }
                else
                {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }
            else if (state == SGURequestUnit.State.Timeout)
            {
                PopupClanMainUI.instance.ShowLoading(false);
            }
        }, 10f, 0f);
    }

    /// <summary>
    /// The clan name cannot be changed here, so only the description and points are checked.
    /// </summary>
    public void OnClickedChangeSetting()
    {
        SfxController.Sound.MenuBtnTap();
        string description = inputDescription.text;

        //C1: Check client

        if (description.Length > SGConfigManager.configClan.record.maxDescription)
        {
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30022, ScriptLocalization.UI_WARNING);
            return;
        }

        int rankPointRequired = 0;
        int.TryParse(lbRankPointRequired.text, out rankPointRequired);
        if (rankPointRequired > SGConfigManager.configClan.record.maxRankPoint || rankPointRequired < 0)
        {
            UIManager.ShowMessage(ScriptLocalization.ERROR_CODE_30023, ScriptLocalization.UI_WARNING);
            return;
        }

        PopupClanMainUI.instance.ShowLoading(true);

        ManualSingletonMono<SGUNet>.Instance.Request<ChangeClanSettingResponse>(
        new ChangeClanSettingRequest(description, rankPointRequired, joinType, badgeIcon, location),
        (res, state, unit) =>
        {
            
            if (state == SGURequestUnit.State.Completed)
            {
                PopupClanMainUI.instance.ShowLoading(false);

                // As with create, success updates myClanInfo from what was sent.
                if (res.ErrorCode == ErrorCode.Success)
                {
                    // If myClanInfo is null, the server change still succeeded, but nothing local
                    // is updated and the view still switches.
                    if (ADDataManager.myClanInfo != null)
                    {
                        ADDataManager.myClanInfo.desc = description;
                        ADDataManager.myClanInfo.rp = rankPointRequired;
                        ADDataManager.myClanInfo.jt = joinType;
                        ADDataManager.myClanInfo.lg = badgeIcon;
                        ADDataManager.myClanInfo.lc = location;
                    }
                    inputClanName.text = string.Empty;
                    inputDescription.text = string.Empty;

                    PopupClanMainUI.instance.ActiveMyClanUI();

                    gameObject.SetActive(false);
                }
                else
                {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }
            else if (state == SGURequestUnit.State.Timeout)
            {
                PopupClanMainUI.instance.ShowLoading(false);
            }
        }, 10f, 0f);
    }

    /// <summary>
    /// Cancel leaves the setting controls active. It shows myClanUI directly rather than through
    /// ActiveMyClanUI.
    /// </summary>
    public void OnClickedCancel()
    {
        SfxController.Sound.BtnCancel();
        settingComps.SetActive(true);
        createComps.SetActive(false);
        PopupClanMainUI.instance.myClanUI.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OnClickedShowBadgeIcons()
    {
        SfxController.Sound.MenuBtnTap();
        UIManager.ShowDialog(UIDialogName.PopupBadgeIcons);
    }

    public void OnClickedShowLocations()
    {
        SfxController.Sound.MenuBtnTap();
        UIManager.ShowDialog(UIDialogName.PopupFlagIcons);
    }

    /// <summary>
    /// The current value is read from the label, moved by step, then clamped to 0..maxRankPoint.
    /// For example, with max 100, "95" plus 10 gives 105, clamped to 100. "5" minus 10 gives 0. An
    /// unparseable label counts as 0, so the result is just the step, clamped.
    /// </summary>
    public void OnChangedRankPointRequired(int step)
    {
        SfxController.Sound.MenuBtnTap();
        int rankPointRequired = 0;
        int.TryParse(lbRankPointRequired.text, out rankPointRequired);

        rankPointRequired += step;
        rankPointRequired = Mathf.Clamp(rankPointRequired, 0, SGConfigManager.configClan.record.maxRankPoint);

        lbRankPointRequired.text = rankPointRequired.ToString();
    }

    public void OnChangedJoinType(int step)
    {
        SfxController.Sound.MenuBtnTap();
        // The value wraps through 0 open, 1 invitation, 2 closed, in either direction.
        joinType += step;

        // Overflow jumps to the far end instead of taking a modulo. A step of 2 from 2 gives 4,
        // which becomes 0, not 1.
        if (joinType > 2)
        {
            joinType = 0;
        }
        else if (joinType < 0)
        {
            joinType = 2;
        }

        // After the wrap the value is always 0 to 2, so the default branch is not reached here.
        switch (joinType)
        {
            case 0:
                lbJoinType.text = ScriptLocalization.UI_OPEN;
                break;
            case 1:
                lbJoinType.text = ScriptLocalization.CLAN_INVITATION;
                break;
            case 2:
                lbJoinType.text = ScriptLocalization.UI_CLOSE;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The first change happens only after 0.1 s of held time in Update, not on press.
    /// </summary>
    public void OnHoldTrophyPoint(int step)
    {
        onHoldTrophyPoint = true;
        stepTrophyUpdate = step;
    }

    /// <summary>
    /// Clearing the timer makes the next hold wait a full 0.1 s again.
    /// </summary>
    public void OnReleaseTrophyPoint()
    {
        onHoldTrophyPoint = false;
        stepTrophyUpdate = 0;
        currTimeUpdate = 0f;
    }

    /// <summary>
    /// Badge, location, join type and description are not reset here, so they carry over from the
    /// last use of the panel.
    /// </summary>
    public void ShowCreateUI()
    {
        createComps.SetActive(true);
        settingComps.SetActive(false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The clan name goes to lbClanName, which the name input does not affect.
    /// </summary>
    public void ShowSettingUI()
    {
        createComps.SetActive(false);
        settingComps.SetActive(true);

        // When the clan info is missing, the fields keep whatever was shown before.
        if (ADDataManager.myClanInfo != null)
        {
            lbClanName.text = ADDataManager.myClanInfo.cn;
            inputDescription.text = ADDataManager.myClanInfo.desc;
            lbRankPointRequired.text = ADDataManager.myClanInfo.rp.ToString();
            joinType = ADDataManager.myClanInfo.jt;
            // A stored jt outside 0 to 2 leaves the label unchanged while joinType holds that
            // value. The next OnChangedJoinType call with step 1 then sends it past 2, which wraps
            // to 0.
            switch (joinType)
            {
                case 0:
                    lbJoinType.text = ScriptLocalization.UI_OPEN;
                    break;
                case 1:
                    lbJoinType.text = ScriptLocalization.CLAN_INVITATION;
                    break;
                case 2:
                    lbJoinType.text = ScriptLocalization.UI_CLOSE;
                    break;
                default:
                    break;
            }
            badgeIcon = ADDataManager.myClanInfo.lg;
            location = ADDataManager.myClanInfo.lc;

            // The badge and flag sprites change only when a config entry is found. Otherwise the
            // previous images stay.
            ConfigBadgeIconRecord badgeConfig = SGConfigManager.configBadge.GetConfigById(badgeIcon);
            if (badgeConfig != null)
            {
                imgBadge.sprite = SGResourceManager.GetBadgeIcon(badgeConfig.icon);
            }
            ConfigCountryRecord countryConfig = SGConfigManager.configCountry.GetConfigByCode(location);
            if (countryConfig != null)
            {
                imgLocation.sprite = SGResourceManager.GetCountryIcon(countryConfig.iconName);
            }
        }
        else
        {
            Debug.LogError("My Clan Info NULLLLLLL???");
        }

        // Activation comes last so that OnEnable runs after the fields are filled. If the panel is
        // already active, OnEnable does not run, and the gold and hold state are not refreshed.
        gameObject.SetActive(true);
    }
}
