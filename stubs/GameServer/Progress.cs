// Stand-in for the game server's saving of a player's progress to PlayFab (its server API): what changed of the
// currencies, statistics and item levels it keeps is written, so that the player's next sign-in shows it.
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
    public partial class PlayerState
    {
        /// <summary>What was last written to PlayFab: currencies, statistics and items, each a name and its values.</summary>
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
                    ["Ads_ViewStreakChest"] = p.AdsViewStreakChest,
                };
                var items = new Dictionary<string, Dictionary<string, string>>();
                foreach (var kv in p.Items)
                    items[kv.Key] = new Dictionary<string, string> { ["item_level"] = kv.Value[0].ToString(), ["item_exp"] = kv.Value[1].ToString(), ["item_star"] = kv.Value[2].ToString(), ["bonusAttrLevel"] = kv.Value[3].ToString() };
                foreach (int id in p.AbilityLevels.Keys.Union(p.AbilityExp.Keys)) items[id.ToString()] = Card(p.AbilityLevels, p.AbilityExp, id);
                foreach (int id in p.CharacterLevels.Keys.Union(p.CharacterExp.Keys)) items[id.ToString()] = Card(p.CharacterLevels, p.CharacterExp, id);

                var now = new Dictionary<string, string> { ["currencies"] = Json(currencies), ["statistics"] = Json(statistics) };
                foreach (var kv in items) now["item " + kv.Key] = Json(kv.Value);
                if (now.All(kv => p.Saved.TryGetValue(kv.Key, out string old) && old == kv.Value)) continue;
                PlayFab.PlayFabStandIn.UpdatePlayerProgress(p.PlayFabId, currencies, statistics,
                    items.Where(kv => !p.Saved.TryGetValue("item " + kv.Key, out string old) || old != now["item " + kv.Key]).ToDictionary(kv => kv.Key, kv => kv.Value));
                p.Saved = now;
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
