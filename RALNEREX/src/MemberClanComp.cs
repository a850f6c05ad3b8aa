/*
 * Row for a clan member or applicant whose labels are filled by a caller, with refuse and accept
 * actions that send ApplicationClanRequest to the server. Each request shows the clan popup's
 * loading state and clears it on completion or after the 10-second timeout. On success, and only
 * when the response names this row's pfId, the applicant is removed from
 * ADDataManager.myApplicantsInfo, the count is refreshed and the row hides itself. Accepting also
 * adds a member entry built from the row's labels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class MemberClanComp : MonoBehaviour
{
    public Text lbIndex;
    public Text lbNickname;
    public Text lbLevel;
    public Text lbMemberType;
    public Text lbRankPoint;
    public Text lbDonation;

    public Image iconRank;
    public Image iconIndex;
    public GameObject highlightObj;

    [HideInInspector] public string pfId;
    [HideInInspector] public string entityId;
    [HideInInspector] public int memberType;
    [HideInInspector] public int rank;
    public Action<MemberClanComp> OnClicked;
    private PFPlayerProfileID profileId;

    /// <summary>
    /// Refuse sends profileId, which stays null until this runs, so call it after pfId and entityId
    /// are assigned.
    /// </summary>
    public void UpdateProfileId() {
        if (profileId == null) profileId = new PFPlayerProfileID();
        profileId.playFabId = pfId;
        profileId.entityId = entityId;
    }

    public void OnClickedButton() {
        SfxController.Sound.MenuBtnTap();
        if (OnClicked != null) OnClicked(this);
    }

    public void OnClickedRefuse() {
        SfxController.Sound.MenuBtnTap();
        PopupClanMainUI.instance.ShowLoading(true);
        ManualSingletonMono<SGUNet>.Instance.Request<ApplicationClanResponse>(new ApplicationClanRequest(ClanAction.REFUSE, profileId), (res, state, unit) => {
            if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed) {
                PopupClanMainUI.instance.ShowLoading(false);
                if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.OK) {
                    Debug.Log("Refuse OK ne");
                    // Comparing against the response pfId keeps a reply meant for another row from
                    // removing this one.
                    if (pfId.Equals(res.pfId)) {
                        ADDataManager.myApplicantsInfo.Remove(pfId);
                        PopupClanMainUI.instance.applicationClanUI.RefreshCount();
                        this.gameObject.SetActive(false);
                    }
                }
                else ServerErrorHandler.HandleError(res.ErrorCode);
            }
            else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Timeout)
                PopupClanMainUI.instance.ShowLoading(false);
        }, timeOut: 10);
    }

    public void OnClickedAccept() {
        SfxController.Sound.MenuBtnTap();
        // Accept builds its own profile from the current fields instead of profileId, and does
        // nothing when pfId is empty.
        if (string.IsNullOrEmpty(pfId)) return;

        PFPlayerProfileID _profileId = new PFPlayerProfileID();
        _profileId.playFabId = pfId;
        _profileId.entityId = entityId;

        PopupClanMainUI.instance.ShowLoading(true);
        ManualSingletonMono<SGUNet>.Instance.Request<ApplicationClanResponse>(new ApplicationClanRequest(ClanAction.ACCEPT, _profileId), (res, state, unit) => {
            if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed) {
                PopupClanMainUI.instance.ShowLoading(false);
                if (res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.OK) {
                    Debug.Log("Accept OK ne");
                    if (pfId.Equals(res.pfId)) {
                        var _level = 1;
                        // Level and rank point are parsed back from the labels. TryParse writes 0
                        // on failure, so an unparsable level becomes 0 rather than 1.
                        int.TryParse(this.lbLevel.text, out _level);
                        var _rankPoint = 0;
                        int.TryParse(this.lbRankPoint.text, out _rankPoint);
                        // The new entry is stored with mt 0 and dn 0 and overwrites any existing
                        // entry under the same pfId.
                        ADDataManager.myMembersInfo[pfId] = new PFMemberInfoDetail { nn = lbNickname.text, lv = _level, mt = 0, rp = _rankPoint, r = rank, dn = 0};
                        ADDataManager.myApplicantsInfo.Remove(pfId);
                        PopupClanMainUI.instance.applicationClanUI.RefreshCount();
                        this.gameObject.SetActive(false);
                    }
                }
                else ServerErrorHandler.HandleError(res.ErrorCode);
            }
            else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Timeout)
                PopupClanMainUI.instance.ShowLoading(false);
        } , timeOut: 10);
    }
}
