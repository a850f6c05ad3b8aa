/*
 * Drives the player's main menu scene the way a player would, and checks both what the UI shows
 * and what lasts into the next start. Each test begins from StartToMainMenu. Show opens a dialog
 * through UIManager, steps one frame and requires the dialog to be Shown. Close runs frames until
 * the dialog's fade out has hidden it. Restart saves PlayerPrefs and resets the engine host before
 * starting again, so only persisted values carry over. Effects on the server side are pushed
 * through the shared game server and waited for in real time with Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using I2.Loc;
using PlayFab;
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The main menu and its dialogs in the player's scene_ui: navigation, profile, name, settings, language, the
/// rating, level-up, rank-up and resets, and the account link or switch from the settings.</summary>
public class MenuTests : PlayerRunTests
{
    /// <summary>
    /// The menu marker is a static field, so each test resets it before any start, whatever an
    /// earlier test in the same process left there.
    /// </summary>
    public MenuTests() : base(ownFolders: true)
    {
        CustomMainMenuUI.lastestMainMenuUI = LastestMainMenuUI.NONE; // as a new start of the game: no battle to come back from
    }

    /// <summary>
    /// Base teardown runs first. Then the process-wide state these tests change is put back: the
    /// GPGS_ACCOUNT variable, the Google sign-in and the current language, so later tests start in
    /// English and signed out.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        Environment.SetEnvironmentVariable("GPGS_ACCOUNT", null);
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        LocalizationManager.CurrentLanguage = "English";
    }
    /// <summary>
    /// Polls done in real time for up to the given seconds (8 by default), for work finished on the
    /// network or server side rather than in engine frames; the asserts check the returned result.
    /// </summary>
    static bool Run(Func<bool> done, double seconds = 8) => RealTime.Run(done, seconds);

    /// <summary>A second start of the player on this device: what PlayerPrefs saved is read again.</summary>
    void Restart()
    {
        // Saved before the engine host is reset, so the values set in this run are the ones the
        // new start reads.
        PlayerPrefs.Save();
        EngineHost.Reset();
        StartToMainMenu();
    }

    /// <summary>Opens a dialog as its button does and returns it once shown.</summary>
    static T Show<T>(UIDialogName name, object ps = null) where T : UIDialog
    {
        // A single Step lets the show run. FindObjectOfType without its inactive flag only finds
        // active objects, so the assert fails with the dialog's name when it is missing or not yet
        // Shown.
        UIManager.ShowDialog(name, ps);
        EngineHost.Step();
        T dialog = UnityEngine.Object.FindObjectOfType<T>();
        Assert.True(dialog != null && dialog.state == DialogState.Shown, name + " not shown");
        return dialog;
    }

    /// <summary>
    /// A missing object counts as inactive. activeInHierarchy also needs every parent to be active,
    /// unlike the activeSelf checks used elsewhere.
    /// </summary>
    static bool Active(GameObject go) => go != null && go.activeInHierarchy;

    /// <summary>The dialog's own close (its fade out runs over frames).</summary>
    static void Close(UIDialog dialog)
    {
        dialog.CloseDialog();
        // Both conditions are required within 2 seconds of frames, so a dialog whose state is
        // Hidden but whose object is still active counts as open.
        Assert.True(EngineHost.RunUntil(() => dialog.state == DialogState.Hidden && !dialog.gameObject.activeSelf, 2), dialog.name + " still open");
    }

    [Fact]
    public void ChangeUIShowsOnlyTheChosenScreenAndGameModesOpenAtTheirLevel()
    {
        StartToMainMenu();
        MainMenuUI menu = MainMenuUI.instance;
        // ListUI has seven panels, and a fresh start with no battle to return from shows only the
        // first.
        Assert.Equal(new[] { true, false, false, false, false, false, false }, menu.ListUI.Select(Active)); // Home only

        menu.ChangeUI(MenuUI.Battle);
        // FindIndex gives the first active panel, which must sit at Battle's enum value, and
        // Single then rules out any other active panel.
        Assert.Equal((int)MenuUI.Battle, Array.FindIndex(menu.ListUI, Active));
        Assert.Single(menu.ListUI, Active);
        MenuGamemodeUI modes = MenuGamemodeUI.instance;
        // The required level is read from the first open-at-level record, so the expected lock
        // text follows the config; at the starting level the manual mode is still locked.
        int manualLevel = SGConfigManager.configOpenAtLevel.GetConfigById(0).Manual1vs1LevelRequired;
        Assert.Equal(string.Format(LocalizationManager.GetTranslation("UI_LEVEL_REQUIRED"), manualLevel), modes.lb1vs1ManualLockDesc.text);
        Assert.True(modes.lbPVELock.activeSelf);

        // The manual mode's button: locked at level 1, open at its level.
        MenuMatchmakingUI matchmaking = UnityEngine.Object.FindObjectOfType<MenuMatchmakingUI>(true);
        // SetGameMode leaves the matchmaking panel inactive while the level is below the mode's
        // level. Raising Me.Level to exactly that level is enough for the next call to open it.
        matchmaking.SetGameMode((int)GameMode.VS_1_1_MANUAL);
        Assert.False(Active(matchmaking.gameObject));
        Me.Level = manualLevel;
        matchmaking.SetGameMode((int)GameMode.VS_1_1_MANUAL);
        Assert.True(Active(matchmaking.gameObject));
        Assert.Equal(LocalizationManager.GetTranslation("UI_1V1_MANUAL"), matchmaking.lbTitleUI.text);

        // Home closes the mode's panel without the game modes coming back over it.
        menu.ChangeUI(MenuUI.Home);
        Assert.Equal(new[] { true, false, false, false, false, false, false }, menu.ListUI.Select(Active));

        Me.Level = 4; // the tower opens at level 4
        // The tower lock is evaluated again on entering Battle, so the level change only shows
        // after this ChangeUI.
        menu.ChangeUI(MenuUI.Battle);
        Assert.False(modes.lbPVELock.activeSelf);
    }

    [Fact]
    public void SettingsDialogShowsThePlayersValuesKeepsChangesForTheNextStartAndClosesItself()
    {
        StartToMainMenu();
        PopupSetting setting = Show<PopupSetting>(UIDialogName.PopupSetting);
        // The defaults on a fresh start: sound, music and notifications on, the frame-rate toggle
        // in its off half, and low quality.
        Assert.True(setting.Tog_Sound.isOn && setting.Tog_Music.isOn && setting.Tog_FrameRate_Off.isOn && setting.Tog_DropdownNoti.isOn && setting.toggleLow.isOn);

        // Each setting's "off" half (or another level), as the player taps them; their groups switch the other half.
        setting.Tog_Sound_Off.isOn = true;
        setting.Tog_Music_Off.isOn = true;
        setting.Tog_FrameRate.isOn = true;
        setting.Tog_DropdownNoti_Off.isOn = true;
        setting.toggleHigh.isOn = true;
        Assert.False(setting.Tog_Sound.isOn || setting.toggleLow.isOn);
        // Music off takes effect at once as a volume of 0, and the frame-rate toggle's on half
        // sets 30 frames per second.
        Assert.Equal(0f, MusicController.Music.audiosource.volume);
        Assert.Equal(30, Application.targetFrameRate);
        Close(setting);

        // Set to 60 by hand, so reading 30 after the restart proves the menu's start applied the
        // saved setting rather than the old value lingering.
        Application.targetFrameRate = 60;
        Restart();
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(3, QualitySettings.GetQualityLevel()); // High, applied by the menu's start
        setting = Show<PopupSetting>(UIDialogName.PopupSetting);
        // Every toggle reopens in the half chosen before the restart, and each group's other half
        // is off.
        Assert.True(setting.Tog_Sound_Off.isOn && setting.Tog_Music_Off.isOn && setting.Tog_FrameRate.isOn && setting.Tog_DropdownNoti_Off.isOn && setting.toggleHigh.isOn);
        Assert.False(setting.Tog_Sound.isOn || setting.Tog_Music.isOn || setting.Tog_DropdownNoti.isOn || setting.toggleLow.isOn);
    }

    [Fact]
    public void ChoosingAnotherLanguageChangesTheMenusTexts()
    {
        StartToMainMenu();
        PopupSetting setting = Show<PopupSetting>(UIDialogName.PopupSetting);
        Transform languages = setting.groupLanguage.transform;
        // Turning French on inside its group turns English off; OnChangedLanguage is then called
        // directly to apply the choice.
        languages.Find("French").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
        setting.OnChangedLanguage();
        Close(setting);

        // The choice is saved under the "I2 Language" key, which is what carries it to the next
        // start.
        Assert.Equal("French", PlayerPrefs.GetString("I2 Language"));
        Assert.False(languages.Find("English").GetComponent<UnityEngine.UI.Toggle>().isOn);
        MainMenuUI.instance.ChangeUI(MenuUI.Battle);
        // The Battle panel's texts are filled when it opens, so they are checked after ChangeUI.
        // They are in French, and the lock text shows level 3.
        Assert.Equal("1c1\nManuel", MenuGamemodeUI.instance.lb1vs1Manual.text);
        Assert.Equal("Niveau 3 requis", MenuGamemodeUI.instance.lb1vs1ManualLockDesc.text);
    }

    [Fact]
    public void NicknameChecksRefuseWithTheCodesMessageBeforeAnyRequest()
    {
        StartToMainMenu();
        // Each case trips a different check: empty, shorter than the 3 to 16 length range,
        // containing a space, and containing a listed bad word.
        var cases = new[]
        {
            ("", LocalizationManager.GetTranslation("UI_INPUT_NICKNAME")),
            ("ab", string.Format(LocalizationManager.GetTranslation("UI_NICKNAME_LENGTH"), 3, 16)),
            ("name with space", "Nickname Contains Blank Space"),
            ("TheAdmin", LocalizationManager.GetTranslation("UI_NICKNAME_BAD")), // "admin" is in ConfigBadNickname
        };
        ChangeNameController first = Show<ChangeNameController>(UIDialogName.PopupLogin_ChoseANickName);
        foreach (var (name, message) in cases)
        {
            first.inputNickname.text = name;
            first.OnClickedChange();
            // Each refusal must show its own message before anything is sent.
            Assert.Equal(message, UIManager.messageBox.contentMessage.text);
            // Dismissing the box lets the next case's message replace it.
            UIManager.messageBox.OnBtnClick(1);
        }
        // No case reached the server, so the nickname is still empty.
        Assert.Equal("", Me.Nickname);

        // The rename in the settings: the same checks (its own messages), and a level gate before them.
        PopupSetting setting = Show<PopupSetting>(UIDialogName.PopupSetting);
        setting.OnClickedChangeName();
        Assert.False(setting.panelChangeName.activeSelf); // level 1 < ChangeName's level 2
        // The text is set even though the panel stayed closed, and the handler's bad-word check
        // still answers with the settings' own message.
        setting.Txt_ChangeName.text = "TheAdmin";
        setting.SendMessage("OnChangeNickname"); // the rename button's call to the dialog's own handler
        Assert.Equal("Nickname contains bad words", UIManager.messageBox.contentMessage.text);
        // The server still holds its default name, "Player_" plus the PlayFab id, so no rename was
        // sent.
        Assert.Equal("Player_" + Me.PlayFabId, server.Player(Me.PlayFabId).Nickname);
    }

    [Fact]
    public void FirstNicknameIsThePlayFabNameAndARenameThroughTheServerShowsAfterTheNextSignIn()
    {
        StartToMainMenu();
        ChangeNameController first = Show<ChangeNameController>(UIDialogName.PopupLogin_ChoseANickName);
        first.inputNickname.text = "Alice";
        // The first nickname is taken at once and shows the success message. Once the box is
        // dismissed, the dialog is expected to deactivate within 2 seconds.
        first.OnClickedChange();
        Assert.Equal("Alice", Me.Nickname);
        Assert.Equal(LocalizationManager.GetTranslation("UI_NICKNAME_CHANGE_SUCCESS"), UIManager.messageBox.contentMessage.text);
        UIManager.messageBox.OnBtnClick(1);
        Assert.True(EngineHost.RunUntil(() => !first.gameObject.activeSelf, 2));

        // The level is raised to exactly ChangeName's required level so the rename panel opens.
        Me.Level = SGConfigManager.configOpenAtLevel.GetConfigById(0).ChangeName;
        PopupSetting setting = Show<PopupSetting>(UIDialogName.PopupSetting);
        setting.OnClickedChangeName();
        Assert.True(setting.panelChangeName.activeSelf);
        setting.Txt_ChangeName.text = "Alicia";
        setting.SendMessage("OnChangeNickname");
        // The rename goes through the server, so its success message is awaited in real time
        // rather than checked at once.
        Assert.True(Run(() => UIManager.messageBox.contentMessage.text == "Change nickname success!"));
        Assert.Equal("Alicia", Me.Nickname);

        // After the restart the new name comes back from the sign-in, CountChangedName is 1, and
        // that single rename keeps the panel closed from then on.
        Restart();
        Assert.Equal("Alicia", Me.Nickname);
        Assert.Equal(1, Me.Property.CountChangedName);
        setting = Show<PopupSetting>(UIDialogName.PopupSetting);
        setting.OnClickedChangeName(); // once only
        Assert.False(setting.panelChangeName.activeSelf);
    }

    [Fact]
    public void ProfileShowsLevelRankAndWinsOfThePlayerAndOfAnother()
    {
        // A second account is made on another device id and named, then logged out, so the menu's
        // own start signs in as a different player.
        string bob = null;
        PFAuthManager.LoginWithCustomID("other-device", r => bob = r.PlayFabId, null);
        PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = "Bob" }, null, null);
        PlayFabStandIn.Logout();
        StartToMainMenu();
        // Each pass starts a battle and sends one HP update that ends it. The attack log grows by
        // one per win, so pass number won waits for won entries.
        for (int won = 1; won <= 2; won++) // two fights won, as the battle scene reports them (the rival falls), then the next sign-in
        {
            Net.Request<ReadyBattleResponse>(new ReadyBattleRequest("rival", GameMode.VS_1_1_AUTO, Map.FloatingIsland));
            Net.SendMessageToServer(new MC2S_UpdateHP(300, 0));
            Assert.True(Run(() => Me.attackLogs.logs.Count == won));
            EngineHost.Step(2); // the answered request leaves SGUNet's list on the next frame
        }
        // Restarted so the profile shows the wins as stored for the next sign-in, not only what
        // the battles left in memory.
        Restart();

        PopupUserProfileUI profile = Show<PopupUserProfileUI>(UIDialogName.PopupUserProfile);
        Assert.Equal(Me.Level.ToString(), profile.textLevelAccount.text);
        Assert.Equal(LocalizationManager.GetLocalizeWithName(SGConfigManager.configLeagueMatch.GetConfigByRank(Me.Rank).rankName), profile.textRank.text);
        // Two wins out of two matches.
        Assert.Equal(("2", "2"), (profile.textWinMatch.text, profile.textNumMatch.text));
        Assert.Equal(ScriptLocalization.UI_MATCH + ": 2", profile.textNumCharacterMatch.text); // COMMON's charactersStat
        // The hero count is owned fighters over all character records, here the one equipped
        // fighter.
        Assert.Equal("1/" + SGConfigManager.configCharacter.Records.Count, profile.textNumHero.text); // the equipped fighter
        // While the profile is shown, the user profile panel under it is hidden; closing the
        // profile brings it back.
        Assert.False(Active(UserProfileUI.instance.gameObject));
        Close(profile);
        Assert.True(Active(UserProfileUI.instance.gameObject));

        // Bob plays on the same game server: a bought golden chest brings a second fighter, and he makes a clan. What the
        // server writes for him waits for his own process; the leaderboard row's combined info reads him as PlayFab saved him.
        using (var other = new Peer(server.Port, bob))
        {
            other.Send(new OpenChestRequest(ChestType.GOLD, OpenChestType.GEM, 1));
            other.Send(new CreateClanRequest("BobClan", "", 0, (int)ClanJoinType.OPEN));
            Assert.True(RealTime.Run(() => other.Replied(RequestType.OPEN_CHEST) && other.Replied(RequestType.CREATE_CLAN), 5, other.Poll));
        }
        // The other player's profile, statistics, read-only data and account info are read in one
        // call. The result, passed as the dialog's payload, makes the dialog show that player
        // instead of Me.
        GetPlayerCombinedInfoResult info = null;
        PlayFabClientAPI.GetPlayerCombinedInfo(new GetPlayerCombinedInfoRequest { PlayFabId = bob, InfoRequestParameters = new GetPlayerCombinedInfoRequestParams
            { GetPlayerProfile = true, GetPlayerStatistics = true, GetUserReadOnlyData = true, GetUserAccountInfo = true } }, r => info = r, null);
        profile = Show<PopupUserProfileUI>(UIDialogName.PopupUserProfile, new PopupUserProfileParam { payload = info });
        Assert.Equal("Bob", profile.textNickName.text);
        Assert.Equal("1", profile.textLevelAccount.text);
        Assert.Equal("0", profile.textWinMatch.text);
        // Two fighters (the starting one and the chest's), four abilities and the new clan, all as
        // read back from PlayFab.
        Assert.Equal(("BobClan", "2/" + SGConfigManager.configCharacter.Records.Count, "4/" + SGConfigManager.configAbilityStats.Records.Count),
            (profile.textClanName.text, profile.textNumHero.text, profile.textNumAbility.text));
        // The statistics toggle stays hidden on another player's profile.
        Assert.False(profile.toggleStatistic.gameObject.activeSelf);
    }

    [Fact]
    public void RateGameAfterAChestAsksUntilTheAnswerAndRemembersIt()
    {
        StartToMainMenu();
        // PopupOpenChest's close asks for the rating with whether its chest allows it.
        var canRate = new PopupRateGame.PopupRateGameParams(true);
        // With canRate true, the dialog brings up the native rate prompt.
        PopupRateGame rate = Show<PopupRateGame>(UIDialogName.PopupRateGame, canRate);
        AppGuruz.NativePopupRateUs native = UnityEngine.Object.FindObjectOfType<AppGuruz.NativePopupRateUs>();
        Assert.NotNull(native);
        // Remind counts one cancel, leaves Rated at 0, and the dialog then hides.
        native.OnRemind();
        Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefKeys.RateGame_CancelTime));
        Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefKeys.RateGame_Rated));
        Assert.True(EngineHost.RunUntil(() => rate.state == DialogState.Hidden, 2));

        UIManager.ShowDialog(UIDialogName.PopupRateGame, canRate);
        EngineHost.Step();
        Assert.Null(UnityEngine.Object.FindObjectOfType<AppGuruz.NativePopupRateUs>()); // reminded today: not asked again yet
        // The reminder is also logged as a rate_game_interaction event with Remind.
        Assert.Contains(log, l => l.Contains("rate_game_interaction") && l.Contains("Remind"));

        // MaxNotRateDays after the reminder, the next chest asks again.
        UIManager.HideDialog(UIDialogName.PopupRateGame);
        Assert.True(EngineHost.RunUntil(() => rate.state == DialogState.Hidden, 2));
        // NotRateDays is stored as days since DateTime.MinValue. Storing now minus MaxNotRateDays
        // minus 1 puts the reminder one day past the limit; with a limit of 3, for example, the
        // value is today's count minus 4.
        PlayerPrefs.SetFloat(PlayerPrefKeys.RateGame_NotRateDays, (float)(DateTime.UtcNow - DateTime.MinValue).TotalDays - rate.MaxNotRateDays - 1);
        UIManager.ShowDialog(UIDialogName.PopupRateGame, canRate);
        EngineHost.Step();
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<AppGuruz.NativePopupRateUs>());
    }

    [Fact]
    public void BattlesLevelAndLeagueChangeShowOnTheMenuAndTheClaimPutsTheChestInTheInventory()
    {
        StartToMainMenu();
        string id = Me.PlayFabId;
        // A rank chest with 50 gold and one level 1 weapon, whose instance id is looked up in the
        // inventory after the claim.
        var chest = new ChestRewardResponse { goldReward = 50, itemsReward = new List<ItemGrantResponse>
            { new ItemGrantResponse { id = "2010300", instanceId = "RANKCHEST0001", itemClass = "Weapon", customData = new Dictionary<string, string> { ["item_level"] = "1" } } } };
        // Pushed as the server's user-data update: a new level of 2 (a change of 1) and a new rank
        // of 1 with the chest. The level-up content is held in a static until the menu can show
        // it.
        server.Push(id, MessageFromServerType.UPDATE_USER_DATA, new MS_UpdateUserData { userExp = 200,
            levelChangedInfo = new PFAccountLevelChangedInfo { newLevel = 2, gemReward = 5, levelBalanceChanged = 1 },
            rankChangedInfo = new PFRankChangedInfo { newRank = 1, rankBalanceChanged = 1, chestReward = chest } });
        Assert.True(Run(() => PopupAccountLevelUp.levelUpContent != null));

        // Back in the menu after the battle.
        EngineHost.LoadScene("scene_ui");
        EngineHost.Step();
        PopupAccountLevelUp levelUp = UnityEngine.Object.FindObjectOfType<PopupAccountLevelUp>();
        Assert.True(levelUp != null && levelUp.state == DialogState.Shown);
        // The label shows the change (1), not the new level (2).
        Assert.Equal("1", levelUp.lbLevelChanged.text);
        Assert.Equal(2, Me.Level);
        levelUp.OnClickedOK();
        // OK on the level-up leads to the rank popup within a second. It is a promotion with a
        // claim button instead of OK, because the change carries a chest.
        Assert.True(EngineHost.RunUntil(() => UnityEngine.Object.FindObjectOfType<PopupRankUpDown>() != null, 1));
        PopupRankUpDown rankUp = UnityEngine.Object.FindObjectOfType<PopupRankUpDown>();
        Assert.True(rankUp.goClaim.activeSelf && !rankUp.goOk.activeSelf);
        Assert.Equal("Promotion", rankUp.lbTitle.text);
        Assert.Equal(1, Me.Rank);

        // The claim puts the chest item in the inventory and opens the chest popup, which is
        // logged by its screen name.
        rankUp.OnClickedClaim();
        Assert.True(Me.Inventory.listItems.ContainsKey("RANKCHEST0001"));
        Assert.Contains(log, l => l.Contains("screen_name=PopupOpenChest"));
        Assert.True(EngineHost.RunUntil(() => PopupRankUpDown.rankChangedInfo == null, 2)); // shown once
    }

    [Fact]
    public void DailyResetReadsCommonAgain()
    {
        StartToMainMenu();
        // Donation is made nonzero and ccn is written into the saved COMMON data, so both values
        // show whether the reset read COMMON again.
        Me.Donation = 30;
        var common = Newtonsoft.Json.Linq.JObject.Parse(PlayFabStandIn.GetUserReadOnlyData(Me.PlayFabId, "COMMON"));
        common["ccn"] = 1; // as the server writes it
        PlayFabStandIn.UpdateUserReadOnlyData(Me.PlayFabId, new Dictionary<string, string> { ["COMMON"] = common.ToString() });
        server.Push(Me.PlayFabId, MessageFromServerType.DAILY_RESET, new MS_DailyReset());
        // CountChangedName takes ccn's 1, and Donation drops back to 0.
        Assert.True(Run(() => Me.Property.CountChangedName == 1));
        Assert.Equal(0, Me.Donation);
    }

    [Fact]
    public void GoogleAccountLinksToThePlayerOrSwitchesToItsOwnerAndFacebookStaysSignedOut()
    {
        // Set before the start; Dispose clears it and signs Google out again.
        Environment.SetEnvironmentVariable("GPGS_ACCOUNT", "alice@example.com");
        StartToMainMenu();
        string alice = Me.PlayFabId;
        PlayFabClientAPI.UpdateUserTitleDisplayName(new UpdateUserTitleDisplayNameRequest { DisplayName = "Alice" }, null, null);
        PopupSetting setting = Show<PopupSetting>(UIDialogName.PopupSetting);
        // Turning Facebook on is refused, and the toggle falls back to its off half at once.
        setting.toggleFacebook.isOn = true;
        Assert.True(setting.toggleFacebook_Off.isOn && !setting.toggleFacebook.isOn);
        // Google linking completes asynchronously; a saved UseLoginUID of 1 marks the link.
        setting.toggleGPGS.isOn = true;
        Assert.True(Run(() => PlayerPrefs.GetInt("UseLoginUID") == 1)); // linked
        Assert.True(setting.toggleGPGS.isOn && !setting.toggleGPGS_Off.isOn);

        // Another device (another process: Google not signed in yet), where the same Google account signs in.
        PlayerPrefs.DeleteAll();
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        Restart();
        Assert.NotEqual(alice, Me.PlayFabId);
        setting = Show<PopupSetting>(UIDialogName.PopupSetting);
        // This time the Google account already belongs to a player, so a chooser opens showing
        // that player's name.
        setting.toggleGPGS.isOn = true;
        Assert.True(Run(() => UnityEngine.Object.FindObjectOfType<PopupChooseAccount>() != null));
        PopupChooseAccount choose = UnityEngine.Object.FindObjectOfType<PopupChooseAccount>();
        Assert.Equal("Alice", choose.lbNickname.text);

        // Choosing it signs in again. The wait needs both the return to scene_ui and a successful
        // auth counted after the choice, within 20 seconds.
        choose.OnClickedChooseAccount();
        int before = Auths;
        Assert.True(Run(() => Scene == "scene_ui" && Auths > before, 20));
        Assert.Equal(alice, Me.PlayFabId);
    }
}
