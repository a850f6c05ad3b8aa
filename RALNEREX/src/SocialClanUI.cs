/*
 * Hides the applicant row template when the component wakes; applicantContent is only exposed
 * here.
 */
using RALNEREX.UnityNetwork;
using UnityEngine;

public class SocialClanUI : MonoBehaviour {
    public GameObject friendApplicantContent;
    public MemberClanComp friendApplicantPrefab;

    private void Awake() {
        friendApplicantPrefab.gameObject.SetActive(false);
    }
}
