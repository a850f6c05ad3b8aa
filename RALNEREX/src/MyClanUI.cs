/*
 * Runs the player's own clan panel: clan details, a list of member rows that is reused between
 * loads, and an action popup for the selected row. On enable it either fills the UI from the
 * cached ADDataManager data or first waits for a GetClanInfoRequest and then fills it. Button
 * handlers send leave, mail, role-change and kick requests through SGUNet and patch the affected
 * rows when a response arrives. Static clan events, subscribed in Awake, update rows and settings
 * live. selectedMemberComp links row selection, the popup and the action handlers, and role
 * numbers gate actions: 2 or more for mail, settings and kick, 10 or more for promote and demote.
 */
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyClanUI : MonoBehaviour {

    /// <summary>
    /// Parent of the member rows; LoadMemberObject reuses its children by index, and
    /// FindMemberPrefabByPFId searches them.
    /// </summary>
    public GameObject prefabContent;
    /// <summary>
    /// Template row, hidden in Awake and cloned under prefabContent only when there are more
    /// members than existing children.
    /// </summary>
    public MemberClanComp memberPrefab;
    /// <summary>
    /// Its velocity is checked every frame in Update, and fast scrolling closes the action popup.
    /// </summary>
    public ScrollRect memberScrollRect;

    [Header("Text, Input Components")]
    public Text lbClanName;
    public Text lbDescription;
    public Text lbDescription2;
    public Text lbTotalRankPoint;
    public Text lbPointRequired;
    public Text lbJoinType;
    public Text lbCountMember;
    public Text lbMemberOnline;

    public Text lbButtonPromote, lbButtonDemote;

    public InputField inputMail;

    [Header("Image Components")]
    public Image iconBadge;
    public Image iconLocation;

    [Header("Button GameObjects")]
    public GameObject btnMail;
    public GameObject btnSetting, btnPromote, btnDemote, btnKick;

    [Header("Popup Member Action")]
    public GameObject popupMemberActionDetail;
    public GameObject arrowAction;

    /// <summary>
    /// Row whose action popup is open, or null. The action handlers read its pfId, memberType and
    /// nickname.
    /// </summary>
    private MemberClanComp selectedMemberComp;
    /// <summary>
    /// Full popup size, captured once in Awake before any resizing. ResizePopupMemberAction always
    /// computes the new height from this value, never from the current one.
    /// </summary>
    private Vector2 originSizeDeltaPopup;

    #region INIT

    /// <summary>
    /// The events are static, so handlers are removed in OnDestroy rather than OnDisable, and a
    /// hidden panel keeps updating its rows.
    /// </summary>
    private void Awake() {
        memberPrefab.gameObject.SetActive(false);

        MS_MemberLeftClan.OnMemberLeft += OnMemberLeft;
        MS_MemberJoinedClan.OnMemberJoined += OnMemberJoined;
        MS_MemberPromoted.OnMemberPromoted += OnMemberPromoted;
        MS_MemberDemoted.OnMemberDemoted += OnMemberDemoted;
        MS_ChangedClanSetting.OnChangeSetting += OnChangeClanSetting;

        // Read here, before the first selection calls ResizePopupMemberAction, so the stored
        // height is the full one.
        this.originSizeDeltaPopup = this.popupMemberActionDetail.AsRectTransform().sizeDelta;
    }

    /// <summary>
    /// A player with no clan is sent to the create screen, and this panel hides itself before any
    /// loading starts.
    /// </summary>
    private void OnEnable() {
        if (!SGPlayersManager.PlayerMe.joinedClan) {
            Debug.LogError("Player join clan yet");
            PopupClanMainUI.instance.createSettingClanUI.ShowCreateUI();
            this.gameObject.SetActive(false);
            return;
        }

        // Fetches only when either cache is missing; otherwise both loaders run at once from
        // cached data.
        if (ADDataManager.myClanInfo == null || ADDataManager.myMembersInfo == null) {
            StartCoroutine(LoadMyClan_Coroutine());
        } else {
            LoadGroupInfoObject();
            LoadMemberObject();
        }
    }

    private void OnDisable() {
        // Stops a pending LoadMyClan_Coroutine wait, so its loaders do not run while the panel is
        // hidden.
        StopAllCoroutines();
        // Clears the selection and closes the popup, so the panel reopens with nothing selected.
        OnDeselectMemberComp(selectedMemberComp);
    }

    private void OnDestroy() {
        MS_MemberLeftClan.OnMemberLeft -= OnMemberLeft;
        MS_MemberJoinedClan.OnMemberJoined -= OnMemberJoined;
        MS_MemberPromoted.OnMemberPromoted -= OnMemberPromoted;
        MS_MemberDemoted.OnMemberDemoted -= OnMemberDemoted;
        MS_ChangedClanSetting.OnChangeSetting -= OnChangeClanSetting;
    }

    private void Update() {
        // The threshold is 10 units of velocity magnitude. Slow drags keep the popup open.
        if (memberScrollRect.velocity.magnitude > 10f) {
            if (selectedMemberComp != null) {
                OnDeselectMemberComp(selectedMemberComp);
            }
        }
    }

    /// <summary>
    /// Waits for the clan info response and then runs both loaders. The callback only sets the
    /// applications badge and the online label from res; the loaders read ADDataManager, not res.
    /// </summary>
    IEnumerator LoadMyClan_Coroutine() {
        bool isRequesting = true;
        PopupClanMainUI.instance.ShowLoading(true);
        var playerMe = SGPlayersManager.PlayerMe;
        var getMemberClan = new GetClanInfoRequest(playerMe.memberMeInfo.clanId, playerMe.memberMeInfo.cn, true);
        ManualSingletonMono<SGUNet>.Instance.Request<GetClanInfoResponse>(getMemberClan,
            (res, state, unit) => {
                switch (state) {
                    case SGURequestUnit.State.Completed:
                        PopupClanMainUI.instance.ShowLoading(false);
                        // Completed and Timeout both clear the flag, ending the wait loop below.
                        isRequesting = false;

                        // An ErrorCode of 0 means success. Other codes leave the labels unchanged,
                        // and the loaders still run after the loop.
                        if (res.ErrorCode == 0) {
                            if (res.applications != null && res.applications.Count > 0) {
                                PopupClanMainUI.instance.UpdateCountApplications(res.applications.Count);
                            }
                            this.lbMemberOnline.text = "Members Online: " + res.countMemberOnline;
                        }
                        break;
                    case SGURequestUnit.State.Timeout:
                        PopupClanMainUI.instance.ShowLoading(false);
                        isRequesting = false;
                        break;
                    // Any other state leaves isRequesting true, so the coroutine keeps waiting.
                    default:
                        break;
                }
            }, 10);

        // Checks once per frame. It returns only after a Completed or Timeout callback, or stops
        // when OnDisable cancels it.
        while (isRequesting) {
            yield return null;
        }

        LoadGroupInfoObject();
        LoadMemberObject();
    }

    private void LoadGroupInfoObject() {
        // Returns early if the fetch did not fill the cache, so labels keep their previous text.
        if (ADDataManager.myClanInfo == null)
            return;
        // Shows the clan name followed by a green "ID: " and the incrId value.
        this.lbClanName.text = string.Format("{0} <color=#88ff9c>ID: {1}</color>", ADDataManager.myClanInfo.cn, ADDataManager.myClanInfo.incrId);
        this.lbDescription.text = ADDataManager.myClanInfo.desc;
        this.lbDescription2.text = ADDataManager.myClanInfo.desc;
        this.lbPointRequired.text = ADDataManager.myClanInfo.rp.ToString();
        // jt is cast to ClanJoinType, and the label shows the enum member name.
        this.lbJoinType.text = ((ClanJoinType)ADDataManager.myClanInfo.jt).ToString();
        this.lbMemberOnline.text = "Members Online: " + ADDataManager.countMemberOnline;
        this.iconBadge.sprite = SGResourceManager.LoadIconClan(ADDataManager.myClanInfo.lg);
        var memberType = SGPlayersManager.PlayerMe.memberMeInfo.mt;
        ActiveFunctionByMemberType();
        // The tab unlocks for a role of 2 or more, the same threshold ActiveFunctionByMemberType
        // uses for mail and settings.
        PopupClanMainUI.instance.ActiveTabUnlocked(memberType >= 2);
    }

    /// <summary>
    /// Fills rows in the enumeration order of myMembersInfo and reuses children before creating new
    /// ones. For example, with 3 children and 5 members, rows 0 to 2 are reused and 2 are cloned.
    /// With 5 children and 3 members, rows 3 and 4 are hidden by the loop after the foreach.
    /// </summary>
    private void LoadMemberObject() {
        if (ADDataManager.myMembersInfo == null)
            return;
        int totalRankPoint = 0;
        int countMemberActive = 0;
        int index = 0;
        foreach (var item in ADDataManager.myMembersInfo) {
            MemberClanComp memberComp = null;
            if (index < prefabContent.transform.childCount) {
                memberComp = prefabContent.transform.GetChild(index).GetComponent<MemberClanComp>();
            } else {
                var _member = SGGameObjectUtils.LoadGameObject(prefabContent.transform, memberPrefab.gameObject, true);
                memberComp = _member.GetComponent<MemberClanComp>();
            }
            memberComp.pfId = item.Key;
            memberComp.lbNickname.text = item.Value.nn;
            memberComp.lbLevel.text = item.Value.lv.ToString();
            // The displayed position is 1-based, so the first member shows "1".
            memberComp.lbIndex.text = (index + 1).ToString();
            memberComp.lbDonation.text = item.Value.dn.ToString();
            memberComp.lbRankPoint.text = item.Value.rp.ToString();
            memberComp.memberType = item.Value.mt;
            memberComp.lbMemberType.text = ADSharedUtils.GetNameMemberType((ClanMemberType)item.Value.mt);
            // Removes the handler before adding it, so a reused row gets only one handler no
            // matter how many times the list reloads.
            memberComp.OnClicked -= OnSelectedMemberComp;
            memberComp.OnClicked += OnSelectedMemberComp;
            memberComp.iconRank.sprite = SGResourceManager.LoadIconRank(item.Value.r);
            totalRankPoint += item.Value.rp;
            // Resets to white because a reused row may still be green from an earlier load.
            memberComp.iconIndex.color = Color.white;
            // A row turns green only when its pfId is in ADDataManager.membersOnline.
            if (ADDataManager.membersOnline != null && ADDataManager.membersOnline.Count > 0 && ADDataManager.membersOnline.Contains(memberComp.pfId)) {
                memberComp.iconIndex.color = Color.green;
            }
            memberComp.gameObject.SetActive(true);
            countMemberActive++;
            index++;
        }
        // Hides every child past the last filled row, including rows left over from a longer
        // earlier list.
        for (int i = countMemberActive; i < prefabContent.transform.childCount; i++) {
            prefabContent.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Shows the member count against the configured maximum, for example "12/30".
        this.lbCountMember.text = string.Format("{0}/{1}", ADDataManager.myMembersInfo.Count, SGConfigManager.configClan.record.maxMember);
        this.lbTotalRankPoint.text = totalRankPoint.ToString();
    }

    #endregion

    #region CALLBACK

    public void OnClickedSetting() {
        SfxController.Sound.MenuBtnTap();
        PopupClanMainUI.instance.createSettingClanUI.ShowSettingUI();
        // The panel hides itself after opening the settings screen, so OnEnable runs again when it
        // is shown later.
        this.gameObject.SetActive(false);
    }

    public void OnClickedLeaveClan() {
        SfxController.Sound.MenuBtnTap();
        // A player with role 10 cannot leave while anyone else is in the clan. With a count of 1
        // the confirmation is shown.
        if (SGPlayersManager.PlayerMe.memberMeInfo.mt == 10 && ADDataManager.myMembersInfo.Count >= 2) {
            UIManager.ShowMessage("You must promote another member to Leader before Leaving", "Warning");
        } else {
            UIManager.ShowMessage("Do you want to leave clan?", "Warning", MessageBox.Buttons.YesNo, (cb) => {
                if (cb == MessageBox.DialogResult.Yes) {
                    PopupClanMainUI.instance.ShowLoading(true);
                    var leaveReq = new LeaveClanRequest();
                    ManualSingletonMono<SGUNet>.Instance.Request<LeaveClanResponse>(leaveReq,
                        (res, state, unit) => {
                            switch (state) {
                                case SGURequestUnit.State.Completed:
                                    PopupClanMainUI.instance.ShowLoading(false);
                                    // On success the shared popup switches to the no-clan state
                                    // before this panel hides itself.
                                    if (res.ErrorCode == 0) { //Success
                                        Debug.Log("Leave Clan ne");
                                        PopupClanMainUI.instance.SetUIOnLeaveClan();
                                        this.gameObject.SetActive(false);
                                    } else {
                                        ServerErrorHandler.HandleError(res.ErrorCode);
                                    }

                                    break;
                                case SGURequestUnit.State.Timeout:
                                    PopupClanMainUI.instance.ShowLoading(false);
                                    break;
                                default:
                                    break;
                            }
                        }, 10);
                }
                return true;
            });
        }
    }

    public void OnClickedSendMail() {
        SfxController.Sound.BtnConfirm();
        // Uses the same role threshold of 2 that ActiveFunctionByMemberType uses to show btnMail.
        if (SGPlayersManager.PlayerMe.memberMeInfo.mt < 2) {
            UIManager.ShowMessage("Permission Denied");
            return;
        }
        // The accepted length is 3 to 160 characters, inclusive.
        if (inputMail.text.Length < 3 || inputMail.text.Length > 160) {
            UIManager.ShowMessage("Message length invalid");
            return;
        }

        if (SGConfigManager.configBadWord.ContainBadWord(inputMail.text)) {
            UIManager.ShowMessage("Message contains bad words");
            return;
        }
        var sendMailReq = new SendMailInClanRequest(inputMail.text);
        // No loading indicator is shown for this request, a timeout does nothing visible, and the
        // input text is kept.
        ManualSingletonMono<SGUNet>.Instance.Request<SendMailInClanResponse>(sendMailReq,
            (res, state, unit) => {
                switch (state) {
                    case SGURequestUnit.State.Completed:
                        if (res.ErrorCode == 0) { //Success
                            Debug.Log("Send success ne");
                        } else {
                            ServerErrorHandler.HandleError(res.ErrorCode);
                        }
                        break;
                    case SGURequestUnit.State.Timeout:
                        break;
                    default:
                        break;
                }
            }, 10);
    }

    public void OnClickedCancelSendMail() {
        SfxController.Sound.BtnCancel();
    }

    public void OnClickedMail() {
        if (btnMail.GetComponent<Toggle>().isOn) {
            SfxController.Sound.MenuBtnTap();
        }
    }

    public void OnClickedViewProfile() {
        SfxController.Sound.MenuBtnTap();
        // Reads the selected row, so this handler relies on the action popup being open.
        string userId = selectedMemberComp.pfId;
        ADUtils.GetUserData(userId, data => {
            if (data != null) {
                PopupUserProfileParam param = new PopupUserProfileParam();
                param.payload = data;
                UIManager.ShowDialog(UIDialogName.PopupUserProfile, param);
            } else {
                // This message is shown whenever the fetched data is null.
                UIManager.ShowMessage("This User had been blocked for some reason.");
            }
        });
    }

    public void OnClickedPromote() {
        SfxController.Sound.MenuBtnTap();
        // Steps the role up by 1, and any result above 2 becomes 10. For example, 0 becomes 1, 1
        // becomes 2, and 2 becomes 3, which is replaced by 10.
        int memberType = selectedMemberComp.memberType + 1;
        if (memberType > 2) {
            memberType = 10;
        }
        UIManager.ShowMessage(string.Format("{0} '{1}' to {2}", I2.Loc.ScriptLocalization.CLAN_PROMOTE_CONFIRM, selectedMemberComp.lbNickname.text, ADSharedUtils.GetNameMemberType((ClanMemberType)memberType)), "Confirm", MessageBox.Buttons.YesNo, (cb) => {
            if (cb == MessageBox.DialogResult.Yes) {
                PopupClanMainUI.instance.ShowLoading(true);
                // The row is read when Yes is pressed, not when the dialog opened.
                var req = new RALNEREX.UnityNetwork.ChangeMemberRoleRequest(selectedMemberComp.pfId, memberType);
                ManualSingletonMono<SGUNet>.Instance.Request<RALNEREX.UnityNetwork.ChangeMemberRoleResponse>(req,
                    (res, state, unit) => {
                        switch (state) {
                            case SGURequestUnit.State.Completed:
                                PopupClanMainUI.instance.ShowLoading(false);
                                if (res.ErrorCode == 0) {
                                    // Applies the response only if the same row is still selected.
                                    // If the user deselected during the request, that row is left
                                    // unchanged here.
                                    if (this.selectedMemberComp != null && this.selectedMemberComp.pfId.Equals(res.targetPlayFabId)) {
                                        selectedMemberComp.memberType = res.newTargetMemberType;
                                        selectedMemberComp.lbMemberType.text = ADSharedUtils.GetNameMemberType((ClanMemberType)res.newTargetMemberType);
                                        SetTextMemberRoleToButton();
                                    }
                                    // When the response sets selfDemoted, only the player's own
                                    // row gets CO_LEADER here; memberMeInfo and the button
                                    // visibility are not changed in this handler.
                                    if (res.selfDemoted) { //Promote user to Leader. Self become Co-Leader
                                        var myMemberComp = FindMemberPrefabByPFId(SGPlayersManager.PlayerMe.PlayFabId);
                                        if (myMemberComp != null) {
                                            myMemberComp.memberType = (int)ClanMemberType.CO_LEADER;
                                            myMemberComp.lbMemberType.text = ADSharedUtils.GetNameMemberType(ClanMemberType.CO_LEADER);
                                        }
                                    }
                                } else {
                                    ServerErrorHandler.HandleError(res.ErrorCode);
                                }

                                break;
                            case SGURequestUnit.State.Timeout:
                                PopupClanMainUI.instance.ShowLoading(false);
                                break;
                            default:
                                break;
                        }
                    }, 10);
            }
            return true;
        });
    }

    public void OnClickedDemote() {
        SfxController.Sound.MenuBtnTap();
        // Steps the role down by 1. A result below 0 aborts without a dialog, and results from 3
        // to 9 become 2. For example, 10 gives 9, which becomes 2; 2 becomes 1; 0 gives -1 and
        // aborts.
        int memberType = selectedMemberComp.memberType - 1;
        if (memberType < 0) {
            return;
        }
        if (memberType < 10 && memberType > 2) {
            memberType = 2;
        }
        UIManager.ShowMessage(string.Format("{0} '{1}' to {2}", I2.Loc.ScriptLocalization.CLAN_PROMOTE_CONFIRM, selectedMemberComp.lbNickname.text, ADSharedUtils.GetNameMemberType((ClanMemberType)memberType)), "Confirm", MessageBox.Buttons.YesNo, (cb) => {
            if (cb == MessageBox.DialogResult.Yes) {
                PopupClanMainUI.instance.ShowLoading(true);
                var req = new RALNEREX.UnityNetwork.ChangeMemberRoleRequest(selectedMemberComp.pfId, memberType);
                ManualSingletonMono<SGUNet>.Instance.Request<RALNEREX.UnityNetwork.ChangeMemberRoleResponse>(req,
                    (res, state, unit) => {
                        switch (state) {
                            case SGURequestUnit.State.Completed:
                                PopupClanMainUI.instance.ShowLoading(false);
                                if (res.ErrorCode == 0) {
                                    if (this.selectedMemberComp != null && this.selectedMemberComp.pfId.Equals(res.targetPlayFabId)) {
                                        selectedMemberComp.memberType = res.newTargetMemberType;
                                        selectedMemberComp.lbMemberType.text = ADSharedUtils.GetNameMemberType((ClanMemberType)res.newTargetMemberType);
                                        SetTextMemberRoleToButton();
                                    }
                                } else {
                                    ServerErrorHandler.HandleError(res.ErrorCode);
                                }

                                break;
                            case SGURequestUnit.State.Timeout:
                                PopupClanMainUI.instance.ShowLoading(false);
                                break;
                            default:
                                break;
                        }
                    }, 10);
            }
            return true;
        });
    }

    /// <summary>
    /// On success only the row is hidden and deselected. ADDataManager.myMembersInfo and the count
    /// label are not touched here.
    /// </summary>
    public void OnClickedKick() {
        SfxController.Sound.MenuBtnTap();
        Debug.Log("Kick ne: PFID = " + selectedMemberComp.pfId);
        UIManager.ShowMessage(string.Format("{0} '{1}'", I2.Loc.ScriptLocalization.CLAN_KICK_CONFIRM, selectedMemberComp.lbNickname.text), "Confirm", MessageBox.Buttons.YesNo, (cb) => {
            if (cb == MessageBox.DialogResult.Yes) {
                PopupClanMainUI.instance.ShowLoading(true);
                var req = new KickMemberClanRequest(selectedMemberComp.pfId);
                ManualSingletonMono<SGUNet>.Instance.Request<KickMemberResponse>(req,
                    (res, state, unit) => {
                        switch (state) {
                            case SGURequestUnit.State.Completed:
                                PopupClanMainUI.instance.ShowLoading(false);
                                if (res.ErrorCode == 0) {
                                    Debug.Log("Success");
                                    // A row is hidden only if it is still the selected one. A
                                    // kicked member whose row was deselected during the request
                                    // stays visible.
                                    if (this.selectedMemberComp != null && this.selectedMemberComp.pfId.Equals(res.targetPlayFabId)) {
                                        selectedMemberComp.gameObject.SetActive(false);
                                        OnDeselectMemberComp(selectedMemberComp);
                                    }
                                } else {
                                    ServerErrorHandler.HandleError(res.ErrorCode);
                                }
                                break;
                            case SGURequestUnit.State.Timeout:
                                PopupClanMainUI.instance.ShowLoading(false);
                                break;
                            default:
                                break;

                        }
                    }, 10);
            }
            return true;
        });

    }

    public void OnClickedInfo() {
        SfxController.Sound.MenuBtnTap();
    }

    #endregion

    #region EVENT

    /// <summary>
    /// The row is only hidden and stays a child of prefabContent, so a later LoadMemberObject can
    /// reuse it. The count and total labels are not recalculated.
    /// </summary>
    private void OnMemberLeft(string memberPFId) {
        var memberComp = FindMemberPrefabByPFId(memberPFId);
        if (memberComp != null) {
            memberComp.gameObject.SetActive(false);
        }
    }

    private void OnMemberJoined(string memberPFId, PFMemberInfoDetail memberInfo) {
    }

    /// <summary>
    /// Both the label and memberComp.memberType are updated, so the stored type matches the text
    /// shown.
    /// </summary>
    private void OnMemberPromoted(string memberPFId, int memberType) {
        // Uses the same lookup as OnMemberLeft, so an event for a member with no row is ignored.
        var memberComp = FindMemberPrefabByPFId(memberPFId);
        if (memberComp != null) {
            memberComp.memberType = memberType;
            memberComp.lbMemberType.text = ADSharedUtils.GetNameMemberType((ClanMemberType)memberType);
            if (SGPlayersManager.PlayerMe.PlayFabId.Equals(memberPFId)) { //Role of player me
                // For the player's own row, the tab unlock uses the event's memberType.
                // ActiveFunctionByMemberType reads memberMeInfo.mt instead.
                PopupClanMainUI.instance.ActiveTabUnlocked(memberType >= 2);
                ActiveFunctionByMemberType();
            }
        }
    }

    /// <summary>
    /// Mirrors OnMemberPromoted: it updates the row, and for the player's own id it refreshes the
    /// tab and the buttons.
    /// </summary>
    private void OnMemberDemoted(string memberPFId, int memberType) {
        var memberComp = FindMemberPrefabByPFId(memberPFId);
        if (memberComp != null) {
            memberComp.memberType = memberType;
            memberComp.lbMemberType.text = ADSharedUtils.GetNameMemberType((ClanMemberType)memberType);
            if (SGPlayersManager.PlayerMe.PlayFabId.Equals(memberPFId)) { //Role of player me
                PopupClanMainUI.instance.ActiveTabUnlocked(memberType >= 2);
                ActiveFunctionByMemberType();
            }
        }
    }

    /// <summary>
    /// The clan name label is not part of this event and keeps its text.
    /// </summary>
    private void OnChangeClanSetting(string _description, int _joinType, int _badgeId, int _rankPointRequired, string _location) {
        this.lbDescription.text = _description;
        this.lbDescription2.text = _description;
        this.lbJoinType.text = ((ClanJoinType)_joinType).ToString();
        this.iconBadge.sprite = SGResourceManager.LoadIconClan(_badgeId);
        this.lbPointRequired.text = _rankPointRequired.ToString();
        var configLocation = SGConfigManager.configCountry.GetConfigByCode(_location);
        // An unknown location code leaves the previous country icon in place.
        if (configLocation != null) {
            this.iconLocation.sprite = SGResourceManager.GetCountryIcon(configLocation.iconName);
        }
    }

    #endregion

    #region CALLBACK FROM PREFAB

    /// <summary>
    /// Tapping the selected row again closes the popup. Tapping another row moves the highlight and
    /// reopens the popup for that row.
    /// </summary>
    private void OnSelectedMemberComp(MemberClanComp memberComp) {
        if (selectedMemberComp != null) {
            selectedMemberComp.highlightObj.SetActive(false);
            if (selectedMemberComp.pfId.Equals(memberComp.pfId)) {
                OnDeselectMemberComp(selectedMemberComp);
                return;
            }
        }
        popupMemberActionDetail.SetActive(true);
        arrowAction.SetActive(true);
        memberComp.highlightObj.SetActive(true);
        selectedMemberComp = memberComp;

        // On the player's own row all three role buttons are hidden.
        if (selectedMemberComp.pfId.Equals(SGPlayersManager.PlayerMe.PlayFabId)) {
            btnKick.gameObject.SetActive(false);
            btnPromote.gameObject.SetActive(false);
            btnDemote.gameObject.SetActive(false);
        } else {
            var myRole = SGPlayersManager.PlayerMe.memberMeInfo.mt;
            // Kick appears only when the player's role is 2 or more and the target's role is
            // strictly lower. For example, a player with role 2 can kick role 1 but not another
            // role 2.
            btnKick.SetActive(myRole >= 2 && memberComp.memberType < myRole); //Only elder , co and leader can kick and only kick member type < type player
            btnPromote.SetActive(myRole >= 10); //Only leader active promote and demote
            btnDemote.SetActive(myRole >= 10);
        }

        // Label updates may hide more buttons, so this must run before the resize that counts
        // active children.
        SetTextMemberRoleToButton();
        ResizePopupMemberAction();

        // The y value of the first touch, in screen pixels.
        float mousePosWorldPosY = Input.GetTouch(0).position.y;
        float normMousePosY = mousePosWorldPosY / Screen.height;
        var popupOriginPos = popupMemberActionDetail.transform.position;
        // Touches in the bottom 15% of the screen use the bottom layout. For example, on a
        // 1920-pixel-high screen a touch at y 200 gives about 0.10. The popup's anchored y is set
        // to its own height, and only the arrow follows the touch.
        if (normMousePosY < 0.15f) {
            var posAnchored = popupMemberActionDetail.AsRectTransform().anchoredPosition;
            popupMemberActionDetail.AsRectTransform().anchoredPosition =
                new Vector3(posAnchored.x, popupMemberActionDetail.AsRectTransform().sizeDelta.y);

            arrowAction.transform.position = new Vector3(
                arrowAction.transform.position.x,
                mousePosWorldPosY,
                arrowAction.transform.position.z
            );
        } else {
            // Otherwise the popup is moved to the touch height and the arrow is placed 20 units
            // below it.
            popupMemberActionDetail.transform.position = new Vector3(popupOriginPos.x, mousePosWorldPosY, popupOriginPos.z);

            arrowAction.transform.position = new Vector3(
                arrowAction.transform.position.x,
                mousePosWorldPosY - 20f,
                arrowAction.transform.position.z
            );
        }
    }

    /// <summary>
    /// Accepts null, which OnDisable can pass when nothing is selected; the popup and arrow are
    /// hidden in either case.
    /// </summary>
    private void OnDeselectMemberComp(MemberClanComp memberComp) {
        popupMemberActionDetail.SetActive(false);
        arrowAction.SetActive(false);
        if (memberComp != null) {
            memberComp.highlightObj.SetActive(false);
        }
        selectedMemberComp = null;
    }

    /// <summary>
    /// Sets the labels from the target's role. The LEADER and MEMBER cases only hide buttons and
    /// never show them, so visibility set earlier is kept.
    /// </summary>
    private void SetTextMemberRoleToButton() {
        if (selectedMemberComp == null) {
            return;
        }
        switch (selectedMemberComp.memberType) {
            case (int)ClanMemberType.LEADER: //Action for LEADER
                this.lbButtonPromote.text = I2.Loc.ScriptLocalization.UI_NA;
                this.lbButtonDemote.text = I2.Loc.ScriptLocalization.UI_NA;
                btnPromote.SetActive(false);
                btnDemote.SetActive(false);
                break;
            case (int)ClanMemberType.CO_LEADER: //Action for Co-Leader
                this.lbButtonPromote.text = I2.Loc.ScriptLocalization.CLAN_PROMOTE_TO_LEADER;
                this.lbButtonDemote.text = I2.Loc.ScriptLocalization.CLAN_DEMOTE_TO_ELDER;
                break;
            case (int)ClanMemberType.ELDER: //Action for Elder
                this.lbButtonPromote.text = I2.Loc.ScriptLocalization.CLAN_PROMOTE_TO_CO_LEADER;
                this.lbButtonDemote.text = I2.Loc.ScriptLocalization.CLAN_DEMOTE_TO_MEMBER;
                break;
            case (int)ClanMemberType.MEMBER: //Action for Member
                this.lbButtonPromote.text = I2.Loc.ScriptLocalization.CLAN_PROMOTE_TO_ELDER;
                this.lbButtonDemote.text = I2.Loc.ScriptLocalization.UI_NA;
                btnDemote.SetActive(false);
                break;
            default:
                break;
        }
    }

    #endregion

    /// <summary>
    /// Sets button visibility from the player's own role only. OnSelectedMemberComp then narrows
    /// kick, promote and demote for each target.
    /// </summary>
    public void ActiveFunctionByMemberType() {
        btnMail.SetActive(SGPlayersManager.PlayerMe.memberMeInfo.mt >= 2); //Only Elder/Co-Leader/Leader active Mail
        btnSetting.SetActive(SGPlayersManager.PlayerMe.memberMeInfo.mt >= 2); //Only Elder/Co-Leader/Leader active Setting
        btnKick.SetActive(SGPlayersManager.PlayerMe.memberMeInfo.mt >= 2);
        btnPromote.SetActive(SGPlayersManager.PlayerMe.memberMeInfo.mt >= 10);
        btnDemote.SetActive(SGPlayersManager.PlayerMe.memberMeInfo.mt >= 10);
    }

    #region HELPER

    /// <summary>
    /// Checks children in order, including inactive ones, and returns the first row with a matching
    /// pfId, or null if none matches.
    /// </summary>
    private MemberClanComp FindMemberPrefabByPFId(string pfId) {
        for (int i = 0; i < prefabContent.transform.childCount; i++) {
            var item = prefabContent.transform.GetChild(i).GetComponent<MemberClanComp>();
            if (item.pfId.Equals(pfId)) {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Shrinks the popup by one equal slice per inactive child. For example, an original height of
    /// 300 with 5 children and 3 active gives slices of 60 and a new height of 300 - 2 × 60 = 180.
    /// The clamp keeps the height between 0 and 300.
    /// </summary>
    private void ResizePopupMemberAction() {
        int countActiveSelf = 0;
        for (int i = 0; i < this.popupMemberActionDetail.transform.childCount; i++) {
            if (this.popupMemberActionDetail.transform.GetChild(i).gameObject.activeSelf) {
                countActiveSelf++;
            }
        }
        float deltaHeightElement = this.originSizeDeltaPopup.y / this.popupMemberActionDetail.transform.childCount;
        float newHeight = Mathf.Clamp(this.originSizeDeltaPopup.y - (this.popupMemberActionDetail.transform.childCount - countActiveSelf) * deltaHeightElement, 0f, this.originSizeDeltaPopup.y);
        this.popupMemberActionDetail.AsRectTransform().sizeDelta = new Vector2(this.originSizeDeltaPopup.x, newHeight);
    }
    #endregion
}
