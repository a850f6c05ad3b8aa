using System;
using System.Linq;
using GameServerStandIn;
using PlayFab;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>PVP matchmaking, the battle scenes and the fight, its result; then the fight's rules.</summary>
public class PvpTests : PlayerRunTests
{
    readonly bool autoNext = GameModeManager.autoNext;

    public override void Dispose()
    {
        GameModeManager.autoNext = autoNext;
        base.Dispose();
    }

    PlayerState Server => server.Player(Net.PlayFabId);
    static GameController Game => ManualSingletonMono<GameController>.Instance;
    static string Message => UIManager.messageBox.contentMessage.text;

    static bool Run(Func<bool> done, double seconds = 8) => RealTime.Run(done, seconds);


    /// <summary>The player's start to scene_ui, then the 1v1 auto screen with its opponent list, as the mode button opens it.</summary>
    MenuMatchmakingUI StartToMatchmaking()
    {
        StartToMainMenu();
        MenuMatchmakingUI menu = Find<MenuMatchmakingUI>();
        menu.SetGameMode((int)GameMode.VS_1_1_AUTO);
        Assert.True(Run(() => Me.opponentDataDetails != null && Me.opponentDataDetails.Count == 9));
        return menu;
    }

    /// <summary>Fight from the list; waits for the battle scene of the reply's map and its start screen.</summary>
    static void FightToBattleScene(Action fight, string scene = "scene_battle_floatingisland")
    {
        fight();
        Assert.True(Run(() => Scene == scene && Find<BattleStartUI>() != null && Find<BattleStartUI>().isActiveAndEnabled), "in " + Scene);
        Run(() => false, 0.3); // the fighters' Start (weapons, stats)
    }

    /// <summary>The start button; the fight runs once the server has answered ReadyBattle and both fighters are set up.</summary>
    static void StartBattle()
    {
        Find<BattleStartUI>().OnClickedStartBattle();
        Assert.True(Run(() => Game.startedGame && Game.player.inited && Game.enemy.inited));
        Time.timeScale = 4f; // the fight and the result's delays at x4, to keep the test short
    }

    /// <summary>Fights the fight to a win: the enemy's HP is cut to three of the player's hits.</summary>
    static void WinFight()
    {
        StartBattle();
        BaseCharacter enemy = Game.enemy.Character;
        enemy.currentHP = Mathf.Min(enemy.currentHP, 3 * Mathf.CeilToInt(Game.player.Character.totalAttr.atkDamage) + 1);
        Assert.True(Run(() => Find<ResultDialogUI>() != null && Find<ResultDialogUI>().isActiveAndEnabled, 15),
            $"enemy {enemy.currentHP}, end {Game.isEndGame} {Game.resultMatch}, dialog {Find<ResultDialogUI>() != null}, ts {Time.timeScale}");
    }

    [Fact]
    public void MatchmakingListsOpponentsChargesAPaidRefreshRefusesItWithTooFewGemsAndFightLoadsTheMapScene()
    {
        MenuMatchmakingUI menu = StartToMatchmaking();
        int gems = Me.Property.Gem, price = SGConfigManager.configMatchmake.record.gemRefreshList;
        Assert.True(GlobalTimer.timeRefreshListOpponentLeft > 0);

        menu.OnClickedRefreshListOpponent(); // 9 matches unplayed: asks first
        UIManager.messageBox.OnBtnClick(1); // Yes
        Assert.True(Run(() => Me.Property.Gem == gems - price));
        Assert.Equal(gems - price, Server.Gem);

        Me.Property.Gem = Server.Gem = price - 1;
        menu.OnClickedRefreshListOpponent();
        Run(() => false, 0.3);
        Assert.Equal(I2.Loc.ScriptLocalization.UI_NOT_ENOUGH_GEM, Message);
        Assert.Equal(price - 1, Server.Gem);

        FightToBattleScene(menu.OnClickedFight);
        Assert.Equal("Fighter 1", SGPlayersManager.Challenger.Nickname);
        Assert.Equal(Map.FloatingIsland, GameModeManager.Instance.map);
        Assert.Equal("Fighter 1", Find<BattleStartUI>().enemyNickname.text);
    }

    [Fact]
    public void BattleReplacesTheOpponentForGoldFightsUntilOneFallsTheServersEndShowsTheResultAndOkGoesBack()
    {
        MenuMatchmakingUI menu = StartToMatchmaking();
        FightToBattleScene(menu.OnClickedFight);
        int gold = Me.Property.Gold, price = SGConfigManager.configMatchmake.record.goldReplace;
        PlayerModel challenger = SGPlayersManager.Challenger;
        Find<BattleStartUI>().OnClickedReplaceOpponent();
        Assert.True(Run(() => Me.Property.Gold == gold - price));
        Assert.Equal(gold - price, Server.Gold);
        Assert.NotSame(challenger, SGPlayersManager.Challenger);

        StartBattle();
        BaseCharacter player = Game.player.Character, enemy = Game.enemy.Character;
        Assert.Equal(Game.enemy.gameObject, Game.player.TargetObj);
        Assert.Equal(Game.player.gameObject, Game.enemy.TargetObj);
        enemy.currentHP = Mathf.Min(enemy.currentHP, 3 * Mathf.CeilToInt(player.totalAttr.atkDamage) + 1);
        Assert.True(Run(() => Game.isEndGame, 10), "enemy HP " + enemy.currentHP + ", player HP " + player.currentHP);
        Assert.True(enemy.currentHP <= 0 && player.currentHP > 0); // the server ends the fight on the HP updates it gets
        Assert.True(Run(() => Game.resultMatch == GameController.ResultMatch.Win));
        Assert.True(Run(() => Find<ResultDialogUI>() != null && Find<ResultDialogUI>().isActiveAndEnabled, 8));
        Find<ResultDialogUI>().OnClickedOK();
        Assert.True(Run(() => Scene == "scene_ui"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ResultShowsTheServersRankPointsNextMatchFightsTheNextOpponentAndThreeWinsClaimTheWinChest()
    {
        GameModeManager.autoNext = false;
        PlayerPrefs.SetInt("AutoNextMatch", 0);
        MenuMatchmakingUI menu = StartToMatchmaking();
        int points = Me.RankPoint, serverPoints = Server.RankPoint;
        FightToBattleScene(menu.OnClickedFight);
        WinFight();
        ResultDialogUI result = Find<ResultDialogUI>();
        Assert.Equal("+20", result.lbRankPointChanged.text);
        Assert.Equal((points + 20, serverPoints + 20), (Me.RankPoint, Server.RankPoint));
        Assert.Equal((1, 1), (Me.opponents.totalWin, Me.opponents.idx));
        Assert.True(result.btn_NextMatch.activeSelf);

        FightToBattleScene(result.OnNextMatch, "scene_battle_groundonfire"); // the list's second opponent, on the second map
        Assert.Equal("Fighter 2", SGPlayersManager.Challenger.Nickname);
        Assert.Equal(1f, Time.timeScale);

        Server.OpponentLists[(int)GameMode.VS_1_1_AUTO].TotalWin = Me.opponents.totalWin = 3;
        ErrorCode claimed = ErrorCode.INTERNAL_SERVER_ERROR;
        Net.Request<ClaimBattleRewardResponse>(new ClaimBattleRewardRequest(GameMode.VS_1_1_AUTO, false), (res, state, unit) => claimed = res.ErrorCode); // PopupChestInfo's Claim
        Assert.True(Run(() => Me.opponents.totalWin == 0), claimed + " " + string.Join(",", Server.ChestSlots));
        Assert.Contains(Me.listChestSlots, c => c != null && c.id == "CH_GOLDEN");
        Assert.Contains("CH_GOLDEN", Server.ChestSlots);
        Assert.True(Run(() => (string)Newtonsoft.Json.Linq.JObject.Parse(PlayFabStandIn.GetUserReadOnlyData(Net.PlayFabId, "COMMON"))["chestSlots"][1]["id"] == "CH_GOLDEN")); // for the next sign-in
    }

    [Fact]
    public void FightRulesEvasionAndCriticalDamageHitsSumUpAndAStatusEffectLastsItsDuration()
    {
        MenuMatchmakingUI menu = StartToMatchmaking();
        FightToBattleScene(menu.OnClickedFight);
        StartBattle();
        BaseCharacter player = Game.player.Character, enemy = Game.enemy.Character;

        enemy.totalAttr.evasion = 100; // every hit dodged
        Assert.Equal(0, GameController.GetDamageCharacters(player, enemy).damage);
        enemy.totalAttr.evasion = 0;
        player.totalAttr.critChance = 50;
        // A hit deals the rounded-up attack damage, or on a critical roll that times critDamage percent, rounded up.
        int hit = Mathf.CeilToInt(player.totalAttr.atkDamage), critical = Mathf.CeilToInt(hit * player.totalAttr.critDamage / 100f);
        HitInfo[] hits = Enumerable.Range(0, 60).Select(_ => GameController.GetDamageCharacters(player, enemy)).ToArray();
        Assert.All(hits, h => Assert.Equal(h.isCritDmg ? critical : hit, h.damage));
        Assert.Contains(hits, h => h.isCritDmg);
        Assert.Contains(hits, h => !h.isCritDmg);

        Game.enemy.allowNormalAttack = Game.player.allowNormalAttack = false;
        int hp = enemy.currentHP;
        Game.enemy.GetHit(new HitInfo { damage = 40, isWeaponDmg = true, selfCtrl = Game.player });
        Game.enemy.GetHit(new HitInfo { damage = 25, isAbilityDmg = true, selfCtrl = Game.player });
        Assert.Equal(hp - 65, enemy.currentHP);

        BaseStatusEffect stun = UnityEngine.Object.Instantiate(Resources.Load<BaseStatusEffect>("Prefabs/StatusEffects/Stun"));
        stun.duration = 2f;
        int before = enemy.listStatus.Count;
        Assert.True(Game.enemy.AddState(stun));
        Assert.Equal(before + 1, enemy.listStatus.Count);
        Assert.Equal(2f, enemy.listStatus[before].duration);
        Assert.True(Run(() => enemy.listStatus.Count == before, 1.5)); // 2 s of fight time at x4, then it is removed
    }
}
