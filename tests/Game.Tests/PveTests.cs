using System;
using System.Linq;
using GameServerStandIn;
using I2.Loc;
using PlayFab;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Tower keys, the PVE tower and its boards, battle logs and replays, revenge and rematch.</summary>
public class PveTests : PlayerRunTests
{

    PlayerState Server => server.Player(Net.PlayFabId);
    static string Message => UIManager.messageBox.contentMessage.text;

    static bool Run(Func<bool> done, double seconds = 8) => RealTime.Run(done, seconds);


    /// <summary>The player's start to scene_ui, then the tower screen as the menu's PVE button shows it.</summary>
    PVEUI StartToTower()
    {
        StartToMainMenu();
        PVEUI pve = Find<PVEUI>();
        pve.gameObject.SetActive(true);
        EngineHost.Step();
        return pve;
    }

    [Fact]
    public void TowerKeysAreBoughtWithGemsRefusedWithTooFewAndOneComesForAWatchedAd()
    {
        PVEUI pve = StartToTower();
        pve.OnClickShowPopupBuyTowerKey();
        PopupBuyTowerKey popup = Find<PopupBuyTowerKey>();
        int gems = Me.Property.Gem, keys = Me.Property.TowerKey;

        popup.OnClickBtnIncrease();
        popup.OnClickBuyTowerKey();
        Assert.True(Run(() => Me.Property.TowerKey == keys + 2));
        Assert.Equal((gems - 10, keys + 2), (Me.Property.Gem, Server.TowerKey));
        Assert.Equal(gems - 10, Server.Gem);

        Me.Property.Gem = Server.Gem = 9;
        popup.OnClickBuyTowerKey();
        Run(() => false, 0.5);
        Assert.Equal("Not Enough Gem!", Message);
        Assert.Equal((9, keys + 2), (Server.Gem, Server.TowerKey));

        Me.Property.TowerKey = Server.TowerKey = 1;
        popup.OnClickWatchVideoAds();
        Assert.True(Run(() => Me.Property.TowerKey == 2));
        Assert.Equal(2, Server.TowerKey);
    }

    /// <summary>A tower floor won as the battle scene reports it: the match, ready, the tower guardian's HP to 0.</summary>
    void WinTowerFloor()
    {
        int level = Me.Property.TowerLevel;
        Net.Request<PVEMatchResponse>(new PVEMatchRequest());
        Net.Request<ReadyBattlePVEResponse>(new ReadyBattlePVERequest(), (r, state, unit) => { if (state == SGURequestUnit.State.Completed) Net.SendMessageToServer(new MC2S_UpdateHPPVE(500, 0)); });
        Assert.True(Run(() => Me.Property.TowerLevel == level + 1));
    }

    [Fact]
    public void PveLeaderboardAndReplayBoardListTheirRowsWithThePlayersOwn()
    {
        PVEUI pve = StartToTower();
        server.Player("other").Nickname = "Other";
        server.Player("other").TowerLevel = 3;
        WinTowerFloor();

        pve.OnClickShowPopupPVELeaderboard();
        Assert.True(Run(() => pve.popupPVELeaderboard.GetComponentsInChildren<PVELeaderboardItemComp>().Length == 2));
        var rows = pve.popupPVELeaderboard.GetComponentsInChildren<PVELeaderboardItemComp>().Select(r => (r.lbIndex.text, r.pfId, r.lbTowerLevel.text));
        Assert.Equal(new[] { ("1", "other", "3"), ("2", Net.PlayFabId, "1") }, rows);

        pve.OnClickShowPopupMatchReplay();
        Assert.True(Run(() => pve.popupPVEMatchReplay.GetComponentsInChildren<PVEMatchReplayItem>().Length == 3));
        PVEMatchReplayItem[] replays = pve.popupPVEMatchReplay.GetComponentsInChildren<PVEMatchReplayItem>();
        Assert.All(replays, r => Assert.Equal(Server.Nickname, r.lbNickName.text));
        Assert.Equal(new[] { true, false, false }, new[] { replays[0].iconMinTime.activeSelf, replays[0].iconMinHp.activeSelf, replays[0].iconFirstComplete.activeSelf });
    }

    [Fact]
    public void TowerStartBelowLevelFourStaysLockedAndFromFourTakesAKeyForTheServersFloor()
    {
        PVEUI pve = StartToTower();
        Assert.Equal(ScriptLocalization.UI_TOWER_LEVEL + " 1", pve.lbTowerLevel.text);
        WinTowerFloor();
        pve.gameObject.SetActive(false);
        pve.gameObject.SetActive(true); // the screen opened again shows the next floor
        Assert.Equal(ScriptLocalization.UI_TOWER_LEVEL + " 2", pve.lbTowerLevel.text);
        int keys = Me.Property.TowerKey = Server.TowerKey; // WinTowerFloor's match spent its key on the server only
        Me.Level = 3;
        pve.OnClickButtonStart();
        Run(() => false, 0.5);
        Assert.Equal("Minimum Level Require is Level: 4", Message);
        Assert.Equal(keys, Server.TowerKey);

        Me.Level = 4;
        pve.OnClickButtonStart();
        Assert.True(Run(() => Me.Property.TowerKey == keys - 1));
        Assert.Equal(GameMode.VS_PVE, Singleton<GameModeManager>.Instance.gameMode);
        Assert.Equal((keys - 1, keys - 1), (Server.TowerKey, Me.Property.TowerKey));
        Assert.Equal(("Guardian 2", 2, 1010101), (SGPlayersManager.Challenger.Nickname, SGPlayersManager.Challenger.Level,
            SGPlayersManager.Challenger.CharacterEquipped.Single().id)); // the second floor's fighter
        Assert.True(Run(() => SceneManager.GetActiveScene().name == "scene_battle_floatingisland"));
    }

    [Fact]
    public void AFightIsLoggedForBothSidesAndItsDetailShowsTheSums()
    {
        StartToTower();
        bool ready = false;
        Net.Request<ReadyBattleResponse>(new ReadyBattleRequest("rival", GameMode.VS_1_1_AUTO, Map.FloatingIsland), (r, state, unit) => ready = state == SGURequestUnit.State.Completed);
        Assert.True(Run(() => ready));
        // As BattleNetworking reports the fighters' events: each fighter's damage taken (then its ability part) and heal got.
        Net.SendMessageToServer(new MC2S_LogDamage(40, false));
        Net.SendMessageToServer(new MC2S_LogAbilityDamage(15, false));
        Net.SendMessageToServer(new MC2S_LogDamage(30, true));
        Net.SendMessageToServer(new MC2S_LogHeal(7, true));
        Net.SendMessageToServer(new MC2S_UpdateHP(300, 0));
        Assert.True(Run(() => Me.attackLogs.logs.Count == 1));

        PFBattleLogInfo attack = Me.attackLogs.logs[0];
        Assert.Equal(("rival", (int)TYPELOG.ATTACK, 30, 0, 0), (attack.id, attack.tl, attack.tpd, attack.tad, attack.th));
        PFBattleLogInfo stored = null, defense = null;
        PlayFabClientAPI.GetUserReadOnlyData(new PlayFab.ClientModels.GetUserDataRequest(), r => stored = PlayFab.Json.JsonWrapper.DeserializeObject<PFBattleLogCollection>(r.Data["AttackLog"].Value).logs[0], null);
        PlayFabClientAPI.GetUserReadOnlyData(new PlayFab.ClientModels.GetUserDataRequest { PlayFabId = "rival" }, r => defense = PlayFab.Json.JsonWrapper.DeserializeObject<PFBattleLogCollection>(r.Data["DefenseLog"].Value).logs[0], null);
        Assert.Equal(attack.lId, stored.lId);
        Assert.Equal((Net.PlayFabId, (int)TYPELOG.DEFENSE, attack.lId, (int)GameController.ResultMatch.Lose), (defense.id, defense.tl, defense.oId, defense.r));

        BattleLogComp row = new GameObject("BattleLogPrefab").AddComponent<BattleLogComp>();
        row.challengerLogInfo = attack;
        row.playerLogInfo = null; // as PopupBattleLogUI fills a row
        row.UpdateUIComp();
        row.OnClickShowBattleDetail();
        PopupBattleDetailUI detail = null;
        Assert.True(Run(() => (detail = Find<PopupBattleDetailUI>()) != null && detail.UIContent.activeSelf));
        // The player's sums (25 physical, 15 ability, 7 heal) show on the labels PopupBattleDetailUI names lbChallenger*.
        Assert.Equal(new[] { "30", "0", "0", "25", "15", "7" }, new[] { detail.lbPlayerPhysDmg, detail.lbPlayerAbilityDmg, detail.lbPlayerHeal,
            detail.lbChallengerPhysDmg, detail.lbChallengerAbilityDmg, detail.lbChallengerHeal }.Select(t => t.text));
    }

    /// <summary>A new start on the account of the device id (as after an account switch).</summary>
    void StartAs(string device)
    {
        EngineHost.Reset();
        PlayerPrefs.SetString("CustomUID", device);
        StartToTower();
    }

    [Fact]
    public void RevengeFightsTheLoggedAttackerAndARematchCostsGemRevengeTimesNPlusOne()
    {
        StartAs("defender");
        string defender = Net.PlayFabId;
        StartAs("attacker");
        string attacker = Net.PlayFabId;
        Net.Request<ReadyBattleResponse>(new ReadyBattleRequest(defender, GameMode.VS_1_1_AUTO, Map.FloatingIsland));
        Net.SendMessageToServer(new MC2S_UpdateHP(300, 0));
        Assert.True(Run(() => Me.attackLogs.logs.Count == 1));

        StartAs("defender");
        PFBattleLogInfo log = Me.defenseLogs.logs.Single();
        Assert.Equal((attacker, (int)GameController.ResultMatch.Lose), (log.id, log.r));
        var row = new GameObject("BattleLogPrefab").AddComponent<BattleLogComp>();
        row.challengerLogInfo = log;
        row.UpdateUIComp();
        Assert.True(row.btnRevenge.activeSelf);
        row.OnClickedRevenge();
        Assert.True(Run(() => SGPlayersManager.Challenger?.Nickname == server.Player(attacker).Nickname));
        Assert.Contains(SGPlayersManager.Challenger.ItemsEquipped, i => i.itemClass == "Weapon" && i.instanceId == "SEEDWEAP00000001"); // the attacker's own
        Assert.Equal(BattleType.REVENGE, GameModeManager.battleType);
        Net.Request<ReadyBattleResponse>(new ReadyBattleRequest(null, GameMode.VS_1_1_AUTO, Map.FloatingIsland));
        Net.SendMessageToServer(new MC2S_UpdateHP(300, 0));
        Assert.True(Run(() => Me.attackLogs.logs.Count == 1));
        Assert.Equal(attacker, Me.attackLogs.logs[0].id);

        // From an opponent row: the n-th rematch of that opponent costs gemRevenge * n (5, then 10, then 15).
        var opponent = new GameObject("OpponentComp").AddComponent<OpponentComp>();
        opponent.idx = 4;
        Singleton<GameModeManager>.Instance.gameMode = GameMode.VS_1_1_AUTO;
        Me.Property.Gem = Server.Gem = 20;
        opponent.OnClickedRevenge();
        Assert.True(Run(() => Me.Property.Gem == 15));
        Net.Request<ReadyBattleResponse>(new ReadyBattleRequest(null, GameMode.VS_1_1_AUTO, Map.FloatingIsland));
        Net.SendMessageToServer(new MC2S_UpdateHP(300, 0));
        Assert.True(Run(() => Me.attackLogs.logs.Count == 2));
        Assert.Equal(Server.OpponentLists[(int)GameMode.VS_1_1_AUTO].Ids[4], Me.attackLogs.logs[0].id); // the rematched row's, not the list's current
        EngineHost.Step(2); // the answered request leaves SGUNet's list on the next frame
        opponent.OnClickedRevenge();
        Assert.True(Run(() => Me.Property.Gem == 5));
        EngineHost.Step(2);
        GameObject box = Find<UIMessageBox>().guiControlLocation;
        Assert.False(box.activeSelf);
        opponent.OnClickedRevenge();
        Assert.True(Run(() => box.activeSelf)); // ServerErrorHandler's box for NOT_ENOUGH_GEM
        Assert.Equal(5, Server.Gem);
    }

    [Fact]
    public void AFightAgainstARealPlayerRunsToItsEndAndItsReplayIsUploadedThenPlaysBackFromItsAttackLogToTheSameResult()
    {
        string replayFiles = System.IO.Path.Combine(Application.persistentDataPath, "ReplayFiles");
        if (System.IO.Directory.Exists(replayFiles)) System.IO.Directory.Delete(replayFiles, true); // a new device
        StartAs("rival"); // met first, the list's first opponent: the seed's build, Summon2 and Hook
        string rival = Net.PlayFabId;
        StartAs("attacker");
        MenuMatchmakingUI menu = Find<MenuMatchmakingUI>();
        menu.SetGameMode((int)GameMode.VS_1_1_AUTO);
        Assert.True(Run(() => Me.opponentDataDetails != null && Me.opponentDataDetails.Count == 9));
        menu.OnClickedFight();
        Assert.True(Run(() => SceneManager.GetActiveScene().name.StartsWith("scene_battle") && Find<BattleStartUI>() != null && Find<BattleStartUI>().isActiveAndEnabled));
        Assert.Equal(server.Player(rival).Nickname, SGPlayersManager.Challenger.Nickname);
        Run(() => false, 0.3);
        Find<BattleStartUI>().OnClickedStartBattle();
        bool early = false; // an ability the rival starts in the countdown
        Assert.True(RealTime.Run(() => GameController.Instance.startedGame, 8, () => early |= !GameController.Instance.startedGame && GameController.Instance.enemy.Character.skills.Any(s => !s.IsReady)));
        Assert.False(early);
        Time.timeScale = 4f; // the fight and its replay at x4, to keep the test short
        int logged = log.Count;
        // The fight runs to its own end, well before the 90 s timer: the summoned minions die without a throw.
        Assert.True(Run(() => Find<ResultDialogUI>() != null && Find<ResultDialogUI>().isActiveAndEnabled, 15));
        lock (log) Assert.DoesNotContain(log.Skip(logged), m => System.Text.RegularExpressions.Regex.IsMatch(m, @"^\w+Exception: "));
        var result = GameController.Instance.resultMatch;
        PFBattleLogInfo fought = Me.attackLogs.logs[0];
        Assert.True(fought.tpd > 0); // the rival's normal hits took the player's HP
        // The result dialog uploaded the fight's replay to the player's PlayFab entity files, named for its log.
        Assert.True(Run(() => FilesReplayManager.filesReplay.GlobalFileLock == 0 && System.IO.Directory.GetFiles(System.IO.Path.Combine(PlayFabStandIn.Folder, "Files"), "*_" + fought.lId, System.IO.SearchOption.AllDirectories).Length == 1));
        Find<ResultDialogUI>().OnClickedOK();
        Assert.True(Run(() => SceneManager.GetActiveScene().name == "scene_ui"));
        Time.timeScale = 4f;
        System.IO.Directory.Delete(replayFiles, true); // the replay comes back from PlayFab, as on another device

        var row = new GameObject("BattleLogPrefab").AddComponent<BattleLogComp>();
        row.challengerLogInfo = fought;
        row.playerLogInfo = null; // as PopupBattleLogUI fills a row
        row.UpdateUIComp();
        row.OnClickedReplay();
        Assert.True(Run(() => Singleton<MatchTypeManager>.Instance.matchType == MatchType.ReplayMatch_AttackLog && SceneManager.GetActiveScene().name.StartsWith("scene_battle"), 15));
        ResultDialogUI shown = null;
        Assert.True(Run(() => (shown = Find<ResultDialogUI>()) != null && shown.isActiveAndEnabled, 20));
        Assert.True(UltimateReplay.ReplayManager.IsReplaying); // the playback's own result dialog
        Assert.Equal(result, (GameController.ResultMatch)shown.Parameter);
        shown.OnClickedOK(); // the user leaves the playback (ReplayManager's state outlives the scene)
    }
}
