using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using PlayFab;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The ability tab of the inventory, its upgrade and its preview on the demo fighters.</summary>
public class AbilityPreviewTests : PlayerRunTests
{
    public AbilityPreviewTests() : base(ownFolders: true) { }

    PlayerState Served => server.Player(Me.PlayFabId);

    void Wait(Func<bool> done, double seconds = 8)
    {
        Assert.True(RealTime.Run(done, seconds), string.Join("\n", log.Skip(Math.Max(0, log.Count - 15))));
    }

    /// <summary>Signs in to the main menu and opens the inventory's ability tab.</summary>
    void OpenAbilityTab()
    {
        StartToMainMenu();
        RealTime.Run(() => false, 0.5); // the menu's first frames, as the user sees it before tapping
        MainMenuUI.instance.ChangeUI(MenuUI.Inventory);
        InventoryUI.Instance.ChangeUI(2);
        Wait(() => AbilityUI.Instance != null && AbilityUI.Instance.gameObject.activeInHierarchy && AbilityUI.Instance.AbilitiSeleted != null);
    }

    [Fact]
    public void AbilityUpgradeOnTheTabSpendsCardsAndGoldAndTooFewCardsSpendNothing()
    {
        OpenAbilityTab();
        AbilityUI tab = AbilityUI.Instance;
        tab.OnClickAbilityItem(tab.ListAbilityCur.Single(a => a.ID == 3010100)); // Summon2, Common: level 1 takes 2 cards and 50 gold
        int gold = Me.Property.Gold;
        Assert.False(tab.Btn_Upgrade.interactable);
        tab.OnClickBtnUpgrade();
        tab.OnClickBtnUpgrade();
        Wait(() => log.Contains("Upgrade LV Ability Error: " + (int)ErrorCode.UPGRADE_LEVEL_ABILITY_NOT_ENOUGH_EXP));
        Assert.Equal((1, 0, gold), (Me.Inventory.listAbility[3010100].Level, Me.Inventory.listAbility[3010100].Exp, Served.Gold));

        Served.AbilityExp[3010100] = 4; // four cards, as a chest gives them
        Me.Inventory.listAbility[3010100].Exp = 4;
        InventoryUI.Instance.ChangeUI(0);
        InventoryUI.Instance.ChangeUI(2);
        tab.OnClickAbilityItem(tab.ListAbilityCur.Single(a => a.ID == 3010100));
        Assert.True(tab.Btn_Upgrade.interactable);
        tab.OnClickBtnUpgrade();
        tab.OnClickBtnUpgrade();
        Wait(() => tab.AbilitiSeleted.Level == 2);
        Assert.Equal((2, 2, gold - 50), (Me.Inventory.listAbility[3010100].Level, Me.Inventory.listAbility[3010100].Exp, Me.Property.Gold));
        Assert.Equal((2, 2, gold - 50), (Served.AbilityLevels[3010100], Served.AbilityExp[3010100], Served.Gold));
    }

    [Fact]
    public void AbilityPreviewPlaysTheTappedAbilityOnTheDemoFightersAndShowsItsDamage()
    {
        OpenAbilityTab();
        BaseSkill first = ManualSingletonMono<GameController>.Instance.playerDemo.Character.skills.Find(s => s.id == AbilityUI.Instance.currAbilityID);
        Wait(() => first.IsPerforming); // the tab's first preview (Dark Flight) is under way when the next is tapped
        AbilityItemPrefab hook = UnityEngine.Object.FindObjectsOfType<AbilityItemPrefab>()
            .First(i => i.gameObject.activeInHierarchy && i.Data != null && i.Data.ID == 3010200);
        hook.OnClickAbitily_Upgrade();
        Assert.Equal(3010200, AbilityUI.Instance.AbilitiSeleted.ID);
        BaseCharacter dummy = ManualSingletonMono<GameController>.Instance.enemy.Character;
        Text shown = null;
        int hpBefore = 0;
        Wait(() =>
        {
            shown = ManualSingletonMono<SGHUDTextManager>.Instance.GetComponentsInChildren<Text>().FirstOrDefault(t => t.transform.parent.name.StartsWith("HUDText"));
            if (shown == null) hpBefore = dummy.currentHP;
            return shown != null;
        }, 20); // the preview casts in a loop: the first damage it shows, over a few loops
        Assert.True(int.Parse(shown.text) > 0);
        Assert.Equal(hpBefore - int.Parse(shown.text), dummy.currentHP);
    }
}
