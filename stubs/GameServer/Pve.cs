// Stand-in for the game server's tower (PVE) boards and battle logs: the tower leaderboard and replay board, the
// attack/defense logs it writes to PlayFab's read-only data, revenge against a logged attacker, and replay links.
using System;
using System.Collections.Generic;
using System.Linq;
using LiteNetLib.Utils;
using Newtonsoft.Json;
using PlayFab;
using RALNEREX.UnityNetwork;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        /// <summary>Gems a tower key costs: PopupBuyTowerKey's fixed rate, which it checks before asking.</summary>
        private const int GemPerTowerKey = 5;
        /// <summary>How many logs of each kind a player keeps, newest first.</summary>
        private const int MaxBattleLogs = 20;

        private class TowerClear
        {
            public PFPlayerMatchReplayPVEInfo Info;
            public int Seconds, HPLeft;
        }

        // Per tower floor (zero-based), the clears the replay board shows, by PVEMatchReplayType.
        private readonly Dictionary<int, TowerClear[]> towerClears = new Dictionary<int, TowerClear[]>();
        // Per player in a battle: physical damage, ability damage and heal of the player [0..2] and the challenger [3..5].
        private readonly Dictionary<string, int[]> battleStats = new Dictionary<string, int[]>();
        // Per player: the attacker of the defense log a revenge was asked for, fought by the next battle.
        private readonly Dictionary<string, PFBattleLogInfo> revengeTargets = new Dictionary<string, PFBattleLogInfo>();

        private List<PFLeaderboardPVEInfo> PveLeaderboard()
        {
            return players.Values.OrderByDescending(x => x.TowerLevel).Select((x, i) =>
            {
                clans.TryGetValue(x.ClanId ?? "", out Clan clan);
                return new PFLeaderboardPVEInfo { playFabId = x.PlayFabId, displayName = x.Nickname, level = x.Level, statValue = x.TowerLevel, idxTowerLevel = i, clanId = clan?.Id, clanName = clan?.Info.cn, badgeId = clan?.Info.lg ?? 0 };
            }).ToList();
        }

        /// <summary>The replay board: the best clears of the floor the player cleared last (or of the floor ahead).</summary>
        private List<PFPlayerMatchReplayPVEInfo> PveMatchReplays(PlayerState p)
        {
            if (!towerClears.TryGetValue(p.TowerLevel - 1, out TowerClear[] clears) && !towerClears.TryGetValue(p.TowerLevel, out clears))
                return new List<PFPlayerMatchReplayPVEInfo>();
            return clears.Where(c => c != null).Select(c => c.Info).ToList();
        }

        /// <summary>A won tower battle on floor p.TowerLevel: first clear, fastest, and most HP left (least lost).</summary>
        private void RecordTowerClear(PlayerState p, Battle b)
        {
            if (!towerClears.TryGetValue(p.TowerLevel, out TowerClear[] clears)) towerClears[p.TowerLevel] = clears = new TowerClear[3];
            int seconds = BattleSeconds - b.TimeLeft;
            for (int type = 0; type < 3; type++)
            {
                TowerClear c = clears[type];
                bool better = c == null || type == (int)PVEMatchReplayType.PLAYER_MIN_TIME_MATCH && seconds < c.Seconds
                    || type == (int)PVEMatchReplayType.PLAYER_MIN_HP && b.PlayerHP > c.HPLeft;
                if (!better) continue;
                clans.TryGetValue(p.ClanId ?? "", out Clan clan);
                clears[type] = new TowerClear
                {
                    Seconds = seconds, HPLeft = b.PlayerHP,
                    Info = new PFPlayerMatchReplayPVEInfo { playFabId = p.PlayFabId, displayName = p.Nickname, clanName = clan?.Info.cn, level = p.Level, totalRankPoint = p.RankPoint, matchReplayType = type }
                };
            }
        }

        /// <summary>
        /// MC2S_LogDamage / LogAbilityDamage / LogHeal, the sums the battle logs carry. A fighter reports the damage it takes
        /// (all of it, then its ability part again) and the heal it gets; isPlayer names that fighter.
        /// </summary>
        private void LogBattleStat(PlayerState p, MessageToServer type, object[] body)
        {
            if (!battles.ContainsKey(p.PlayFabId)) return;
            if (!battleStats.TryGetValue(p.PlayFabId, out int[] s)) battleStats[p.PlayFabId] = s = new int[6];
            MC2S_LogDamage m = Fill<MC2S_LogDamage>(body); // the three messages share the layout (amount, isPlayer)
            bool byPlayer = type == MessageToServer.LOG_HEAL ? m.isPlayer : !m.isPlayer;
            int side = byPlayer ? 0 : 3;
            if (type == MessageToServer.LOG_HEAL) s[side + 2] += m.damage;
            else if (type == MessageToServer.LOG_DAMAGE) s[side] += m.damage;
            else { s[side + 1] += m.damage; s[side] -= m.damage; }
        }

        /// <summary>
        /// At a battle's end: the two logs get the battle's sums, time and map, and each names the other (oId); the
        /// challenger's log goes to the attacker's "AttackLog", the attacker's to the opponent's "DefenseLog".
        /// </summary>
        private void WriteBattleLogs(PlayerState p, Battle b, PFBattleLogInfo playerLog, PFBattleLogInfo challengerLog)
        {
            battleStats.TryGetValue(p.PlayFabId, out int[] s);
            battleStats.Remove(p.PlayFabId);
            s = s ?? new int[6];
            playerLog.tpd = s[0]; playerLog.tad = s[1]; playerLog.th = s[2];
            challengerLog.tpd = s[3]; challengerLog.tad = s[4]; challengerLog.th = s[5];
            playerLog.tm = challengerLog.tm = BattleSeconds - b.TimeLeft;
            playerLog.mId = challengerLog.mId = b.Map;
            // The fighters as the replay dresses them (BattleStartUI.InitItemEquippedReplay): character, abilities, weapon.
            FillBuild(playerLog, PlayerBuild(p));
            FillBuild(challengerLog, b.Pve ? TowerBuild(p.TowerLevel) : OpponentBuild(b.OpponentId, b.Idx));
            playerLog.oId = challengerLog.lId;
            challengerLog.oId = playerLog.lId;
            challengerLog.tl = (int)TYPELOG.ATTACK;
            AddBattleLog(p.PlayFabId, "AttackLog", challengerLog);
            if (b.Pve) return;
            // The defender's copy: a defense log, whose result (GameController.ResultMatch) is the defender's.
            PFBattleLogInfo defense = JsonConvert.DeserializeObject<PFBattleLogInfo>(JsonConvert.SerializeObject(playerLog));
            defense.tl = (int)TYPELOG.DEFENSE;
            defense.r = playerLog.r == 0 ? 1 : playerLog.r == 1 ? 0 : playerLog.r;
            AddBattleLog(b.OpponentId, "DefenseLog", defense);
        }

        private static void FillBuild(PFBattleLogInfo log, List<GeneralItemEquipped> build)
        {
            GeneralItemEquipped fighter = build.Find(x => x.itemClass == "Character");
            log.cId = fighter?.id ?? 0;
            log.clv = fighter?.level ?? 1;
            log.skl = build.Where(x => x.itemClass == "Ability").Select(x => new PFBattleLogSkill { id = x.id, lvl = x.level }).ToList();
            log.item = build.Where(x => x.itemClass == "Weapon" || x.itemClass == "Equipment").Select(x => new PFBattleLogItem { id = x.id }).ToList();
        }

        /// <summary>
        /// The player's fighter, abilities and the fighter's weapon and equipment, as their PlayFab read-only data kept them
        /// when the server met them or their equip requests since sent them; no fighter: the first one.
        /// </summary>
        private List<GeneralItemEquipped> PlayerBuild(PlayerState p)
        {
            var build = new List<GeneralItemEquipped>();
            Newtonsoft.Json.Linq.JArray chars = cfg.Table("ConfigCharacter");
            string Equipped(string key) => p.Equipped.TryGetValue(key, out string v) ? v : null;
            string c = Equipped("CharacterEquipped");
            int charId = c != null ? I(Newtonsoft.Json.Linq.JObject.Parse(c)["Characters"]?.FirstOrDefault(), "id") : 0;
            if (charId == 0 && chars.Count > 0) charId = I(chars[0], "id");
            build.Add(new GeneralItemEquipped { id = charId, idChar = charId, itemClass = "Character", level = 1 });
            string a = Equipped("AbilityEquipped");
            if (a != null)
                foreach (var x in Newtonsoft.Json.Linq.JObject.Parse(a)["Abilities"] ?? new Newtonsoft.Json.Linq.JArray())
                    build.Add(new GeneralItemEquipped { id = I(x, "id"), idChar = charId, itemClass = "Ability", level = p.AbilityLevels.TryGetValue(I(x, "id"), out int lv) ? lv : 1 });
            string items = Equipped("ItemEquipped");
            if (items != null)
                foreach (var x in Newtonsoft.Json.Linq.JObject.Parse(items)["Items"] ?? new Newtonsoft.Json.Linq.JArray())
                {
                    string inst = (string)x["instanceId"] ?? "";
                    if (I(x, "idChar") != charId || !p.ItemIds.TryGetValue(inst, out string id) || !p.Items.TryGetValue(inst, out int[] it)) continue;
                    var data = new Dictionary<string, string> { ["item_level"] = it[0].ToString(), ["item_star"] = it[2].ToString(), ["bonusAttrLevel"] = it[3].ToString() };
                    if (p.ItemBonus.TryGetValue(inst, out string bonus)) data["item_bonus"] = bonus;
                    build.Add(new GeneralItemEquipped { id = int.Parse(id), instanceId = inst, idChar = charId, itemClass = ADSharedUtils.GetItemClassById(id), level = it[0], customData = data });
                }
            return build;
        }

        /// <summary>The guardian of the tower floor (ConfigPVETowerTheLight): fighter, abilities and weapon.</summary>
        private List<GeneralItemEquipped> TowerBuild(int floor)
        {
            var build = new List<GeneralItemEquipped>();
            Newtonsoft.Json.Linq.JObject row = cfg.Find("ConfigPVETowerTheLight", "id", floor);
            if (row == null) return build;
            var fighter = Newtonsoft.Json.Linq.JObject.Parse((string)row["fighterNPCData"] ?? "{}");
            build.Add(new GeneralItemEquipped { id = I(fighter, "id"), itemClass = "Character", level = I(fighter, "level", 1) });
            foreach (var x in Newtonsoft.Json.Linq.JObject.Parse((string)row["listAbilityNPCData"] ?? "{}")["listAbility"] ?? new Newtonsoft.Json.Linq.JArray())
                build.Add(new GeneralItemEquipped { id = I(x, "id"), itemClass = "Ability", level = I(x, "level", 1) });
            string weapon = (string)row["weaponNPCData"];
            if (!string.IsNullOrEmpty(weapon)) build.Add(new GeneralItemEquipped { id = I(Newtonsoft.Json.Linq.JObject.Parse(weapon), "id"), itemClass = "Weapon", level = 1 });
            return build;
        }

        private static void AddBattleLog(string playFabId, string key, PFBattleLogInfo log)
        {
            if (string.IsNullOrEmpty(playFabId)) return;
            PlayFabServerStandIn.UpdateReadOnlyData(playFabId, key, old =>
            {
                PFBattleLogCollection logs = old != null ? JsonConvert.DeserializeObject<PFBattleLogCollection>(old) : new PFBattleLogCollection();
                logs.logs.Insert(0, log);
                if (logs.logs.Count > MaxBattleLogs) logs.logs.RemoveRange(MaxBattleLogs, logs.logs.Count - MaxBattleLogs);
                return JsonConvert.SerializeObject(logs);
            });
        }

        /// <summary>RevengeUserRequest: the attacker of the player's defense log logId, once; the next battle fights them.</summary>
        private ErrorCode Revenge(PlayerState p, RevengeUserRequest r, NetDataWriter w)
        {
            PFBattleLogInfo log = null;
            PlayFabServerStandIn.UpdateReadOnlyData(p.PlayFabId, "DefenseLog", old =>
            {
                PFBattleLogCollection logs = old != null ? JsonConvert.DeserializeObject<PFBattleLogCollection>(old) : new PFBattleLogCollection();
                log = logs.logs.Find(x => x.lId == r.logId && x.id == r.playFabId && x.rev == 0);
                if (log != null) log.rev = 1;
                return JsonConvert.SerializeObject(logs);
            });
            if (log == null) return ErrorCode.INTERNAL_SERVER_ERROR;
            revengeTargets[p.PlayFabId] = log;
            List<GeneralItemEquipped> build = OpponentBuild(log.id, 0);
            w.Put(log.nn ?? ""); w.Put(log.cl ?? ""); w.Put(log.lv); w.Put(log.lr); w.Put(log.rp); w.Put(log.lg);
            w.Put(log.mId);
            Bytes(w, new List<int>());
            Bytes(w, build);
            return ErrorCode.OK;
        }

        /// <summary>A battle starts with no sums; one started after a revenge fights the logged attacker.</summary>
        private void OnBattleStart(PlayerState p, Battle b)
        {
            battleStats.Remove(p.PlayFabId);
            if (b.Pve || !revengeTargets.TryGetValue(p.PlayFabId, out PFBattleLogInfo log)) return;
            revengeTargets.Remove(p.PlayFabId);
            b.OpponentId = log.id;
            b.OpponentName = log.nn;
        }

        /// <summary>The player's currencies as the server holds them (MS_SyncVirtualCurrency).</summary>
        private void SyncCurrencies(PlayerState p)
        {
            PushLocked(p.PlayFabId, MessageFromServerType.SYNC_VIRTUAL_CURRENCY, new MS_SyncVirtualCurrency { userGold = p.Gold, usergem = p.Gem, material = p.Material1, towerKey = p.TowerKey });
        }

        /// <summary>ReplayDefenseLogRequest: the link of the attacker's replay file that holds their log logId.</summary>
        private ErrorCode ReplayDefenseLog(ReplayDefenseLogRequest r, NetDataWriter w)
        {
            string url = PlayFabServerStandIn.FindFileUrl(r.playFabId, r.logId);
            if (url == null) return ErrorCode.FileNotFound;
            w.Put(url);
            w.Put("Defense_" + r.playFabId + "_" + r.logId + ".replay");
            return ErrorCode.OK;
        }
    }
}
