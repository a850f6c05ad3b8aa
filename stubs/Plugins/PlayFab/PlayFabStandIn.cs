// Stands in for the PlayFab backend: players, title data, catalog and entity files, kept in process and in a local folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;
using PlayFab.SharedModels;

namespace PlayFab
{
    public class PlayFabStandInException : Exception
    {
        public readonly PlayFabError Error;

        public PlayFabStandInException(PlayFabErrorCode code, string message) : base(message)
        {
            Error = new PlayFabError { HttpCode = 400, HttpStatus = "BadRequest", Error = code, ErrorMessage = message };
        }
    }

    /// <summary>
    /// The backend behind PlayFabClientAPI and PlayFabEntityAPI. State lives in memory and is saved to
    /// state.json under Folder (env PLAYFAB_STANDIN_DIR, default &lt;temp&gt;/RalnerexPlayFab) after each change, so
    /// a later run keeps its players; a save writes only the players this process changed, so that processes on one
    /// Folder keep each other's; entity files go to Folder/Files/&lt;entityId&gt;. New players, title data,
    /// catalog and currency recharge rules come from PlayFab/PlayFabSeed.json beside the assembly. Login keys map to
    /// PlayFabIds made from a hash of the key, so they are stable. Callbacks run synchronously, before the
    /// API call returns.
    /// </summary>
    public static class PlayFabStandIn
    {
        public class Player
        {
            public string PlayFabId;
            public string EntityId;
            public string DisplayName;
            public DateTime Created;
            public DateTime? LastLogin;
            public LocationModel Location;
            public Dictionary<string, string> Logins = new Dictionary<string, string>();
            public Dictionary<string, UserDataRecord> UserData = new Dictionary<string, UserDataRecord>();
            public Dictionary<string, UserDataRecord> ReadOnlyData = new Dictionary<string, UserDataRecord>();
            public uint UserDataVersion;
            public uint ReadOnlyDataVersion;
            public List<ItemInstance> Inventory = new List<ItemInstance>();
            public Dictionary<string, int> Currencies = new Dictionary<string, int>();
            public Dictionary<string, DateTime> RechargeClock = new Dictionary<string, DateTime>();
            public Dictionary<string, int> Statistics = new Dictionary<string, int>();
            public int FilesVersion;
            public string PushDeviceToken;
            public List<WriteClientPlayerEventRequest> Events = new List<WriteClientPlayerEventRequest>();
        }

        class State
        {
            public Dictionary<string, string> Logins = new Dictionary<string, string>();
            public Dictionary<string, Player> Players = new Dictionary<string, Player>();
        }

        class Recharge
        {
            public int RechargeMax;
            public int RechargePeriodSeconds;
        }

        class SeedPlayer
        {
            public LocationModel Location;
            public Dictionary<string, int> VirtualCurrency = new Dictionary<string, int>();
            public Dictionary<string, int> Statistics = new Dictionary<string, int>();
            public List<ItemInstance> Inventory = new List<ItemInstance>();
            public Dictionary<string, JToken> ReadOnlyData = new Dictionary<string, JToken>();
            public Dictionary<string, JToken> UserData = new Dictionary<string, JToken>();
        }

        class Seed
        {
            public Dictionary<string, JToken> TitleData = new Dictionary<string, JToken>();
            public string CatalogVersion;
            public List<JObject> Catalog = new List<JObject>();
            public List<TitleNewsItem> News = new List<TitleNewsItem>();
            public Dictionary<string, Recharge> VirtualCurrencyRecharge = new Dictionary<string, Recharge>();
            public SeedPlayer NewPlayer = new SeedPlayer();
        }

        static State state;
        static Seed seed;
        static string loggedId;
        static readonly HashSet<string> changed = new HashSet<string>(); // besides the logged player, players to save

        public static string Folder
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("PLAYFAB_STANDIN_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(Path.GetTempPath(), "RalnerexPlayFab") : dir;
            }
        }

        static string StatePath { get { return Path.Combine(Folder, "state.json"); } }

        /// <summary>
        /// Logs out, forgets every player and deletes the saved state and entity files under Folder.
        /// </summary>
        public static void Reset()
        {
            loggedId = null;
            state = null;
            seed = null;
            changed.Clear();
            if (File.Exists(StatePath)) File.Delete(StatePath);
            foreach (string sub in new[] { "Files", "Uploads", "ServerData", "ServerWrites" })
                if (Directory.Exists(Path.Combine(Folder, sub))) Directory.Delete(Path.Combine(Folder, sub), true);
        }

        public static bool IsLoggedIn { get { return loggedId != null; } }

        public static void Logout()
        {
            loggedId = null;
        }

        // ---- plumbing ----

        internal static PlayFabStandInException Fail(PlayFabErrorCode code, string message)
        {
            return new PlayFabStandInException(code, message);
        }

        internal static void Call<TResult>(string api, PlayFabRequestCommon request, Func<TResult> work, Action<TResult> resultCallback,
            Action<PlayFabError> errorCallback, object customData) where TResult : PlayFabResultCommon
        {
            TResult result = null;
            PlayFabError error = null;
            try { result = work(); }
            catch (PlayFabStandInException e) { error = e.Error; }
            if (error != null)
            {
                error.ApiEndpoint = api;
                error.CustomData = customData;
                if (errorCallback != null) errorCallback(error);
                else Console.WriteLine("[PlayFab] " + error.GenerateErrorReport());
                return;
            }
            result.Request = request;
            result.CustomData = customData;
            if (resultCallback != null) resultCallback(result);
        }

        static readonly object stateGate = new object();

        static State Data
        {
            get
            {
                if (state == null) state = ReadState();
                return state;
            }
        }

        static State ReadState()
        {
            return File.Exists(StatePath) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(StatePath)) : new State();
        }

        static Seed SeedData
        {
            get
            {
                if (seed == null)
                {
                    string path = Path.Combine(AppContext.BaseDirectory, "PlayFab", "PlayFabSeed.json");
                    if (!File.Exists(path))
                        path = Path.Combine(Path.GetDirectoryName(typeof(PlayFabStandIn).Assembly.Location), "PlayFab", "PlayFabSeed.json");
                    seed = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(path));
                }
                return seed;
            }
        }

        /// <summary>
        /// Writes the logged player and the others this process changed into state.json, under a lock of the file, and
        /// keeps every other player and login as the file has them (other processes on the same Folder write them);
        /// this process then holds those too.
        /// </summary>
        internal static void Save()
        {
            lock (stateGate)
            {
                State mine = Data;
                if (loggedId != null) changed.Add(loggedId);
                Directory.CreateDirectory(Folder);
                using (FileLock())
                {
                    State saved = ReadState();
                    foreach (var kv in saved.Logins.Where(kv => changed.Contains(kv.Value)).ToList()) saved.Logins.Remove(kv.Key);
                    foreach (string id in changed)
                    {
                        saved.Players[id] = mine.Players[id];
                        foreach (var login in mine.Players[id].Logins) saved.Logins[login.Key + ":" + login.Value] = id;
                    }
                    File.WriteAllText(StatePath + ".tmp", JsonConvert.SerializeObject(saved, Formatting.Indented));
                    File.Move(StatePath + ".tmp", StatePath, true);
                    state = saved;
                    changed.Clear();
                }
            }
        }

        static FileStream FileLock()
        {
            for (int tries = 0; ; tries++)
            {
                try { return new FileStream(StatePath + ".lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None); }
                catch (IOException) when (tries < 500) { System.Threading.Thread.Sleep(10); }
            }
        }

        /// <summary>PlayFab's server API UpdateUserReadOnlyData, as the game server calls it: sets the player's read-only data records.</summary>
        public static void UpdateUserReadOnlyData(string playFabId, Dictionary<string, string> data)
        {
            // PlayFab's server API is an asynchronous request with result and error callbacks,
            // made under the title's secret key; here the game server's calls are plain
            // synchronous methods that either apply the write at once or queue it (ServerWrite).
            ServerWrite(playFabId, new JObject { ["ReadOnlyData"] = JObject.FromObject(data) });
        }

        /// <summary>
        /// PlayFab's server API GetUserReadOnlyData for one key, as the game server calls it: the value, or null. From
        /// another process, the saved state with the writes still queued for the player.
        /// </summary>
        public static string GetUserReadOnlyData(string playFabId, string key)
        {
            Player p = Saved(playFabId);
            UserDataRecord r;
            return p != null && p.ReadOnlyData.TryGetValue(key, out r) ? r.Value : null;
        }

        /// <summary>
        /// PlayFab's server API GetPlayerCombinedInfo, as the game server reads a player it meets: what Saved gives; for an
        /// id without an account, a new player from the seed (not kept).
        /// </summary>
        public static Player GetPlayerRecord(string playFabId)
        {
            return Saved(playFabId) ?? NewPlayer(playFabId);
        }

        /// <summary>
        /// The player as saved (a signed-in player's every change is saved at once), with the game server's writes still
        /// queued for them; null when unknown.
        /// </summary>
        static Player Saved(string playFabId)
        {
            if (string.IsNullOrEmpty(playFabId)) return null;
            lock (stateGate)
            {
                Player p;
                if (!ReadState().Players.TryGetValue(playFabId, out p)) return null;
                if (File.Exists(ServerWrites(playFabId)))
                    foreach (string line in File.ReadAllLines(ServerWrites(playFabId)))
                        if (line.Trim().Length > 0) Apply(p, JObject.Parse(line));
                return p;
            }
        }

        /// <summary>PlayFab's UpdateUserTitleDisplayName for a player, as the game server calls it on a rename.</summary>
        public static void UpdateUserTitleDisplayName(string playFabId, string displayName)
        {
            ServerWrite(playFabId, new JObject { ["DisplayName"] = displayName });
        }

        /// <summary>The game server's UpdateUserReadOnlyData of some fields inside a read-only value (a JSON object), the rest kept.</summary>
        public static void UpdateUserReadOnlyFields(string playFabId, string key, JObject fields)
        {
            ServerWrite(playFabId, new JObject { ["ReadOnlyFields"] = new JObject { [key] = fields } });
        }

        /// <summary>The game server's mail of the type (MailType) into the player's user data "Inbox" ({"listInboxes":[...]}, each with the next id).</summary>
        public static void AddInbox(string playFabId, int type, string title, string content)
        {
            ServerWrite(playFabId, new JObject { ["Inbox"] = new JObject { ["t"] = type, ["mt"] = title, ["mc"] = content, ["dt"] = DateTime.UtcNow.ToString("o") } });
        }

        /// <summary>PlayFab's server API GrantItemsToUser, as the game server calls it: adds the items to the player's inventory.</summary>
        public static void GrantItems(string playFabId, List<ItemInstance> items)
        {
            ServerWrite(playFabId, new JObject { ["Inventory"] = JArray.FromObject(items) });
        }

        /// <summary>
        /// PlayFab's server API for what the game server keeps of a player's progress, as it writes it after a change: the
        /// virtual currencies, the statistics (UpdatePlayerStatistics) and the custom data of inventory items, each found by
        /// instance id or, for cards and fighters, by item id (UpdateUserInventoryItemCustomData).
        /// </summary>
        public static void UpdatePlayerProgress(string playFabId, Dictionary<string, int> currencies, Dictionary<string, int> statistics, Dictionary<string, Dictionary<string, string>> itemData)
        {
            ServerWrite(playFabId, new JObject { ["Currencies"] = JObject.FromObject(currencies), ["Statistics"] = JObject.FromObject(statistics), ["ItemData"] = JObject.FromObject(itemData) });
        }

        /// <summary>PlayFab's server API RevokeInventoryItem, as the game server calls it: the item leaves the player's inventory.</summary>
        public static void RevokeInventoryItem(string playFabId, string itemInstanceId)
        {
            ServerWrite(playFabId, new JObject { ["Revoke"] = itemInstanceId });
        }

        static string ServerWrites(string playFabId) { return Path.Combine(Folder, "ServerWrites", playFabId + ".json"); }

        /// <summary>
        /// A write of the game server: made at once when this process has that player signed in (a test runs the server in
        /// process), else queued in Folder/ServerWrites/&lt;playFabId&gt;.json for the player's process, which makes it at its
        /// next call (TakeServerWrites), so that one process alone writes the state.
        /// </summary>
        static void ServerWrite(string playFabId, JObject write)
        {
            if (string.IsNullOrEmpty(playFabId)) return;
            lock (stateGate)
            {
                Player p;
                if (loggedId == playFabId && state != null && state.Players.TryGetValue(playFabId, out p))
                {
                    Apply(p, write);
                    Save();
                    return;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(ServerWrites(playFabId)));
                File.AppendAllText(ServerWrites(playFabId), write.ToString(Formatting.None) + "\n");
            }
        }

        static void Apply(Player p, JObject write)
        {
            foreach (var kv in (JObject)write["ReadOnlyData"] ?? new JObject())
                p.ReadOnlyData[kv.Key] = new UserDataRecord { Value = (string)kv.Value, LastUpdated = DateTime.UtcNow, Permission = UserDataPermission.Public };
            if (write["ReadOnlyData"] != null) p.ReadOnlyDataVersion++;
            if (write["Inventory"] != null) p.Inventory.AddRange(write["Inventory"].ToObject<List<ItemInstance>>());
            if (write["Revoke"] != null) p.Inventory.RemoveAll(i => i.ItemInstanceId == (string)write["Revoke"]);
            if (write["DisplayName"] != null) p.DisplayName = (string)write["DisplayName"];
            if (write["Inbox"] is JObject mail)
            {
                UserDataRecord rec;
                JObject inbox = p.UserData.TryGetValue("Inbox", out rec) && !string.IsNullOrEmpty(rec.Value) ? JObject.Parse(rec.Value) : new JObject();
                JArray list = inbox["listInboxes"] as JArray ?? new JArray();
                mail["id"] = list.Select(m => (int?)m["id"] ?? 0).DefaultIfEmpty(0).Max() + 1;
                list.Add(mail);
                inbox["listInboxes"] = list;
                p.UserData["Inbox"] = new UserDataRecord { Value = inbox.ToString(Formatting.None), LastUpdated = DateTime.UtcNow, Permission = UserDataPermission.Private };
                p.UserDataVersion++;
            }
            // Currencies and statistics take the given values outright, unlike PlayFab's server
            // API, which changes a virtual currency only by adding or subtracting an amount.
            foreach (var kv in (JObject)write["Currencies"] ?? new JObject()) p.Currencies[kv.Key] = (int)kv.Value;
            foreach (var kv in (JObject)write["Statistics"] ?? new JObject()) p.Statistics[kv.Key] = (int)kv.Value;
            foreach (var kv in (JObject)write["ItemData"] ?? new JObject())
            {
                ItemInstance item = p.Inventory.FirstOrDefault(i => i.ItemInstanceId == kv.Key) ?? p.Inventory.FirstOrDefault(i => i.ItemId == kv.Key);
                if (item == null) continue;
                if (item.CustomData == null) item.CustomData = new Dictionary<string, string>();
                foreach (var d in (JObject)kv.Value) item.CustomData[d.Key] = (string)d.Value;
            }
            foreach (var kv in (JObject)write["ReadOnlyFields"] ?? new JObject())
            {
                UserDataRecord old;
                JObject value = p.ReadOnlyData.TryGetValue(kv.Key, out old) && !string.IsNullOrEmpty(old.Value) ? JObject.Parse(old.Value) : new JObject();
                value.Merge(kv.Value, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                p.ReadOnlyData[kv.Key] = new UserDataRecord { Value = value.ToString(Formatting.None), LastUpdated = DateTime.UtcNow, Permission = UserDataPermission.Public };
                p.ReadOnlyDataVersion++;
            }
        }

        /// <summary>Makes the game server's queued writes for the logged player (another's stay for their own process).</summary>
        static Player TakeServerWrites(Player p)
        {
            string path = ServerWrites(p.PlayFabId);
            if (p.PlayFabId != loggedId || !File.Exists(path)) return p;
            lock (stateGate)
            {
                string taking = path + "." + Environment.ProcessId;
                try { File.Move(path, taking, true); }
                catch (IOException) { return p; }
                foreach (string line in File.ReadAllLines(taking))
                    if (line.Trim().Length > 0) Apply(p, JObject.Parse(line));
                File.Delete(taking);
                Save();
            }
            return p;
        }

        static T Clone<T>(T value)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
        }

        static string Hash(string text)
        {
            byte[] h = SHA256.HashData(Encoding.UTF8.GetBytes(text));
            return Convert.ToHexString(h, 0, 8);
        }

        static string Text(JToken token)
        {
            return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
        }

        internal static Player Me()
        {
            if (loggedId == null || !Data.Players.ContainsKey(loggedId))
                throw Fail(PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
            return TakeServerWrites(Data.Players[loggedId]);
        }

        /// <summary>The logged player when playFabId is empty or theirs, else that player as saved, with the game server's writes still queued for them (Saved).</summary>
        internal static Player Find(string playFabId)
        {
            Player me = Me();
            if (string.IsNullOrEmpty(playFabId) || playFabId == me.PlayFabId) return me;
            Player p;
            if ((p = Saved(playFabId)) == null && (p = PlayFabServerStandIn.Known(playFabId)) == null) throw Fail(PlayFabErrorCode.AccountNotFound, "User not found");
            return p;
        }

        // ---- accounts ----

        internal static LoginResult Login(string kind, string key, bool? createAccount, GetPlayerCombinedInfoRequestParams info, bool? entity)
        {
            if (string.IsNullOrEmpty(key)) throw Fail(PlayFabErrorCode.InvalidParams, kind + " is missing");
            bool created = false;
            string id;
            Save(); // the accounts other processes made meanwhile
            if (!Data.Logins.TryGetValue(kind + ":" + key, out id))
            {
                if (createAccount != true) throw Fail(PlayFabErrorCode.AccountNotFound, "User not found");
                id = CreatePlayer(kind, key);
                created = true;
            }
            loggedId = id;
            Player p = TakeServerWrites(Data.Players[id]);
            DateTime? previous = p.LastLogin;
            DateTime now = DateTime.UtcNow;
            p.LastLogin = now;
            Save();
            // The session ticket is the PlayFabId joined to a local hash of that id and the login
            // time, unlike PlayFab, whose service issues its own tickets; no call in this stub
            // checks the ticket.
            var result = new LoginResult
            {
                PlayFabId = id,
                SessionTicket = id + "-" + Hash("session:" + id + now.Ticks),
                NewlyCreated = created,
                LastLoginTime = previous,
                InfoResultPayload = Payload(p, info)
            };
            // The entity token is likewise a local hash that nothing in this stub validates, and
            // the entity id comes from a hash of the PlayFabId (NewPlayer), unlike PlayFab, where
            // the service issues both.
            if (entity == true)
                result.EntityToken = new EntityTokenResponse
                {
                    Entity = new EntityKey { Id = p.EntityId, Type = EntityTypes.title_player_account },
                    EntityToken = Hash("entity:" + p.EntityId + now.Ticks),
                    TokenExpiration = now.AddDays(1)
                };
            Console.WriteLine("[PlayFab] login " + kind + " -> " + id + (created ? " (new)" : ""));
            return result;
        }

        static string CreatePlayer(string kind, string key)
        {
            string id = Hash(kind + ":" + key);
            for (int n = 1; Data.Players.ContainsKey(id); n++) id = Hash(kind + ":" + key + "#" + n);
            Player p = NewPlayer(id);
            p.Logins[kind] = key;
            Data.Logins[kind + ":" + key] = id;
            Data.Players[id] = p;
            changed.Add(id);
            return id;
        }

        /// <summary>A new player of that id from the seed: the one new-player seed of PlayFab and the game server.</summary>
        static Player NewPlayer(string id)
        {
            SeedPlayer s = SeedData.NewPlayer;
            var p = new Player
            {
                PlayFabId = id,
                EntityId = Hash("title_player_account:" + id),
                Created = DateTime.UtcNow,
                Location = Clone(s.Location),
                Currencies = new Dictionary<string, int>(s.VirtualCurrency),
                Statistics = new Dictionary<string, int>(s.Statistics),
                Inventory = Clone(s.Inventory)
            };
            foreach (var kv in s.ReadOnlyData) p.ReadOnlyData[kv.Key] = new UserDataRecord { Value = Text(kv.Value), LastUpdated = p.Created, Permission = UserDataPermission.Public };
            foreach (var kv in s.UserData) p.UserData[kv.Key] = new UserDataRecord { Value = Text(kv.Value), LastUpdated = p.Created, Permission = UserDataPermission.Private };
            return p;
        }

        /// <summary>
        /// Attaches another login key to the logged player, replacing its key of that kind. A key owned by
        /// another player is taken from it only with forceLink.
        /// </summary>
        internal static void Link(string kind, string key, bool? forceLink)
        {
            Player me = Me();
            if (string.IsNullOrEmpty(key)) throw Fail(PlayFabErrorCode.InvalidParams, kind + " is missing");
            string owner;
            if (Data.Logins.TryGetValue(kind + ":" + key, out owner) && owner != me.PlayFabId)
            {
                if (forceLink != true) throw Fail(PlayFabErrorCode.LinkedAccountAlreadyClaimed, "Linked account already claimed by another player");
                Data.Players[owner].Logins.Remove(kind);
                changed.Add(owner);
            }
            string old;
            if (me.Logins.TryGetValue(kind, out old)) Data.Logins.Remove(kind + ":" + old);
            me.Logins[kind] = key;
            Data.Logins[kind + ":" + key] = me.PlayFabId;
            Save();
        }

        internal static string SetDisplayName(string name)
        {
            Player me = Me();
            // This stub rejects only an empty name or one that another known player already has
            // (ignoring case), unlike PlayFab, which also rejects display names shorter than 3 or
            // longer than 25 characters.
            if (string.IsNullOrEmpty(name)) throw Fail(PlayFabErrorCode.InvalidParams, "DisplayName is missing");
            if (Data.Players.Values.Any(p => p != me && string.Equals(p.DisplayName, name, StringComparison.OrdinalIgnoreCase)))
                throw Fail(PlayFabErrorCode.NameNotAvailable, "Name not available");
            me.DisplayName = name;
            Save();
            return name;
        }

        // ---- player data ----

        internal static GetPlayerCombinedInfoResultPayload Payload(Player p, GetPlayerCombinedInfoRequestParams q)
        {
            if (q == null) return null;
            TakeServerWrites(p);
            ApplyRecharge(p);
            var r = new GetPlayerCombinedInfoResultPayload();
            if (q.GetUserAccountInfo)
            {
                string v;
                r.AccountInfo = new UserAccountInfo
                {
                    PlayFabId = p.PlayFabId,
                    Created = p.Created,
                    CustomIdInfo = p.Logins.TryGetValue("CustomId", out v) ? new UserCustomIdInfo { CustomId = v } : null,
                    AndroidDeviceInfo = p.Logins.TryGetValue("AndroidDeviceId", out v) ? new UserAndroidDeviceInfo { AndroidDeviceId = v } : null,
                    GoogleInfo = p.Logins.TryGetValue("Google", out v) ? new UserGoogleInfo { GoogleId = v } : null
                };
            }
            if (q.GetPlayerProfile) r.PlayerProfile = Profile(p, q.ProfileConstraints);
            if (q.GetPlayerStatistics)
                r.PlayerStatistics = p.Statistics.Where(kv => q.PlayerStatisticNames == null || q.PlayerStatisticNames.Contains(kv.Key))
                    .Select(kv => new StatisticValue { StatisticName = kv.Key, Value = kv.Value }).ToList();
            if (q.GetUserInventory) r.UserInventory = p.Inventory;
            if (q.GetUserVirtualCurrency)
            {
                r.UserVirtualCurrency = p.Currencies;
                r.UserVirtualCurrencyRechargeTimes = RechargeTimes(p);
            }
            if (q.GetTitleData) r.TitleData = TitleData(q.TitleDataKeys);
            if (q.GetUserData)
            {
                r.UserData = Pick(p.UserData, q.UserDataKeys);
                r.UserDataVersion = p.UserDataVersion;
            }
            if (q.GetUserReadOnlyData)
            {
                r.UserReadOnlyData = Pick(PlayFabServerStandIn.ReadOnlyData(p), q.UserReadOnlyDataKeys);
                r.UserReadOnlyDataVersion = p.ReadOnlyDataVersion;
            }
            return Clone(r);
        }

        static PlayerProfileModel Profile(Player p, PlayerProfileViewConstraints c)
        {
            var m = new PlayerProfileModel { PlayFabId = p.PlayFabId };
            if (c == null || c.ShowDisplayName) m.DisplayName = p.DisplayName;
            if (c != null && c.ShowLocations && p.Location != null) m.Locations = new List<LocationModel> { p.Location };
            return m;
        }

        internal static Dictionary<string, UserDataRecord> Pick(Dictionary<string, UserDataRecord> data, List<string> keys)
        {
            return Clone(data.Where(kv => keys == null || keys.Count == 0 || keys.Contains(kv.Key)).ToDictionary(kv => kv.Key, kv => kv.Value));
        }

        /// <summary>Sets a title data entry (until Reset), as the title's admin would.</summary>
        public static void SetTitleData(string key, string value)
        {
            SeedData.TitleData[key] = new JValue(value);
        }

        internal static Dictionary<string, string> TitleData(List<string> keys)
        {
            return SeedData.TitleData.Where(kv => keys == null || keys.Count == 0 || keys.Contains(kv.Key)).ToDictionary(kv => kv.Key, kv => Text(kv.Value));
        }

        internal static uint UpdateUserData(Dictionary<string, string> data, List<string> keysToRemove, UserDataPermission? permission)
        {
            Player me = Me();
            if (data != null)
                foreach (var kv in data)
                {
                    if (kv.Value == null) me.UserData.Remove(kv.Key);
                    else me.UserData[kv.Key] = new UserDataRecord { Value = kv.Value, LastUpdated = DateTime.UtcNow, Permission = permission ?? UserDataPermission.Private };
                }
            if (keysToRemove != null)
                foreach (string key in keysToRemove) me.UserData.Remove(key);
            me.UserDataVersion++;
            Save();
            return me.UserDataVersion;
        }

        internal static GetUserInventoryResult Inventory()
        {
            Player me = Me();
            ApplyRecharge(me);
            return Clone(new GetUserInventoryResult { Inventory = me.Inventory, VirtualCurrency = me.Currencies, VirtualCurrencyRechargeTimes = RechargeTimes(me) });
        }

        /// <summary>
        /// A recharging currency gains one unit per period up to its max, counted from the last time it was
        /// below the max.
        /// </summary>
        static void ApplyRecharge(Player p)
        {
            DateTime now = DateTime.UtcNow;
            foreach (var kv in SeedData.VirtualCurrencyRecharge)
            {
                int value, period = Math.Max(1, kv.Value.RechargePeriodSeconds);
                p.Currencies.TryGetValue(kv.Key, out value);
                DateTime clock;
                if (value >= kv.Value.RechargeMax || !p.RechargeClock.TryGetValue(kv.Key, out clock)) clock = now;
                int units = (int)((now - clock).TotalSeconds / period);
                if (units > 0)
                {
                    value = Math.Min(kv.Value.RechargeMax, value + units);
                    p.Currencies[kv.Key] = value;
                    clock = value >= kv.Value.RechargeMax ? now : clock.AddSeconds(units * (double)period);
                }
                p.RechargeClock[kv.Key] = clock;
            }
            Save();
        }

        static Dictionary<string, VirtualCurrencyRechargeTime> RechargeTimes(Player p)
        {
            var r = new Dictionary<string, VirtualCurrencyRechargeTime>();
            DateTime now = DateTime.UtcNow;
            foreach (var kv in SeedData.VirtualCurrencyRecharge)
            {
                int value;
                p.Currencies.TryGetValue(kv.Key, out value);
                DateTime next = value >= kv.Value.RechargeMax ? now : p.RechargeClock[kv.Key].AddSeconds(Math.Max(1, kv.Value.RechargePeriodSeconds));
                r[kv.Key] = new VirtualCurrencyRechargeTime { RechargeMax = kv.Value.RechargeMax, RechargeTime = next, SecondsToRecharge = (int)Math.Ceiling((next - now).TotalSeconds) };
            }
            return r;
        }

        internal static List<TitleNewsItem> News(int? count)
        {
            Me();
            return SeedData.News.OrderByDescending(n => n.Timestamp).Take(count ?? 10).ToList();
        }

        internal static List<CatalogItem> Catalog(string version)
        {
            Me();
            if (!string.IsNullOrEmpty(version) && version != SeedData.CatalogVersion) return new List<CatalogItem>();
            return SeedData.Catalog.Select(o =>
            {
                var copy = (JObject)o.DeepClone();
                if (copy["CustomData"] != null) copy["CustomData"] = Text(copy["CustomData"]);
                var item = copy.ToObject<CatalogItem>();
                item.CatalogVersion = SeedData.CatalogVersion;
                return item;
            }).ToList();
        }

        /// <summary>
        /// Players holding the statistic, plus the asked player (0 if missing), ranked by value; the window
        /// of maxResults entries is centred on the asked player.
        /// </summary>
        internal static List<PlayerLeaderboardEntry> LeaderboardAround(string playFabId, string statistic, int? maxResults)
        {
            Player target = Find(playFabId);
            var rows = Data.Players.Values.Where(p => p == target || p.Statistics.ContainsKey(statistic))
                .Select(p => new { p, v = p.Statistics.ContainsKey(statistic) ? p.Statistics[statistic] : 0 })
                .OrderByDescending(r => r.v).ThenBy(r => r.p.PlayFabId, StringComparer.Ordinal).ToList();
            int n = Math.Max(1, Math.Min(maxResults ?? 10, 100));
            int idx = rows.FindIndex(r => r.p == target);
            int start = Math.Max(0, Math.Min(idx - n / 2, rows.Count - n));
            var list = new List<PlayerLeaderboardEntry>();
            for (int i = start; i < rows.Count && i < start + n; i++)
                list.Add(new PlayerLeaderboardEntry
                {
                    PlayFabId = rows[i].p.PlayFabId,
                    DisplayName = rows[i].p.DisplayName,
                    Position = i,
                    StatValue = rows[i].v,
                    Profile = new PlayerProfileModel { PlayFabId = rows[i].p.PlayFabId, DisplayName = rows[i].p.DisplayName }
                });
            return list;
        }

        // ---- entity files ----

        internal static Player FileOwner(EntityModels.EntityKey entity)
        {
            Player me = Me();
            if (entity == null || entity.Id != me.EntityId)
                throw Fail(PlayFabErrorCode.NotAuthorized, "The entity is not the logged player's title player account");
            return me;
        }

        static string FilePath(Player p, string root, string name)
        {
            if (string.IsNullOrEmpty(name) || Path.GetFileName(name) != name) throw Fail(PlayFabErrorCode.InvalidParams, "Bad file name: " + name);
            string dir = Path.Combine(Folder, root, p.EntityId);
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        static string Url(string path)
        {
            // Upload and download URLs in this stub are file: URIs of local paths, unlike PlayFab,
            // which gives HTTP storage URLs; the caller reads or writes the file at that path
            // itself, and finalizing moves it from Uploads to Files.
            return new Uri(path).AbsoluteUri;
        }

        internal static List<EntityModels.InitiateFileUploadMetadata> InitiateUploads(Player p, List<string> names)
        {
            var paths = (names ?? new List<string>()).Select(n => FilePath(p, "Uploads", n)).ToList();
            if (paths.Any(File.Exists)) throw Fail(PlayFabErrorCode.EntityFileOperationPending, "A file operation is already pending");
            foreach (string path in paths) File.WriteAllBytes(path, new byte[0]);
            return paths.Select(path => new EntityModels.InitiateFileUploadMetadata { FileName = Path.GetFileName(path), UploadUrl = Url(path) }).ToList();
        }

        internal static void FinalizeUploads(Player p, List<string> names)
        {
            var paths = (names ?? new List<string>()).Select(n => FilePath(p, "Uploads", n)).ToList();
            if (!paths.All(File.Exists)) throw Fail(PlayFabErrorCode.InvalidParams, "No upload was initiated for a file");
            foreach (string path in paths) File.Move(path, FilePath(p, "Files", Path.GetFileName(path)), true);
            p.FilesVersion++;
            Save();
        }

        internal static void AbortUploads(Player p, List<string> names)
        {
            foreach (string name in names ?? new List<string>())
            {
                string path = FilePath(p, "Uploads", name);
                if (File.Exists(path)) File.Delete(path);
            }
        }

        internal static void DeleteFiles(Player p, List<string> names)
        {
            foreach (string name in names ?? new List<string>())
            {
                string path = FilePath(p, "Files", name);
                if (File.Exists(path)) File.Delete(path);
            }
            p.FilesVersion++;
            Save();
        }

        /// <summary>The player's stored files, oldest first, keyed by file name.</summary>
        internal static Dictionary<string, EntityModels.GetFileMetadata> Files(Player p)
        {
            var r = new Dictionary<string, EntityModels.GetFileMetadata>();
            string dir = Path.Combine(Folder, "Files", p.EntityId);
            if (!Directory.Exists(dir)) return r;
            foreach (var f in new DirectoryInfo(dir).GetFiles().OrderBy(f => f.LastWriteTimeUtc))
                r[f.Name] = new EntityModels.GetFileMetadata
                {
                    FileName = f.Name,
                    DownloadUrl = Url(f.FullName),
                    Size = (int)f.Length,
                    LastModified = f.LastWriteTimeUtc,
                    Checksum = Convert.ToHexString(MD5.HashData(File.ReadAllBytes(f.FullName)))
                };
            return r;
        }
    }
}
