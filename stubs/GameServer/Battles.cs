// Stand-in for the game server's battle clock: countdown pushes, end of battle and its result data.
using System;
using System.Collections.Generic;
using System.Linq;
using RALNEREX.UnityNetwork;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        // Log ids go on from the clock, so that a restarted server (same PlayFab folder) gives no id twice.
        static int s_LastLogId = (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 1700000000);
        /// <summary>Seconds a battle lasts on the server's clock.</summary>
        public static int BattleSeconds = 90;

        private class Battle
        {
            public bool Pve, Paused;
            public int Mode, Map, Idx, Speed = 1, PlayerHP = 1, ChallengerHP = 1, TimeLeft = BattleSeconds;
            public double Acc;
            public string OpponentId, OpponentName;
        }

        private readonly Dictionary<string, Battle> battles = new Dictionary<string, Battle>();

        private void StartBattle(PlayerState p, Battle b)
        {
            battles[p.PlayFabId] = b;
            OnBattleStart(p, b);
        }

        private void TickBattles(double dt)
        {
            foreach (KeyValuePair<string, Battle> kv in battles.ToList())
            {
                Battle b = kv.Value;
                if (b.Paused) continue;
                b.Acc += dt * Math.Max(1, b.Speed);
                while (b.Acc >= 1 && battles.ContainsKey(kv.Key))
                {
                    b.Acc -= 1;
                    b.TimeLeft--;
                    if (b.Pve) PushLocked(kv.Key, MessageFromServerType.GAME_COUNT_DOWN_PVE, new MS_GameCountdownPVE { time = b.TimeLeft });
                    else PushLocked(kv.Key, MessageFromServerType.GAME_COUNT_DOWN, new MS_GameCountdown { time = b.TimeLeft });
                    if (b.TimeLeft <= 0) { EndBattle(GetPlayer(kv.Key), b, ResultByHP(b)); SaveProgress(); }
                }
            }
        }

        private static int ResultByHP(Battle b)
        {
            // GameController.ResultMatch: Win 0, Lose 1, Draw 2.
            return b.ChallengerHP <= 0 || b.PlayerHP > b.ChallengerHP ? 0 : b.PlayerHP <= 0 || b.PlayerHP < b.ChallengerHP ? 1 : 2;
        }

        private void OnMessage(PlayerState p, MessageToServer type, object[] body)
        {
            battles.TryGetValue(p.PlayFabId, out Battle b);
            switch (type)
            {
                case MessageToServer.UPDATE_HP:
                case MessageToServer.UPDATE_HP_PVE:
                    if (b == null) break;
                    MC2S_UpdateHP hp = Fill<MC2S_UpdateHP>(body);
                    b.PlayerHP = hp.playerHP;
                    b.ChallengerHP = hp.challengerHP;
                    if (b.PlayerHP <= 0 || b.ChallengerHP <= 0) EndBattle(p, b, ResultByHP(b));
                    break;
                case MessageToServer.PAUSE_GAME:
                    if (b != null) b.Paused = Fill<MC2S_PauseGame>(body).isPause;
                    break;
                case MessageToServer.SPEED_BATTLE:
                    if (b != null) b.Speed = Fill<MC2S_SpeedBattle>(body).speed + 1; // SpeedReplayType: x1 0, x2 1
                    break;
                case MessageToServer.QUIT_GAME:
                    if (b != null) EndBattle(p, b, 1);
                    break;
                case MessageToServer.UPDATE_DATA_PURCHASE:
                    // Sent by the client once PlayFab validated a store receipt; the Reward* requests need it.
                    p.Purchases.Add(Fill<MC2S_UpdateDataPurchase>(body).id ?? "");
                    break;
                case MessageToServer.LOG_DAMAGE:
                case MessageToServer.LOG_ABILITY_DAMAGE:
                case MessageToServer.LOG_HEAL:
                    LogBattleStat(p, type, body);
                    break;
                default:
                    break; // the test message is only received
            }
        }

        private void EndBattle(PlayerState p, Battle b, int result)
        {
            battles.Remove(p.PlayFabId);
            JObjectLeague league = new JObjectLeague(cfg.Find("ConfigLeagueMatch", "rank", p.Rank));
            int gold = result == 0 ? league.VictoryGold : 0;
            int exp = result == 0 ? league.ExpGain : league.ExpGain / 2;
            p.Gold += gold;
            p.Exp += exp;
            PFAccountLevelChangedInfo levelUp = LevelUp(p); // the clients add its gems to userGem themselves
            PFBattleLogInfo playerLog = new PFBattleLogInfo { id = p.PlayFabId, nn = p.Nickname, lv = p.Level, rp = p.RankPoint, r = result, lId = System.Threading.Interlocked.Increment(ref s_LastLogId), gm = b.Mode, t = DateTime.UtcNow.ToString("o") };
            PFBattleLogInfo challengerLog = new PFBattleLogInfo { id = b.OpponentId, nn = b.OpponentName, lv = p.Level, r = result, tl = 0, lId = playerLog.lId, gm = b.Mode, rev = 0, t = playerLog.t };
            WriteBattleLogs(p, b, playerLog, challengerLog);
            PFBattleWinReward win = result != 0 ? null : new PFBattleWinReward { userGold = p.Gold, userGem = p.Gem - (levelUp?.gemReward ?? 0), userMaterial1 = p.Material1, userTowerLevel = p.TowerLevel, goldReward = gold };

            if (b.Pve)
            {
                if (result == 0) { RecordTowerClear(p, b); p.TowerLevel++; win.userTowerLevel = p.TowerLevel; }
                PushLocked(p.PlayFabId, MessageFromServerType.END_BATTLE_PVE, new MS_EndBattlePVE { resultBattle = result });
                PushLocked(p.PlayFabId, MessageFromServerType.UPDATE_USER_DATA_PVE, new MS_UpdateUserDataPVE { countWin = result == 0 ? 1 : 0, playerLog = playerLog, challengerLog = challengerLog, battleWinReward = win, levelChangedInfo = levelUp });
                if (result == 0) foreach (string id in playerPeer.Keys.ToList()) PushLocked(id, MessageFromServerType.UPDATE_PVE_LEADERBOARD, new MS_NotiUpdatePVELeaderboard());
                return;
            }

            int rp = result == 0 ? 20 : result == 1 ? -10 : 0;
            p.RankPoint = Math.Max(0, p.RankPoint + rp);
            PlayerState.Opponents ops = GetOpponents(p, b.Mode);
            ops.Results[b.Idx] = result;
            if (result == 0) ops.TotalWin++;
            ops.Idx = Math.Min(b.Idx + 1, 8);
            bool manual = b.Mode == (int)GameMode.VS_1_1_MANUAL;
            int streak = result == 0 ? (manual ? ++p.WinStreakManual : ++p.WinStreak) : (manual ? p.WinStreakManual = 0 : p.WinStreak = 0);
            QuestsAfterBattle(p, result == 0);
            CountMatch(p, result == 0);
            PushLocked(p.PlayFabId, MessageFromServerType.END_BATTLE, new MS_EndBattle { resultBattle = result });
            PushLocked(p.PlayFabId, MessageFromServerType.UPDATE_USER_DATA, new MS_UpdateUserData
            {
                gameMode = b.Mode, idxOpponent = b.Idx, resultBattle = result, countWin = ops.TotalWin, winStreak = streak,
                userExp = p.Exp, expReward = exp, rankPointChanged = rp, playerLog = playerLog, challengerLog = challengerLog,
                battleWinReward = win, levelChangedInfo = levelUp, rankChangedInfo = RankChange(p)
            });
            if (rp != 0) foreach (string id in playerPeer.Keys.ToList()) PushLocked(id, MessageFromServerType.UPDATE_LEADERBOARD, new MS_NotiUpdateLeaderboard { resultBattle = result });
        }

        /// <summary>Account level from ConfigAccountLevel's cumulative XP; the level's gem reward is granted.</summary>
        private PFAccountLevelChangedInfo LevelUp(PlayerState p)
        {
            int level = p.Level;
            Newtonsoft.Json.Linq.JObject row;
            while ((row = cfg.Find("ConfigAccountLevel", "level", level)) != null && p.Exp >= I(row, "cumXP", int.MaxValue)) level++;
            if (level == p.Level) return null;
            int gems = I(cfg.Find("ConfigAccountLevel", "level", level - 1), "gemReward");
            p.Level = level;
            p.Gem += gems;
            return new PFAccountLevelChangedInfo { newLevel = level, gemReward = gems, levelBalanceChanged = 1 };
        }

        /// <summary>The league whose rankPointRange starts at or below the rank points; on a change the new league, and on a promotion its chest, opened.</summary>
        private PFRankChangedInfo RankChange(PlayerState p)
        {
            int rank = 0;
            Newtonsoft.Json.Linq.JObject row;
            for (int r = 0; (row = cfg.Find("ConfigLeagueMatch", "rank", r)) != null; r++)
                if (p.RankPoint >= int.Parse(((string)row["rankPointRange"] ?? "0").Split('-', '+')[0])) rank = r;
            if (rank == p.Rank) return null;
            int old = p.Rank;
            p.Rank = rank;
            return new PFRankChangedInfo { newRank = rank, rankBalanceChanged = rank - old,
                chestReward = rank > old ? OpenChest(p, (string)cfg.Find("ConfigLeagueMatch", "rank", rank)["chestReward"]) : null };
        }

        private struct JObjectLeague
        {
            public int VictoryGold, ExpGain;
            public JObjectLeague(Newtonsoft.Json.Linq.JObject row)
            {
                VictoryGold = I(row, "victoryGold", 20);
                ExpGain = I(row, "expGain", 10);
            }
        }
    }
}
