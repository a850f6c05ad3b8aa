/*
 * Lists the players who have applied to the local player's clan, one row per entry in
 * ADDataManager.myApplicantsInfo. Rows are reused from applicantContent's existing children, and
 * extra rows are cloned from a hidden template when there are more applicants than children. The
 * list is rebuilt each time the panel is enabled and each time a new-applicant event fires. If the
 * player has no clan, enabling the panel opens the clan-creation UI and switches the panel off
 * instead. The total label shows the applicant count against the configured maximum, and
 * RefreshCount also passes that count to the main clan popup.
 */
using I2.Loc;
using RALNEREX.UnityNetwork;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ApplicationClanUI : MonoBehaviour
{
    public GameObject applicantContent;
    public MemberClanComp applicantPrefab;

    public Text lbPending;
    public Text lbTotalApplication;

    private void Awake()
    {
        // The template stays inactive so it only serves as a source for clones; each row is
        // switched on explicitly in LoadApplicantObject.
        applicantPrefab.gameObject.SetActive(false);

        // Subscribed in Awake and removed in OnDestroy, so new applicants rebuild the list for the
        // whole life of this object, including while the panel is inactive.
        MS_NewApplicant.OnNewApplicant += OnNewApplicant;
    }

    private void OnEnable()
    {
        if(!SGPlayersManager.PlayerMe.joinedClan)
        {
            Debug.LogError("Player join clan yet");
            PopupClanMainUI.instance.createSettingClanUI.ShowCreateUI();
            PopupClanMainUI.instance.ActiveTabUnlocked(false);
            gameObject.SetActive(false);
        }
        else
        {
            LoadApplicantObject();
        }
    }

    private void OnDestroy()
    {
        MS_NewApplicant.OnNewApplicant -= OnNewApplicant;
    }

    void LoadApplicantObject()
    {
        // A null list hides every row and returns before the total label is written, so the label
        // keeps its previous text.
        if (ADDataManager.myApplicantsInfo == null)
        {
            SGGameObjectUtils.SetActiveAllChild(applicantContent, false);
            return;
        }

        // index and count always advance together; after the loop either one marks the first row
        // that is not in use.
        int index = 0;
        int count = 0;
        foreach (var item in ADDataManager.myApplicantsInfo)
        {
            MemberClanComp compInfo = null;

            // Existing children are reused in order and new ones are cloned once they run out. For
            // example, 3 children and 5 applicants reuse rows 0 to 2 and clone 2 more; a later
            // call with 2 applicants reuses rows 0 and 1 and hides rows 2 to 4.
            if (count < applicantContent.transform.childCount)
            {
                compInfo = applicantContent.transform.GetChild(count).GetComponent<MemberClanComp>();
            }
            else
            {
                GameObject itemGO = SGGameObjectUtils.LoadGameObject(applicantContent.transform, applicantPrefab.gameObject);
                compInfo = itemGO.GetComponent<MemberClanComp>();
            }

            // Both ids are set before UpdateProfileId is called on the row.
            compInfo.pfId = item.Key;
            compInfo.entityId = item.Value.eId;
            compInfo.UpdateProfileId();

            compInfo.lbNickname.text = item.Value.nn;
            compInfo.lbLevel.text = item.Value.lv.ToString();
            // The shown position is 1-based and follows the dictionary's enumeration order.
            compInfo.lbIndex.text = (count + 1).ToString();
            compInfo.lbRankPoint.text = item.Value.rp.ToString();

            compInfo.rank = item.Value.r;

            // A rank of 0 or less hides the icon. A positive rank with no config record still
            // shows the icon, but with whatever sprite the reused row already had.
            if (item.Value.r > 0)
            {
                ConfigLeagueMatchRecord configRank = SGConfigManager.configLeagueMatch.GetConfigByRank(item.Value.r);
                if (configRank != null)
                {
                    compInfo.iconRank.sprite = SGResourceManager.GetRankIcon(configRank.iconRank);
                }
                compInfo.iconRank.gameObject.SetActive(true);
            }
            else
            {
                compInfo.iconRank.gameObject.SetActive(false);
            }

            compInfo.gameObject.SetActive(true);
            index++;
            count++;
        }

        // Rows left over from a longer earlier list are hidden rather than destroyed.
        for (int i = index; i < applicantContent.transform.childCount; i++)
        {
            applicantContent.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Produces text such as "label: 3/10", where the first part is the localized total label.
        lbTotalApplication.text = string.Format("{0}: {1}/{2}",
            ScriptLocalization.UI_TOTAL,
            ADDataManager.myApplicantsInfo.Count,
            SGConfigManager.configClan.record.maxApplication);
    }

    /// <summary>
    /// Rewrites the total label and also reports the count to PopupClanMainUI.
    /// </summary>
    public void RefreshCount()
    {
        lbTotalApplication.text = string.Format("{0}: {1}/{2}",
            ScriptLocalization.UI_TOTAL,
            ADDataManager.myApplicantsInfo.Count,
            SGConfigManager.configClan.record.maxApplication);
        PopupClanMainUI.instance.UpdateCountApplications(ADDataManager.myApplicantsInfo.Count);
    }

    void OnNewApplicant()
    {
        LoadApplicantObject();

        // RefreshCount runs after the rebuild, so the total label is written twice and the main
        // popup's count is updated as well.
        RefreshCount();
    }
}
