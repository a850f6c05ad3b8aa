using System;
using GameServerStandIn;
using PlayFab;
using UnityEngine;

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
        PlayFabStandIn.Reset();
        PlayerPrefs.DeleteAll();
        server.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.Port.ToString());
    }

    public static void End(GameServer server)
    {
        EngineHost.Reset();
        server.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
    }
}
