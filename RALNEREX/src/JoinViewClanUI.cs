/*
 * Drives a clan search panel: enabling it sends a default search only when no cached results
 * exist, and the search button sends the typed key, adding filters only while the filter panel is
 * visible. Any response that completes with an OK code goes to LoadSearchResultObject, which fills
 * the existing rows under prefabContent, clones more from the hidden template, and hides rows left
 * over. The join-type and rank-point steppers keep their filter state in joinTypeFilter and the
 * label text. A static join event, added in Awake and removed in OnDestroy, hides the row of the
 * clan just joined.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JoinViewClanUI : MonoBehaviour
{
    public GameObject filterGo;
    public GameObject prefabContent;
    public InfoClanComp infoClanPrefab;
    public InputField inputKeySearch;
    public Text lbJoinType;
    public Text lbRankPointRequired;
    public Toggle toggleLocationAny;
    private int joinTypeFilter = 0;

    private void Awake()
    {
        // The template stays hidden so it never shows as a result; each row filled from it is
        // switched on at the end of loading.
        infoClanPrefab.gameObject.SetActive(false);

        // Paired with the removal in OnDestroy, so the static event does not keep calling a
        // destroyed panel.
        ADDataManager.meJoinedIntoClan += MeJoinedClan;
    }

    private void OnEnable()
    {
        if (ADDataManager.searchClanResults == null)
        {
            // Empty key, join type 0, rank 0 and any location are the same defaults
            // OnClickedSearch sends when the filter panel is hidden.
            ManualSingletonMono<SGUNet>.Instance.Request<SearchClanResponse>(new SearchClanRequest(string.Empty, 0, 0, true), (res, state, unit) =>
            {
                // Any other state or error code leaves the current rows unchanged.
                if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed && res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.OK)
                {
                    LoadSearchResultObject(res.clans);
                }
            }, 10f);
        }
    }

    private void OnDestroy()
    {
        ADDataManager.meJoinedIntoClan -= MeJoinedClan;
    }

    private void MeJoinedClan(string clanId)
    {
        InfoClanComp comp = GetClanItemCompById(clanId);
        // The row is hidden rather than destroyed, so the next load can reuse it.
        if (comp != null)
        {
            comp.gameObject.SetActive(false);
        }
    }

    public void OnClickedSearch()
    {
        SfxController.Sound.MenuBtnTap();

        int rankPoint = 0;
        int joinType = 0;
        bool isLocationAny = true;
        if (filterGo.activeSelf)
        {
            // Unparsable label text leaves rankPoint at 0.
            int.TryParse(lbRankPointRequired.text, out rankPoint);
            joinType = joinTypeFilter;
            isLocationAny = toggleLocationAny.isOn;
        }
        ManualSingletonMono<SGUNet>.Instance.Request<SearchClanResponse>(new SearchClanRequest(inputKeySearch.text, joinType, rankPoint, isLocationAny), (res, state, unit) =>
            {
                if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed && res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.OK)
                {
                    LoadSearchResultObject(res.clans);
                }
            }, 10f);
    }

    public void OnClickedFilter()
    {
        SfxController.Sound.MenuBtnTap();
    }

    public void OnChangedRankPointRequired(int step)
    {
        SfxController.Sound.MenuBtnTap();

        int requiredRank = 0;
        // Text that does not parse counts as 0; for example, "50" with step 10 gives 60, and the
        // result is held between 0 and the configured maximum.
        int.TryParse(lbRankPointRequired.text, out requiredRank);
        requiredRank += step;
        requiredRank = Mathf.Clamp(requiredRank, 0, SGConfigManager.configClan.record.maxRankPoint);
        lbRankPointRequired.text = requiredRank.ToString();
    }

    public void OnChangedJoinType(int step)
    {
        SfxController.Sound.MenuBtnTap();

        joinTypeFilter += step;
        // Wraps the value within 0 to 2: stepping +1 from 2 gives 0, and stepping -1 from 0 gives
        // 2.
        if (joinTypeFilter > 2)
        {
            joinTypeFilter = 0;
        }
        else if (joinTypeFilter < 0)
        {
            joinTypeFilter = 2;
        }
        switch (joinTypeFilter)
        {
            case 0:
                lbJoinType.text = I2.Loc.ScriptLocalization.UI_OPEN;
                break;
            case 1:
                lbJoinType.text = I2.Loc.ScriptLocalization.CLAN_INVITATION;
                break;
            case 2:
                lbJoinType.text = I2.Loc.ScriptLocalization.UI_CLOSE;
                break;
            default:
                break;
        }
    }

    private void OnShowClanDetail(string groupId, string groupName)
    {
        var popupParam = new PopupClanInfoParam();
        popupParam.groupId = groupId;
        popupParam.groupName = groupName;
        UIManager.ShowDialog(UIDialogName.PopupClanInfo, popupParam);
    }

    private void LoadSearchResultObject(Dictionary<string, PFSearchClanResult> clans)
    {
        if (clans == null)
        {
            // A null result clears the list by hiding every row.
            SGGameObjectUtils.SetActiveAllChild(prefabContent, false);
            return;
        }

        int count = 0;
        int currentPointer = 0;

        // Rows follow the dictionary's enumeration order; with 3 existing rows and 5 clans, the 3
        // rows are reused and 2 are cloned.
        foreach (var e in clans)
        {
            InfoClanComp comp = null;
            if (currentPointer < prefabContent.transform.childCount)
            {
                comp = prefabContent.transform.GetChild(currentPointer).GetComponent<InfoClanComp>();
            }
            else
            {
                GameObject go = SGGameObjectUtils.LoadGameObject(prefabContent.transform, infoClanPrefab.gameObject, true);
                comp = go.GetComponent<InfoClanComp>();
            }
            comp.groupId = e.Key;
            comp.groupName = e.Value.cn;
            comp.lbClanName.text = string.Format("{0} <color=#88ff9c>ID: {1}</color>", e.Value.cn, e.Value.increId);
            comp.lbJoinType.text = ADUtils.GetClanJoinType(e.Value.jt);
            comp.lbTotalRankPoint.text = e.Value.tp.ToString();
            comp.lbCountMembers.text = string.Format("{0}/{1}", e.Value.cm.ToString(), SGConfigManager.configClan.record.maxMember);
            // Removing before adding keeps a reused row from calling the handler twice per click.
            comp.OnClicked -= OnShowClanDetail;
            comp.OnClicked += OnShowClanDetail;
            count++;
            currentPointer++;
            comp.gameObject.SetActive(true);
        }

        // With 5 rows and 2 clans, rows 2 to 4 are hidden.
        for (int k = count; k < prefabContent.transform.childCount; k++)
        {
            prefabContent.transform.GetChild(k).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Scans the rows in order and returns the first with a matching groupId, or null when none
    /// matches.
    /// </summary>
    private InfoClanComp GetClanItemCompById(string _groupId)
    {
        for (int k = 0; k < prefabContent.transform.childCount; k++)
        {
            InfoClanComp comp = prefabContent.transform.GetChild(k).GetComponent<InfoClanComp>();
            if (comp != null && comp.groupId.Equals(_groupId))
            {
                return comp;
            }
        }
        return null;
    }
}
