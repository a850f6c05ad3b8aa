// Stand-in for the game server's saving of a player's progress to PlayFab (its server API): what changed of the
// currencies, statistics, item levels and COMMON's chest slots, win streaks and profile statistics it keeps is written,
// so that the player's next sign-in (and the server's next start) shows it.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public partial class PlayerState
    {
        /// <summary>What was last written to PlayFab: currencies, statistics, items and COMMON's fields, each a name and its values.</summary>
        internal Dictionary<string, string> Saved = new Dictionary<string, string>();
    }

    public partial class GameServer
    {
        /// <summary>Writes to PlayFab each player's currencies, statistics and items that changed since the last write.</summary>
        private void SaveProgress()
        {
            foreach (PlayerState p in players.Values)
            {
                var currencies = new Dictionary<string, int> { ["GO"] = p.Gold, ["GE"] = p.Gem, ["M1"] = p.Material1, ["TK"] = p.TowerKey };
                var statistics = new Dictionary<string, int>
                {
                    ["level"] = p.Level, ["exp"] = p.Exp, ["rank"] = p.Rank, ["rankPoint"] = p.RankPoint, ["battleStar"] = p.BattleStar,
                    ["towerLevel"] = p.TowerLevel, ["donation"] = p.Donation, ["Ads_ReduceTimeChest"] = p.AdsReduceChest,
                    ["Ads_ViewStreakChest"] = p.AdsViewStreakChest, ["win"] = p.Win, ["MatchPlayed"] = p.MatchPlayed,
                };
                var items = new Dictionary<string, Dictionary<string, string>>();
                foreach (var kv in p.Items)
                    items[kv.Key] = new Dictionary<string, string> { ["item_level"] = kv.Value[0].ToString(), ["item_exp"] = kv.Value[1].ToString(), ["item_star"] = kv.Value[2].ToString(), ["bonusAttrLevel"] = kv.Value[3].ToString() };
                foreach (int id in p.AbilityLevels.Keys.Union(p.AbilityExp.Keys)) items[id.ToString()] = Card(p.AbilityLevels, p.AbilityExp, id);
                foreach (int id in p.CharacterLevels.Keys.Union(p.CharacterExp.Keys)) items[id.ToString()] = Card(p.CharacterLevels, p.CharacterExp, id);

                // COMMON's chest slots (a started countdown: c 1 and its end), win streaks and the profile's statistics (tc, ta: fighters and abilities owned).
                var common = new JObject
                {
                    ["cws"] = p.WinStreak, ["cwsm"] = p.WinStreakManual,
                    ["chestSlots"] = new JArray(p.ChestSlots.Select((id, i) => new JObject { ["id"] = id ?? "", ["c"] = p.ChestOpenAt[i] != default ? 1 : 0, ["t"] = p.ChestOpenAt[i] != default ? p.ChestOpenAt[i].ToString("o") : "" })),
                    ["charactersStat"] = new JArray(p.CharacterStats.Select(kv => new JObject { ["id"] = kv.Key, ["c"] = kv.Value[0], ["w"] = kv.Value[1] })),
                    ["abilitiesStat"] = new JArray(p.AbilityStats.Select(kv => new JObject { ["id"] = kv.Key, ["c"] = kv.Value })),
                    ["tc"] = p.CharacterLevels.Count, ["ta"] = p.AbilityLevels.Count,
                };

                var now = new Dictionary<string, string> { ["currencies"] = Json(currencies), ["statistics"] = Json(statistics), ["common"] = Json(common) };
                foreach (var kv in items) now["item " + kv.Key] = Json(kv.Value);
                bool Changed(string key) => !p.Saved.TryGetValue(key, out string old) || old != now[key];
                if (now.Keys.Any(k => k != "common" && Changed(k)))
                    PlayFab.PlayFabStandIn.UpdatePlayerProgress(p.PlayFabId, currencies, statistics, items.Where(kv => Changed("item " + kv.Key)).ToDictionary(kv => kv.Key, kv => kv.Value));
                if (Changed("common")) PlayFab.PlayFabStandIn.UpdateUserReadOnlyFields(p.PlayFabId, "COMMON", common);
                p.Saved = now;
            }
        }

        /// <summary>A PVP fight's end in the profile's statistics: a match, maybe a win, for the player and their fighter, a match for each ability.</summary>
        private void CountMatch(PlayerState p, bool won)
        {
            p.MatchPlayed++;
            if (won) p.Win++;
            foreach (GeneralItemEquipped x in PlayerBuild(p))
            {
                if (x.itemClass == "Character")
                {
                    if (!p.CharacterStats.TryGetValue(x.id, out int[] s)) p.CharacterStats[x.id] = s = new int[2];
                    s[0]++;
                    if (won) s[1]++;
                }
                else if (x.itemClass == "Ability") p.AbilityStats[x.id] = (p.AbilityStats.TryGetValue(x.id, out int c) ? c : 0) + 1;
            }
        }

        /// <summary>A card's or fighter's custom data: its exp (the cards it holds), and its level where the server knows it.</summary>
        private static Dictionary<string, string> Card(Dictionary<int, int> levels, Dictionary<int, int> exps, int id)
        {
            var data = new Dictionary<string, string> { ["item_exp"] = (exps.TryGetValue(id, out int e) ? e : 0).ToString() };
            if (levels.TryGetValue(id, out int level)) data["item_level"] = level.ToString();
            return data;
        }

        private static string Json(object value) { return Newtonsoft.Json.JsonConvert.SerializeObject(value); }
    }
}
