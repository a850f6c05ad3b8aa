/*
 * Drives the developer screens of the floating-island test scene as xUnit tests, each on a fresh
 * instance. The constructor registers scenes, resets the engine, saved preferences and the game's
 * Singleton<T> instances, then loads the scene and steps five frames; Dispose puts time scale back
 * and resets the engine again. Tests look up the screens' components (inactive ones too), pick
 * dropdown options by text, call the screens' handlers and step frames between them. One plays a
 * local fight frame by frame until a result; another saves ability picks, reloads the scene and
 * checks they come back.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The developer screens of the test scene (scene_test_floatingisland), played on its own.</summary>
public class DevScreenTests : IDisposable
{
    public DevScreenTests()
    {
        // Same setup order as PlayerRun.Begin: scenes registered, then the engine reset, before
        // any scene is loaded.
        Program.RegisterScenes();
        EngineHost.Reset();
        // Clears saved preferences so each test starts without another test's saved picks.
        PlayerPrefs.DeleteAll();
        PlayerRun.NewProcessSingletons(); // another class may have left a replay's match type
        EngineHost.LoadScene("scene_test_floatingisland");
        // Five frames let the scene's objects run their start-up before a test looks them up.
        Frames(5);
    }

    public void Dispose()
    {
        // Time scale is static, so a value left by a fight would change the speed of later tests.
        Time.timeScale = 1f;
        EngineHost.Reset();
    }

    /// <summary>
    /// Steps the engine n frames; zero or a negative count steps none.
    /// </summary>
    static void Frames(int n) { for (int i = 0; i < n; i++) EngineHost.Step(); }

    /// <summary>
    /// Passing true includes inactive objects, so screens and popups not yet shown are found.
    /// </summary>
    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>(true);

    /// <summary>Picks the option with that text, as a finger on the dropdown would (its caption follows).</summary>
    static void Choose(Dropdown dropdown, string option) => dropdown.value = dropdown.options.FindIndex(o => o.text == option);

    [Fact]
    public void TestGameplayScreenStartsALocalFightWithTheChosenFighterWeaponAndAbilitiesThatRunsToAResult()
    {
        var screen = Find<GUITestGameplay_v3>();
        TestStatsComp_v3 stats = screen.playerStats;
        Choose(stats.dropdownCharacter, "Sally");
        stats.DropdownCharacterValueChanged(stats.dropdownCharacter);
        stats.ShowPopupEquipment((int)EquipmentType.Weapon);
        // Three frames let the equipment popup open before it is looked up.
        Frames(3);
        var popup = Find<TestPopupEquipment>();
        Choose(popup.dropdownEquipment, "Woodcutter Axe");
        popup.Equip();
        stats.OnClickedChangeWeapon(1); // the next weapon type's first weapon
        Assert.Equal((WeaponType.Crossbow, 2010600), (stats.character.currWeapon.weaponType, stats.character.weaponEquippedId));
        stats.ShowPopupEquipment((int)EquipmentType.Weapon);
        Frames(3);
        Choose(popup.dropdownEquipment, "Knight Greatsword");
        popup.Equip();
        screen.testSkill.Skill(0);
        screen.testSkill.ApplySkill(3030300);
        screen.testSkill.Skill(4); // the enemy's first slot: the same ability at level 2, then Divided We Stand
        screen.testSkill.ApplySkill(3030300);
        Choose(screen.testSkill.buttonSkillsEnemy[0].GetComponentInChildren<Dropdown>(), "2");
        screen.testSkill.Skill(5);
        screen.testSkill.ApplySkill(3060100);

        screen.OnClickedStartGame();

        GameController game = ManualSingletonMono<GameController>.Instance;
        Assert.Equal(1030101, game.player.Character.characterId);
        Assert.Equal(2030300, game.player.Character.weaponEquippedId);
        Assert.Equal((3030300, 1), (game.player.startingSkills.Single().GetComponent<BaseSkill>().id, game.player.startingSkills.Single().GetComponent<BaseSkill>().level));
        Assert.Equal((3030300, 2), (game.enemy.startingSkills[0].GetComponent<BaseSkill>().id, game.enemy.startingSkills[0].GetComponent<BaseSkill>().level));
        Assert.True(game.startedGame);
        var clones = new System.Collections.Generic.List<BaseCharacter>();
        // Caps the fight at 1500 frames and stops as soon as a result is set.
        for (int i = 0; i < 1500 && game.resultMatch == GameController.ResultMatch.None; i++)
        {
            EngineHost.Step();
            // Each Divided We Stand copy is recorded once, so its HP is checked only on the frame
            // it first appears.
            foreach (BaseController c in UnityEngine.Object.FindObjectsOfType<BaseController>())
                if (c.IsDividedWeStand && !clones.Contains(c.Character))
                {
                    clones.Add(c.Character); // a copy as it comes starts at its own (scaled) max HP
                    Assert.Equal(c.Character.totalAttr.maxHP, c.Character.currentHP);
                }
        }
        // At least one copy must have appeared, proving the enemy's second ability was cast.
        Assert.NotEmpty(clones);
        Assert.NotEqual(GameController.ResultMatch.None, game.resultMatch);
        Assert.Null(ManualSingletonMono<SGUNet>.Instance); // no sign-in, no server
    }

    [Fact]
    public void AbilityPicksSavedByTestSkillsComeBackOnTheNextStartAndGoToTheFighters()
    {
        var screen = Find<TestSkills>();
        // Three Prev calls bring the screen down to one slot a side, which the reload later shows
        // as "1".
        for (int i = 0; i < 3; i++) screen.Prev(); // one slot a side
        screen.Skill(0);
        screen.ApplySkill(3030300);
        Choose(screen.buttonSkillsPlayer[0].GetComponentInChildren<Dropdown>(), "3");
        screen.Skill(4); // the enemy's first slot: the same ability, at level 1
        screen.ApplySkill(3030300);
        screen.SaveStatsSetting();

        // Reloading the same scene shows whether the saved picks survive a new start.
        EngineHost.LoadScene("scene_test_floatingisland");
        Frames(5);
        screen = Find<TestSkills>();
        Assert.Equal("1", screen.numberslot.text);
        Assert.Equal((3030300, 3), (screen.buttonSkillsPlayer[0].GetComponent<TestSkillsButton>().id, screen.buttonSkillsPlayer[0].GetComponent<TestSkillsButton>().level));
        Assert.Equal("3", screen.buttonSkillsPlayer[0].GetComponentInChildren<Dropdown>().captionText.text);
        // With one slot, the player's second slot stays hidden.
        Assert.False(screen.buttonSkillsPlayer[1].activeSelf);
        Assert.True(screen.CanStartGame());
        screen.StartGame();
        GameController game = ManualSingletonMono<GameController>.Instance;
        Assert.Equal((3030300, 3), (game.player.startingSkills.Single().GetComponent<BaseSkill>().id, game.player.startingSkills.Single().GetComponent<BaseSkill>().level));
        Assert.Equal((3030300, 1), (game.enemy.startingSkills.Single().GetComponent<BaseSkill>().id, game.enemy.startingSkills.Single().GetComponent<BaseSkill>().level));
    }

    [Fact]
    public void AnimationViewerSwitchesTheFightersWeaponAndPlaysItsStates()
    {
        var viewer = Find<TestAnim>();
        BaseController fighter = viewer.charCtrl;
        viewer.OnClickedChangeWeaponType(1); // two-hand sword, then the axe

        Assert.Equal("Axe", viewer.lbWeaponType.text);
        Assert.Equal(WeaponType.Axe, fighter.Character.currWeapon.weaponType);
        // The axe's idle state, as the weapon animation config names it, plays after the switch.
        Assert.True(fighter.AniCtrl.animator.GetCurrentAnimatorStateInfo(0).IsName(SGConfigManager.configWeaponAnim.GetIdleAnimByType(WeaponType.Axe)));
        viewer.OnClickedChangeAnim(3); // idle, relax, run, attack
        Assert.Equal("Attack", viewer.lbAnimState.text);
        Assert.True(fighter.IsAttacking);
        viewer.OnClickedPlayStopAnim();
        // Stopping playback disables the fighter's animator.
        Assert.False(fighter.AniCtrl.animator.enabled);
    }
}
