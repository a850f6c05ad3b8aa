// Stand-in for the game server's process: `dotnet run --project stubs/GameServer` (port: GAME_SERVER_PORT, default 9000).
using System;
using System.Threading;

namespace GameServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out int p) ? p : 9000;
            GameServer server = new GameServer();
            server.Start(port);
            new Thread(GameServer.LoadSharedConfigs) { IsBackground = true }.Start(); // the tables take seconds to read
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            stop.WaitOne();
            server.Stop();
        }
    }
}
