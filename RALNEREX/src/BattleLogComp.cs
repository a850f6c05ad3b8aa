/*
 * Drives one battle log entry: UpdateUIComp fills the row from challengerLogInfo, and the buttons
 * open the detail dialog, start a revenge match or start a replay. Revenge asks the game server
 * for the opponent's loadout, stores it in SGPlayersManager.Challenger and loads the map scene.
 * Replay fetches a replay file and waits in WaitDownloadReplayFile for FilesReplayManager to
 * report a download status. It also needs playerLogInfo, the opposite record of the same battle;
 * if that is missing, RequestGetBattleLog reads it from the other player's PlayFab read-only data.
 * Both replay paths end by setting MatchTypeManager's match type and replay details, then loading
 * the scene for the log's map id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using I2.Loc;

public class BattleLogComp : MonoBehaviour
{
    /// <summary>
    /// The log as seen from this row's side; its fields fill the UI and drive revenge and replay.
    /// </summary>
    [HideInInspector]
    public PFBattleLogInfo challengerLogInfo;
    /// <summary>
    /// The other side's log of the same battle; it can start null and is then filled by
    /// RequestGetBattleLog.
    /// </summary>
    [HideInInspector]
    public PFBattleLogInfo playerLogInfo;
    /// <summary>
    /// playFabId, logId and typeLog are copied from challengerLogInfo in UpdateUIComp, so it must
    /// run before revenge or defense-log replay, which return early on an empty playFabId.
    /// </summary>
    [HideInInspector]
    public string playFabId;
    [HideInInspector]
    public int logId;
    [HideInInspector]
    public int typeLog;

    public Text lbNickname;
    public Text lbClanName;
    public Text lbLevel;
    public Text lbRankPoint;
    public Text lbRankPointChanged;
    public Text lbTime;
    public Text lbCharName;
    public Text lbCharLevel;
    public Text lbGameMode;
    public GameObject titleVictory;
    public GameObject titleDefeat;
    public GameObject titleDraw;
    public GameObject btnRevenge;
    public GameObject bgRankGO;
    public Image iconChar;
    public Image iconRank;
    public Image iconClan;
    public GameObject abilityContent;
    public List<AbilityBattleLogComp> abilityComp;
    public GameObject itemContent;
    public List<EquipmentComp> itemComp;
    /// <summary>
    /// Shared by all instances; writes the PlayFab error report to the Unity log.
    /// </summary>
    private static Action<PlayFabError> OnError = (PlayFabError err) =>
    {
        Debug.LogError(err.GenerateErrorReport());
    };
	
	public void UpdateUIComp()
    {
        playFabId = challengerLogInfo.id;
        logId = challengerLogInfo.lId;
        typeLog = challengerLogInfo.tl;
        lbNickname.text = challengerLogInfo.nn;
        lbLevel.text = challengerLogInfo.lv.ToString();
        lbClanName.text = challengerLogInfo.cl;
        lbRankPoint.text = challengerLogInfo.rp.ToString();
        lbRankPointChanged.text = challengerLogInfo.rpc.ToString();
        // One result title shows when r matches Lose, Win or Draw; any other value shows none.
        titleDefeat.gameObject.SetActive(challengerLogInfo.r == (int)GameController.ResultMatch.Lose);
        titleVictory.gameObject.SetActive(challengerLogInfo.r == (int)GameController.ResultMatch.Win);
        titleDraw.gameObject.SetActive(challengerLogInfo.r == (int)GameController.ResultMatch.Draw);
        // Revenge is offered only on defense logs whose rev flag is still 0.
        btnRevenge.SetActive(challengerLogInfo.rev == 0 && challengerLogInfo.tl == (int)TYPELOG.DEFENSE);
        // Seconds between the log time and the current session time; zero or less shows the
        // just-now text, otherwise the formatted span followed by the ago text.
        int delay = Utils.GetTimeSpanByTotalSeconds(DateTime.Parse(challengerLogInfo.t), GlobalTimer.curTimeSinceLogin);
        lbTime.text = (delay <= 0) ? ScriptLocalization.UI_JUST_NOW : Utils.GetStringTimeByTotalSeconds(delay, true) + ScriptLocalization.UI_AGO;
        // All ability slots are hidden first so slots filled for a previous log do not stay
        // visible.
        SGGameObjectUtils.SetActiveAllChild(abilityContent, false);
        if(challengerLogInfo.skl != null)
        {
            // indexAbility counts filled slots separately from i, so abilities that are not found
            // are skipped without leaving gaps. With three entries where the second is unknown,
            // slots 0 and 1 show the first and third. The loop stops once i reaches the slot
            // count.
            int indexAbility = 0;
            for(int i = 0; i < challengerLogInfo.skl.Count; ++i)
            {
                if (i >= abilityComp.Count)
                    break;
                BaseSkill ability = SGResourceManager.GetAbilityByID(challengerLogInfo.skl[i].id);
                if (ability == null)
                    continue;
                abilityComp[indexAbility].image.sprite = ability.GetSpriteIcon;
                abilityComp[indexAbility].level.text = ScriptLocalization.UI_LEVEL + " " + challengerLogInfo.skl[i].lvl;
                abilityComp[indexAbility].gameObject.SetActive(true);
                indexAbility++;
            }
        }

        ConfigCharacterRecord configCharacter = SGConfigManager.configCharacter.GetCharacterByID(challengerLogInfo.cId);
        if(configCharacter != null)
        {
            // Icon and name change only when the character id is found; otherwise the earlier
            // values stay.
            iconChar.sprite = SGResourceManager.GetCharacterIcon(configCharacter.avatar + "_low");
            lbCharName.text = LocalizationManager.GetLocalizeWithName(configCharacter.displayName);
        }
        lbCharLevel.text = string.Format("{0} {1}", ScriptLocalization.UI_LEVEL, challengerLogInfo.clv);

        // Update title Clan
        iconClan.gameObject.SetActive(!string.IsNullOrEmpty(challengerLogInfo.cl));
        // The clan badge is loaded only when there is a clan name, and the icon is hidden
        // otherwise.
        if (!string.IsNullOrEmpty(challengerLogInfo.cl))
        {
            iconClan.sprite = SGResourceManager.LoadIconClan(challengerLogInfo.lg);
        }
        iconRank.sprite = SGResourceManager.LoadIconRankMini(challengerLogInfo.lr);
        // The rank background and auto label appear only for VS_1_1_AUTO; every other mode shows
        // the manual label.
        bgRankGO.SetActive(challengerLogInfo.gm == (int)GameMode.VS_1_1_AUTO);
        lbGameMode.text = (challengerLogInfo.gm == (int)GameMode.VS_1_1_AUTO) ? string.Format(ScriptLocalization.UI_1V1_AUTO) : string.Format(ScriptLocalization.UI_1V1_MANUAL);
    }

    public void OnClickedShare()
    {
        SfxController.Sound.MenuBtnTap();
        UIManager.ShowMessage("We are working on this. Please stay tuned!", "Coming soon");
    }

    /// <summary>
    /// Passes both logs and this component to the share dialog, with PopupBattleLog as the dialog
    /// to return to, and hides the log popup before opening it.
    /// </summary>
    public void OnClickShowBattleDetail()
    {
        SfxController.Sound.MenuBtnTap();
        BattleLogDetailParam data = new BattleLogDetailParam();
        data.challengerInfo = challengerLogInfo;
        data.playerInfo = playerLogInfo;
        data.refPlayerLogComp = this;
        data.prevDialog = UIDialogName.PopupBattleLog;

        UIManager.HideDialog(UIDialogName.PopupBattleLog);
        UIManager.ShowDialog(UIDialogName.PopupBattleLog_Share, data);
    }

    public void OnClickedRevenge()
    {
        SfxController.Sound.MenuBtnTap();
        if (string.IsNullOrEmpty(playFabId))
            return;

        // The request carries the opponent id and this log id. The callback does nothing unless
        // the state is Completed, and non-OK codes go to ServerErrorHandler.
        ManualSingletonMono<SGUNet>.Instance.Request<RevengeUserResponse>(new RevengeUserRequest(playFabId, logId), (res, state, unit) => {
            if (state == SGURequestUnit.State.Completed)
            {
                if (res.ErrorCode == ErrorCode.OK)
                {
                    // A new PlayerModel replaces any previous challenger, so no loadout from an
                    // earlier match carries over.
                    SGPlayersManager.Challenger = new PlayerModel();
                    SGPlayersManager.Challenger.Nickname = res.displayName;
                    SGPlayersManager.Challenger.Level = res.level;
                    SGPlayersManager.Challenger.Rank = res.rank;
                    SGPlayersManager.Challenger.RankPoint = res.rankingPoint;
                    SGPlayersManager.Challenger.clanName = res.clanName;
                    SGPlayersManager.Challenger.iconClan = res.badgeId;
                    SGPlayersManager.Challenger.InnateAbility = res.listInnateAbility;
                    SGPlayersManager.Challenger.ItemsEquipped = new List<GeneralItemEquipped>();
                    SGPlayersManager.Challenger.AbilityEquipped = new List<GeneralItemEquipped>();
                    // Each item is routed by its itemClass string: weapons and equipment to
                    // ItemsEquipped, abilities to AbilityEquipped, characters to
                    // CharacterEquipped; other classes are dropped.
                    for (int i = 0; i < res.listItemIds.Count; ++i)
                    {
                        GeneralItemEquipped item = res.listItemIds[i];
                        if (item.itemClass.Equals(ItemClass.Weapon.ToString()) || item.itemClass.Equals(ItemClass.Equipment.ToString()))
                        {
                            SGPlayersManager.Challenger.ItemsEquipped.Add(item);
                        }
                        else if (item.itemClass.Equals(ItemClass.Ability.ToString()))
                        {
                            SGPlayersManager.Challenger.AbilityEquipped.Add(item);
                        }
                        else if (item.itemClass.Equals(ItemClass.Character.ToString()))
                        {
                            SGPlayersManager.Challenger.CharacterEquipped.Add(item);
                        }
                    }

                    // Marks the matching cached defense log as revenged so the button stays hidden
                    // if the list is rebuilt from that cache.
                    PFBattleLogInfo revengeLog = SGPlayersManager.PlayerMe.defenseLogs.logs.Find((PFBattleLogInfo r) => {
                        return r.lId == logId;
                    });
                    if(revengeLog != null)
                        revengeLog.rev = 1;
                    btnRevenge.SetActive(false);

                    UIManager.HideDialog(UIDialogName.PopupBattleLog);
                    // Revenge runs as an auto 1v1 normal match.
                    GameModeManager.battleType = BattleType.REVENGE;
                    Singleton<GameModeManager>.Instance.gameMode = GameMode.VS_1_1_AUTO;
                    Singleton<MatchTypeManager>.Instance.matchType = MatchType.NormalMatch;
                    // Only the two known map ids load a scene; any other id leaves the game on the
                    // current scene with the popup hidden.
                    switch (res.mapId)
                    {
                        case (int)Map.FloatingIsland:
                            Singleton<GameModeManager>.Instance.map = Map.FloatingIsland;
                            SGSceneManager.LoadLevel("scene_battle_floatingisland");
                            break;
                        case (int)Map.GroundOnFire:
                            Singleton<GameModeManager>.Instance.map = Map.GroundOnFire;
                            SGSceneManager.LoadLevel("scene_battle_groundonfire");
                            break;
                    }
                }
                else
                {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }
        }, 10);
    }

    public void OnClickedReplay()
    {
        SfxController.Sound.MenuBtnTap();
        // Attack logs are loaded by their own lId through LoadAllFiles; defense logs first ask the
        // server for a download URL, keyed by the opponent log id oId.
        if (challengerLogInfo.tl == (int)TYPELOG.ATTACK)
        {
            FilesReplayManager.filesReplay.battleLogIdToDownload = challengerLogInfo.lId;
            FilesReplayManager.filesReplay.LoadAllFiles();
            StartCoroutine(WaitDownloadReplayFile());
        }
        else
        {
            if (string.IsNullOrEmpty(playFabId))
                return;

            // Loading is shown for the request and hidden in its callback; WaitDownloadReplayFile
            // then shows its own indicator.
            UIManager.ShowLoading();
            ManualSingletonMono<SGUNet>.Instance.Request<ReplayDefenseLogResponse>(new ReplayDefenseLogRequest(playFabId, challengerLogInfo.oId), (res, state, unit) => {
                UIManager.HideLoading();
                if (state == SGURequestUnit.State.Completed)
                {
                    if (res.ErrorCode == ErrorCode.OK)
                    {
                        // Status is reset to None before the download so the coroutine waits for
                        // this download's result instead of an earlier one.
                        FilesReplayManager.filesReplay.downloadStatus = FilesReplayManager.DownloadType.None;
                        FilesReplayManager.filesReplay.battleLogIdToDownload = challengerLogInfo.oId;
                        FilesReplayManager.filesReplay.DownloadFile(res.downloadUrl, res.fileName);
                        StartCoroutine(WaitDownloadReplayFile());
                    }
                    else if (res.ErrorCode == ErrorCode.GET_FILES_FAILED)
                    {
                        // Error codes other than these two show no message.
                        UIManager.ShowMessage("Download failed!", "Error");
                    }
                    else if (res.ErrorCode == ErrorCode.FileNotFound)
                    {
                        UIManager.ShowMessage("Replay file not found!", "Error");
                    }
                }
            }, 10);
        }
    }

    /// <summary>
    /// Shows loading and polls once per frame until downloadStatus leaves None, then reports a
    /// failure or, when downloaded, starts the replay.
    /// </summary>
    IEnumerator WaitDownloadReplayFile()
    {
        UIManager.ShowLoading();
        while(FilesReplayManager.filesReplay.downloadStatus == FilesReplayManager.DownloadType.None)
            yield return null;
        
        UIManager.HideLoading();
        switch (FilesReplayManager.filesReplay.downloadStatus)
        {
            case FilesReplayManager.DownloadType.FileNotFound:
                UIManager.ShowMessage("Replay file not found!", "Error");
                break;
            case FilesReplayManager.DownloadType.DownloadFailed:
                UIManager.ShowMessage("Download failed!", "Error");
                break;
            case FilesReplayManager.DownloadType.Downloaded:
                BattleLogDetailParam data = new BattleLogDetailParam();
                data.challengerInfo = challengerLogInfo;
                data.playerInfo = playerLogInfo;
                data.refPlayerLogComp = this;
                data.prevDialog = UIDialogName.PopupBattleLog;

                if (data != null)
                {
                    // Without the opposite record the replay cannot start yet, so it is fetched,
                    // and RequestGetBattleLog loads the scene itself when it finds it.
                    if (data.playerInfo == null)
                    {
                        RequestGetBattleLog(data, data.challengerInfo.id, data.challengerInfo.tl);
                        yield break;
                    }
                    else
                    {
                        // An empty id or nickname is what RequestGetBattleLog leaves when no
                        // record matched; the no-record text is shown instead of a replay.
                        if (string.IsNullOrEmpty(data.playerInfo.id) || string.IsNullOrEmpty(data.playerInfo.nn))
                        {
                            UISingleton<UIManager>.Instance.AddFloatingText(ScriptLocalization.UI_NO_RECORD);
                            yield break;
                        }
                        else
                        {
                            if (data.challengerInfo.tl == (int)TYPELOG.ATTACK)
                            {
                                // attack log
                                Singleton<MatchTypeManager>.Instance.matchType = MatchType.ReplayMatch_AttackLog;
                            }
                            else
                            {
                                // defense log
                                Singleton<MatchTypeManager>.Instance.matchType = MatchType.ReplayMatch_DefenseLog;
                            }
                            // Match type and replay details are set before the load is requested
                            // so they are in place when the battle scene starts.
                            Singleton<MatchTypeManager>.Instance.replayDetails = data;
                            switch (data.challengerInfo.mId)
                            {
                                case (int)Map.FloatingIsland:
                                    UnityEngine.SceneManagement.SceneManager.LoadScene("scene_battle_floatingisland");
                                    break;
                                case (int)Map.GroundOnFire:
                                    UnityEngine.SceneManagement.SceneManager.LoadScene("scene_battle_groundonfire");
                                    break;
                            }
                            UIManager.HideDialog(UIDialogName.PopupBattleLog);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Reads the opposite log for a replay from the target player's PlayFab read-only data, then
    /// starts the replay the same way as the downloaded path.
    /// </summary>
    void RequestGetBattleLog(BattleLogDetailParam data, string targetPFId, int typeLog)
    {
        List<string> keys = new List<string>();
        // The opposite record is in the other list: for an attack log it is in the target's
        // DefenseLog, for a defense log in their AttackLog.
        if (typeLog == (int)TYPELOG.ATTACK)
            keys.Add("DefenseLog");
        else
            keys.Add("AttackLog");
            
        UIManager.ShowLoading();
        GetUserDataRequest request = new GetUserDataRequest()
        {
            PlayFabId = targetPFId,
            Keys = keys
        };
        PlayFabClientAPI.GetUserReadOnlyData(request, (GetUserDataResult res) => {
            string dataMatches = string.Empty;
            if (res.Data.ContainsKey("DefenseLog"))
            {
                dataMatches = res.Data["DefenseLog"].Value;
            }
            else if (res.Data.ContainsKey("AttackLog"))
            {
                dataMatches = res.Data["AttackLog"].Value;
            }

            if (!string.IsNullOrEmpty(dataMatches))
            {
                // The record is matched by an lId equal to this log's oId; the first match is
                // cached on the owning component so the next replay skips this request.
                PFBattleLogCollection battleLogs = PlayFab.Json.JsonWrapper.DeserializeObject<PFBattleLogCollection>(dataMatches);
                for(int i = 0; i < battleLogs.logs.Count; ++i)
                {
                    if(battleLogs.logs[i].lId == data.challengerInfo.oId)
                    {
                        data.playerInfo = battleLogs.logs[i];

                        if (data.challengerInfo.tl == (int)TYPELOG.ATTACK)
                        {
                            // attack log
                            Singleton<MatchTypeManager>.Instance.matchType = MatchType.ReplayMatch_AttackLog;
                        }
                        else
                        {
                            // defense log
                            Singleton<MatchTypeManager>.Instance.matchType = MatchType.ReplayMatch_DefenseLog;
                        }
                        Singleton<MatchTypeManager>.Instance.replayDetails = data;
                        switch (data.challengerInfo.mId)
                        {
                            case (int)Map.FloatingIsland:
                                UnityEngine.SceneManagement.SceneManager.LoadScene("scene_battle_floatingisland");
                                break;
                            case (int)Map.GroundOnFire:
                                UnityEngine.SceneManagement.SceneManager.LoadScene("scene_battle_groundonfire");
                                break;
                        }
                        UIManager.HideDialog(UIDialogName.PopupBattleLog);
                        UIManager.HideLoading();
                        if(data.refPlayerLogComp != null)
                        {
                            data.refPlayerLogComp.playerLogInfo = data.playerInfo;
                        }
                        return;
                    }
                }
            }
            // When the data is empty or no record matches, an empty log is stored, so the next
            // replay attempt shows the no-record text rather than fetching again.
            UIManager.HideLoading();
            data.refPlayerLogComp.playerLogInfo = new PFBattleLogInfo();
        }, (PlayFabError err) => {
            // Failures hide loading, log the report through OnError and show PlayFab's message.
            UIManager.HideLoading();
            OnError(err);
            UIManager.ShowMessage(err.ErrorMessage, "Error");
        });
    }
}
