/*
 * Drives the shop, gifts, shield and battle pass through their UI handlers in a running engine
 * that the base class brings to the main menu. After each action a test waits with Run until the
 * client shows the result, then compares the client's Me.Property with the server's own
 * PlayerState for the same player. Refusals are checked by waiting briefly and finding the server
 * balance unchanged. The tests show a player starting with 1000 gold and 100 gems: for example, a
 * 60-gem chest leaves 40.
 */
using System;
using System.Linq;
using GameServerStandIn;
using PlayFab;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The shop's tabs and purchases, the real-money offers (unpaid), free gifts and
/// ads, the shield and the battle pass, from the player's start to the main menu.</summary>
public class ShopTests : PlayerRunTests
{
    /// <summary>
    /// Static state from an earlier test is cleared here before StartToMainMenu builds the menu, so
    /// every test starts from the same flags and timers.
    /// </summary>
    public ShopTests()
    {
        // UIMessageBox.isShown is static and would otherwise carry an open box over from a
        // previous test.
        UIMessageBox.isShown = false;
        GlobalTimer.timeGetFreeChestLeft = 0; // a new app run's
        // The store is set up once an app run: a new run's PurchaseManager sets it up again as its listener.
        typeof(PurchaseManager).GetField("m_StoreController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        StartToMainMenu();
        Run(() => false, 0.3); // the menu's first frames, the pushes after the auth
    }

    /// <summary>
    /// The server's own record of the signed-in player, looked up by PlayFab id, so each purchase
    /// can be checked on both sides.
    /// </summary>
    PlayerState Server => server.Player(Net.PlayFabId);
    /// <summary>
    /// Its result is the outcome the tests assert. With a condition that never holds, it serves as
    /// a plain wait that lets frames and network replies run.
    /// </summary>
    static bool Run(Func<bool> done, double seconds = 5) => RealTime.Run(done, seconds);
    /// <summary>
    /// Only components whose type is exactly T count, so subclasses of T are skipped. nth picks
    /// among the found ones, and ElementAtOrDefault gives null when there are fewer, so callers can
    /// poll until a row exists.
    /// </summary>
    static T Live<T>(int nth = 0) where T : Component => Object.FindObjectsOfType<T>().Where(c => c.GetType() == typeof(T)).ElementAtOrDefault(nth);
    /// <summary>
    /// Null when no box is open, so a check against an expected text fails instead of matching old
    /// text.
    /// </summary>
    static string Message => UIMessageBox.isShown ? UIManager.messageBox.contentMessage.text : null;

    /// <summary>The menu's shop button: its screen in MainMenuUI.ListUI is ShopUIContainer/mainUIContent.</summary>
    static ShopUIContainer OpenShop()
    {
        MainMenuUI.instance.ChangeUI(2);
        // The short wait lets the screen switch before its content is checked as active.
        Run(() => false, 0.1);
        Assert.True(ManualSingletonMono<ShopUIContainer>.Instance.mainUIContent.activeInHierarchy);
        return ManualSingletonMono<ShopUIContainer>.Instance;
    }

    /// <summary>A tab's toggle turned on (the group turns the others off), then the container's handler.</summary>
    static void Tab(ShopUIContainer shop, ShopUIContainer.TabUI tab)
    {
        shop.SetActiveOnToggle(false);
        shop.togglesUI[(int)tab].isOn = true;
        shop.OnToggleUIChanged();
        Run(() => false, 0.1);
    }

    static void CloseMessage()
    {
        if (UIMessageBox.isShown) UIManager.messageBox.OnBtnClick(1);
        UIManager.messageBox.contentMessage.text = ""; // the next message is told apart from this one
    }

    [Fact]
    public void TabsSwitchPagesAndAChestBoughtWithGemsIsOpenedAndRefusedWithTooFewGems()
    {
        ShopUIContainer shop = OpenShop();
        Tab(shop, ShopUIContainer.TabUI.Chest);
        // Of the five child pages, only the third, the chest page, is active after the switch.
        Assert.Equal(new[] { false, false, true, false, false }, shop.childsShopUI.Select(p => p.activeSelf));
        ShopChestItemComp golden = Live<ShopChestItemComp>(0), crystal = Live<ShopChestItemComp>(2);
        Assert.Equal(("Golden Chest", 60, 300), (golden.lbTitle.text, golden.gemPrice, crystal.gemPrice));

        golden.OnClickedItem();
        Assert.True(Run(() => Object.FindObjectOfType<PopupChestInfo>() != null));
        Object.FindObjectOfType<PopupChestInfo>().OnClickedBuyChest();
        Assert.True(Run(() => UISingleton<UIDialogManager>.Instance.IsDialogActivating(UIDialogName.PopupOpenChest)));
        // 100 gems − 60 for the golden chest = 40, on the client and on the server.
        Assert.Equal((40, 40), (Me.Property.Gem, Server.Gem));
        // The chest's contents raise the gold above its starting 1000, and the server holds the
        // same total.
        Assert.True(Me.Property.Gold > 1000);
        Assert.Equal(Server.Gold, Me.Property.Gold);
        // Skip and then claim finish the opening popup. The claim opens a message box, which is
        // closed next.
        Object.FindObjectOfType<PopupOpenChest>().OnClickedSkip();
        Object.FindObjectOfType<PopupOpenChest>().OnClickedClaim();
        CloseMessage();

        crystal.OnClickedItem();
        Assert.True(Run(() => Object.FindObjectOfType<PopupChestInfo>() != null));
        Object.FindObjectOfType<PopupChestInfo>().OnClickedBuyChest(); // 300 gems with 40: refused by the code
        // The refusal shows a message at once. The wait that follows confirms no request changed
        // the server's 40 gems.
        Assert.Equal(I2.Loc.ScriptLocalization.ERROR_CODE_201, Message);
        Run(() => false, 0.2);
        Assert.Equal(40, Server.Gem);
    }

    [Fact]
    public void GoldPackIsBoughtThroughItsPopupAndRefusedWithTooFewGems()
    {
        OpenShop();
        Live<ShopGoldItemComp>(0).OnClickedItem(); // 1000 gold for 20 gems
        Assert.True(Run(() => Object.FindObjectOfType<PopupFeatureItemInfo>() != null));
        Object.FindObjectOfType<PopupFeatureItemInfo>().OnClickBuy();
        // 1000 gold + 1000 from the pack = 2000, and 100 gems − 20 = 80.
        Assert.True(Run(() => Me.Property.Gold == 2000));
        Assert.Equal((80, 80, 2000), (Me.Property.Gem, Server.Gem, Server.Gold));
        CloseMessage();

        Live<ShopGoldItemComp>(2).OnClickedItem(); // 160 gems
        // The 160-gem pack is refused by a message shown directly, without its info popup opening.
        Assert.Equal(I2.Loc.GoogleTranslation.UppercaseFirst(I2.Loc.ScriptLocalization.UI_NOT_ENOUGH_GEM), Message);
        Assert.False(UISingleton<UIDialogManager>.Instance.IsDialogActivating(UIDialogName.PopupFeatureItemInfo));
        Run(() => false, 0.2);
        Assert.Equal((80, 2000), (Server.Gem, Server.Gold));

        // The server stopped and started again: the next sign-in and the restarted server's first write keep the purchase.
        server.Stop();
        // Start(0) lets the new server pick its port. The environment variable points the next
        // sign-in at that port.
        var restarted = new GameServer();
        restarted.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", restarted.Port.ToString());
        try
        {
            // Resetting the engine and starting again makes a new app run that signs in against
            // the restarted server.
            EngineHost.Reset();
            StartToMainMenu();
            PlayFab.ClientModels.GetUserInventoryResult held = null;
            PlayFabClientAPI.GetUserInventory(new PlayFab.ClientModels.GetUserInventoryRequest(), r => held = r, null);
            PlayerState served = restarted.Player(Net.PlayFabId);
            // The client's balances, the inventory's "GO" currency and the restarted server's
            // record must all still show 2000 gold and 80 gems, with the level unchanged.
            Assert.Equal((2000, 80, 2000, 80, Me.Level), (Me.Property.Gold, Me.Property.Gem, held.VirtualCurrency["GO"], served.Gem, served.Level));
        }
        finally { restarted.Stop(); }
    }

    [Fact]
    public void BoosterIsBoughtAndItsTimeShows()
    {
        OpenShop();
        ShopBoosterItemComp gold = Live<ShopBoosterItemComp>(0);
        gold.OnClickedItem();
        Object.FindObjectOfType<PopupBoosterInfo>().OnClickedBuy();
        // 100 gems − 50 for the gold booster = 50.
        Assert.True(Run(() => Me.Property.Gem == 50));
        Assert.Equal(50, Server.Gem);
        Assert.True(Me.Inventory.boosters.ContainsKey("GOLD_BOOST_1"));
        // An alpha of 1 means the booster's time display is showing after the purchase.
        Assert.Equal(1f, gold.can_TimeExpired.alpha);
    }

    [Fact]
    public void DailyDealsAreListedAndOneIsBoughtOnce()
    {
        OpenShop();
        // Waits until at least five deals exist; Live returns null until then.
        Assert.True(Run(() => Live<ShopDailyDealComp>(4) != null));
        ShopDailyDealComp deal = Live<ShopDailyDealComp>(0); // 20 gold
        Assert.Equal((1, 20), (deal.id, deal.goldPrice));

        int cards = Me.Inventory.listAbility[3010100].Exp, exp = Me.Inventory.listCharacters[0].exp;
        deal.OnClickedBuyItem();
        Object.FindObjectOfType<PopupFeatureItemInfo>().OnClickBuy();
        // 1000 gold − 20 for deal 1 = 980.
        Assert.True(Run(() => Me.Property.Gold == 980));
        // The deal's b count is 1 after one purchase. This is the count the server checks in its
        // second-buy refusal below.
        Assert.Equal(1, Me.dailyDeal.list.Find(d => d.id == 1).b);
        Assert.Equal((cards + 1, cards + 1), (Me.Inventory.listAbility[3010100].Exp, Server.AbilityExp[3010100])); // a common card: Summon2's
        CloseMessage();
        // Each deal is found by its id, and its purchase is confirmed by its own b reaching 1
        // before the next one starts.
        foreach (int id in new[] { 2, 3, 5 }) // rare cards, fighter exp, rare equipment
        {
            Run(() => false, 0.2); // the last dialog closes
            Object.FindObjectsOfType<ShopDailyDealComp>().Single(c => c.id == id).OnClickedBuyItem();
            Object.FindObjectOfType<PopupFeatureItemInfo>().OnClickBuy();
            // Waits on the deal's own counter, since the gold check cannot show the equipment
            // deal, which is paid in gems.
            Assert.True(Run(() => Me.dailyDeal.list.Find(d => d.id == id).b == 1));
            Assert.Matches(@"^Bought \w", Message); // the popup's name of the goods (equipment: its chest's)
            CloseMessage();
        }
        Assert.Equal((1, 1), (Me.Inventory.listAbility[3020100].Exp, Server.AbilityExp[3020100])); // Kamehameha, new
        Assert.Equal((exp + 1, exp + 1), (Me.Inventory.listCharacters[0].exp, Server.CharacterExp[1010301]));
        Assert.Contains(Me.Inventory.listItems.Values, i => i.IDItem == 2015400 && i.Rarity == 1 && i.BonusAttr == "{\"bonusCritChance\":1}"); // a Copper Ring

        BuyDailyDealResponse again = null;
        // A direct request, bypassing the UI, tests the server's own once-only rule.
        Net.Request(new BuyDailyDealRequest(1, 0), (BuyDailyDealResponse res, SGURequestUnit.State state, SGURequestUnit unit) => again = res);
        Assert.True(Run(() => again != null));
        Assert.Equal(ErrorCode.DAILY_DEAL_BOUGHT_ALREADY, again.ErrorCode);
        // The refused second buy leaves the gold where the three gold-priced deals put it.
        Assert.Equal(910, Server.Gold); // 20 + 60 + 10 gold, the equipment for gems
    }

    /// <summary>Real money: each goes to the billing stand-in, which answers unpaid; let through, the validation refuses it.</summary>
    [Theory]
    [InlineData("gem_pack_1")]
    [InlineData("special_offer_1")]
    [InlineData("tier_pack_1")]
    [InlineData("level_pack_1")]
    public void RealMoneyPurchaseFailsUnpaidAndALetThroughOneIsRefusedByValidation(string product)
    {
        // The player begins at the main menu with the starting 1000 gold and 100 gems, which every
        // refused path below must leave untouched.
        ShopUIContainer shop = OpenShop();
        Me.Level = 5; // the level pack's level
        Tab(shop, product == "gem_pack_1" ? ShopUIContainer.TabUI.Gem : ShopUIContainer.TabUI.SpecialOffer);
        // The gem pack is on the Gem tab. The other three are on the special-offer tab, where
        // offer 0 is the tier pack and offer 1 is the level pack.
        Action buy = product == "gem_pack_1" ? Live<ShopGemItemComp>().OnClickedItem
            : product == "special_offer_1" ? Live<ShopSpecialOfferItemComp>().OnClickedBuyItem
            : product == "tier_pack_1" ? Live<ShopOfferItemComp>(0).OnClickedBuyTierPack
            : (Action)Live<ShopOfferItemComp>(1).OnClickedBuyLevelPack;
        string log = null;
        // Collects any log that starts with "Validation failed". The first attempt must produce
        // none, because it fails before validation. The let-through attempt must produce one.
        Application.LogCallback onLog = (m, s, t) => { if (m.StartsWith("Validation failed")) log = m; };
        Application.logMessageReceived += onLog;
        try
        {
            buy();
            Assert.True(Run(() => Message == "Purchase Failed! ErrorCode = " + (int)PlayFabErrorCode.Unknown), product + ": " + Message);
            Assert.Null(log);
            CloseMessage();

            // This lets only the next purchase of this product through, so the second buy reaches
            // receipt validation and fails there with InvalidReceipt.
            UnityPurchasing.AllowNextPurchaseForTests(product);
            buy();
            Assert.True(Run(() => Message == "Purchase Failed! ErrorCode = " + (int)PlayFabErrorCode.InvalidReceipt), product + ": " + Message);
            Assert.NotNull(log);
        }
        finally { Application.logMessageReceived -= onLog; }
        Run(() => false, 0.2);
        // Neither failed attempt may change the balances or leave a purchase record on the server.
        Assert.Equal((1000, 100), (Me.Property.Gold, Me.Property.Gem));
        Assert.Equal((1000, 100), (Server.Gold, Server.Gem));
        Assert.Empty(Server.Purchases);
    }

    [Fact]
    public void SocialFollowIsRewardedOnce()
    {
        ShopUIContainer shop = OpenShop();
        Tab(shop, ShopUIContainer.TabUI.FreeGifts);
        ShopFreeUI free = Live<ShopFreeUI>();
        free.OnClickedSubscribeFaceBook();
        Assert.True(Run(() => Me.subscribeFB == 1));
        // 100 gems + 20 for the follow = 120 on both sides.
        Assert.Equal((120, 120), (Me.Property.Gem, Server.Gem));

        SubscribeFreeGiftResponse again = null;
        Net.Request(new SubscribeFreeGiftRequest(SubscritionType.Facebook), (SubscribeFreeGiftResponse res, SGURequestUnit.State state, SGURequestUnit unit) => again = res);
        Assert.True(Run(() => again != null));
        // A repeated claim is refused by the server, and the gem count stays at 120.
        Assert.Equal(ErrorCode.SUBSCRIBED_ALREADY, again.ErrorCode);
        Assert.Equal(120, Server.Gem);
    }

    [Fact]
    public void WatchedAdGivesTheFreeChestOnceACooldown()
    {
        ShopUIContainer shop = OpenShop();
        Tab(shop, ShopUIContainer.TabUI.FreeGifts);
        UICommonComp freeChest = Live<ShopFreeUI>().freeChestItem;
        // The label reads "Free" because the constructor set the free chest's countdown to zero.
        Assert.Equal("Free", freeChest.lbValue.text);
        freeChest.OnClickedComp(); // the ad reports watched
        Assert.True(Run(() => Me.Property.Gold > 1000, 4));
        Assert.Equal(Me.Property.Gold, Server.Gold);
        // After the claim the countdown is running and the label no longer reads "Free".
        Assert.True(GlobalTimer.timeGetFreeChestLeft > 0);
        Assert.NotEqual("Free", freeChest.lbValue.text);

        AdsGetFreeChestResponse again = null;
        Net.Request(new AdsGetFreeChestRequest(), (AdsGetFreeChestResponse res, SGURequestUnit.State state, SGURequestUnit unit) => again = res);
        Assert.True(Run(() => again != null));
        // Asking again during the countdown is refused by the server.
        Assert.Equal(ErrorCode.CHEST_ON_COUNTDOWN, again.ErrorCode);
    }

    [Fact]
    public void ShieldIsBoughtExtendedAndRemoved()
    {
        // The shield dialog is opened directly, without going through the shop.
        UIManager.ShowDialog(UIDialogName.PopupShield_Info);
        Object.FindObjectOfType<PopupShieldInfo>().OnClickedExtendShield();
        Assert.True(Run(() => Live<ShieldItemComp>(1) != null));
        Live<ShieldItemComp>(0).OnClickedItem(); // 8 h, 30 gems
        Assert.True(Run(() => GlobalTimer.timeShieldLeft > 0));
        // The remaining time of the first shield, used to show that the next purchase adds time
        // instead of replacing it.
        int first = GlobalTimer.timeShieldLeft;
        CloseMessage();

        Live<ShieldItemComp>(1).OnClickedItem(); // 24 h more for 80 gems, with 70: refused by the code
        Assert.Equal(I2.Loc.ScriptLocalization.UI_NOT_ENOUGH_GEM, Message);
        CloseMessage();
        Live<ShieldItemComp>(0).OnClickedItem(); // on its cooldown: refused by the server
        Run(() => false, 0.3);
        CloseMessage();
        // 100 − 30 = 70 gems, unchanged through both refusals.
        Assert.Equal(70, Server.Gem);
        // Both sides are set to exactly the 24-hour price, so the purchase succeeds and leaves 0.
        Me.Property.Gem = Server.Gem = 80;
        Live<ShieldItemComp>(1).OnClickedItem();
        // The first shield had about 8 hours. More than first + 23 hours shows the 24 hours were
        // added to it, with an hour's margin for the countdown.
        Assert.True(Run(() => GlobalTimer.timeShieldLeft > first + 23 * 3600));
        Assert.Equal(0, Server.Gem);

        UIManager.ShowDialog(UIDialogName.PopupShield_Info);
        Object.FindObjectOfType<PopupShieldInfo>().OnClickedRemoveShield();
        // A default ShieldUntil on the server means no shield is active.
        Assert.True(Run(() => Server.ShieldUntil == default));
        Assert.True(Run(() => !Object.FindObjectOfType<PopupShieldInfo>().shieldActiveGO.activeSelf));
    }

    [Fact]
    public void BattlePassLoadsQuestsClaimsAQuestAndALevelAndBuysLevelsWithGems()
    {
        MainMenuUI.instance.ChangeUI(3); // the menu's battle-pass button, which also loads it
        BattlePassUI pass = Object.FindObjectOfType<BattlePassUI>();
        // The data is loaded explicitly as well, so the wait below does not depend on what the
        // menu change started.
        pass.LoadDataBattlePass();
        // Waits for both the daily quests and the reward rows, since the steps below use each.
        Assert.True(Run(() => Me.BattlePassQuest.DailyQuest?.DataQuest.Count > 0 && pass.ListItemReward?.Count > 0));
        pass.ChangeUI(1);
        // Single fails if a quest row is missing or appears twice.
        QuestItemPrefab played = Object.FindObjectsOfType<QuestItemPrefab>().Single(q => q.QuestData?.ID == "DQ_PLAY_1");
        QuestItemPrefab won = Object.FindObjectsOfType<QuestItemPrefab>().Single(q => q.QuestData?.ID == "DQ_WIN_1");
        Assert.True(played.QuestData.isCompleted);
        played.OnClickClamQuest();
        // Claiming the completed play quest gives 1 battle star.
        Assert.True(Run(() => Me.Property.BattleStar == 1));
        Assert.Equal(1, Server.BattleStar);
        Assert.False(won.QuestData.isCompleted);

        pass.ChangeUI(2);
        BattlePassPuschaseLevelUI buy = Object.FindObjectOfType<BattlePassPuschaseLevelUI>();
        buy.BuyLevel(); // 15 gems a level
        // One level bought for 15 gems: stars 1 → 11 and gems 100 → 85.
        Assert.True(Run(() => Me.Property.BattleStar == 11));
        Assert.Equal((85, 85), (Me.Property.Gem, Server.Gem));
        // 14 gems is one short of a level's 15.
        Me.Property.Gem = 14;
        buy.BuyLevel(); // too few: refused by the code
        Run(() => false, 0.3);
        Assert.Equal((11, 85), (Server.BattleStar, Server.Gem));

        pass.ChangeUI(0);
        pass.ListItemReward[1].OnClickClamReward(); // level 3 needs 20 stars
        Run(() => false, 0.3);
        // The level-3 reward stays unclaimed at 0 with only 11 of its 20 stars.
        Assert.Equal(0, Me.BattlePassQuest.Reward[1]);
        pass.ListItemReward[0].OnClickClamReward(); // level 2, reached
        Assert.True(Run(() => Me.BattlePassQuest.Reward[0] == 1));
    }

    [Fact]
    public void ABattlesEndCountsTowardTheQuestsAndPushesTheBattlePass()
    {
        bool ready = false;
        // The ready request opens a battle that the HP update below ends.
        Net.Request<ReadyBattleResponse>(new ReadyBattleRequest("rival", GameMode.VS_1_1_AUTO, Map.FloatingIsland), (r, state, unit) => ready = state == SGURequestUnit.State.Completed);
        Assert.True(Run(() => ready));
        Net.SendMessageToServer(new MC2S_UpdateHP(300, 0)); // the rival falls: a win
        // The win is counted on the daily win quest. The checks that follow read the play quest
        // and the weekly win quest from the same end of battle.
        Assert.True(Run(() => Me.BattlePassQuest.DailyQuest?.DataQuest.Find(q => q.id == "DQ_WIN_1")?.c == 1));
        QuestCell played = Me.BattlePassQuest.DailyQuest.DataQuest.Find(q => q.id == "DQ_PLAY_1");
        Assert.Equal((6, 1), (played.c, played.f));
        Assert.Equal(1, Me.BattlePassQuest.WeeklyQuest.WeeklyIndex[0].DataQuest.Find(q => q.id == "WQ_WIN_1").c);
    }
}
