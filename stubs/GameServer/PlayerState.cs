// Stand-in for the game server's player store: one in-memory record a player, started from the player's PlayFab record.
using System;
using System.Collections.Generic;
using System.Linq;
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
        public int WinStreak, WinStreakManual, CountChangedName, AdsReduceChest, AdsViewStreakChest, Win, MatchPlayed;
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
        public Dictionary<int, int[]> CharacterStats = new Dictionary<int, int[]>(); // fighter id -> matches, wins
        public Dictionary<int, int> AbilityStats = new Dictionary<int, int>(); // ability id -> matches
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

        /// <summary>
        /// A player as PlayFab holds them (PlayFabStandIn.GetPlayerRecord: a new player's record for an id without an
        /// account): display name, currencies, statistics, items and their levels, what is equipped, COMMON's chest slots,
        /// counts and profile statistics, and the battle pass's quest progress.
        /// </summary>
        public static PlayerState FromPlayFab(string playFabId)
        {
            PlayFab.PlayFabStandIn.Player r = PlayFab.PlayFabStandIn.GetPlayerRecord(playFabId);
            int C(string key) => r.Currencies.TryGetValue(key, out int v) ? v : 0;
            int S(string key) => r.Statistics.TryGetValue(key, out int v) ? v : 0;
            JObject Data(string key) => r.ReadOnlyData.TryGetValue(key, out var d) && !string.IsNullOrEmpty(d.Value) ? JObject.Parse(d.Value) : new JObject();
            JObject common = Data("COMMON");
            PlayerState p = new PlayerState
            {
                PlayFabId = playFabId, Nickname = r.DisplayName, Gold = C("GO"), Gem = C("GE"), Material1 = C("M1"), TowerKey = C("TK"),
                Level = S("level"), Exp = S("exp"), Rank = S("rank"), RankPoint = S("rankPoint"), BattleStar = S("battleStar"), TowerLevel = S("towerLevel"),
                Donation = S("donation"), AdsReduceChest = S("Ads_ReduceTimeChest"), AdsViewStreakChest = S("Ads_ViewStreakChest"), Win = S("win"), MatchPlayed = S("MatchPlayed"),
                WinStreak = (int?)common["cws"] ?? 0, WinStreakManual = (int?)common["cwsm"] ?? 0, CountChangedName = (int?)common["ccn"] ?? 0,
            };
            p.SeedCollection(new JObject { ["Inventory"] = JArray.FromObject(r.Inventory), ["ReadOnlyData"] = new JObject { ["COMMON"] = common } });
            JToken slots = common["chestSlots"];
            for (int i = 0; i < p.ChestSlots.Length && i < (slots?.Count() ?? 0); i++)
                if ((int?)slots[i]["c"] == 1) p.ChestOpenAt[i] = ((DateTime)slots[i]["t"]).ToUniversalTime(); // a started countdown's end
            foreach (JToken s in common["charactersStat"] ?? new JArray()) p.CharacterStats[(int)s["id"]] = new[] { (int)s["c"], (int)s["w"] };
            foreach (JToken s in common["abilitiesStat"] ?? new JArray()) p.AbilityStats[(int)s["id"]] = (int)s["c"];
            foreach (string key in new[] { "ItemEquipped", "AbilityEquipped", "CharacterEquipped" })
                if (r.ReadOnlyData.TryGetValue(key, out var e)) p.Equipped[key] = e.Value;
            foreach (JToken q in Data("BattlePassQuest").SelectTokens("$..DataQuest[*]")) p.Quests[(string)q["id"]] = (int?)q["c"] ?? 0;
            // The items this server granted are numbered on from the last one.
            foreach (var item in r.Inventory)
                if ((item.ItemInstanceId ?? "").StartsWith(playFabId + "-") && int.TryParse(item.ItemInstanceId.Substring(playFabId.Length + 1), out int n)) p.itemCounter = Math.Max(p.itemCounter, n);
            if (string.IsNullOrEmpty(p.Nickname)) p.Nickname = "Player_" + playFabId;
            return p;
        }

        /// <summary>A player names themselves through PlayFab (ChangeNameController), not this server: the name is taken from there once set.</summary>
        public void TakePlayFabName()
        {
            if (Nickname == "Player_" + PlayFabId) Nickname = PlayFab.PlayFabStandIn.GetPlayerRecord(PlayFabId).DisplayName ?? Nickname;
        }
    }
}
