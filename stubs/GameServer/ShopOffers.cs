// Stand-in for the game server's special offers and battle-pass quests: the offers a player is given (pushed as
// MS_NewSpecialOffer) and the quest, reward and season data of the battle pass (pushed as MS_UpdateBattlePass).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RALNEREX.UnityNetwork;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        /// <summary>The special offers of the PlayFab catalog (the stand-in's seed) that are not locked.</summary>
        private static List<JObject> CatalogOffers()
        {
            string pf = Path.Combine(AppContext.BaseDirectory, "PlayFab", "PlayFabSeed.json");
            JArray catalog = File.Exists(pf) ? JObject.Parse(File.ReadAllText(pf))["Catalog"] as JArray : null;
            return (catalog ?? new JArray()).OfType<JObject>()
                .Where(x => (string)x["ItemClass"] == "SpecialOffer" && I(x["CustomData"], "isLocked") == 0).ToList();
        }

        /// <summary>Gives the player each catalog offer not given yet, for a day, and pushes it.</summary>
        private void PushNewOffers(PlayerState p)
        {
            foreach (JObject offer in CatalogOffers())
            {
                string id = (string)offer["ItemId"];
                if (p.Offers.ContainsKey(id)) continue;
                p.Offers[id] = DateTime.UtcNow.AddDays(1);
                PushLocked(p.PlayFabId, MessageFromServerType.NEW_SPECIAL_OFFER, new MS_NewSpecialOffer { offerData = new PFUserSpecialOffer { id = id, t = p.Offers[id].ToString("o") } });
            }
        }

        /// <summary>The product of an offer the player holds and has not let expire, or null.</summary>
        private static string OfferProduct(PlayerState p, string offerId)
        {
            if (offerId == null || !p.Offers.TryGetValue(offerId, out DateTime until) || until <= DateTime.UtcNow) return null;
            JObject offer = CatalogOffers().FirstOrDefault(x => (string)x["ItemId"] == offerId);
            return (string)offer?["CustomData"]?["productId"];
        }

        /// <summary>A PVP battle's end counts toward the PlayMatch quests (and WinMatch on a win); the battle pass is pushed,
        /// naming a quest the battle finished.</summary>
        private void QuestsAfterBattle(PlayerState p, bool won)
        {
            string finished = null;
            foreach (JObject q in cfg.Table("ConfigBattlePass").OfType<JObject>())
            {
                string type = (string)q["questType"], id = (string)q["questID"];
                if (type != "PlayMatch" && !(won && type == "WinMatch")) continue;
                int c = p.Quests.TryGetValue(id, out int had) ? had : 0;
                p.Quests[id] = c + 1;
                if (c + 1 == I(q, "questTarget")) finished = id;
            }
            PushLocked(p.PlayFabId, MessageFromServerType.UPDATE_BATTLEPASS_DATA, new MS_UpdateBattlePass { battlePassQuest = BattlePass(p), IDQuestComplete = finished });
        }

        /// <summary>The player's battle pass: the quests of ConfigBattlePass with their progress, and a claim flag for each
        /// reward level from level 2 on (the client shows reward index i as level i + 2).</summary>
        private BattlePassQuest BattlePass(PlayerState p)
        {
            QuestCollection Quests(string category)
            {
                List<QuestCell> cells = cfg.Table("ConfigBattlePass").OfType<JObject>().Where(x => (string)x["questCategory"] == category)
                    .Select(x => new QuestCell { id = (string)x["questID"], t = I(x, "questTarget"), c = p.Quests.TryGetValue((string)x["questID"], out int c) ? c : 0, q = "" }).ToList();
                foreach (QuestCell q in cells.Where(q => cfg.Find("ConfigBattlePass", "questID", q.id)?["questType"]?.ToString() == "QuestDone"))
                    q.c = cells.Count(o => o != q && o.c >= o.t);
                foreach (QuestCell q in cells)
                {
                    q.f = q.c >= q.t ? 1 : 0;
                    q.cl = p.Claimed.Contains("quest:" + category + ":" + q.id) ? 1 : 0;
                }
                return new QuestCollection { DataQuest = cells };
            }
            QuestCollection week = Quests("WeeklyQuest");
            return new BattlePassQuest
            {
                CurSeason = 1,
                DailyQuest = Quests("DailyQuest"),
                WeeklyQuest = new WeeklyQuestCollection { CurWeekly = 0, WeeklyIndex = Enumerable.Range(0, 4).Select(i => week).ToList() },
                Reward = cfg.Table("ConfigBattlePassReward").OfType<JObject>().Where(x => I(x, "levelBattlePass") >= 2)
                    .Select(x => p.Claimed.Contains("bp:" + (I(x, "levelBattlePass") - 2)) ? 1 : 0).ToList(),
            };
        }
    }
}
