/*
 * Tests the player state built from PlayFab data without a game server: sign-in as the auth screen
 * does it, how PlayerMe is filled from the combined info, the profile dialog, PlayerInventory's
 * add and exp rules, and GlobalTimer's countdowns. Each test first resets the engine host and the
 * PlayFab data and loads the local configs, which the item and character lookups need. Another
 * player process is simulated by loading the same assembly into a fresh collectible load context.
 * That gives separate statics over the same storage, and its non-public static methods are called
 * by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

public class PlayerStateTests
{
    public PlayerStateTests()
    {
        EngineHost.Reset();
        PlayFabStandIn.Reset();
        SGConfigManager.LoadAllConfigLocal();
    }

    // The steps GameAuthenUI.LoginWithUID and DoConnectPlayFabSuccess take once PlayFab answers.
    static LoginResult SignIn(string uid)
    {
        LoginResult login = null;
        // Errors are thrown so a failed sign-in fails the test at once; login is read right after,
        // so the callback must already have run.
        PFAuthManager.LoginWithUIDAndLinkGPGS(uid, r => login = r, e => throw new Exception(e.GenerateErrorReport()));
        var p = login.InfoResultPayload;
        // A new account starts with an empty name, an existing one with its profile's display
        // name, or null if there is no profile.
        Singleton<SGPlayersManager>.Instance.CreatePlayerMe(p.AccountInfo.PlayFabId, login.NewlyCreated ? "" : p.PlayerProfile?.DisplayName);
        if (login.NewlyCreated) ADDataManager.UpdateNewlyAccount();
        GlobalTimer.GetServerTime();
        SGPlayersManager.PlayerMe.GetPlayerCombinedInfo(p);
        return login;
    }

    [Fact]
    public void SignInFillsPlayerMeWithWhatPlayFabHoldsForThatPlayer()
    {
        LoginResult first = SignIn("id-A");
        PlayerMeModel me = SGPlayersManager.PlayerMe;

        GetUserInventoryResult held = null;
        PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), r => held = r, null);
        // Gold and gems are the GO and GE virtual currencies.
        Assert.Equal(held.VirtualCurrency["GO"], me.Property.Gold);
        Assert.Equal(held.VirtualCurrency["GE"], me.Property.Gem);
        Assert.Equal(first.InfoResultPayload.PlayerStatistics.Single(s => s.StatisticName == "level").Value, me.Level);
        string[] Held(string cls) => held.Inventory.Where(i => i.ItemClass == cls).Select(i => i.ItemId).OrderBy(i => i).ToArray();
        // The equipped items are every Weapon and Equipment held, compared as sorted id lists.
        Assert.Equal(Held("Weapon").Concat(Held("Equipment")).OrderBy(i => i), me.ItemsEquipped.Select(e => e.id.ToString()).OrderBy(i => i));
        GetUserDataResult readOnly = null;
        PlayFabClientAPI.GetUserReadOnlyData(new GetUserDataRequest(), r => readOnly = r, null);
        // Abilities keep the order of the Abilities array in the saved AbilityEquipped JSON.
        Assert.Equal(Newtonsoft.Json.Linq.JObject.Parse(readOnly.Data["AbilityEquipped"].Value)["Abilities"].Select(a => (string)a["id"]), me.AbilityEquipped.Select(e => e.id.ToString()));
        Assert.Equal(Held("Character"), me.CharacterEquipped.Select(e => e.id.ToString()));
        // Every item is equipped, and the equipped abilities in the inventory match
        // AbilityEquipped's count.
        Assert.True(me.Inventory.listItems.Values.All(i => i.IsEquip) && me.Inventory.listAbility.Values.Count(a => a.IsEquip) == me.AbilityEquipped.Count);
        Assert.NotEmpty(me.AbilityEquipped);

        // The same uid finds the same account, while a new uid makes a new one.
        LoginResult again = SignIn("id-A");
        Assert.False(again.NewlyCreated);
        Assert.Equal(first.PlayFabId, SGPlayersManager.PlayerMe.PlayFabId);
        LoginResult other = SignIn("id-B");
        Assert.True(other.NewlyCreated);
        Assert.NotEqual(first.PlayFabId, SGPlayersManager.PlayerMe.PlayFabId);
    }

    /// <summary>Another player process on the same PlayFab folder: the stand-in's assembly loaded again, statics of its own.</summary>
    static Func<string, object[], object> PlayFabProcess()
    {
        // Loading from the same path in a new context gives a distinct type with its own static
        // fields.
        Type pf = new System.Runtime.Loader.AssemblyLoadContext(null, true).LoadFromAssemblyPath(typeof(PlayFabStandIn).Assembly.Location).GetType(typeof(PlayFabStandIn).FullName);
        // Only non-public static methods are looked up, invoked with no instance.
        return (method, args) => pf.GetMethod(method, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, args);
    }

    [Fact]
    public void TwoPlayerProcessesOnOneFolderKeepEachOthersAccountsForTheNextStart()
    {
        var bob = PlayFabProcess();
        string alice = SignIn("id-A").PlayFabId;
        // The result is dynamic because its type belongs to the other load context and cannot be
        // cast to this context's type.
        string bobId = (string)((dynamic)bob("Login", new object[] { "CustomId", "id-B", true, null, null })).PlayFabId;
        PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = "Alice" }, null, null);
        bob("SetDisplayName", new object[] { "Bob" });

        // Each starts again, in a process of its own: its own account, with its name.
        foreach (var (key, id, name) in new[] { ("id-A", alice, "Alice"), ("id-B", bobId, "Bob") })
        {
            var again = PlayFabProcess();
            dynamic login = again("Login", new object[] { "CustomId", key, true, null, null });
            Assert.Equal((id, false, name), ((string)login.PlayFabId, (bool)login.NewlyCreated, (string)((dynamic)again("Me", new object[0])).DisplayName));
        }
    }

    [Fact]
    public void ProfileShowsTheStatisticsOfMeAndOfAnotherPlayer()
    {
        string other = SignIn("id-B").PlayFabId;
        SignIn("id-A");

        var mine = new GameObject("profile").AddComponent<PopupUserProfileUI>();
        // OnShow with null shows the signed-in player.
        mine.OnShow(null);
        Assert.Equal("1", mine.textLevelAccount.text);
        Assert.Equal("0", mine.textNumMatch.text);
        Assert.Equal("0", mine.textWinMatch.text);
        Assert.Equal("Current Season", mine.textSesson.text);
        Assert.StartsWith("1/", mine.textNumHero.text);

        var theirs = new GameObject("profile2").AddComponent<PopupUserProfileUI>();
        // Loaded by PlayFab id, it shows the other account's starting values.
        theirs.LoadUserProfilePlayerByPlayfabId(other);
        Assert.Equal("1", theirs.textLevelAccount.text);
        Assert.Equal("0", theirs.textWinMatch.text);
        Assert.Equal("Current Season", theirs.textSesson.text);
    }

    [Fact]
    public void InventoryAddKeepsOneEntryPerKeyAndSkipsWhatItCannotPlace()
    {
        var inv = new PlayerInventory();
        // Neither of these can be placed, so listItems stays empty.
        inv.AddItem(new ItemInstance { ItemId = "2010100", ItemClass = "Weapon" });
        inv.AddItem(new ItemInstance { ItemId = "2099999", ItemInstanceId = "X1", ItemClass = "Equipment" });
        Assert.Empty(inv.listItems);

        inv.AddItem(new ItemInstance { ItemId = "2010100", ItemInstanceId = "W1", ItemClass = "Weapon", CustomData = new Dictionary<string, string> { ["item_level"] = "2", ["item_bonus"] = "{\"atk\":3}" } });
        // A grant with the same instance id replaces the entry, so level 2 becomes 5 and the key
        // still holds one entry.
        inv.AddItem(new ItemGrantResponse { id = "2010100", instanceId = "W1", itemClass = "Weapon", customData = new Dictionary<string, string> { ["item_level"] = "5" } });
        ItemDetail w = inv.listItems["W1"];
        // Star, rarity, tier and name come from the item's config record.
        Assert.Equal((5, 1, 0, 1, "Iron Knuckles"), (w.Level, w.Star, w.Rarity, w.Tier, w.ItemName));

        inv.AddItem(new ItemInstance { ItemId = "1010301", ItemInstanceId = "C1", ItemClass = "Character", CustomData = new Dictionary<string, string> { ["item_level"] = "1" } });
        // Two instances of one character id collapse into one entry, which keeps the later level
        // of 3.
        inv.AddItem(new ItemInstance { ItemId = "1010301", ItemInstanceId = "C2", ItemClass = "Character", CustomData = new Dictionary<string, string> { ["item_level"] = "3" } });
        Assert.Equal(3, inv.listCharacters.Single().level);

        var rank1 = new Dictionary<string, string> { ["rank"] = "1" };
        inv.AddItem(new ItemInstance { ItemId = "DR", ItemInstanceId = "D1", ItemClass = "DailyReward", CustomData = rank1 });
        // A second reward with the same instance id is ignored, so rank 1 is kept.
        inv.AddItem(new ItemInstance { ItemId = "DR", ItemInstanceId = "D1", ItemClass = "DailyReward", CustomData = new Dictionary<string, string> { ["rank"] = "9" } });
        Assert.Equal(1, inv.dailyRewards.Single().Value);
        inv.TryRemoveDailyWeeklyRewards("D1");
        Assert.Empty(inv.dailyRewards);
    }

    [Fact]
    public void ItemsExpGoesToTheAbilityElseTheCharacterOfThatId()
    {
        var inv = new PlayerInventory();
        inv.AddItem(new ItemInstance { ItemId = "3010100", ItemInstanceId = "A1", ItemClass = "Ability" });
        inv.AddItem(new ItemInstance { ItemId = "1010301", ItemInstanceId = "C1", ItemClass = "Character" });
        // Exp of 4 goes to ability 3010100, 7 goes to character 1010301, and the unknown id is
        // skipped.
        inv.UpdateItemsExp(new List<ItemRewardExp>
        {
            new ItemRewardExp { itemId = "3010100", expReward = 4 },
            new ItemRewardExp { itemId = "1010301", expReward = 7 },
            new ItemRewardExp { itemId = "nope", expReward = 9 },
        });
        Assert.Equal(4, inv.listAbility[3010100].Exp);
        Assert.Equal(7, inv.listCharacters[0].exp);
    }

    [Fact]
    public void CountdownsRunDownWithTheClockAndStopAtZero()
    {
        GlobalTimer.GetServerTime();
        // Builds a time the given seconds after server time, in the round-trip format the setters
        // parse.
        string In(int seconds) => GlobalTimer.timeServer.AddSeconds(seconds).ToString("yyyy-MM-ddTHH:mm:ss.fffffff");
        int heard = -1;
        Action<int> listen = v => heard = v;
        GlobalTimer.timeGetFreeChestLeftChanged += listen;
        try
        {
            GlobalTimer.SetTimeGetFreeChestCountdown(In(10));
            GlobalTimer.SetTimeShieldCountdown(In(2));
            // An unparsable boost time leaves that countdown at 0.
            GlobalTimer.SetTimeBoostCountdown("GOLD_BOOST_1", "not a time", GlobalTimer.timeServer);
            Assert.Equal((10, 2, 0), (GlobalTimer.timeGetFreeChestLeft, GlobalTimer.timeShieldLeft, GlobalTimer.timeGoldBoostLeft));

            // 3.2 s of frames: the chest countdown goes from 10 to 7 and the listener hears 7,
            // while the shield's 2 stops at 0 rather than going negative.
            EngineHost.Run(3.2f);
            Assert.Equal((7, 7, 0), (GlobalTimer.timeGetFreeChestLeft, heard, GlobalTimer.timeShieldLeft));
        }
        finally { GlobalTimer.timeGetFreeChestLeftChanged -= listen; }
    }
}
