/*
 * Follows the player's start through the real scenes, with a local game server. Configs are
 * cleared and reloaded, then PlayFab sign-in reaches the main menu. A title-data status stops an
 * existing account's login with its localized message. Choosing a Google-found account signs in
 * again as that account, and a second authentication of the same account from another connection
 * logs the first out. Run waits in real-time frames and can poll another network endpoint on each
 * frame.
 */
using System;
using System.Linq;
using System.Reflection;
using GameServerStandIn;
using I2.Loc;
using LiteNetLib;
using LiteNetLib.Utils;
using PlayFab;
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The player's start from the boot scene to scene_ui, account switch, forced logout.</summary>
public class LoginFlowTests : PlayerRunTests
{

    static bool Run(Func<bool> done, double seconds = 8, Action eachFrame = null) => RealTime.Run(done, seconds, eachFrame);

    static FieldInfo[] ConfigTables => typeof(SGConfigManager).GetFields(BindingFlags.Public | BindingFlags.Static)
        .Where(f => typeof(ISGConfigDataTable).IsAssignableFrom(f.FieldType)).ToArray();

    [Fact]
    public void StartLoadsConfigsSignsInAndReachesMainMenuWithPlayerMe()
    {
        // Every table field is nulled, so the start must load them all again.
        foreach (FieldInfo f in ConfigTables) f.SetValue(null, null);

        StartToMainMenu();

        foreach (FieldInfo f in ConfigTables)
            Assert.True(((System.Collections.IList)f.FieldType.GetField("Records").GetValue(f.GetValue(null))).Count > 0, f.Name);
        // The start keeps a device id in PlayerPrefs under CustomUID.
        string id = PlayerPrefs.GetString("CustomUID");
        Assert.False(string.IsNullOrEmpty(id));
        Assert.Equal(Net.PlayFabId, SGPlayersManager.PlayerMe.PlayFabId);
        // The new account starts with 1000 gold.
        Assert.Equal(1000, SGPlayersManager.PlayerMe.Property.Gold);
        // Net points at the local server's port.
        Assert.Equal(("127.0.0.1", server.Port), (Net.host, Net.port));
        // The server holds the same auth ticket the client sent.
        Assert.Equal(Net.GameServerAuthTicket, server.Player(Net.PlayFabId).Ticket);
        Assert.NotNull(MainMenuUI.instance);
    }

    [Theory]
    [InlineData("{\"maintain\":1,\"clientVersion\":\"0.0.8\",\"serverVersion\":\"\"}", "UI_SERVER_MAINTENANCE")]
    [InlineData("{\"maintain\":0,\"clientVersion\":\"0.0.9\",\"serverVersion\":\"\"}", "UI_OLD_VERSION")]
    public void TitleDataStatusStopsTheLoginOfAnExistingAccountWithItsMessage(string status, string term)
    {
        PlayerPrefs.SetString("CustomUID", "device-1");
        // A device id and an existing account are set up before boot, so this is an existing
        // account's login.
        PFAuthManager.LoginWithCustomID("device-1", null, null);
        PlayFabStandIn.SetTitleData("GameStatus", status);

        EngineHost.LoadScene("scene_boot");
        Assert.True(Run(() => UIMessageBox.isShown));
        // One more second of frames, to catch any later scene change before checking the scene
        // stayed on login.
        Run(() => false, 1);

        Assert.Equal("scene_login", Scene);
        Assert.Equal(LocalizationManager.GetTranslation(term), UIManager.messageBox.contentMessage.text);
        // The sign-in screen stays hidden behind the message.
        Assert.False(UnityEngine.Object.FindObjectOfType<GameAuthenUI>(true).gameObject.activeSelf);
        Assert.Null(Net.LobbyId); // no matchmaking, no game server
        UIManager.messageBox.OnBtnClick(1); // its OK button
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void GoogleNotSignedInKeepsTheAccountAndChoosingAnotherAccountSignsInAsIt()
    {
        StartToMainMenu();
        string first = Net.PlayFabId, device = PlayerPrefs.GetString("CustomUID");
        bool? google = null;
        ManualSingletonMono<GPGSUtils>.Instance.Connect(ok => google = ok);
        // With no Google account signed in, Connect reports false and the PlayFab session stays.
        Assert.False(google);
        Assert.True(PlayFabClientAPI.IsClientLoggedIn());
        Assert.Equal(first, SGPlayersManager.PlayerMe.PlayFabId);

        // Another account, found through a Google sign-in (as GPGSUtils.LoginGPGS would): PlayFab is now signed in as it.
        LoginResult other = null;
        // Signs in another account directly with a Google server auth code, creating the account
        // if needed.
        PlayFabClientAPI.LoginWithGoogleAccount(new LoginWithGoogleAccountRequest { ServerAuthCode = "google-2", CreateAccount = true,
            InfoRequestParameters = PFAuthManager.loginInfoRequestParams }, r => other = r, null);
        var popup = new GameObject("PopupChooseAccount").AddComponent<PopupChooseAccount>();
        popup.OnShow(new ChooseAccountInfo { playFabId = other.PlayFabId, displayName = "Two", authType = GameAuthType.GOOGLE_PLAY, payload = other.InfoResultPayload });

        popup.OnClickedChooseAccount();

        Assert.Equal("scene_login", Scene);
        // Auths counts authentications, so seeing it rise shows the game server took the new
        // account.
        int before = Auths;
        Assert.True(Run(() => Scene == "scene_ui" && Auths > before));
        // The device id is kept across the account switch.
        Assert.Equal(device, PlayerPrefs.GetString("CustomUID"));
        Assert.Equal(other.PlayFabId, SGPlayersManager.PlayerMe.PlayFabId);
        Assert.NotEqual(first, other.PlayFabId);
    }

    [Fact]
    public void SignInElsewhereDropsCredentialsAndReturnsToLogin()
    {
        StartToMainMenu();
        string id = Net.PlayFabId;
        DisconnectInfo? lost = null;
        Net.OnDisconnected += d => lost = d;

        // The same account authenticates from another device.
        var listener = new EventBasedNetListener();
        // A second LiteNetLib client that authenticates as the same PlayFab id once it is
        // connected.
        var device = new NetManager(listener);
        listener.PeerConnectedEvent += peer =>
        {
            LiteMessage msg = new AuthTicketRequest(id, "other-device", "lobby", false).GetRequestData();
            var w = new NetDataWriter();
            // Writes the frame: the short 1001, the message id, the PlayFab id, then the payload
            // with its length.
            w.Put((short)1001); w.Put(msg.id); w.Put(id); w.PutBytesWithLength(msg.data);
            peer.Send(w, DeliveryMethod.ReliableOrdered);
        };
        device.Start();
        device.Connect("127.0.0.1", server.Port, GameServer.ConnectionKey);
        // The second client's events are polled each frame so its connect handler runs; Stop in
        // finally closes it even when the wait fails.
        try { Assert.True(Run(() => lost != null, 5, device.PollEvents)); }
        finally { device.Stop(); }

        Assert.Equal("Oops Network Error. Someone Logged Your Account", UIManager.messageBox.contentMessage.text);
        UIManager.messageBox.OnBtnClick(1); // its OK button
        // The first session's PlayFab sign-in is dropped.
        Assert.False(PlayFabClientAPI.IsClientLoggedIn());
        Assert.True(Run(() => Scene == "scene_login", 2));
    }
}
