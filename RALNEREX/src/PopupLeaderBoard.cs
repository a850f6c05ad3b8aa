/*
 * Shows leaderboards in a popup dialog with three tabs chosen by toggles: player ranking (global
 * or local scope), clan ranking and weekly league rewards. ToggleChanged is the central refresh.
 * It clears any selection and sends a network request for the ranking or clan tab only when a
 * static flag or the cached ADDataManager list says data is missing, then sets which panels are
 * visible. Player rankings are drawn by LoopListView2 callbacks that read ADDataManager lists by
 * index. Clan and reward rows are reused or created as children of their content objects. Tapping
 * a row highlights it and moves the shared popupViewClanProfile menu near the touch; fast
 * scrolling in Update dismisses it.
 */
using RALNEREX.UnityNetwork;
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using PlayFab;
using PlayFab.ClientModels;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class PopupLeaderBoard : UIDialog
{
    [Header("Config References")]
    public GameObject panelGlobal;
    public GameObject panelLocal;
    public GameObject globalRanking;
    public GameObject globalClan;
    public GameObject globalWeeklyReward;

    /// <summary>
    /// clanContent and weeklyContent keep their row instances between refreshes so they can be
    /// reused by child index; content is read only to patch the player's own row after a position
    /// lookup.
    /// </summary>
    public GameObject content;
    public GameObject clanContent;
    public GameObject weeklyContent;
    public GameObject localPlayerContent;
    public GameObject localClanContent;
    /// <summary>
    /// A single action menu shared by player and clan selections; it is moved to the touch point on
    /// each selection and hidden on every deselect.
    /// </summary>
    public GameObject popupViewClanProfile;
    /// <summary>
    /// notiEmpty is shown when the active list has no entries; notiRetrieve is shown while the
    /// player's own position is being fetched from PlayFab.
    /// </summary>
    public GameObject notiEmpty;
    public GameObject notiRetrieve;
    public GameObject panelSeason;

    /// <summary>
    /// Buttons inside popupViewClanProfile, switched on or off per selection type and per row
    /// contents.
    /// </summary>
    public GameObject viewProfileGO;
    public GameObject viewClanGO;

    /// <summary>
    /// Template row, set inactive in Init; the clan and reward templates below are used the same
    /// way by the row-building loops.
    /// </summary>
    public LeaderboardItemComp leaderboardPrefab;

    /// <summary>
    /// Pinned rows for the player: leaderboardMe for the global list, leaderboardMeLocal for the
    /// local list.
    /// </summary>
    public LeaderboardItemComp leaderboardMe;
    public LeaderboardItemComp leaderboardMeLocal;

    public LeaderboardClanComp leaderboardClanPrefab;

    public LeaderboardClanComp leaderboardClanMe;

    public LeaderboardRewardComp weeklyRewardPrefab;

    public Toggle toggleRanking;
    public Toggle toggleClan;
    public Toggle toggleWeeklyRewards;
    public Toggle toggleGlobal;
    public Toggle toggleLocal;

    public Text lbSeason;
    public Text lbToggleLocalOn;
    public Text lbToggleLocalOff;

    public ScrollRect scrollview;
    public ScrollRect scrollviewClan;
    public ScrollRect scrollviewLocal;
    public ScrollRect scrollviewWeekly;

    /// <summary>
    /// Static, so they outlive this dialog instance; true means the list must be fetched. Each is
    /// cleared only after a successful response, so a failed request is retried on the next toggle.
    /// </summary>
    public static bool requestGetLeaderboard = true;
    public static bool requestGetLeaderboardLocal = true;

    /// <summary>
    /// At most one selected player row and one selected clan row; null when nothing is selected.
    /// Local rows also go into selectedGlobalComp.
    /// </summary>
    LeaderboardItemComp selectedGlobalComp;
    LeaderboardClanComp selectedClanComp;

    public LoopListView2 mLoopListViewGlobal;
    public LoopListView2 mLoopListViewLocal;

    /// <summary>
    /// Hides the templates and pinned rows until data arrives, marks both pinned rows with
    /// isPlayerMe, and builds the local toggle label from the player's country and continent.
    /// </summary>
    public override void Init()
    {
        base.Init();

        leaderboardPrefab.gameObject.SetActive(false);

        leaderboardMe.gameObject.SetActive(false);
        leaderboardMe.isPlayerMe = true;

        leaderboardMeLocal.gameObject.SetActive(false);
        leaderboardMeLocal.isPlayerMe = true;

        leaderboardClanPrefab.gameObject.SetActive(false);

        leaderboardClanMe.gameObject.SetActive(false);

        weeklyRewardPrefab.gameObject.SetActive(false);

        var serverName = ADSharedUtils.GetNameLocationAvaiable(SGPlayersManager.PlayerMe.Country.ToString(), SGPlayersManager.PlayerMe.Continent.ToString());
        // The on and off labels of the local toggle get the same text.
        lbToggleLocalOff.text = lbToggleLocalOn.text = string.Format("Local ({0})", serverName);
    }

    /// <summary>
    /// Hides the main menu top renders and the user profile UI while the dialog is open (Hidden
    /// restores them), then loads the current tab without the toggle sound.
    /// </summary>
    public override void Shown()
    {
        base.Shown();
        if ((MainMenuUI.instance != null)) MainMenuUI.instance.ActiveTopRenders(false);

        if (UserProfileUI.instance != null) UserProfileUI.instance.gameObject.SetActive(false);

        ToggleChanged();
    }

    public override void Hidden()
    {
        base.Hidden();

        if ((MainMenuUI.instance != null)) MainMenuUI.instance.ActiveTopRenders(true);

        if (UserProfileUI.instance != null) UserProfileUI.instance.gameObject.SetActive(true);

        popupViewClanProfile.SetActive(false);

        // Stops LoadClanLeaderboard_Coroutine if the dialog closes while clan rows are still being
        // built.
        StopAllCoroutines();
    }

    /// <summary>
    /// Dismisses the action menu once the visible tab's scroll view moves faster than 10 units per
    /// second, so the menu does not stay at a spot the row has scrolled away from.
    /// </summary>
    void Update()
    {
        if (toggleRanking.isOn)
        {
            if (toggleGlobal.isOn)
            {
                if (scrollview.velocity.magnitude > 10f && selectedGlobalComp != null) OnDeSelectGlobalComp(selectedGlobalComp);
            }
            else if (toggleLocal.isOn)
            {
                if (scrollviewLocal.velocity.magnitude > 10f && selectedGlobalComp != null) OnDeSelectGlobalComp(selectedGlobalComp);
            }
        }
        else if (toggleClan.isOn)
        {
            if (scrollviewClan.velocity.magnitude > 10f && selectedClanComp != null) OnDeselectClanComp(selectedClanComp);
        }
    }

    /// <summary>
    /// Both deselect calls accept null, so this is safe to run with nothing selected.
    /// </summary>
    public void ToggleChanged()
    {
        OnDeSelectGlobalComp(selectedGlobalComp);
        OnDeselectClanComp(selectedClanComp);

        popupViewClanProfile.SetActive(false);

        // The ranking tab always requests the global list (false); the local list is loaded only
        // by OnToggleChangedLeaderboardType.
        if (toggleRanking.isOn && requestGetLeaderboard)
        {
            SGUNet.Instance.Request(new GetCustomLeaderboardRequest(false), (GetCustomLeaderboardResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
            {
                if (state == SGURequestUnit.State.Completed && (int)res.ErrorCode == 0)
                {
                    requestGetLeaderboard = false;
                    ADDataManager.globalLeaderboard = res.leaderboard;
                    InitPlayerLeaderboard(ADDataManager.globalLeaderboard, leaderboardMe);
                }
            });
        }

        // A null clanLeaderboard means it has not been fetched yet. After one successful response
        // it is set, even if empty, and is not requested again.
        if (toggleClan.isOn && ADDataManager.clanLeaderboard == null)
        {
            Debug.Log("Request ne");
            SGUNet.Instance.Request(new SearchClanRequest(string.Empty, 0, 0, true, true), (SearchClanResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
            {
                if (state == SGURequestUnit.State.Completed && (int)res.ErrorCode == 0)
                {
                    // Each dictionary entry is keyed by clan id; its short-named fields are copied
                    // into badgeId, clanName, totalMember and totalRankPoint.
                    ADDataManager.clanLeaderboard = new List<PFLeaderboardInfo>();
                    if ((res.clans != null) && res.clans.Count > 0)
                    {
                        foreach (var clan in res.clans)
                        {
                            ADDataManager.clanLeaderboard.Add(new PFLeaderboardInfo { clanId = clan.Key, badgeId = clan.Value.lg, clanName = clan.Value.cn, totalMember = clan.Value.cm, totalRankPoint = clan.Value.tp });
                        }
                    }

                    if (ADDataManager.clanLeaderboard.Count > 0)
                        ADDataManager.clanLeaderboard.Sort((a, b) => { return a.totalRankPoint > b.totalRankPoint ? -1 : 1; });

                    // Gives ranks from 0 in sorted order, e.g. the top clan gets idxRank 0, which
                    // is shown as "1".
                    var idxRank = 0;
                    foreach (var item in ADDataManager.clanLeaderboard)
                    {
                        item.idxRank = idxRank;
                        idxRank++;
                    }

                    InitClanLeaderboard();
                }
            });
        }

        // Reward rows come from local config, so they are rebuilt each time this tab is shown,
        // with no request.
        if (toggleWeeklyRewards.isOn)
        {
            LoadWeeklyReward();
        }

        // Example: ranking tab with local scope turns panelGlobal off and panelLocal on; clan tab
        // with local scope still uses panelGlobal, because panelLocal requires that clan is off.
        panelGlobal.SetActive(toggleGlobal.isOn || toggleClan.isOn);
        panelLocal.SetActive(toggleLocal.isOn && !toggleWeeklyRewards.isOn && !toggleClan.isOn);
        globalRanking.SetActive(toggleRanking.isOn);
        globalClan.SetActive(toggleClan.isOn);
        globalWeeklyReward.SetActive(toggleWeeklyRewards.isOn);

        leaderboardMe.gameObject.SetActive(toggleRanking.isOn);
        leaderboardClanMe.gameObject.SetActive(toggleClan.isOn);
    }

    /// <summary>
    /// Handler for the toggles: plays the switch sound, then refreshes.
    /// </summary>
    public void OnToggleChanged()
    {
        SfxController.Sound.TapSwitch();
        ToggleChanged();
    }

    /// <summary>
    /// Handles the switch between global and local scope. Each scope is fetched once per successful
    /// flag clear; with the flag already false nothing is re-initialised here.
    /// </summary>
    public void OnToggleChangedLeaderboardType()
    {
        if (toggleGlobal.isOn && requestGetLeaderboard)
        {
            SGUNet.Instance.Request(new GetCustomLeaderboardRequest(false), (GetCustomLeaderboardResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
            {
                if (state == SGURequestUnit.State.Completed && (int)res.ErrorCode == 0)
                {
                    requestGetLeaderboard = false;
                    ADDataManager.globalLeaderboard = res.leaderboard;
                    InitPlayerLeaderboard(ADDataManager.globalLeaderboard, leaderboardMe, false);
                }
            });
        }

        if (toggleLocal.isOn && requestGetLeaderboardLocal)
        {
            SGUNet.Instance.Request(new GetCustomLeaderboardRequest(true), (GetCustomLeaderboardResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
            {
                if (state == SGURequestUnit.State.Completed && (int)res.ErrorCode == 0)
                {
                    requestGetLeaderboardLocal = false;
                    ADDataManager.localLeaderboard = res.leaderboard;
                    InitPlayerLeaderboard(ADDataManager.localLeaderboard, leaderboardMeLocal, true);
                }
            });
        }
    }

    /// <summary>
    /// LoopListView2 callback. It returns null for an index outside globalLeaderboard or a null
    /// entry, which ends the list at that point.
    /// </summary>
    LoopListViewItem2 OnGetGlobalLeaderboardByIndex(LoopListView2 listView, int index)
    {
        if (index < 0 || index >= ADDataManager.globalLeaderboard.Count) return null;
        var info = ADDataManager.globalLeaderboard[index];

        if (info ==  null) return null;

        var item = listView.NewListViewItem("LinePlayer");
        var comp = item.GetComponent<LeaderboardItemComp>();
        // No per-item setup is needed beyond marking the item as initialised.
        if (!item.IsInitHandlerCalled) item.IsInitHandlerCalled = true;

        if (info != null)
        {
            comp.LoadUIComp(info);
            // Removing the handler before adding it keeps a recycled item from calling
            // OnSelectedGlobalComp more than once per tap.
            comp.OnSelected -= OnSelectedGlobalComp;
            comp.OnSelected += OnSelectedGlobalComp;

            comp.gameObject.SetActive(true);
        }

        return item;
    }

    /// <summary>
    /// Same as the global callback, but for localLeaderboard and the "LineLocalPlayer" item. It
    /// uses the same selection handler, so local selections share selectedGlobalComp.
    /// </summary>
    LoopListViewItem2 OnGetLocalLeaderboardByIndex(LoopListView2 listView, int index)
    {
        if (index < 0 || index >= ADDataManager.localLeaderboard.Count) return null;
        var info = ADDataManager.localLeaderboard[index];

        if (info ==  null) return null;

        var item = listView.NewListViewItem("LineLocalPlayer");
        var comp = item.GetComponent<LeaderboardItemComp>();
        if (!item.IsInitHandlerCalled) item.IsInitHandlerCalled = true;

        if (info != null)
        {
            comp.LoadUIComp(info);
            comp.OnSelected -= OnSelectedGlobalComp;
            comp.OnSelected += OnSelectedGlobalComp;

            comp.gameObject.SetActive(true);
        }
        return item;
    }

    /// <summary>
    /// Sizes the right list view to the list count, then fills the pinned row. If the player is not
    /// in the list, it asks PlayFab for the player's position. The list views read ADDataManager
    /// lists through their callbacks rather than this parameter, so callers pass the matching
    /// ADDataManager list.
    /// </summary>
    void InitPlayerLeaderboard(List<PFLeaderboardInfo> leaderboard, LeaderboardItemComp lineMePrefab, bool isLocal = false)
    {
        if ((leaderboard == null))
        {
            // A null list is treated as empty, so the list view is built with 0 items and
            // notiEmpty shows.
            leaderboard = new List<PFLeaderboardInfo>();
            notiEmpty.SetActive(true);
        }

        notiEmpty.SetActive(leaderboard.Count <= 0);

        if (isLocal)
        {
            mLoopListViewLocal.InitListView(leaderboard.Count, OnGetLocalLeaderboardByIndex);
        }
        else
        {
            mLoopListViewGlobal.InitListView(leaderboard.Count, OnGetGlobalLeaderboardByIndex);
        }

        var lineMe = leaderboard.Find(r => { return r.playFabId.Equals(SGPlayersManager.PlayerMe.PlayFabId); });
        if (lineMe != null)
        {
            lineMePrefab.gameObject.SetActive(true);
            lineMePrefab.LoadUIComp(lineMe);
            lineMePrefab.gameObject.SetActive(true);

            notiRetrieve.SetActive(false);
        }
        else
        {
            Debug.Log("GetLeaderboardAroundPlayer ne");
            globalRanking.SetActive(false);

            // Hides the ranking view and shows the retrieving notice until the PlayFab call
            // returns, on success or error.
            notiRetrieve.SetActive(true);
            // Asks for one entry, the player's own, on the "rankPoint" statistic.
            var request = new GetLeaderboardAroundPlayerRequest
            {
                MaxResultsCount = 1,
                PlayFabId = SGPlayersManager.PlayerMe.PlayFabId,
                StatisticName = "rankPoint",
                ProfileConstraints = new PlayerProfileViewConstraints
                {
                    ShowStatistics = true
                }
            };

            PlayFabClientAPI.GetLeaderboardAroundPlayer(request, res =>
            {
                lineMePrefab.gameObject.SetActive(true);

                globalRanking.SetActive(true);
                if (res.Leaderboard.Count > 0)
                {
                    var index = res.Leaderboard[0].Position;
                    // Position is 0-based: Position 4 shows "5", and Position 150 shows "--"
                    // because 151 is above 100. Positions 0, 1 and 2 get the top-three sprites.
                    lineMePrefab.lbIndex.text = (index + 1) <= 100 ? (index + 1).ToString() : "--";
                    lineMePrefab.iconTop.sprite = index == 0 ? lineMePrefab.spTop1 : index == 1 ? lineMePrefab.spTop2 : index == 2 ? lineMePrefab.spTop3 : lineMePrefab.spNormal;
                    lineMePrefab.lbNickname.text = SGPlayersManager.PlayerMe.Nickname;
                    // Clan name is shown only when the player has joined a clan.
                    lineMePrefab.lbClanName.text = SGPlayersManager.PlayerMe.joinedClan ? SGPlayersManager.PlayerMe.memberMeInfo.cn : string.Empty;
                    lineMePrefab.lbLevel.text = SGPlayersManager.PlayerMe.Level.ToString();
                    lineMePrefab.lbRankPoint.text = res.Leaderboard[0].StatValue.ToString();
                    lineMePrefab.iconRank.sprite = SGResourceManager.LoadIconRankMini(SGPlayersManager.PlayerMe.Rank);
                    lineMePrefab.gameObject.SetActive(true);

                    // If the position falls inside the fetched list, that entry is rewritten with
                    // the player's id, name and level so the list shows the player there. The
                    // child of content at the same index is then patched directly.
                    if (index < leaderboard.Count)
                    {
                        var meInfo = leaderboard[index];
                        meInfo.playFabId = SGPlayersManager.PlayerMe.PlayFabId;
                        meInfo.displayName = SGPlayersManager.PlayerMe.Nickname;
                        meInfo.level = SGPlayersManager.PlayerMe.Level;

                        if (index < content.transform.childCount)
                        {
                            var item = content.transform.GetChild(index);

                            if (item != null)
                            {
                                var itemComp = item.GetComponent<LeaderboardItemComp>();
                                itemComp.lbNickname.text = SGPlayersManager.PlayerMe.Nickname;
                                itemComp.lbLevel.text = SGPlayersManager.PlayerMe.Level.ToString();
                                itemComp.lbClanName.text = SGPlayersManager.PlayerMe.joinedClan ? SGPlayersManager.PlayerMe.memberMeInfo.cn : string.Empty;
                            }
                        }
                    }
                }

                // Both the success and the error paths restore globalRanking and hide
                // notiRetrieve, so the view is never left hidden.
                notiRetrieve.SetActive(false);

            }, 
            err => {
                globalRanking.SetActive(true);

                notiRetrieve.SetActive(false);
                Debug.LogError(err.GenerateErrorReport());
            }); 
        }
    }

    /// <summary>
    /// With no clans, it hides every clan row, shows notiEmpty and returns before starting the
    /// coroutine. Otherwise it builds the rows and, if the player is in a clan, fills the pinned
    /// clan row.
    /// </summary>
    void InitClanLeaderboard()
    {
        if (ADDataManager.clanLeaderboard == null || ADDataManager.clanLeaderboard.Count <= 0)
        {
            SGGameObjectUtils.SetActiveAllChild(clanContent, false);
            notiEmpty.SetActive(true);
            return;
        }

        notiEmpty.SetActive(ADDataManager.clanLeaderboard.Count <= 0);

        StartCoroutine(LoadClanLeaderboard_Coroutine());

        if (!SGPlayersManager.PlayerMe.joinedClan)
            return;

        // The player's clan is matched by clan name, not by clan id.
        var clanMeInfo = ADDataManager.clanLeaderboard.Find(r => { return r.clanName.Equals(SGPlayersManager.PlayerMe.memberMeInfo.cn); });
        if (clanMeInfo != null)
        {
            Debug.Log("clanMe.idxRank = " + clanMeInfo.idxRank);
            // Example: idxRank 99 shows "100", and idxRank 100 shows "--".
            leaderboardClanMe.lbIndex.text = (clanMeInfo.idxRank + 1) <= 100 ? (clanMeInfo.idxRank + 1).ToString() : "--";
            leaderboardClanMe.iconTop.sprite = clanMeInfo.idxRank == 0 ? leaderboardClanMe.spTop1 : clanMeInfo.idxRank == 1 ? leaderboardClanMe.spTop2 : clanMeInfo.idxRank == 2 ? leaderboardClanMe.spTop3 : leaderboardClanMe.spNormal;

            if (leaderboardClanMe.lbClanName != null)
            {
                leaderboardClanMe.lbClanName.text = clanMeInfo.clanName;
            }

            leaderboardClanMe.lbTotalRankPoint.text = clanMeInfo.totalRankPoint.ToString();
            // Shows the localized member label, a line break, then count/max, e.g. 12 members of
            // 30 gives "label:\n12/30".
            leaderboardClanMe.lbTotalMembers.text = string.Format("{0}:\n{1}/{2}", ScriptLocalization.CLAN_MEMBER, clanMeInfo.totalMember.ToString(), SGConfigManager.configClan.record.maxMember);

            // The sign of rankChanged picks the up or down arrow; the change label is hidden when
            // it is zero.
            leaderboardClanMe.rankUp.SetActive(clanMeInfo.rankChanged > 0);
            leaderboardClanMe.rankDown.SetActive(clanMeInfo.rankChanged < 0);
            leaderboardClanMe.lbRankChanged.gameObject.SetActive(clanMeInfo.rankChanged != 0);

            leaderboardClanMe.iconClan.sprite = SGResourceManager.LoadIconClan(clanMeInfo.badgeId);
            leaderboardClanMe.gameObject.SetActive(true);

            notiRetrieve.SetActive(false);
        }
    }

    /// <summary>
    /// Fills one row per clan in rank order, reusing existing children of clanContent by index and
    /// creating the rest from the inactive template. Children beyond the list length are hidden at
    /// the end.
    /// </summary>
    IEnumerator LoadClanLeaderboard_Coroutine()
    {
        var count = 0;
        for (var i = 0; i < ADDataManager.clanLeaderboard.Count; i++)
        {
            var info = ADDataManager.clanLeaderboard[i];
            LeaderboardClanComp item = null;
            if (i < clanContent.transform.childCount)
            {
                item = clanContent.transform.GetChild(i).GetComponent<LeaderboardClanComp>();
            }
            else
            {
                // Each newly created row from index 11 on waits 0.1 s first. Example: 20 clans and
                // 5 existing children create rows 5–10 at once and rows 11–19 over about 0.9 s.
                if (i > 10) yield return new WaitForSeconds(0.1f);
                var go = SGGameObjectUtils.LoadGameObject(clanContent.transform, leaderboardClanPrefab.gameObject);
                item = go.GetComponent<LeaderboardClanComp>();
            }

            item.pfId = info.playFabId;
            item.groupId = info.clanId;
            item.groupName = info.clanName;
            item.lbIndex.text = (i + 1) <= 100 ? (i + 1).ToString() : "--";
            item.iconTop.sprite = i == 0 ? item.spTop1 : i == 1 ? item.spTop2 : i == 2 ? item.spTop3 : item.spNormal;
            if (item.lbClanName != null)
            {
                item.lbClanName.text = info.clanName;
            }
            item.lbTotalRankPoint.text = info.totalRankPoint.ToString();
            item.lbTotalMembers.text = string.Format("{0}:\n{1}/{2}", ScriptLocalization.CLAN_MEMBER, info.totalMember.ToString(), SGConfigManager.configClan.record.maxMember);

            item.rankUp.SetActive(info.rankChanged > 0);
            item.rankDown.SetActive(info.rankChanged < 0);
            item.lbRankChanged.gameObject.SetActive(info.rankChanged != 0);

            // A reused row may have been the highlighted selection, so its highlight is cleared.
            if (item.highlightObj != null)
                item.highlightObj.SetActive(false);

            item.iconClan.sprite = SGResourceManager.LoadIconClan(info.badgeId);
            // The badge icon is hidden for entries with an empty clan name.
            item.iconClan.gameObject.SetActive(!string.IsNullOrEmpty(info.clanName));

            item.OnSelected -= OnSelectedClanComp;
            item.OnSelected += OnSelectedClanComp;

            item.gameObject.SetActive(true);

            count++;
        }

        for (var i = count; i < clanContent.transform.childCount; i++)
        {
            clanContent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Creates one reward row per league config record, reusing children of weeklyContent by index.
    /// When a row's rank equals the player's rank, the scroll view moves to it.
    /// </summary>
    public void LoadWeeklyReward()
    {
        for (var i = 0; i < SGConfigManager.configLeagueMatch.Records.Count; ++i)
        {
            var rank = SGConfigManager.configLeagueMatch.Records[i].rank;

            LeaderboardRewardComp comp = null;
            if (i < weeklyContent.transform.childCount)
            {
                comp = weeklyContent.transform.GetChild(i).GetComponent<LeaderboardRewardComp>();
            }
            else
            {
                var go = SGGameObjectUtils.LoadGameObject(weeklyContent.transform, weeklyRewardPrefab.gameObject);
                comp = go.GetComponent<LeaderboardRewardComp>();
            }

            comp.LoadUIComp(rank);
            comp.gameObject.SetActive(true);
            if (SGPlayersManager.PlayerMe.Rank == rank)
            {
                // 1 is the top of a vertical ScrollRect. Example: 10 records and a match at i = 4
                // give 1 - 4/8 = 0.5.
                scrollviewWeekly.verticalNormalizedPosition = 1f - (float)i / (float)(SGConfigManager.configLeagueMatch.Records.Count - 2);
            }
        }
    }

    /// <summary>
    /// Uses the selected player row first, then the selected clan row. The user data is fetched
    /// asynchronously; selection and menu are cleared at once, before the fetch returns.
    /// </summary>
    public void OnClickedViewProfile()
    {
        SfxController.Sound.MenuBtnTap();
        var pfId = selectedGlobalComp != null ? selectedGlobalComp.pfId : selectedClanComp != null ? selectedClanComp.pfId : string.Empty;
        if (!string.IsNullOrEmpty(pfId))
        {
            ADUtils.GetUserData(pfId, data => {
                if (data != null)
                {
                    CloseDialog_NoSound();
                    // prevDialog tells the profile dialog which dialog to return to.
                    var param = new PopupUserProfileParam() { payload = data, prevDialog = UIDialogName.PopupLeaderBoard };
                    UIManager.ShowDialog(UIDialogName.PopupUserProfile, param);                   
                }
                else
                {
                    // A null result is reported as a blocked user, and the leaderboard stays open.
                    UIManager.ShowMessage("This User had been blocked for some reason.");
                }                
            });
        }

        if (selectedGlobalComp != null)
            OnDeSelectGlobalComp(selectedGlobalComp);

        if (selectedClanComp != null)
            OnDeselectClanComp(selectedClanComp);

        popupViewClanProfile.SetActive(false);
    }

    /// <summary>
    /// Same choice of source as OnClickedViewProfile, but it opens the clan dialog right away with
    /// the selected row's group id and name; nothing opens when the id is empty.
    /// </summary>
    public void OnClickedViewClan()
    {
        SfxController.Sound.MenuBtnTap();
        var clanId = selectedGlobalComp != null ? selectedGlobalComp.groupId : selectedClanComp != null ? selectedClanComp.groupId : string.Empty;
        var clanName = selectedGlobalComp != null ? selectedGlobalComp.groupName : selectedClanComp != null ? selectedClanComp.groupName : string.Empty;
        if (!string.IsNullOrEmpty(clanId))
        {
            CloseDialog_NoSound();
            var param = new PopupClanInfoParam 
            {
                groupId = clanId,
                groupName = clanName,
                prevDialog = UIDialogName.PopupLeaderBoard
            };
            UIManager.ShowDialog(UIDialogName.PopupClanInfo, param);
        }

        if (selectedGlobalComp != null)
            OnDeSelectGlobalComp(selectedGlobalComp);

        if (selectedClanComp != null)
            OnDeselectClanComp(selectedClanComp);

        popupViewClanProfile.SetActive(false);
    }

    /// <summary>
    /// Closes this dialog silently and opens the league item unlock dialog.
    /// </summary>
    public void OnClickedLeagueArena()
    {
        SfxController.Sound.TapSwitch();

        CloseDialog_NoSound();
        UIManager.ShowDialog(UIDialogName.PopupLeagueItemUnlock);
    }

    /// <summary>
    /// A second tap on the row with the same pfId deselects it. Otherwise the previous highlight
    /// moves to the new row and the menu opens. The clan button appears only if the row shows a
    /// clan name.
    /// </summary>
    void OnSelectedGlobalComp(LeaderboardItemComp globalComp)
    {
        SfxController.Sound.MenuBtnTap();
        if (selectedGlobalComp != null)
        {
            selectedGlobalComp.highlightObj.SetActive(false);
            if (selectedGlobalComp.pfId.Equals(globalComp.pfId))
            {
                OnDeSelectGlobalComp(selectedGlobalComp);
                return;
            }                
        }

        popupViewClanProfile.SetActive(true);
        globalComp.highlightObj.SetActive(true);
        selectedGlobalComp = globalComp;
        
        viewProfileGO.SetActive(true);
        viewClanGO.SetActive(!string.IsNullOrEmpty(globalComp.lbClanName.text));

        // Places the menu 50 pixels below the first touch, with y clamped to at least 120 first,
        // e.g. a touch at y = 80 puts the menu at y = 70.
        var pos = Input.GetTouch(0).position;
        if (pos.y < 120f)
            pos.y = 120f;

        var oldPos = popupViewClanProfile.transform.position;
        popupViewClanProfile.transform.position = new Vector3(pos.x, pos.y - 50f, oldPos.z);
    }

    /// <summary>
    /// Accepts null, and always hides the menu and clears the player selection.
    /// </summary>
    void OnDeSelectGlobalComp(LeaderboardItemComp globalComp)
    {
        popupViewClanProfile.SetActive(false);
        if (globalComp != null)
        {
            globalComp.highlightObj.SetActive(false);
        }
        selectedGlobalComp = null;
    }

    /// <summary>
    /// Clan rows offer only the clan action, so the profile button is hidden. A repeat tap is
    /// detected by groupId and deselects.
    /// </summary>
    void OnSelectedClanComp(LeaderboardClanComp clanComp)
    {
        viewProfileGO.SetActive(false);
        viewClanGO.SetActive(true);

        if (selectedClanComp != null)
        {
            selectedClanComp.highlightObj.SetActive(false);
            if (selectedClanComp.groupId.Equals(clanComp.groupId))
            {
                OnDeselectClanComp(selectedClanComp);
                return;
            }                
        }

        popupViewClanProfile.SetActive(true);
        clanComp.highlightObj.SetActive(true);
        selectedClanComp = clanComp;

        // Same touch-based placement as for player rows: y is clamped to at least 120, then the
        // menu goes 50 pixels lower.
        var pos = Input.GetTouch(0).position;
        if (pos.y < 120f)
            pos.y = 120f;

        var oldPos = popupViewClanProfile.transform.position;
        popupViewClanProfile.transform.position = new Vector3(pos.x, pos.y - 50f, oldPos.z);
    }

    /// <summary>
    /// Accepts null, and always hides the menu and clears the clan selection.
    /// </summary>
    void OnDeselectClanComp(LeaderboardClanComp clanComp)
    {
        popupViewClanProfile.SetActive(false);
        if (clanComp != null)
        {
            clanComp.highlightObj.SetActive(false);
        }
        selectedClanComp = null;
    }
}
