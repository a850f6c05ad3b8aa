using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using LiteNetLib;
using LiteNetLib.Utils;
using PlayFab;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// A fresh start of the game, as the player makes it, against the game-server stand-in in process: the player's scenes,
/// a reset engine, PlayFab and device, and the server on a free port, which Matchmake then answers.
/// </summary>
static class PlayerRun
{
    public static void Begin(GameServer server)
    {
        Program.RegisterScenes();
        EngineHost.Reset();
        NewProcessSingletons();
        PlayFabStandIn.Reset();
        PlayerPrefs.DeleteAll();
        server.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.Port.ToString());
    }

    /// <summary>The game's plain singletons (Singleton&lt;T&gt;) as a new process has them: none made yet.</summary>
    public static void NewProcessSingletons()
    {
        foreach (Type t in typeof(MatchTypeManager).Assembly.GetTypes())
            if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
                t.BaseType.GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
    }

    public static void End(GameServer server)
    {
        EngineHost.Reset();
        server.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
    }
}

/// <summary>
/// A test class whose tests each start the game as the player does (PlayerRun) against a server of their own, and keep
/// what the game logs.
/// </summary>
public abstract class PlayerRunTests : IDisposable
{
    readonly OwnFolders folders;
    protected readonly GameServer server;
    protected readonly List<string> log = new List<string>();

    protected PlayerRunTests(bool ownFolders = false)
    {
        if (ownFolders) folders = new OwnFolders();
        server = new GameServer();
        PlayerRun.Begin(server);
        Application.logMessageReceived += OnLog;
    }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        PlayerRun.End(server);
        folders?.Dispose();
    }

    void OnLog(string message, string stack, LogType type) { lock (log) log.Add(message); }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static PlayerMeModel Me => SGPlayersManager.PlayerMe;
    protected static SGUNet Net => ManualSingletonMono<SGUNet>.Instance;
    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>(true);

    /// <summary>How many times the game server's auth has answered.</summary>
    protected int Auths { get { lock (log) return log.Count(m => m == "Auth Success!"); } }

    /// <summary>As the player starts: the boot scene, sign-in, on to scene_ui with the game server's auth answered again;
    /// then the menu's first frame.</summary>
    protected void StartToMainMenu(double seconds = 20)
    {
        int before = Auths;
        EngineHost.LoadScene("scene_boot");
        Assert.True(RealTime.Run(() => Scene == "scene_ui" && Auths > before, seconds), "stuck in " + Scene);
        EngineHost.Step();
    }
}

/// <summary>
/// PlayFab's and the device's folders of a test class's own, made when the class's instance is (a next sign-in reads
/// them again, and other runs on the machine share the defaults); Dispose puts the run's own back and deletes them.
/// </summary>
sealed class OwnFolders : IDisposable
{
    readonly string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "RalnerexTests-" + Guid.NewGuid().ToString("N"));
    readonly string runPlayFabDir = Environment.GetEnvironmentVariable("PLAYFAB_STANDIN_DIR");
    readonly string runDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");

    public OwnFolders()
    {
        Environment.SetEnvironmentVariable("PLAYFAB_STANDIN_DIR", System.IO.Path.Combine(folder, "pf"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", System.IO.Path.Combine(folder, "device"));
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("PLAYFAB_STANDIN_DIR", runPlayFabDir);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", runDataPath);
        if (System.IO.Directory.Exists(folder)) System.IO.Directory.Delete(folder, true);
    }
}

/// <summary>A second player's bare connection: it authenticates, sends requests and chat, and keeps what it receives.</summary>
sealed class Peer : IDisposable
{
    readonly EventBasedNetListener listener = new EventBasedNetListener();
    readonly NetManager net;
    readonly NetPeer peer;
    readonly string id;
    readonly List<(short cmd, int type, string text)> got = new List<(short, int, string)>();

    public Peer(int port, string playFabId)
    {
        id = playFabId;
        net = new NetManager(listener);
        listener.NetworkReceiveEvent += (p, r, ch, dm) =>
        {
            short cmd = r.GetShort();
            got.Add(cmd >= 1200 ? (cmd, 0, r.GetString()) : (cmd, r.GetInt(), cmd == 1001 ? r.GetInt().ToString() : null));
        };
        net.Start();
        peer = net.Connect("127.0.0.1", port, GameServer.ConnectionKey);
        RealTime.Run(() => peer.ConnectionState == ConnectionState.Connected, 3, Poll);
        Send(new AuthTicketRequest(id, "ticket-" + id, "lobby", false));
    }

    public void Poll() => net.PollEvents();

    public void Send(SGUBaseRequest request)
    {
        LiteMessage msg = request.GetRequestData();
        var w = new NetDataWriter();
        w.Put((short)1001); w.Put(msg.id); w.Put(id); w.PutBytesWithLength(msg.data);
        peer.Send(w, DeliveryMethod.ReliableOrdered);
    }

    public void Chat(short cmd, string json)
    {
        var w = new NetDataWriter();
        w.Put(cmd); w.Put(json);
        peer.Send(w, DeliveryMethod.ReliableOrdered);
    }

    public bool Replied(RequestType type, ErrorCode error = ErrorCode.OK) => got.Any(g => g.cmd == 1001 && g.type == (int)type && g.text == ((int)error).ToString());
    public bool Pushed(MessageFromServerType type) => got.Any(g => g.cmd == 1002 && g.type == (int)type);
    public IEnumerable<string> Chats(short cmd) => got.Where(g => g.cmd == cmd).Select(g => g.text).ToList();

    public void Dispose() => net.Stop();
}
