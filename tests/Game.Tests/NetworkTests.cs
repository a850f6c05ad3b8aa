/*
 * Tests SGUNet against a local game server, started with port 0 and its actual port read back from
 * server.Port. Each test builds SGUNet as the login scene does, with the backup host and port
 * pointing at that server. It then signs in to PlayFab with a custom id, fills PlayerMe,
 * matchmakes and connects. OnAuthServer adds one to auths on each successful auth, and tests poll
 * that count in real time to know when a connection or reconnection is done. Log messages are
 * collected for asserts, and Dispose unhooks the log handler before ending the server.
 */
using System;
using System.Collections.Generic;
using GameServerStandIn;
using LiteNetLib;
using PlayFab;
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using UnityEngine;
using Xunit;

/// <summary>SGUNet against the game-server stand-in (connect and auth, reconnect, a request round trip, the request table's rules).</summary>
public class NetworkTests : IDisposable
{
    readonly GameServer server = new GameServer();
    readonly SGUNet net;
    readonly List<string> log = new List<string>();
    /// <summary>
    /// Counts successful auths only; failed ones are ignored by the handler.
    /// </summary>
    int auths;

    public NetworkTests()
    {
        EngineHost.Reset();
        PlayFabStandIn.Reset();
        server.Start(0);
        // The port is published before SGUNet is created.
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.Port.ToString());
        // As scene_login builds it (stubs/Player/Scenes/scene_login.scene); the backup server is this test's server.
        net = new GameObject("SGUNet").AddComponent<SGUNet>();
        net.buildVersion = Application.version;
        net.serverEnv = SGUNet.ServerEnvironment.REAL;
        net.backupHost = "127.0.0.1";
        net.backupPort = server.Port;
        net.OnAuthServer += ok => { if (ok) auths++; };
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        PlayerRun.End(server);
    }

    void OnLog(string message, string stack, LogType type) { log.Add(message); }

    static bool Run(Func<bool> done, double seconds = 4) => RealTime.Run(done, seconds);

    /// <summary>The PlayFab sign-in as GameAuthenUI.DoConnectPlayFabSuccess takes it: ids on SGUNet, PlayerMe filled.</summary>
    string SignIn()
    {
        SGConfigManager.LoadAllConfigLocal(); // DownloadAssetUI does it before the login
        LoginResult login = null;
        // The result is read on the next line, so this relies on the callback having already run.
        PFAuthManager.LoginWithCustomID("net-tests", r => login = r, null);
        net.PlayFabId = login.InfoResultPayload.AccountInfo.PlayFabId;
        net.SessionTicket = login.SessionTicket;
        // PlayerMe starts with an empty nickname, and GetPlayerCombinedInfo fills the rest from
        // the login payload.
        Singleton<SGPlayersManager>.Instance.CreatePlayerMe(net.PlayFabId, "");
        SGPlayersManager.PlayerMe.GetPlayerCombinedInfo(login.InfoResultPayload);
        return net.PlayFabId;
    }

    /// <summary>GameAuthenUI.MatchMakeServer's answer handling: the server found by Matchmake, then connect.</summary>
    void Matchmake()
    {
        // StartNewIfNoneFound is false, so only a server that already runs is used. ServerPort ??
        // net.port keeps the configured port when the answer has none.
        PlayFabClientAPI.Matchmake(new MatchmakeRequest { BuildVersion = net.buildVersion, GameMode = net.GameMode, Region = Region.USCentral, StartNewIfNoneFound = false }, res =>
        {
            net.GameServerAuthTicket = res.Ticket; net.LobbyId = res.LobbyID;
            net.host = res.ServerPublicDNSName; net.port = res.ServerPort ?? net.port;
            net.ConnectNetworkClient();
        }, null);
    }

    string Connect()
    {
        string id = SignIn(); Matchmake();
        // Waits for the first auth, so Connect must be the test's first connection.
        Assert.True(Run(() => auths == 1));
        return id;
    }

    [Fact]
    public void ConnectsToMatchmadeServerAndAuthenticatesWithTicket()
    {
        string id = Connect();
        Assert.True(net.IsConnected);
        // The matchmade host and port are the local server's.
        Assert.Equal(("127.0.0.1", server.Port), (net.host, net.port));
        // The server recorded the same ticket the client authenticated with.
        Assert.Equal(net.GameServerAuthTicket, server.Player(id).Ticket);
    }

    [Fact]
    public void WithNoServerShowsDisconnectAndRetriesUntilOneAnswers()
    {
        int port = server.Port;
        // The port is kept so a later server can take it.
        server.Stop();
        DisconnectInfo? lost = null;
        net.OnDisconnected += d => lost = d;
        SignIn();
        net.InitNetwork();
        net.Network.MaxConnectAttempts = 2; Matchmake(); // the library's 10 tries of 0.5 s, shortened
        // The first round of attempts fails with ConnectionFailed.
        Assert.True(Run(() => lost != null));
        Assert.Equal(DisconnectReason.ConnectionFailed, lost.Value.Reason);
        var later = new GameServer();
        // The client's retry must find the new server on the old port and authenticate within 8
        // seconds. That server is stopped in finally because Dispose ends only the first one.
        later.Start(port);
        try { Assert.True(Run(() => auths == 1, 8)); }
        finally { later.Stop(); }
    }

    [Fact]
    public void DroppedConnectionResumesAndReauthenticatesWithAuthRetry()
    {
        string id = Connect();
        net.Network.DisconnectTimeout = 1000; // 10 s in the game
        // Dropped on the server side only; the client notices, reconnects and authenticates a
        // second time.
        server.Drop(id);
        Assert.True(Run(() => auths == 2, 8));
        Assert.True(net.IsConnected);
        Assert.Contains("Reconnect success!", log); // the AuthRetryResponse branch
    }

    [Fact]
    public void AuthPingTellsWhetherTheServerStillKnowsTheConnection()
    {
        string id = Connect();
        var results = new List<bool>();
        // Each check has a 2-second limit, and results arrive in order: true while the server
        // knows the connection, false after the drop.
        net.PingCheckAuth(net.host, net.port, results.Add, 2f);
        Assert.True(Run(() => results.Count == 1));
        server.Drop(id);
        net.PingCheckAuth(net.host, net.port, results.Add, 2f);
        Assert.True(Run(() => results.Count == 2));
        Assert.Equal(new[] { true, false }, results);
    }

    [Fact]
    public void BuyGoldAnswersNewBalancesAndPlayerMeHoldsThem()
    {
        string id = Connect();
        PlayerProperty me = SGPlayersManager.PlayerMe.Property;
        (int gold, int gem) start = (me.Gold, me.Gem); // from PlayFab's seed; the server's new player has the same
        Assert.Equal(start, (server.Player(id).Gold, server.Player(id).Gem));
        var item = SGConfigManager.configGoldShop.GetConfigById(1);
        BuyGoldResponse got = null;
        net.Request<BuyGoldResponse>(new BuyGoldRequest(1), (res, state, unit) => got = res);
        Assert.True(Run(() => got != null));
        Assert.Equal(ErrorCode.OK, got.ErrorCode);
        // Gold rises by the item's goldReward and gems fall by its gemPrice, and PlayerMe then
        // holds the response's values.
        Assert.Equal((start.gold + item.goldReward, start.gem - item.gemPrice), (got.newUserGold, got.newUserGem));
        Assert.Equal((got.newUserGold, got.newUserGem), (me.Gold, me.Gem));
    }

    [Fact]
    public void BuyGoldWithTooFewGemsAnswersErrorAndChangesNothing()
    {
        string id = Connect();
        PlayerProperty me = SGPlayersManager.PlayerMe.Property;
        (int gold, int gem) start = (me.Gold, me.Gem);
        // Item 3 must cost more gems than the seeded player has, or NOT_ENOUGH_GEM would not be
        // reached.
        Assert.True(start.gem < SGConfigManager.configGoldShop.GetConfigById(3).gemPrice);
        BuyGoldResponse got = null;
        net.Request<BuyGoldResponse>(new BuyGoldRequest(3), (res, state, unit) => got = res);
        Assert.True(Run(() => got != null));
        Assert.Equal(ErrorCode.NOT_ENOUGH_GEM, got.ErrorCode);
        Assert.Equal(start, (me.Gold, me.Gem));
        Assert.Equal(start, (server.Player(id).Gold, server.Player(id).Gem));
    }

    [Fact]
    public void UnansweredRequestTimesOutAndFreesItsType()
    {
        server.Drop(Connect()); // the client still holds the connection, nobody answers
        int gem = SGPlayersManager.PlayerMe.Property.Gem;
        SGURequestUnit.State? state = null; BuyGoldResponse got = null;
        // With a 0.5 s timeout, the BUY_GOLD type counts as processing from the send until the
        // timeout.
        net.Request<BuyGoldResponse>(new BuyGoldRequest(1), (res, s, unit) => { got = res; state = s; }, timeOut: 0.5f);
        Assert.True(net.IsProcessingRequest(RequestType.BUY_GOLD));
        Assert.True(Run(() => state != null, 2));
        Assert.Equal(SGURequestUnit.State.Timeout, state);
        // On timeout the callback still gets a response, with a code other than OK, and the type
        // is freed.
        Assert.NotEqual(ErrorCode.OK, got.ErrorCode);
        Assert.False(net.IsProcessingRequest(RequestType.BUY_GOLD));
        Assert.Equal(gem, SGPlayersManager.PlayerMe.Property.Gem);
    }

    [Fact]
    public void OnlyOneRequestOfATypeIsPending()
    {
        Connect();
        int answers = 0, gem = SGPlayersManager.PlayerMe.Property.Gem, price = SGConfigManager.configGoldShop.GetConfigById(1).gemPrice;
        net.Request<BuyGoldResponse>(new BuyGoldRequest(1), (res, s, unit) => answers++);
        net.Request<BuyGoldResponse>(new BuyGoldRequest(1), (res, s, unit) => answers++); // not sent, never answered
        Assert.True(Run(() => answers == 1));
        // Waits another 0.5 s to show the second call is not answered late either.
        Run(() => false, 0.5);
        Assert.Equal(1, answers);
        // Only one price was taken.
        Assert.Equal(gem - price, SGPlayersManager.PlayerMe.Property.Gem);
        net.Request<BuyGoldResponse>(new BuyGoldRequest(1), (res, s, unit) => answers++); // the type is free again
        Assert.True(Run(() => answers == 2));
        // A request sent after the first answer goes through, for a total of two prices.
        Assert.Equal(gem - 2 * price, SGPlayersManager.PlayerMe.Property.Gem);
    }
}
