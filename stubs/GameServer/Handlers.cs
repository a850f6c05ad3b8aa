// Stand-in for the game server's request handlers: each writes its reply in the order the client's *Response.Read reads it.
using System;
using System.Collections.Generic;
using System.Linq;
using LiteNetLib.Utils;
using Newtonsoft.Json.Linq;
using RALNEREX.UnityNetwork;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        private class Clan
        {
            public string Id;
            public PFGroupObjectInfo Info;
            public Dictionary<string, PFMemberInfoDetail> Members = new Dictionary<string, PFMemberInfoDetail>();
            public Dictionary<string, PFMemberInfoDetail> Applicants = new Dictionary<string, PFMemberInfoDetail>();
            public HashSet<string> Invited = new HashSet<string>();
            public List<ClanChatInfo> Chat = new List<ClanChatInfo>();
        }

        private readonly Dictionary<string, Clan> clans = new Dictionary<string, Clan>();
        private int clanCounter;

        private static string Now(double addHours = 0) => DateTime.UtcNow.AddHours(addHours).ToString("o");

        private static void Bytes(NetDataWriter w, object o)
        {
            if (o != null) w.PutBytesWithLength(SerializeData.ToBinary(o));
        }

        private static ErrorCode Pay(PlayerState p, int gold, int gem)
        {
            if (p.Gold < gold) return ErrorCode.NOT_ENOUGH_COIN;
            if (p.Gem < gem) return ErrorCode.NOT_ENOUGH_GEM;
            p.Gold -= gold;
            p.Gem -= gem;
            return ErrorCode.OK;
        }

        private ErrorCode Handle(PlayerState p, RequestType type, object[] body, NetDataWriter w)
        {
            ErrorCode e;
            JObject mm = cfg.First("ConfigMatchmake");
            switch (type)
            {
                case RequestType.TEST_REQUEST:
                    w.Put(1); w.Put(1f); w.Put("test"); w.PutArray(Fill<ClientTestRequest>(body).testList?.ToArray() ?? new int[0]);
                    return ErrorCode.OK;

                case RequestType.CHANGE_NAME:
                {
                    ChangeNameRequest r = Fill<ChangeNameRequest>(body);
                    if (string.IsNullOrWhiteSpace(r.newNickname)) return ErrorCode.INTERNAL_SERVER_ERROR;
                    p.Nickname = r.newNickname; p.CountChangedName++;
                    // As the game's server does through PlayFab: the display name of the next sign-in, and COMMON's count.
                    PlayFab.PlayFabStandIn.UpdateUserTitleDisplayName(p.PlayFabId, p.Nickname);
                    PlayFab.PlayFabStandIn.UpdateUserReadOnlyFields(p.PlayFabId, "COMMON", new JObject { ["ccn"] = p.CountChangedName });
                    w.Put(p.Nickname);
                    return ErrorCode.OK;
                }

                // ---- PVP ----
                case RequestType.REFRESH_LIST_OPPONENT:
                {
                    RefreshOpponentsRequest r = Fill<RefreshOpponentsRequest>(body);
                    // A new list costs gems while the list's refresh timer runs, as the client's check; after it, it is free.
                    bool paid = r.refreshNew && p.OpponentLists.TryGetValue(r.gameMode, out PlayerState.Opponents cur) && cur.Refresh > DateTime.UtcNow;
                    if (paid && (e = Pay(p, 0, I(mm, "gemRefreshList"))) != ErrorCode.OK) return e;
                    PlayerState.Opponents ops = GetOpponents(p, r.gameMode, r.refreshNew);
                    w.Put(r.gameMode); w.Put(p.Gem); w.Put(ops.Idx); w.Put(ops.TotalWin); w.Put(ops.Refresh.ToString("o"));
                    WriteOpponents(w, p, ops, true);
                    return ErrorCode.OK;
                }
                case RequestType.MATCHMAKING:
                    return Fight(p, (int)GameMode.VS_1_1_AUTO, -1, w);
                case RequestType.FIGHT_OPPONENT:
                    return Fight(p, Fill<FightBattleRequest>(body).gameMode, -1, w);
                case RequestType.REVENGE_USER:
                    return Revenge(p, Fill<RevengeUserRequest>(body), w);
                case RequestType.REMATCH_BATTLE:
                {
                    RematchBattleRequest r = Fill<RematchBattleRequest>(body);
                    PlayerState.Opponents ops = GetOpponents(p, r.gameMode);
                    if (r.idxOpponent < 0 || r.idxOpponent > 8) return ErrorCode.LIST_OPPONENT_NULL;
                    if ((e = Pay(p, 0, I(mm, "gemRevenge") * (ops.Revenges[r.idxOpponent] + 1))) != ErrorCode.OK) return e;
                    ops.Revenges[r.idxOpponent]++;
                    AfterReply = () => SyncCurrencies(p); // the reply has no gem count
                    return Fight(p, r.gameMode, r.idxOpponent, w);
                }
                case RequestType.READY_BATTLE:
                {
                    ReadyBattleRequest r = Fill<ReadyBattleRequest>(body);
                    PlayerState.Opponents ops = GetOpponents(p, r.gameMode);
                    int idx = Array.IndexOf(ops.Ids, r.challengerId);
                    // The client never sets the challenger's id (FightBattleResponse has none): the opponent the last fight or rematch answered then.
                    if (idx < 0) idx = fights.TryGetValue(p.PlayFabId, out int fought) ? fought : ops.Idx;
                    StartBattle(p, new Battle { Mode = r.gameMode, Map = r.map, Idx = idx, OpponentId = string.IsNullOrEmpty(r.challengerId) ? ops.Ids[idx] : r.challengerId, OpponentName = OpponentName(ops, idx) });
                    return ErrorCode.OK;
                }
                case RequestType.SKIP_BATTLE:
                {
                    if (!battles.TryGetValue(p.PlayFabId, out Battle b)) return ErrorCode.INTERNAL_SERVER_ERROR;
                    if ((e = Pay(p, I(mm, "goldSkip"), 0)) != ErrorCode.OK) return e;
                    w.Put(p.Gold);
                    AfterReply = () => { if (battles.ContainsKey(p.PlayFabId)) EndBattle(p, b, ResultByHP(b)); };
                    return ErrorCode.OK;
                }
                case RequestType.REPLACE_OPPONENT:
                {
                    ReplaceOpponentRequest r = Fill<ReplaceOpponentRequest>(body);
                    if ((e = Pay(p, I(mm, "goldReplace"), 0)) != ErrorCode.OK) return e;
                    PlayerState.Opponents ops = GetOpponents(p, r.gameMode);
                    string old = ops.Ids[ops.Idx];
                    ops.Ids[ops.Idx] = "npc_" + Guid.NewGuid().ToString("N").Substring(0, 8);
                    w.Put(p.Gold); w.Put(0); w.Put(r.gameMode); w.Put(ops.Idx); w.Put(ops.Ids[ops.Idx]); w.Put(old);
                    w.Put("Fighter " + (ops.Idx + 1)); w.Put(""); w.Put(p.Level); w.Put(p.Rank); w.Put(p.RankPoint); w.Put(0);
                    Bytes(w, OpponentBuild(ops.Idx));
                    return ErrorCode.OK;
                }
                case RequestType.REPLAY_DEFENSE_LOG:
                    return ReplayDefenseLog(Fill<ReplayDefenseLogRequest>(body), w);
                case RequestType.CLAIM_BATTLE_REWARD:
                {
                    ClaimBattleRewardRequest r = Fill<ClaimBattleRewardRequest>(body);
                    PlayerState.Opponents ops = GetOpponents(p, r.gameMode);
                    if (ops.TotalWin < 3) return ErrorCode.CLAIM_REWARD_FAILED;
                    string chest = ops.TotalWin >= 9 ? "CH_CRYSTAL" : ops.TotalWin >= 7 ? "CH_PLATINUM" : "CH_GOLDEN";
                    int slot = Array.FindIndex(p.ChestSlots, string.IsNullOrEmpty);
                    if (!r.isOpenNow && slot < 0) return ErrorCode.CLAIM_FULL_CHEST;
                    ChestRewardResponse reward = r.isOpenNow ? OpenChest(p, chest) : null;
                    if (!r.isOpenNow) p.ChestSlots[slot] = chest;
                    ops = GetOpponents(p, r.gameMode, true);
                    w.Put(r.gameMode); w.Put(slot); w.Put(r.isOpenNow ? "" : chest); w.Put(ops.Idx); w.Put(ops.TotalWin); w.Put(ops.Refresh.ToString("o"));
                    w.PutArray(ops.Results);
                    WriteOpponents(w, p, ops, false);
                    Bytes(w, reward);
                    return ErrorCode.OK;
                }
                case RequestType.ADS_BATTLE_REWARD:
                    p.Exp += 10; p.Gold += 50;
                    w.Put(10); w.Put(50); w.Put(p.Exp); w.Put(p.Gold);
                    return ErrorCode.OK;

                // ---- PVE ----
                case RequestType.PVE_MATCH:
                    if (p.TowerKey <= 0) return ErrorCode.NOT_ENOUGH_TOWER_KEY;
                    if (cfg.Find("ConfigPVETowerTheLight", "id", p.TowerLevel) == null) return ErrorCode.PVE_MAX_LEVEL;
                    p.TowerKey--;
                    w.Put(p.TowerLevel); w.Put(p.TowerKey);
                    return ErrorCode.OK;
                case RequestType.READY_BATTLE_PVE:
                    StartBattle(p, new Battle { Pve = true, Mode = (int)GameMode.VS_PVE, OpponentId = "tower_" + p.TowerLevel, OpponentName = (p.TowerLevel % 10 == 0 ? "Boss Guardian " : "Guardian ") + (p.TowerLevel + 1) });
                    return ErrorCode.OK;
                case RequestType.VIDEO_REWARD_PVE:
                    w.Put(++p.TowerKey);
                    return ErrorCode.OK;
                case RequestType.BUY_TOWER_KEY:
                {
                    int count = Math.Max(1, Fill<BuyTowerKeyRequest>(body).count);
                    if ((e = Pay(p, 0, GemPerTowerKey * count)) != ErrorCode.OK) return e;
                    p.TowerKey += count;
                    w.Put(p.TowerKey); w.Put(p.Gem);
                    return ErrorCode.OK;
                }
                case RequestType.GET_PVE_LEADERBOARD:
                    Bytes(w, PveLeaderboard());
                    return ErrorCode.OK;
                case RequestType.GET_PVE_MATCH_REPLAY:
                    Bytes(w, PveMatchReplays(p));
                    return ErrorCode.OK;

                // ---- inventory ----
                case RequestType.EQUIP_ABILITY:
                    return EquipAbility(p, body, w);
                case RequestType.EQUIP_ITEM:
                    return EquipItem(p, body);
                case RequestType.EQUIP_CHARACTER:
                    return EquipCharacter(p, body);
                case RequestType.UPGRADE_LV_ABILITY:
                    return UpgradeAbility(p, body, w);
                case RequestType.UPGRADE_LV_CHARACTER:
                    return UpgradeCharacter(p, body, w);
                case RequestType.UPGRADE_LV_ITEM:
                    return UpgradeItemLevel(p, body, w);
                case RequestType.UPGRADE_STAR_ITEM:
                    return UpgradeItemStar(p, body, w);
                case RequestType.UPGRADE_ENHANCE_ITEM:
                    return UpgradeItemEnhance(p, body, w);

                // ---- chests ----
                case RequestType.OPEN_CHEST:
                {
                    OpenChestRequest r = Fill<OpenChestRequest>(body);
                    string chest;
                    int key = -1;
                    if (r.isBuyChest)
                    {
                        JObject row = cfg.Find("ConfigChestShop", "id", r.itemId);
                        if (row == null) return ErrorCode.INTERNAL_SERVER_ERROR;
                        if ((e = Pay(p, I(row, "goldPrice"), I(row, "gemPrice"))) != ErrorCode.OK) return e;
                        chest = ChestId(r.chestType);
                    }
                    else
                    {
                        key = r.chestKey;
                        if (key < 0 || key >= p.ChestSlots.Length || string.IsNullOrEmpty(p.ChestSlots[key])) return ErrorCode.INTERNAL_SERVER_ERROR;
                        chest = p.ChestSlots[key];
                        if (r.openType == (int)OpenChestType.GEM)
                        {
                            if ((e = Pay(p, 0, ChestGemPrice(p, key))) != ErrorCode.OK) return e;
                        }
                        else if (p.ChestOpenAt[key] == default || p.ChestOpenAt[key] > DateTime.UtcNow) return ErrorCode.CHEST_ON_COUNTDOWN;
                        p.ChestSlots[key] = null;
                        p.ChestOpenAt[key] = default;
                    }
                    ChestRewardResponse reward = OpenChest(p, chest);
                    w.Put(chest); w.Put(key); w.Put(p.Gem); w.Put(r.isBuyChest);
                    Bytes(w, reward);
                    return ErrorCode.OK;
                }
                case RequestType.COUNT_DOWN_CHEST:
                {
                    CountdownChestRequest r = Fill<CountdownChestRequest>(body);
                    if (r.chestKey < 0 || r.chestKey >= p.ChestSlots.Length || string.IsNullOrEmpty(p.ChestSlots[r.chestKey])) return ErrorCode.INTERNAL_SERVER_ERROR;
                    if (p.ChestOpenAt.Any(t => t > DateTime.UtcNow)) return ErrorCode.CHEST_ON_COUNTDOWN;
                    p.ChestOpenAt[r.chestKey] = DateTime.UtcNow.AddSeconds(ChestOpenSeconds(p.ChestSlots[r.chestKey]));
                    w.Put(p.ChestOpenAt[r.chestKey].ToString("o")); w.Put(Now());
                    return ErrorCode.OK;
                }
                case RequestType.ADS_REDUCE_COUNTDOWN:
                {
                    int idx = Fill<AdsChestTimeRequest>(body).idxSlot;
                    if (idx < 0 || idx >= p.ChestSlots.Length || p.ChestOpenAt[idx] == default || !CanAdsReduceChest(p)) return ErrorCode.INTERNAL_SERVER_ERROR;
                    p.AdsReduceChest++;
                    p.ChestOpenAt[idx] = p.ChestOpenAt[idx].AddMinutes(-30);
                    ChestRewardResponse reward = null;
                    if (p.ChestOpenAt[idx] <= DateTime.UtcNow)
                    {
                        reward = OpenChest(p, p.ChestSlots[idx]);
                        p.ChestSlots[idx] = null;
                        p.ChestOpenAt[idx] = default;
                    }
                    w.Put(idx); w.Put(p.AdsReduceChest); w.Put(p.AdsViewStreakChest); w.Put(reward != null ? Now() : p.ChestOpenAt[idx].ToString("o"));
                    Bytes(w, reward);
                    return ErrorCode.OK;
                }
                case RequestType.ADS_GET_FREE_CHEST:
                {
                    if (p.FreeChestAt > DateTime.UtcNow) return ErrorCode.CHEST_ON_COUNTDOWN;
                    p.FreeChestAt = DateTime.UtcNow.AddHours(4);
                    ChestRewardResponse reward = OpenChest(p, "CH_SILVER");
                    w.Put(p.FreeChestAt.ToString("o"));
                    Bytes(w, reward);
                    return ErrorCode.OK;
                }
                case RequestType.CLAIM_GIFTBOX:
                {
                    string id = Fill<ClaimGiftBoxRequest>(body).itemInstanceId;
                    if (string.IsNullOrEmpty(id) || !p.Claimed.Add("gift:" + id)) return ErrorCode.CLAIM_REWARD_FAILED;
                    PlayFab.PlayFabStandIn.RevokeInventoryItem(p.PlayFabId, id); // claimed: no longer in the gift box
                    ChestRewardResponse reward = OpenChest(p, "CH_SILVER");
                    w.Put(p.Gold); w.Put(p.Gem); w.Put(p.Material1); w.Put(0); w.Put(id);
                    Bytes(w, reward);
                    return ErrorCode.OK;
                }

                // ---- shop ----
                case RequestType.BUY_GOLD:
                {
                    JObject row = cfg.Find("ConfigGoldShop", "id", Fill<BuyGoldRequest>(body).itemId);
                    if (row == null) return ErrorCode.BUY_GOLD_FAILED;
                    if ((e = Pay(p, 0, I(row, "gemPrice"))) != ErrorCode.OK) return e;
                    p.Gold += I(row, "goldReward");
                    w.Put(p.Gold); w.Put(p.Gem);
                    return ErrorCode.OK;
                }
                case RequestType.BUY_GEM:
                    return ErrorCode.BUY_GEM_FAILED; // gems are bought with real money; no payment reaches this server
                case RequestType.BUY_BOOSTER:
                {
                    string id = Fill<BuyBoosterRequest>(body).itemId;
                    JObject row = cfg.Find("ConfigBoosterShop", "id", id);
                    if (row == null) return ErrorCode.BUY_BOOSTER_FAILED;
                    if ((e = Pay(p, I(row, "goldPrice"), I(row, "gemPrice"))) != ErrorCode.OK) return e;
                    DateTime from = p.Boosters.TryGetValue(id, out DateTime t) && t > DateTime.UtcNow ? t : DateTime.UtcNow;
                    p.Boosters[id] = from.AddHours(I(row, "timeExpiredByHour", 24));
                    w.Put(p.Gold); w.Put(p.Gem); w.Put(Now());
                    Bytes(w, new Dictionary<string, PFBoosterCustomData> { [id] = new PFBoosterCustomData { value = (string)row["value"], timeExpiredByHour = p.Boosters[id].ToString("o") } });
                    return ErrorCode.OK;
                }
                case RequestType.BUY_SHIELD:
                {
                    string id = Fill<BuyShieldRequest>(body).itemId;
                    JObject row = cfg.Find("ConfigShield", "id", id);
                    if (row == null) return ErrorCode.INTERNAL_SERVER_ERROR;
                    // A shield on its cooldown can't be bought again; another one extends the running shield.
                    if (p.ShieldCooldowns.TryGetValue(id, out DateTime cd) && cd > DateTime.UtcNow) return ErrorCode.SHIELD_IN_COOLDOWN;
                    if ((e = Pay(p, I(row, "goldPrice"), I(row, "gemPrice"))) != ErrorCode.OK) return e;
                    p.ShieldUntil = (p.ShieldUntil > DateTime.UtcNow ? p.ShieldUntil : DateTime.UtcNow).AddHours(I(row, "timeExpiredByHour", 8));
                    p.ShieldCooldowns[id] = DateTime.UtcNow.AddHours(I(row, "timeCooldownByHour", 24));
                    w.Put(p.Gold); w.Put(p.Gem); w.Put(Now()); w.Put(p.ShieldUntil.ToString("o"));
                    Bytes(w, new Dictionary<string, string> { [id] = p.ShieldCooldowns[id].ToString("o") });
                    return ErrorCode.OK;
                }
                case RequestType.REMOVE_SHIELD:
                    p.ShieldUntil = default;
                    return ErrorCode.OK;
                case RequestType.GET_DAILY_DEAL:
                {
                    PFDailyDeal deal = new PFDailyDeal();
                    foreach (JObject row in cfg.Table("ConfigDailyDeal").OfType<JObject>().Take(6))
                        deal.list.Add(new PFDailyDealDetail { id = (int)row["id"], rid = DealItem(p, row), cid = (int)row["id"], v = 1, b = p.Claimed.Contains("deal:" + row["id"]) ? 1 : 0, gou = I(row, "goldPricePerUnit"), fgo = I(row, "fixedGoldPrice"), geu = I(row, "gemPricePerUnit"), fge = I(row, "fixedGemPrice") });
                    int secondsToMidnight = (int)(DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds;
                    w.Put(secondsToMidnight); w.Put(secondsToMidnight);
                    Bytes(w, deal);
                    return ErrorCode.OK;
                }
                case RequestType.BUY_DAILY_DEAL:
                {
                    BuyDailyDealRequest r = Fill<BuyDailyDealRequest>(body);
                    JObject row = cfg.Find("ConfigDailyDeal", "id", r.id);
                    if (row == null) return ErrorCode.DAILY_DEAL_ITEM_NOT_AVAIABLE;
                    if (p.Claimed.Contains("deal:" + r.id)) return ErrorCode.DAILY_DEAL_BOUGHT_ALREADY;
                    bool gem = r.buyMethod == 1; // ShopDailyDealComp: 0 gold, 1 gems
                    if ((e = Pay(p, gem ? 0 : I(row, "goldPricePerUnit") + I(row, "fixedGoldPrice"), gem ? I(row, "gemPricePerUnit") + I(row, "fixedGemPrice") : 0)) != ErrorCode.OK) return e;
                    p.Claimed.Add("deal:" + r.id);
                    // The deal's goods (DealItem): a card of its ability, an exp of its fighter, a piece of its equipment, or a chest's content.
                    JObject goods = JObject.Parse((string)row["itemReward"] ?? "{}");
                    List<ItemGrantResponse> items = new List<ItemGrantResponse>();
                    int rid = DealItem(p, row);
                    if (goods["card"] != null)
                    {
                        bool owned = p.AbilityLevels.ContainsKey(rid);
                        if (!owned) p.AbilityLevels[rid] = 1;
                        p.AbilityExp[rid] = (p.AbilityExp.TryGetValue(rid, out int cards) ? cards : 0) + 1;
                        items.Add(new ItemGrantResponse { id = rid.ToString(), instanceId = p.NewInstanceId(), itemClass = "Ability", customData = Card(p.AbilityLevels, p.AbilityExp, rid) });
                        // A new ability joins the player's PlayFab inventory; an owned one's cards go with the progress write.
                        if (!owned) PlayFab.PlayFabStandIn.GrantItems(p.PlayFabId, new List<PlayFab.ClientModels.ItemInstance> { new PlayFab.ClientModels.ItemInstance { ItemId = items[0].id, ItemInstanceId = items[0].instanceId, ItemClass = "Ability", CustomData = new Dictionary<string, string>(items[0].customData) } });
                    }
                    if (goods["exp"] != null)
                    {
                        p.CharacterExp[rid] = (p.CharacterExp.TryGetValue(rid, out int exp) ? exp : 0) + 1;
                        items.Add(new ItemGrantResponse { id = rid.ToString(), instanceId = p.NewInstanceId(), itemClass = "Character", customData = Card(p.CharacterLevels, p.CharacterExp, rid) });
                    }
                    if (goods["equipment"] != null) items.Add(GrantPiece(p, cfg.Find("ConfigEquipment", "id", rid), "Equipment"));
                    ChestRewardResponse chest = goods["chest"] != null ? OpenChest(p, ChestId(Array.IndexOf(new[] { "SILVER", "GOLD", "PLATINUM", "CRYSTAL" }, (string)goods["chest"]))) : null;
                    w.Put(r.id); w.Put(p.Gold); w.Put(p.Gem); w.Put(p.BattleStar);
                    Bytes(w, items);
                    Bytes(w, chest);
                    return ErrorCode.OK;
                }
                case RequestType.REWARD_SUBSCRIPTION:
                {
                    int t = Fill<SubscribeFreeGiftRequest>(body).subsciptionType;
                    if (!p.Subscriptions.Add(t)) return ErrorCode.SUBSCRIBED_ALREADY;
                    p.Gem += I(cfg.First("ConfigGlobalSetting"), "rewardSubscribe" + (t == (int)SubscritionType.Facebook ? "FB" : ((SubscritionType)t).ToString()), 20);
                    w.Put(t); w.Put(p.Gem);
                    return ErrorCode.OK;
                }
                case RequestType.VALIDATE_SPECIAL_OFFER:
                    p.ValidatedOffer = Fill<ValidateSpecialOfferRequest>(body).offerId;
                    return OfferProduct(p, p.ValidatedOffer) != null ? ErrorCode.OK : ErrorCode.SPECIAL_OFFER_TIME_EXPIRED;
                case RequestType.VALIDATE_TIER_PACK:
                    p.ValidatedTier = Fill<ValidateTierPackRequest>(body).tier;
                    return cfg.Find("ConfigTierPack", "tier", p.ValidatedTier) != null ? ErrorCode.OK : ErrorCode.CONF_TIER_PACK_NOT_FOUND;
                case RequestType.VALIDATE_LEVEL_PACK:
                    p.ValidatedLevelPack = Fill<ValidateLevelPackRequest>(body).id;
                    return cfg.Find("ConfigLevelPack", "id", p.ValidatedLevelPack) != null ? ErrorCode.OK : ErrorCode.CONF_LEVEL_PACK_NOT_FOUND;
                case RequestType.REWARD_SPECIAL_OFFER:
                {
                    string product = OfferProduct(p, p.ValidatedOffer);
                    // Only a purchase the client reported as validated (MC2S_UpdateDataPurchase) is rewarded.
                    if (product == null || !p.Purchases.Remove(product)) return ErrorCode.SPECIAL_OFFER_TIME_EXPIRED;
                    JToken reward = CatalogOffers().First(x => (string)x["ItemId"] == p.ValidatedOffer)["CustomData"];
                    p.Gold += I(reward, "goldReward"); p.Gem += I(reward, "gemReward"); p.Material1 += I(reward, "materialReward"); p.TowerKey += I(reward, "towerKeyReward");
                    p.Offers.Remove(p.ValidatedOffer);
                    w.Put(p.ValidatedOffer); w.Put(p.Gold); w.Put(p.Gem); w.Put(p.Material1); w.Put(p.TowerKey);
                    return ErrorCode.OK;
                }
                case RequestType.REWARD_TIER_PACK:
                {
                    JObject row = cfg.Find("ConfigTierPack", "tier", p.ValidatedTier);
                    if (row == null || !p.Purchases.Remove((string)row["productId"])) return ErrorCode.CONF_TIER_PACK_NOT_FOUND;
                    p.Gold += I(row, "goldReward"); p.Gem += I(row, "gemReward");
                    ChestRewardResponse reward = OpenChest(p, (string)row["chestIdReward"]);
                    w.Put(p.ValidatedTier); w.Put(p.Gold); w.Put(p.Gem);
                    Bytes(w, reward);
                    return ErrorCode.OK;
                }
                case RequestType.REWARD_LEVEL_PACK:
                {
                    JObject row = cfg.Find("ConfigLevelPack", "id", p.ValidatedLevelPack);
                    if (row == null || !p.Purchases.Remove((string)row["productId"])) return ErrorCode.CONF_LEVEL_PACK_NOT_FOUND;
                    p.Gem += I(row, "gemReward");
                    ChestRewardResponse reward = OpenChest(p, (string)row["chestIdReward"]);
                    w.Put(p.ValidatedLevelPack); w.Put(p.Gem);
                    Bytes(w, reward);
                    return ErrorCode.OK;
                }

                // ---- leaderboard and battle pass ----
                case RequestType.GET_LEADERBOARD:
                    Bytes(w, players.Values.OrderByDescending(x => x.RankPoint).Select((x, i) => new PFLeaderboardInfo { playFabId = x.PlayFabId, displayName = x.Nickname, level = x.Level, statValue = x.RankPoint, rank = x.Rank, idxRank = i, clanId = x.ClanId, clanName = x.ClanId != null && clans.ContainsKey(x.ClanId) ? clans[x.ClanId].Info.cn : "" }).ToList());
                    return ErrorCode.OK;
                case RequestType.GET_QUEST_BATTLEPASS:
                {
                    int secondsToMidnight = (int)(DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds;
                    BattlePassQuest bp = BattlePass(p);
                    w.Put(secondsToMidnight); w.Put(Newtonsoft.Json.JsonConvert.SerializeObject(bp.Reward)); w.Put(Newtonsoft.Json.JsonConvert.SerializeObject(bp.DailyQuest));
                    w.Put(Newtonsoft.Json.JsonConvert.SerializeObject(bp.WeeklyQuest)); w.Put(""); w.Put(bp.CurSeason);
                    // The client takes the quests from the push that follows.
                    AfterReply = () => PushLocked(p.PlayFabId, MessageFromServerType.UPDATE_BATTLEPASS_DATA, new MS_UpdateBattlePass { battlePassQuest = bp });
                    return ErrorCode.OK;
                }
                case RequestType.CLAM_QUEST_BATTLEPASS:
                {
                    BattlePassClamQuestRequest r = Fill<BattlePassClamQuestRequest>(body);
                    QuestCell quest = (r.QuestCategory == "DailyQuest" ? BattlePass(p).DailyQuest : BattlePass(p).WeeklyQuest.WeeklyIndex[0]).DataQuest.Find(q => q.id == r.id);
                    if (quest == null || quest.f == 0) return ErrorCode.BATTLEPASS_QUEST_NOT_COMPLETED;
                    if (!p.Claimed.Add("quest:" + r.QuestCategory + ":" + r.id)) return ErrorCode.BATTLEPASS_QUEST_CLAMED;
                    JObject row = cfg.Find("ConfigBattlePass", "questID", r.id);
                    p.BattleStar += I(row, "rewardBattleStars"); p.Gold += I(row, "rewardGold"); p.Gem += I(row, "rewardCrypton"); p.Material1 += I(row, "rewardMaterial");
                    // The client adds these rewards to its own totals.
                    w.Put(r.id); w.Put(I(row, "rewardBattleStars")); w.Put(I(row, "rewardGold")); w.Put(I(row, "rewardCrypton")); w.Put(I(row, "rewardMaterial"));
                    return ErrorCode.OK;
                }
                case RequestType.CLAM_REWARD_BATTLEPASS:
                {
                    // The client's reward index: level index + 2, reached at 10 stars a level.
                    int level = Fill<BattlePassClamPromotionRequest>(body).LevelReward;
                    JObject row = cfg.Find("ConfigBattlePassReward", "levelBattlePass", level + 2);
                    if (row == null || p.BattleStar / 10 <= level) return ErrorCode.BATTLEPASS_QUEST_NOT_COMPLETED;
                    if (!p.Claimed.Add("bp:" + level)) return ErrorCode.BATTLEPASS_REWARD_CLAMED;
                    p.Gold += I(row, "rewardGold"); p.Gem += I(row, "rewardCrypto");
                    ChestRewardResponse reward = I(row, "rewardSilverChest") > 0 ? OpenChest(p, "CH_SILVER") : null;
                    w.Put(level); w.Put(I(row, "rewardGold")); w.Put(I(row, "rewardCrypto"));
                    Bytes(w, reward);
                    return ErrorCode.OK;
                }
                case RequestType.PUSCHASE_LEVEL_BATTLEPASS:
                {
                    int count = Math.Max(1, Fill<PurchaseLevelBattlePassRequest>(body).LevelCount);
                    if ((e = Pay(p, 0, 15 * count)) != ErrorCode.OK) return e;
                    p.BattleStar += 10 * count;
                    w.Put(p.BattleStar); w.Put(p.Gem);
                    return ErrorCode.OK;
                }

                default:
                    return HandleClan(p, type, body, w);
            }
        }

        // ---- opponents and chests ----

        private PlayerState.Opponents GetOpponents(PlayerState p, int mode, bool renew = false)
        {
            if (!renew && p.OpponentLists.TryGetValue(mode, out PlayerState.Opponents ops)) return ops;
            ops = new PlayerState.Opponents { Refresh = DateTime.UtcNow.AddSeconds(I(cfg.First("ConfigMatchmake"), "timeRefreshList", 300)) };
            // The players this server has met come first, as matchmaking finds real players; made-up fighters fill the rest.
            string[] met = players.Keys.Where(id => id != p.PlayFabId).Take(9).ToArray();
            for (int i = 0; i < 9; i++) { ops.Ids[i] = i < met.Length ? met[i] : "npc_" + mode + "_" + (i + 1); ops.Results[i] = -1; }
            p.OpponentLists[mode] = ops;
            return ops;
        }

        private void WriteOpponents(NetDataWriter w, PlayerState p, PlayerState.Opponents ops, bool withRevenges)
        {
            if (withRevenges) { w.PutArray(ops.Results); w.PutArray(ops.Revenges); }
            w.PutArray(ops.Ids);
            PlayerState[] met = ops.Ids.Select(Met).ToArray();
            w.PutArray(ops.Ids.Select((x, i) => OpponentName(ops, i)).ToArray());
            w.PutArray(ops.Ids.Select(x => "").ToArray());
            w.PutArray(met.Select(o => (o ?? p).Level).ToArray());
            w.PutArray(met.Select(o => (o ?? p).Rank).ToArray());
            w.PutArray(met.Select(o => (o ?? p).RankPoint).ToArray());
            List<GeneralItemEquipped>[] builds = ops.Ids.Select((x, i) => OpponentBuild(ops, i)).ToArray();
            w.PutArray(builds.Select(b => b.Find(x => x.itemClass == "Character")?.id ?? 0).ToArray());
            w.PutArray(ops.Ids.Select(x => 1).ToArray());
            w.PutArray(builds.Select(b => string.Join(";", b.Where(x => x.itemClass == "Ability").Select(x => x.id + "-" + x.level))).ToArray());
            w.PutArray(builds.Select(b => string.Join(";", b.Where(x => x.itemClass == "Weapon").Select(x => x.id + "-" + x.level + "-0"))).ToArray());
        }

        /// <summary>A player this server has met, or null for a made-up fighter.</summary>
        private PlayerState Met(string playFabId)
        {
            return playFabId != null && players.TryGetValue(playFabId, out PlayerState o) ? o : null;
        }

        private string OpponentName(PlayerState.Opponents ops, int idx)
        {
            return Met(ops.Ids[idx])?.Nickname ?? "Fighter " + (idx + 1);
        }

        /// <summary>The build of the list's opponent idx: a met player's own, else a made-up fighter's.</summary>
        private List<GeneralItemEquipped> OpponentBuild(PlayerState.Opponents ops, int idx)
        {
            return OpponentBuild(ops.Ids[idx], idx);
        }

        /// <summary>The build of the opponent of that id: a met player's own, else the made-up fighter idx's.</summary>
        private List<GeneralItemEquipped> OpponentBuild(string opponentId, int idx)
        {
            PlayerState o = Met(opponentId);
            return o != null ? PlayerBuild(o) : OpponentBuild(idx);
        }

        /// <summary>An opponent's fighter, abilities and weapon, taken from the first tower floor's NPC.</summary>
        private List<GeneralItemEquipped> OpponentBuild(int idx)
        {
            JArray chars = cfg.Table("ConfigCharacter");
            int charId = chars.Count > 0 ? I(chars[idx % chars.Count], "id") : 0;
            List<GeneralItemEquipped> list = new List<GeneralItemEquipped> { new GeneralItemEquipped { id = charId, idChar = charId, itemClass = "Character", level = 1 } };
            JObject floor = cfg.First("ConfigPVETowerTheLight");
            foreach (JToken a in (JArray)JObject.Parse((string)floor["listAbilityNPCData"] ?? "{}")["listAbility"] ?? new JArray())
                list.Add(new GeneralItemEquipped { id = I(a, "id"), idChar = charId, itemClass = "Ability", level = I(a, "level", 1) });
            JObject weapon = JObject.Parse((string)floor["weaponNPCData"] ?? "{}");
            if (weapon["id"] != null)
                list.Add(new GeneralItemEquipped { id = I(weapon, "id"), instanceId = "npc_weapon_" + idx, idChar = charId, itemClass = "Weapon", level = I(weapon, "level", 1), customData = new Dictionary<string, string>() });
            return list;
        }

        // Per player: the list index of the opponent the last fight or rematch answered, which the next ReadyBattle fights.
        private readonly Dictionary<string, int> fights = new Dictionary<string, int>();

        private ErrorCode Fight(PlayerState p, int mode, int idx, NetDataWriter w)
        {
            PlayerState.Opponents ops = GetOpponents(p, mode);
            if (idx < 0) idx = ops.Idx;
            fights[p.PlayFabId] = idx;
            List<GeneralItemEquipped> build = OpponentBuild(ops, idx);
            PlayerState o = Met(ops.Ids[idx]) ?? p;
            w.Put(OpponentName(ops, idx)); w.Put(""); w.Put(o.Level); w.Put(o.Rank); w.Put(o.RankPoint); w.Put(0);
            w.Put(idx % 2); // mapId: Map.FloatingIsland (0) and Map.GroundOnFire (1) in turn down the list
            Bytes(w, new List<int>());
            Bytes(w, build);
            return ErrorCode.OK;
        }

        /// <summary>
        /// What a daily deal row offers (PFDailyDealDetail.rid): the first ability of its card rarity (ConfigAbilityUnlock),
        /// the player's first fighter for exp, the first equipment of its rarity (ConfigEquipment); 0 for a chest.
        /// </summary>
        private int DealItem(PlayerState p, JObject row)
        {
            JObject goods = JObject.Parse((string)row["itemReward"] ?? "{}");
            int rarity = Math.Max(0, Array.IndexOf(Enum.GetNames(typeof(ItemRarity)), (string)(goods["card"] ?? goods["equipment"])));
            if (goods["card"] != null) return cfg.Table("ConfigAbilityUnlock").Select(a => I(a, "id")).FirstOrDefault(id => (int)ADSharedUtils.GetAbilityRateById(id) == rarity);
            if (goods["exp"] != null) return p.CharacterLevels.Keys.FirstOrDefault();
            return goods["equipment"] != null ? I(cfg.Table("ConfigEquipment").FirstOrDefault(e => I(e, "rarity") == rarity), "id") : 0;
        }

        private static string ChestId(int chestType)
        {
            return new[] { "CH_SILVER", "CH_GOLDEN", "CH_PLATINUM", "CH_CRYSTAL" }[Math.Max(0, Math.Min(3, chestType))];
        }

        /// <summary>A chest's content: the low end of its gold range in ConfigOpenChest, added to the player's gold.</summary>
        private ChestRewardResponse OpenChest(PlayerState p, string chestId)
        {
            JObject row = cfg.Find("ConfigOpenChest", "id", chestId ?? "");
            int gold = 50;
            if (row != null && row["gold"] != null)
            {
                JToken range = JObject.Parse((string)row["gold"]).Properties().Select(x => x.Value).FirstOrDefault();
                int.TryParse(((string)range ?? "50").Split('-')[0], out gold);
            }
            p.Gold += gold;
            int type = Math.Max(0, Array.IndexOf(new[] { "CH_SILVER", "CH_GOLDEN", "CH_PLATINUM", "CH_CRYSTAL" }, chestId));
            ChestRewardResponse reward = new ChestRewardResponse { goldReward = gold, itemsReward = new List<ItemGrantResponse>(), itemsExp = new List<ItemRewardExp>(), chestType = type };
            AddCollectionRewards(p, chestId, reward);
            return reward;
        }

        private static int[] Item(PlayerState p, string instanceId)
        {
            if (!p.Items.TryGetValue(instanceId ?? "", out int[] item)) p.Items[instanceId ?? ""] = item = new[] { 1, 0, 0, 0 };
            return item;
        }
    }
}
