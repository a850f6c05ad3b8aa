// Stands in for PlayFab's server API as the game's server uses it: a player's read-only data that the game server writes
// (the battle logs "AttackLog"/"DefenseLog"), and the lookup of a player's entity files for a download link.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>
    /// The game server runs in its own process, so what it writes goes to PlayFabStandIn.Folder/ServerData/&lt;PlayFabId&gt;.json
    /// (one file a player, key to value) and the client's reads of read-only data take it from there. An id the game server
    /// wrote data for (an opponent without an account) can be read like a player.
    /// </summary>
    public static class PlayFabServerStandIn
    {
        static readonly object gate = new object();

        static string DataPath(string playFabId)
        {
            return Path.Combine(PlayFabStandIn.Folder, "ServerData", string.Concat((playFabId ?? "").Split(Path.GetInvalidFileNameChars())) + ".json");
        }

        static Dictionary<string, UserDataRecord> Read(string playFabId)
        {
            string path = DataPath(playFabId);
            for (int tries = 0; ; tries++)
            {
                try { return File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, UserDataRecord>>(File.ReadAllText(path)) : new Dictionary<string, UserDataRecord>(); }
                catch (IOException) when (tries < 20) { System.Threading.Thread.Sleep(10); }
            }
        }

        /// <summary>Server API UpdateUserReadOnlyData for one key: the new value is made from the old one (null when unset).</summary>
        public static void UpdateReadOnlyData(string playFabId, string key, Func<string, string> update)
        {
            lock (gate)
            {
                Dictionary<string, UserDataRecord> data = Read(playFabId);
                UserDataRecord old;
                data.TryGetValue(key, out old);
                data[key] = new UserDataRecord { Value = update(old != null ? old.Value : null), LastUpdated = DateTime.UtcNow, Permission = UserDataPermission.Public };
                string path = DataPath(playFabId);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path + ".tmp", JsonConvert.SerializeObject(data));
                File.Move(path + ".tmp", path, true);
            }
        }

        /// <summary>The player's read-only data with what the game server wrote for them.</summary>
        internal static Dictionary<string, UserDataRecord> ReadOnlyData(PlayFabStandIn.Player p)
        {
            var all = new Dictionary<string, UserDataRecord>(p.ReadOnlyData);
            foreach (var kv in Read(p.PlayFabId)) all[kv.Key] = kv.Value;
            return all;
        }

        /// <summary>An id that has no account but data the game server wrote for it; null otherwise.</summary>
        internal static PlayFabStandIn.Player Known(string playFabId)
        {
            return File.Exists(DataPath(playFabId)) ? new PlayFabStandIn.Player { PlayFabId = playFabId, EntityId = playFabId } : null;
        }

        /// <summary>
        /// The download URL of the player's entity file named for the replay id (FilesReplayManager: "&lt;group&gt;_&lt;id&gt;_&lt;id&gt;");
        /// the saved players are read afresh, as the client's process keeps them. Null when there is none.
        /// </summary>
        public static string FindFileUrl(string playFabId, int replayId)
        {
            string statePath = Path.Combine(PlayFabStandIn.Folder, "state.json");
            if (!File.Exists(statePath)) return null;
            JToken player = JObject.Parse(File.ReadAllText(statePath))["Players"]?[playFabId ?? ""];
            string entityId = (string)player?["EntityId"];
            string dir = Path.Combine(PlayFabStandIn.Folder, "Files", entityId ?? "");
            if (entityId == null || !Directory.Exists(dir)) return null;
            FileInfo file = new DirectoryInfo(dir).GetFiles().FirstOrDefault(f => f.Name.Split('_').Skip(1).Contains(replayId.ToString()));
            return file != null ? new Uri(file.FullName).AbsoluteUri : null;
        }
    }
}
