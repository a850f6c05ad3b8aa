/*
 * When the popup is enabled, it asks the game server for PVE match replays and shows a loading
 * indicator until the reply arrives. On a successful reply it stores the list and adds one row per
 * entry under content. The isRequestPVEReplay flag is cleared only after a success, so a failed
 * request is tried again on the next enable, and later enables make no new request. Closing only
 * deactivates the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using PlayFab;
using PlayFab.ClientModels;
using DG.Tweening;

using RALNEREX.UnityNetwork;

public class PopupPVEReplayBoard : MonoBehaviour
{
    public GameObject itemPrefab;
    public Transform content;

    GetPlayerCombinedInfoRequestParams infoRequestParams = new GetPlayerCombinedInfoRequestParams
    {
        GetUserAccountInfo = true,
        GetPlayerProfile = true,
        GetPlayerStatistics = true
    };

    public List<PFPlayerMatchReplayPVEInfo> listPlayerMatchReplay = new List<PFPlayerMatchReplayPVEInfo>();
    private bool isRequestPVEReplay = true;

    private void Start()
    {
    }

    private void OnEnable()
    {
        if (isRequestPVEReplay)
        {
            RequestGetPlayerPVEReplay();
        }
    }

    void RequestGetPlayerPVEReplay()
    {
        UIManager.ShowLoading();
        ManualSingletonMono<SGUNet>.Instance.Request(new GetPVEMatchReplayRequest(), (GetPVEMatchReplayResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
        {
            // The loading indicator is hidden before the outcome is checked, so it also closes on
            // failure.
            UIManager.HideLoading();
            if (state == SGURequestUnit.State.Completed && res.ErrorCode == ErrorCode.OK)
            {
                listPlayerMatchReplay = res.listPlayerMatchReplay;
                LoadPlayerPVEReplayData();
                // Cleared after the rows are built, so only a successful reply stops further
                // requests.
                isRequestPVEReplay = false;
            }
        });
    }

    void LoadPlayerPVEReplayData()
    {
        // A null list builds no rows and leaves the board empty.
        if (listPlayerMatchReplay == null) return;
        for (int i = 0; i < listPlayerMatchReplay.Count; i++)
        {
            // Entries with a null or empty playFabId get no row.
            if (!String.IsNullOrEmpty(listPlayerMatchReplay[i].playFabId))
            {
                GameObject tempItem = SGGameObjectUtils.LoadGameObject(content, itemPrefab, true);
                PVEMatchReplayItem item = tempItem.GetComponent<PVEMatchReplayItem>();
                if (item != null)
                {
                    // Concatenating with an empty string turns a null name into empty text instead
                    // of passing null to the label.
                    item.lbNickName.text = "" + listPlayerMatchReplay[i].displayName;
                    item.lbClanName.text = "" + listPlayerMatchReplay[i].clanName;
                    item.lbLevel.text = "" + listPlayerMatchReplay[i].level;
                    item.lbRankPoint.text = "" + listPlayerMatchReplay[i].totalRankPoint;
                    // Types 0, 1 and 2 each show exactly one icon, and any other value shows none.
                    item.iconMinTime.SetActive(listPlayerMatchReplay[i].matchReplayType == 0);
                    item.iconMinHp.SetActive(listPlayerMatchReplay[i].matchReplayType == 1);
                    item.iconFirstComplete.SetActive(listPlayerMatchReplay[i].matchReplayType == 2);

                    item.gameObject.SetActive(true);
                }
            }
        }
    }

    public void OnClickClose()
    {
        this.gameObject.SetActive(false);
    }
}
