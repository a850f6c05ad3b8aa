/*
 * Holds one leaderboard row's UI references plus the player and clan ids for that row, and passes
 * itself to OnSelected when the row's button handler runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PVELeaderboardItemComp : MonoBehaviour
{
    public Text lbIndex;
    public Text lbTowerLevel;
    public Text lbNickname;
    public Text lbClanName;
    public Text lbLevel;
    public Text lbTowerLevelChanged;
    public GameObject towerLevelUp;
    public GameObject towerLevelDown;
    public Image iconClan;

    /// <summary>
    /// Filled at runtime by the list that builds the row, so it is hidden in the Inspector.
    /// </summary>
    [HideInInspector]
    public string pfId;

    [HideInInspector]
    public string groupId;

    public Action<PVELeaderboardItemComp> OnSelected;

    public void OnClickedButton()
    {
        if (OnSelected != null)
            OnSelected(this);
    }
}
