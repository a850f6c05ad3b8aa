// Stand-in for the game server's player store: one in-memory record a player, seeded from player.json.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    /// <summary>What the stand-in server keeps about one player (currencies, progress, clan, shop state).</summary>
    public partial class PlayerState
    {
        public string PlayFabId;
        public string Nickname;
        public string Ticket;
        public int Gold, Gem, Material1, TowerKey, Exp, Level, Rank, RankPoint, BattleStar, TowerLevel, Donation;
        public int WinStreak, WinStreakManual, CountChangedName, AdsReduceChest, AdsViewStreakChest;
        public string ClanId;
        public Dictionary<int, int> AbilityLevels = new Dictionary<int, int>();
        public Dictionary<int, int> CharacterLevels = new Dictionary<int, int>();
        public Dictionary<string, int[]> Items = new Dictionary<string, int[]>(); // instanceId -> level, exp, star, enhance
        public string[] ChestSlots = new string[4];
        public DateTime[] ChestOpenAt = new DateTime[4];
        public Dictionary<int, Opponents> OpponentLists = new Dictionary<int, Opponents>();
        public HashSet<int> Subscriptions = new HashSet<int>();
        public HashSet<string> Purchases = new HashSet<string>();
        public HashSet<string> Claimed = new HashSet<string>();
        public Dictionary<string, DateTime> Boosters = new Dictionary<string, DateTime>();
        public Dictionary<string, DateTime> ShieldCooldowns = new Dictionary<string, DateTime>();
        public Dictionary<string, DateTime> Offers = new Dictionary<string, DateTime>(); // special offer id -> its end
        public Dictionary<string, int> Quests = new Dictionary<string, int>(); // battle-pass quest id -> progress
        public DateTime ShieldUntil, FreeChestAt, MailCooldownUntil;
        public int ValidatedTier = -1, ValidatedLevelPack = -1;
        public string ValidatedOffer;
        public List<SGUPrivateMessage> PrivateLog = new List<SGUPrivateMessage>();

        public class Opponents
        {
            public int Idx, TotalWin;
            public DateTime Refresh;
            public int[] Results = new int[9];
            public int[] Revenges = new int[9];
            public string[] Ids = new string[9];
        }

        /// <summary>A new player from the seed file (player.json beside the server, or GAME_SERVER_PLAYER).</summary>
        public static PlayerState FromSeed(string playFabId)
        {
            string path = Environment.GetEnvironmentVariable("GAME_SERVER_PLAYER");
            if (string.IsNullOrEmpty(path)) path = Path.Combine(AppContext.BaseDirectory, "player.json");
            PlayerState p = File.Exists(path) ? JsonConvert.DeserializeObject<PlayerState>(File.ReadAllText(path)) : new PlayerState();
            p.PlayFabId = playFabId;
            // The currencies a new player starts with are PlayFab's (GO, GE, M1, TK), so client and server agree.
            string pf = Path.Combine(AppContext.BaseDirectory, "PlayFab", "PlayFabSeed.json");
            JToken c = File.Exists(pf) ? JObject.Parse(File.ReadAllText(pf))["NewPlayer"]?["VirtualCurrency"] : null;
            if (c != null) { p.Gold = (int?)c["GO"] ?? 0; p.Gem = (int?)c["GE"] ?? 0; p.Material1 = (int?)c["M1"] ?? 0; p.TowerKey = (int?)c["TK"] ?? 0; }
            p.SeedCollection(File.Exists(pf) ? JObject.Parse(File.ReadAllText(pf))["NewPlayer"] : null);
            if (string.IsNullOrEmpty(p.Nickname)) p.Nickname = "Player_" + playFabId;
            return p;
        }
    }
}
