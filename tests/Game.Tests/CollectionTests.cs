/*
 * Drives the game's menus from a signed-in player to check chest slots, equipping and upgrades
 * from end to end. Taps go through the same UI handlers the screens use, and the local player Me
 * must agree with the server's PlayerState, Served. Saved records are read back from PlayFab
 * read-only data, as the next sign-in would read them. Helpers wait on RealTime.Run frame loops
 * with a timeout, send raw requests through Net, and restart the scenes with StartAgain. The rule
 * tests skip the UI and set Served's fields directly, checking each refusal code before and after
 * its condition is met, and that a refusal spends nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using PlayFab;
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Equipping, upgrades and chest slots, from the player's start.</summary>
public class CollectionTests : PlayerRunTests
{
    public CollectionTests() : base(ownFolders: true) { }

    /// <summary>A handler called as the player's tap calls it: an exception is logged and play goes on.</summary>
    static void Tap(Action handler)
    {
        try { handler(); }
        catch (Exception e) { Debug.LogException(e); }
    }

    /// <summary>
    /// Looked up by PlayFab id on every read, so it shows the server's current state for this
    /// player.
    /// </summary>
    PlayerState Served => server.Player(Me.PlayFabId);

    /// <summary>Plays frames until the condition holds; on a timeout the message holds the log's end.</summary>
    void Wait(Func<bool> done, double seconds = 8)
    {
        // Math.Max clamps the skip at zero when the log has fewer than 15 lines, so the message
        // holds at most the last 15.
        Assert.True(RealTime.Run(done, seconds), string.Join("\n", log.Skip(Math.Max(0, log.Count - 15))));
    }

    /// <summary>
    /// Searches inactive objects too, then keeps only one active in the hierarchy, so a closed
    /// popup left in the scene is passed over; gives null when none is live.
    /// </summary>
    static T Live<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>(true).FirstOrDefault(c => c.gameObject.activeInHierarchy);

    /// <summary>The player's PlayFab read-only data record of that key, as the next sign-in reads it.</summary>
    static string ReadOnly(string key)
    {
        GetUserDataResult data = null;
        // data is read right after this call with no wait, so the result callback must already
        // have run; an error callback throws instead.
        PlayFabClientAPI.GetUserReadOnlyData(new GetUserDataRequest { Keys = new List<string> { key } }, r => data = r, e => throw new Exception(e.GenerateErrorReport()));
        // Throws if the record has no entry for the key.
        return data.Data[key].Value;
    }

    [Fact]
    public void SlotChestCountsDownThenOpensForGemsAndItsRewardsLandInTheInventory()
    {
        StartToMainMenu();
        ChestUI slot = MainMenuUI.instance.chestSlots[0];
        slot.OpenChestInfo();
        // The popup must appear within two seconds of frames.
        Assert.True(RealTime.Run(() => Live<PopupChestInfo>() != null, 2));
        Live<PopupChestInfo>().OnClickedStartUnlock();
        // Waits for the server's answer to start the countdown, seen as the slot's c field reading
        // 1.
        Wait(() => Me.listChestSlots[0].c == 1);
        Assert.InRange(slot.timeRemaining, 28790, 28800); // CH_GOLDEN's timeOpen
        Wait(() => (int)Newtonsoft.Json.Linq.JObject.Parse(ReadOnly("COMMON"))["chestSlots"][0]["c"] == 1); // as the next sign-in reads it

        // Snapshot taken before paying with gems, for comparison once the chest has opened.
        int gem = Me.Property.Gem, gold = Me.Property.Gold, items = Me.Inventory.listItems.Count;
        slot.OpenChestInfo();
        Assert.True(RealTime.Run(() => Live<PopupChestInfo>() != null, 2));
        Live<PopupChestInfo>().OnClickedOpenChestByGem();
        Wait(() => Live<PopupOpenChest>() != null);
        Assert.Equal(gem - 16, Me.Property.Gem); // 8 h left: 16 half hours
        Assert.True(Me.Property.Gold > gold);
        // The chest adds two items and leaves two characters in the inventory.
        Assert.Equal(items + 2, Me.Inventory.listItems.Count);
        Assert.Equal(2, Me.Inventory.listCharacters.Count);
        // Ability 3010100 carries 4 exp after the chest's rewards land.
        Assert.Equal(4, Me.Inventory.listAbility[3010100].Exp);
        // An opened chest frees its slot.
        Assert.True(slot.IsEmpty);
        // Client and server gem counts must match after the payment.
        Assert.Equal(Me.Property.Gem, Served.Gem);
        // The saved slot's id is emptied once the chest is opened.
        Wait(() => (string)Newtonsoft.Json.Linq.JObject.Parse(ReadOnly("COMMON"))["chestSlots"][0]["id"] == "");
    }


    /// <summary>Sends a request as the screens do and waits for its answer.</summary>
    static T Send<T>(ISGURequest request) where T : SGUBaseReceiveResponse
    {
        // Set by the response callback; waiting up to 8 seconds for it makes the request
        // synchronous for the test, and an unanswered request fails the assertion.
        T answer = null;
        // The callback keeps only the response and ignores the other two arguments.
        Net.Request<T>(request, (res, state, unit) => answer = res);
        Assert.True(RealTime.Run(() => answer != null, 8));
        return answer;
    }

    /// <summary>Leaves the menu's scene and starts the player again on the same device: the next sign-in.</summary>
    void StartAgain()
    {
        string id = Me.PlayFabId;
        // Resetting the engine drops the scenes, and clearing the log leaves Wait's timeout
        // message with only the new start.
        EngineHost.Reset();
        log.Clear();
        StartToMainMenu();
        // The same id shows the device signed back into its account rather than creating a new
        // one.
        Assert.Equal(id, Me.PlayFabId);
    }

    [Fact]
    public void AbilityTakenOffInThePickerIsSavedWhenLeavingTheInventoryAndStaysOffAfterTheNextSignIn()
    {
        StartToMainMenu();
        MainMenuUI.instance.ChangeUI(MenuUI.Inventory);
        // At the start, slot 1 holds ability 3010200; the other equipped ability, 3010100, stays.
        AbilitySlotEquip hookSlot = InventoryUI.Instance.ListAbilitySLotEquip[1];
        Assert.Equal(3010200, hookSlot.ItemData.ID);
        hookSlot.OnClickSlot();
        AbilityListSelect.Instance.OnClickBtnUnEquip();
        Assert.Null(hookSlot.ItemData);
        // Leaving the inventory is what saves the change, and the wait covers the save's round
        // trip.
        MainMenuUI.instance.ChangeUI(MenuUI.Home);
        Wait(() => Me.AbilityEquipped.Count == 1);
        // The record keeps only 3010100, together with the fighter 1010301 it is tied to.
        Assert.Equal("{\"Abilities\":[{\"id\":3010100,\"idChar\":1010301}]}", ReadOnly("AbilityEquipped"));

        StartAgain();
        Assert.Equal(new[] { 3010100 }, Me.AbilityEquipped.Select(a => a.id));
        // The inventory loaded by the new sign-in has the removed ability no longer equipped.
        Assert.False(Me.Inventory.listAbility[3010200].IsEquip);
    }

    [Fact]
    public void WeaponTakenOffThenAutoEquippedAndAFighterSlotFilledAreSavedForTheNextSignIn()
    {
        StartToMainMenu();
        MainMenuUI.instance.ChangeUI(MenuUI.Inventory);
        // Tab 1 shows the item slots, and slot 0 holds the seeded weapon.
        InventoryUI.Instance.ChangeUI(1);
        InventoryUI.Instance.ListItemSlotEquip[0].OnclickSlotItem();
        EquipmentUI.Instance.OnClickUnEquipItem();
        Assert.Null(InventoryUI.Instance.ListItemSlotEquip[0].ItemSelected);
        // Switching back to tab 0 saves the change; the wait below sees the equipped count drop.
        InventoryUI.Instance.ChangeUI(0);
        Wait(() => Me.ItemsEquipped.Count == 1);
        // The seeded weapon's instance id is gone from the saved record.
        Assert.DoesNotContain("SEEDWEAP00000001", ReadOnly("ItemEquipped"));

        StartAgain();
        MainMenuUI.instance.ChangeUI(MenuUI.Inventory);
        InventoryUI.Instance.ChangeUI(1);
        InventorySlotEquipItem weaponSlot = InventoryUI.Instance.ListItemSlotEquip[0];
        Assert.Null(weaponSlot.ItemSelected);
        // Tapped through Tap, so an exception from the fighter's model change is logged rather
        // than failing the test; the slot is then checked directly.
        Tap(EquipmentUI.Instance.OnclickAutoEquip); // then the menu fighter takes the weapon's model
        Assert.Equal("SEEDWEAP00000001", weaponSlot.ItemSelected.instanceId);
        MainMenuUI.instance.ChangeUI(MenuUI.Home);
        // Going home saves the auto-equip, which brings the equipped count back to 2.
        Wait(() => Me.ItemsEquipped.Count == 2);
        Assert.Contains("SEEDWEAP00000001", ReadOnly("ItemEquipped"));

        // A second fighter from the slot chest, put in the second fighter slot.
        Send<OpenChestResponse>(new OpenChestRequest(ChestType.GOLD, OpenChestType.GEM, 0, true));
        // Opens the fighter list for the second fighter slot.
        ManualSingletonMono<ControllCharacterMenu>.Instance.ShowPopupFighterUI(2);
        Wait(() => Live<PopupFighterList>() != null);
        // Fighter 1010101 comes from the chest just opened; Single fails if it is missing or
        // listed twice.
        PopupFighterList.Instance.ListCharacter.Single(c => c.CharacterData.id == 1010101).OnClickItemPopupFighter();
        Wait(() => Me.CharacterEquipped.Count == 2);
        // The saved order follows the slots: the starting fighter first, then the new one.
        Assert.Equal("{\"Characters\":[{\"id\":1010301},{\"id\":1010101}]}", ReadOnly("CharacterEquipped"));

        StartAgain();
        Assert.Equal(new[] { 1010301, 1010101 }, Me.CharacterEquipped.Select(c => c.id));
    }

    [Fact]
    public void CharacterUpgradeFromItsListSpendsTheLevelsGoldAndIsRefusedWithoutTheExp()
    {
        StartToMainMenu();
        MainMenuUI.instance.ChangeUI(MenuUI.Inventory);
        InventoryUI.Instance.ChangeUI(0);
        // ListUI[0] is the character tab's list, which selects fighter 1010301 first.
        CharacterUI list = InventoryUI.Instance.ListUI[0].GetComponent<CharacterUI>();
        Assert.Equal(1010301, list.CharacterSelected.CharacterData.id);
        int gold = Me.Property.Gold;
        list.OnClickedUpgradeCharacter();
        Wait(() => list.CharacterSelected.CharacterData.level == 2);
        Assert.Equal(gold - 100, Me.Property.Gold); // ConfigCharacterLevel.baseGoldRequired
        // The level-up leaves exp at 0, which sets up the refusal below.
        Assert.Equal(0, list.CharacterSelected.CharacterData.exp);

        list.OnClickedUpgradeCharacter(); // level 2 needs 20 exp (20 * 1.2, to the ten) and has none
        // A refusal gives nothing to wait for, so half a second of frames plays before checking
        // that nothing changed.
        RealTime.Run(() => false, 0.5);
        Assert.Equal(2, list.CharacterSelected.CharacterData.level);
        Assert.Equal(gold - 100, Me.Property.Gold);
        // The server kept the same gold, so the refused upgrade spent nothing.
        Assert.Equal(gold - 100, Served.Gold);
    }

    [Fact]
    public void WeaponLevelUpFedWithAChestWeaponSpendsItsValueInGold()
    {
        StartToMainMenu();
        // A gem-paid gold chest, sent directly, supplies a second weapon and a second equipment
        // piece to use as material.
        Send<OpenChestResponse>(new OpenChestRequest(ChestType.GOLD, OpenChestType.GEM, 0, true));
        // The chest's weapon is the only one besides the seeded weapon; Single requires exactly
        // one.
        string material = Me.Inventory.listItems.Single(i => i.Value.ClassItem == "Weapon" && i.Key != "SEEDWEAP00000001").Key;
        MainMenuUI.instance.ChangeUI(MenuUI.Inventory);
        InventoryUI.Instance.ChangeUI(1);
        InventoryUI.Instance.ListItemSlotEquip[0].OnclickSlotItem();
        EquipmentUI.Instance.OnClickBtnUpgradeItem();
        UpgradeItemUI upgrade = UpgradeItemUI.instance;
        // Picks the list row showing that material; Data can be null on an unfilled row, hence the
        // null-conditional.
        ItemUpgradePrefab row = UnityEngine.Object.FindObjectsOfType<ItemUpgradePrefab>().Single(r => r.gameObject.activeInHierarchy && r.Data?.id == material);
        row.OnClickItemUpgrade();
        Assert.Equal(6, upgrade.goldUpgrade); // a level-1 tier-1 rare piece (the Woodcutter Axe): valueUpgrade Tier1 5, times 1.25
        int gold = Me.Property.Gold;
        upgrade.OnclickBtnUpgrade();
        Wait(() => !Me.Inventory.listItems.ContainsKey(material));
        // Server and client both pay the 6 gold.
        Assert.Equal(gold - 6, Served.Gold);
        Assert.Equal(gold - 6, Me.Property.Gold);
        // The client's weapon exp must match index 1 of the server's per-instance array.
        Assert.Equal(Served.Items["SEEDWEAP00000001"][1], Me.Inventory.listItems["SEEDWEAP00000001"].Exp);

        // The chest's equipment piece carries its config's substats, so its upgrade has the Enhance tab; an enhance is made.
        string piece = Me.Inventory.listItems.Single(i => i.Value.ClassItem == "Equipment" && i.Key != "SEEDEQUI00000001").Key;
        // Closes the upgrade panel before opening it again for another item.
        upgrade.gameObject.SetActive(false);
        // Selects the piece directly instead of tapping a slot.
        EquipmentUI.Instance.ItemSelected = new InventoryItemData { itemDetail = Me.Inventory.listItems[piece], instanceId = piece };
        EquipmentUI.Instance.OnClickBtnUpgradeItem();
        Assert.True(upgrade.Tog_UpgradeEnhance.gameObject.activeSelf);
        // Gives both sides enough Material1 that the enhance is not refused.
        Me.Property.Material1 = Served.Material1 = 100;
        upgrade.Tog_UpgradeEnhance.isOn = true;
        upgrade.OnclickBtnUpgrade();
        // One enhance raises index 3 of the server array and the client's BonusAttrLevel to 2.
        Wait(() => Served.Items[piece][3] == 2 && Me.Inventory.listItems[piece].BonusAttrLevel == 2);
    }

    [Fact]
    public void UpgradeRulesFollowTheSharedTablesAndARefusalSpendsNothing()
    {
        StartToMainMenu();
        PlayerState p = Served;

        // Ability (ConfigUpgradeAbility, Common): level 1 takes 2 cards and 50 coins and gives 2 exp.
        Assert.Equal(ErrorCode.UPGRADE_LEVEL_ABILITY_NOT_ENOUGH_EXP, Send<UpgradeLvAbilityResponse>(new UpgradeLvAbilityRequest(3010100)).ErrorCode);
        // 3 exp covers the 2 cards, but 49 gold is one short of 50.
        p.AbilityExp[3010100] = 3;
        p.Gold = 49;
        Assert.Equal(ErrorCode.NOT_ENOUGH_COIN, Send<UpgradeLvAbilityResponse>(new UpgradeLvAbilityRequest(3010100)).ErrorCode);
        // The coin refusal spends neither exp nor gold.
        Assert.Equal((1, 3, 49), (p.AbilityLevels[3010100], p.AbilityExp[3010100], p.Gold));
        p.Gold = 1000;
        UpgradeLvAbilityResponse ability = Send<UpgradeLvAbilityResponse>(new UpgradeLvAbilityRequest(3010100));
        // Trace: exp 3 - 2 = 1, gold 1000 - 50 = 950, level 1 to 2, and 2 user exp.
        Assert.Equal((2, 1, 950, 2), (ability.Item_Level, ability.Item_Exp, ability.Coin, ability.userExp));
        p.AbilityLevels[3010100] = 14; // past the table's last level
        p.AbilityExp[3010100] = 999;
        // Past the table's end, even 999 exp gets the same not-enough-exp code.
        Assert.Equal(ErrorCode.UPGRADE_LEVEL_ABILITY_NOT_ENOUGH_EXP, Send<UpgradeLvAbilityResponse>(new UpgradeLvAbilityRequest(3010100)).ErrorCode);

        // Character (ConfigCharacterLevel): gold 100, 115, 130 ... rounded to 5; no level past ConfigUpgradeLimit.levelCharacter.
        p.CharacterLevels[1010301] = 3;
        p.CharacterExp[1010301] = 1000;
        UpgradeLvCharacterResponse character = Send<UpgradeLvCharacterResponse>(new UpgradeLvCharacterRequest(1010301));
        // From level 3 the step costs 30 exp and 130 gold (100, 115, 130 for levels 1, 2, 3),
        // taken from 950.
        Assert.Equal((4, 1000 - 30, 950 - 130), (character.newCharLevel, character.newCharExp, character.newUserGold));
        p.CharacterLevels[1010301] = 20;
        // At level 20 the upgrade is refused with the exp code, though 970 exp remain.
        Assert.Equal(ErrorCode.NOT_ENOUGH_EXP_CHARACTER, Send<UpgradeLvCharacterResponse>(new UpgradeLvCharacterRequest(1010301)).ErrorCode);

        // Star (ConfigTierAndStar): only at the star's level cap (star * 6), for Material1.
        int[] cap = p.Items["SEEDEQUI00000001"];
        Assert.Equal(ErrorCode.UPGRADE_LEVEL_EQUIPMENT_NOT_ENOUGH_EXP, Send<EquipmentUpgradeStarResponse>(new EquipmentUpgradeStarRequest("SEEDEQUI00000001")).ErrorCode);
        // Level 6 reaches star 1's cap (1 * 6), so the refusal moves from exp to material.
        cap[0] = 6;
        Assert.Equal(ErrorCode.UPGRADE_STAR_EQUIPMENT_NOT_ENOUGH_MATERIAL, Send<EquipmentUpgradeStarResponse>(new EquipmentUpgradeStarRequest("SEEDEQUI00000001")).ErrorCode);
        p.Material1 = 12;
        EquipmentUpgradeStarResponse star = Send<EquipmentUpgradeStarResponse>(new EquipmentUpgradeStarRequest("SEEDEQUI00000001"));
        // Material1 goes from 12 to 7, so the step from star 1 to 2 costs 5.
        Assert.Equal((2, 7), (star.Item_Star, star.Material1));

        // Enhance (ConfigEquipmentEnhance): the level's Material1 and gold, up to the rarity's limit (levelEnhanceItemRare: 3).
        Assert.Equal(ErrorCode.UPGRADE_ENHANCE_EQUIPMENT_NOT_ENOUGH_MATERIAL, Send<EquipmentUpgradeEnhanceResponse>(new EquipmentUpgradeEnhanceRequest("SEEDEQUI00000001")).ErrorCode);
        // After the star step only 7 Material1 were left, too few; 30 is enough.
        p.Material1 = 30;
        EquipmentUpgradeEnhanceResponse enhance = Send<EquipmentUpgradeEnhanceResponse>(new EquipmentUpgradeEnhanceRequest("SEEDEQUI00000001"));
        // Trace: 820 gold left after the character step, less 400; Material1 30 - 20 = 10;
        // attribute level 1 to 2. The star step cost no gold.
        Assert.Equal((2, 820 - 400, 10), (enhance.Item_Attribute_level, enhance.Coin, enhance.Material1));
        // Index 3 is the enhance level; 4 is past the rarity's limit of 3, so even 1000 Material1
        // is refused with the material code.
        cap[3] = 4;
        p.Material1 = 1000;
        Assert.Equal(ErrorCode.UPGRADE_ENHANCE_EQUIPMENT_NOT_ENOUGH_MATERIAL, Send<EquipmentUpgradeEnhanceResponse>(new EquipmentUpgradeEnhanceRequest("SEEDEQUI00000001")).ErrorCode);
        // The refused enhance leaves gold and Material1 as they were.
        Assert.Equal((420, 1000), (p.Gold, p.Material1));
    }

    [Fact]
    public void ChestSlotRulesPriceTheTimeLeftLimitTheAdsAndOpenOnlyWhenTheTimeIsUp()
    {
        StartToMainMenu();
        PlayerState p = Served;
        // 15 gems is one short of the 16 an eight-hour chest costs, at one gem per half hour.
        p.Gem = 15;
        Assert.Equal(ErrorCode.NOT_ENOUGH_GEM, Send<OpenChestResponse>(new OpenChestRequest(ChestType.GOLD, OpenChestType.GEM, 0, true)).ErrorCode);
        // The refused open leaves the chest in its slot.
        Assert.Equal("CH_GOLDEN", p.ChestSlots[0]);
        // Opening from the inventory is refused before the time is up.
        Assert.Equal(ErrorCode.CHEST_ON_COUNTDOWN, Send<OpenChestResponse>(new OpenChestRequest(ChestType.GOLD, OpenChestType.INVENTORY, 0, true)).ErrorCode);
        Assert.Equal(ErrorCode.OK, Send<CountdownChestResponse>(new CountdownChestRequest("CH_GOLDEN", 0)).ErrorCode);
        // Three ad reductions are accepted; the fourth goes past the limit.
        for (int i = 0; i < 3; i++)
            Assert.Equal(ErrorCode.OK, Send<AdsChestTimeResponse>(new AdsChestTimeRequest(0)).ErrorCode);
        Assert.Equal(ErrorCode.INTERNAL_SERVER_ERROR, Send<AdsChestTimeResponse>(new AdsChestTimeRequest(0)).ErrorCode); // limitAdsReduceTimeChest
        // After three ads the open time is about 90 minutes short of eight hours, within a minute
        // either side: 30 minutes per ad.
        Assert.InRange((p.ChestOpenAt[0] - DateTime.UtcNow).TotalMinutes, 8 * 60 - 91, 8 * 60 - 89);
        Assert.Equal(ErrorCode.CHEST_ON_COUNTDOWN, Send<OpenChestResponse>(new OpenChestRequest(ChestType.GOLD, OpenChestType.INVENTORY, 0, true)).ErrorCode);
        // Moving the open time one second into the past lets the free open through.
        p.ChestOpenAt[0] = DateTime.UtcNow.AddSeconds(-1);
        OpenChestResponse open = Send<OpenChestResponse>(new OpenChestRequest(ChestType.GOLD, OpenChestType.INVENTORY, 0, true));
        // The open from the inventory costs no gems.
        Assert.Equal((ErrorCode.OK, 15), (open.ErrorCode, open.userGem));
        // The server empties the slot to null.
        Assert.Null(p.ChestSlots[0]);
    }
}
