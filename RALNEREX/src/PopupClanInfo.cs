/*
 * Shows one clan's details and roster in a dialog, with join, view-profile and back actions. Shown
 * reads a PopupClanInfoParam and starts LoadClanInfo_Coroutine when a group id is given. It also
 * draws at once from whatever clanInfo and membersInfo are already held. The coroutine waits for
 * the server reply, stores the clan and member data, then redraws through LoadGroupInfoObject and
 * LoadMemberObject. Tapping a member row goes through OnSelectedMemberComp, which keeps one
 * selected row and places the shared action popup, while fast scrolling or a second tap on the
 * same row clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.UI;

public class PopupClanInfo : UIDialog
{
    public GameObject mainUI;
    public GameObject popupMemberActionDetail;

    public GameObject prefabContent;
    public GameObject loadingObj;
    public MemberClanComp memberPrefab;
    public ScrollRect memberScrollRect;

    public Text lbClanName;
    public Text lbDescription;
    public Text lbTotalRankPoint;
    public Text lbPointRequired;
    public Text lbJoinType;
    public Text lbCountMember;

    public GameObject btnJoin;

    /// <summary>
    /// Set from Parameter in Shown; Hidden, the join request and the load request read it later, so
    /// it holds whatever the last show passed in.
    /// </summary>
    private PopupClanInfoParam param;
    /// <summary>
    /// The one row whose action popup is open, or null; OnSelectedMemberComp and
    /// OnDeselectMemberComp keep this field, the highlight and the popup in step.
    /// </summary>
    private MemberClanComp selectedMemberComp;

    private PFGroupObjectInfo clanInfo;
    /// <summary>
    /// Keyed by member id, which is copied into each row's pfId; the dictionary's enumeration order
    /// sets the row order and the shown index.
    /// </summary>
    private Dictionary<string, PFMemberInfoDetail> membersInfo;

    static Action<GetPlayerCombinedInfoResult> bkg;
    private void Awake()
    {
        // The template row is kept inactive; copies made from it are switched on by
        // LoadMemberObject.
        memberPrefab.gameObject.SetActive(false);
    }

    public override void Shown()
    {
        base.Shown();
        // The top bar and profile are hidden while this dialog is open; Hidden restores them
        // unless it returns to a previous dialog instead.
        MainMenuUI.instance?.ActiveTopRenders(false);
        UserProfileUI.instance?.gameObject.SetActive(false);

        param = (PopupClanInfoParam)Parameter;
        if (!string.IsNullOrEmpty(param.groupId))
        {
            StartCoroutine(LoadClanInfo_Coroutine());
        }
        // The join button appears only when the local player is in no clan.
        btnJoin.SetActive(!SGPlayersManager.PlayerMe.joinedClan);
        LoadGroupInfoObject();
        LoadMemberObject();
    }

    public override void Hidden()
    {
        base.Hidden();
        // Stops a pending LoadClanInfo_Coroutine so it cannot redraw the dialog after it is
        // hidden.
        StopAllCoroutines();
        // When a previous dialog is recorded, that dialog is reopened and the top renders and
        // profile stay hidden; otherwise they are restored here.
        if (param != null && param.prevDialog != UIDialogName.None)
        {
            UIManager.ShowDialog(param.prevDialog);
        }
        else
        {
            MainMenuUI.instance?.ActiveTopRenders(true);
            UserProfileUI.instance?.gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        // A scroll velocity above 10 closes the member action popup, so it does not stay over rows
        // that have moved away.
        if (memberScrollRect.velocity.magnitude > 10)
        {
            if (selectedMemberComp != null)
            {
                OnDeselectMemberComp(selectedMemberComp);
            }
        }
    }

    private IEnumerator LoadClanInfo_Coroutine()
    {
        // Polled once per frame below; only the Completed or Timeout state clears it, so any other
        // state keeps the coroutine waiting.
        var isRequesting = true;

        loadingObj.SetActive(true);
        // Content stays hidden until a successful reply; on an error code or a timeout only the
        // spinner is removed.
        mainUI.SetActive(false);

        SGUNet.Instance.Request(new GetClanInfoRequest(param.groupId, param.groupName, false), (GetClanInfoResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
         {
             if (state == SGURequestUnit.State.Completed)
             {
                 loadingObj.SetActive(false);
                 isRequesting = false;
                 if (res.ErrorCode == ErrorCode.OK)
                 {
                     clanInfo = res.clanInfo;
                     membersInfo = res.members;

                     mainUI.SetActive(true);
                 }
                 else ServerErrorHandler.HandleError(res.ErrorCode);
             }
             else if (state == SGURequestUnit.State.Timeout)
             {
                 loadingObj.SetActive(false);

                 isRequesting = false;
             }
         }, 5f, 0f);

        while (isRequesting) yield return null;

        // Update UI group's info
        LoadGroupInfoObject();
        // After the wait both views are redrawn; when the request failed, clanInfo and membersInfo
        // keep their earlier values, so the redraw shows those or nothing.
        LoadMemberObject();
    }

    private void LoadGroupInfoObject()
    {
        // Returns early until the first successful load, leaving the labels as they were.
        if (clanInfo == null) return;

        // The name is followed by incrId in green; for example, name Wolves with incrId 42 gives
        // "Wolves <color=#88ff9c>ID: 42</color>".
        lbClanName.text = string.Format("{0} <color=#88ff9c>ID: {1}</color>", clanInfo.cn, clanInfo.incrId);
        lbDescription.text = clanInfo.desc;
        lbPointRequired.text = clanInfo.rp.ToString();
        lbJoinType.text = ADUtils.GetClanJoinType(clanInfo.jt);
    }

    private void LoadMemberObject()
    {
        if (membersInfo == null) return;

        int rankPoint = 0;
        int countMemberViewed = 0;

        int idx = 0;
        foreach (var mem in membersInfo)
        {
            MemberClanComp memberComp = null;
            // Rows are pooled by index: existing children are reused, and new ones are made from
            // memberPrefab only when the roster is longer. For example, 3 children and 5 members
            // reuse children 0 to 2 and create two more. A later load of 2 members then leaves
            // children 2 to 4 to be switched off below.
            if (idx < prefabContent.transform.childCount)
            {
                memberComp = prefabContent.transform.GetChild(idx).GetComponent<MemberClanComp>();
            }
            else
            {
                GameObject item = SGGameObjectUtils.LoadGameObject(prefabContent.transform, memberPrefab.gameObject);
                memberComp = item.GetComponent<MemberClanComp>();
            }
            memberComp.pfId = mem.Key;

            memberComp.lbNickname.text = mem.Value.nn;
            memberComp.lbLevel.text = mem.Value.lv.ToString();
            // A 1-based position in dictionary order, not a rank.
            memberComp.lbIndex.text = (idx + 1).ToString();
            memberComp.lbDonation.text = mem.Value.dn.ToString();
            memberComp.lbRankPoint.text = mem.Value.rp.ToString();
            memberComp.memberType = mem.Value.mt;
            memberComp.lbMemberType.text = ADSharedUtils.GetNameMemberType((ClanMemberType)mem.Value.mt);

            // Removing the handler before adding it keeps a reused row from gaining a second
            // handler on every reload.
            memberComp.OnClicked -= OnSelectedMemberComp;
            memberComp.OnClicked += OnSelectedMemberComp;

            memberComp.iconRank.sprite = SGResourceManager.LoadIconRank(mem.Value.r);

            // The colour is reset first because a pooled row may still be green from a previous
            // member; it turns green only when the id is in ADDataManager.membersOnline.
            memberComp.iconIndex.color = Color.white;
            if (ADDataManager.membersOnline != null && ADDataManager.membersOnline.Count > 0 && ADDataManager.membersOnline.Contains(memberComp.pfId))
            {
                memberComp.iconIndex.color = Color.green;
            }

            // The total is the sum over every listed member; for example, 120, 80 and 50 show 250.
            rankPoint += mem.Value.rp;
            memberComp.gameObject.SetActive(true);
            countMemberViewed++;
            idx++;
        }

        // Disable Another Members Rest;
        for (var i = countMemberViewed; i < prefabContent.transform.childCount; i++)
        {
            // Children past the last filled index are switched off rather than destroyed, so the
            // next load can reuse them.
            prefabContent.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Update Title Members;
        lbCountMember.text = string.Format("{0}/{1}", membersInfo.Count, SGConfigManager.configClan.record.maxMember);
        lbTotalRankPoint.text = rankPoint.ToString();
    }

    public void OnClickedJoinClan()
    {

        SfxController.Sound.MenuBtnTap();
        // The overlay is hidden on Completed or Timeout; other states leave it shown.
        UIManager.ShowLoading();
        SGUNet.Instance.Request(new JoinClanRequest(param.groupId), (JoinClanResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
        {
            if (state == SGURequestUnit.State.Completed)
            {
                UIManager.HideLoading();
                if (res.ErrorCode == ErrorCode.OK)
                {
                    Debug.Log("Joined Clan Success ne");
                    // When sentInvitation is set, the server recorded a request instead of adding
                    // the player, and the dialog simply closes after the message.
                    if (res.sentInvitation)
                    {
                        UIManager.ShowMessage("You sent invitation", "Success", delegate (MessageBox.DialogResult cb)
                        {
                            CloseDialog();
                            return true;
                        });
                    }
                    else
                    {
                        UIManager.ShowMessage("You joined clan", "Congratulation", delegate (MessageBox.DialogResult cb)
                        {
                            // The clan screen is refreshed only in scene_ui; in any other scene
                            // the message closes but this dialog stays open.
                            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("scene_ui"))
                            {
                                // When the clan main UI is already open, its Shown is called again
                                // so the tabs and panels rebuild for the joined state; otherwise
                                // the dialog is opened.
                                if (UISingleton<UIDialogManager>.Instance.IsDialogActivating(UIDialogName.PopupClanMainUI))
                                {
                                    var mainClanUI = PopupClanMainUI.instance;
                                    mainClanUI.Shown();
                                }
                                else
                                    UIManager.ShowDialog(UIDialogName.PopupClanMainUI);

                                CloseDialog();
                            }

                            return true;
                        });
                    }

                }
                else ServerErrorHandler.HandleError(res.ErrorCode);
            }
            else if (state == SGURequestUnit.State.Timeout)
            {
                UIManager.HideLoading();
            }
        }, 10f, 0f);
    }

    public void OnClickedViewProfile()
    {
        SfxController.Sound.MenuBtnTap();

        // The tap sound plays even when no member is selected.
        if (selectedMemberComp == null) return;

        // Get the latest info of user from playfab
        ADUtils.GetUserData(selectedMemberComp.pfId, (GetPlayerCombinedInfoResult result) =>
        {
            if (result != null)
            {
                // This local param shadows the field of the same name and only carries the fetched
                // profile to PopupUserProfile.
                PopupUserProfileParam param = new PopupUserProfileParam
                {
                    payload = result
                };

                UIManager.ShowDialog(UIDialogName.PopupUserProfile,param);

            }
            else
            {
                // A null result from the profile fetch is reported as a blocked user.
                UIManager.ShowMessage("This User had been blocked for some reason.");
            }
        });
    }

    public void OnClickedBack()
    {
        SfxController.Sound.BtnCancel();
        CloseDialog();
    }

    private void OnSelectedMemberComp(MemberClanComp memberComp)
    {
        // The old highlight is always cleared first; a tap on the same member, matched by pfId,
        // then closes the popup, so a second tap toggles it off.
        if (selectedMemberComp != null)
        {
            selectedMemberComp.highlightObj.SetActive(false);

            if (selectedMemberComp.pfId.Equals(memberComp.pfId))
            {
                OnDeselectMemberComp(selectedMemberComp);
                return;
            }
        }

        popupMemberActionDetail.SetActive(true);
        memberComp.highlightObj.SetActive(true);

        selectedMemberComp = memberComp;

        // Set postion for popup member action
        var posY = Input.GetTouch(0).position.y;
        // The popup follows the first touch's screen height but never goes below 120; for example,
        // a touch at y 40 places it at 120, while a touch at 500 leaves it at 500.
        if (posY < 120)
            posY = 120;

        var oldPos = popupMemberActionDetail.transform.position;
        popupMemberActionDetail.transform.position = new Vector3(oldPos.x, posY, oldPos.z);
    }

    private void OnDeselectMemberComp(MemberClanComp memberComp)
    {
        // Called both by a second tap on the selected row and by Update during fast scrolling.
        popupMemberActionDetail.SetActive(false);
        memberComp.highlightObj.SetActive(false);
        selectedMemberComp = null;
    }
}
