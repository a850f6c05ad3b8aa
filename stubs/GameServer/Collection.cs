// Stand-in for the game server's collection rules: equipping abilities, items and characters (kept in PlayFab's read-only
// data for the next sign-in), the ability, character and equipment upgrades and the chest slots, priced from the shared
// config tables (Configs/Share) through the same record classes the client reads them with.
using System;
using System.Collections.Generic;
using System.Linq;
using LiteNetLib.Utils;
using Newtonsoft.Json.Linq;
using RALNEREX.UnityNetwork;

namespace GameServerStandIn
{
    public partial class PlayerState
    {
        public Dictionary<int, int> AbilityExp = new Dictionary<int, int>();
        public Dictionary<int, int> CharacterExp = new Dictionary<int, int>();
        public Dictionary<string, string> ItemIds = new Dictionary<string, string>(); // instanceId -> item id
        public Dictionary<string, int> ItemRarity = new Dictionary<string, int>();
        public Dictionary<string, string> ItemBonus = new Dictionary<string, string>(); // instanceId -> item_bonus (substats)
        public Dictionary<string, string> Equipped = new Dictionary<string, string>(); // read-only data key -> JSON
        private int itemCounter;

        /// <summary>A new instance id for an item this server grants.</summary>
        public string NewInstanceId()
        {
            return PlayFabId + "-" + (++itemCounter).ToString("D4");
        }

        /// <summary>The player's collection, from their PlayFab record the client's sign-in reads: levels, exp, items, chest slots.</summary>
        private void SeedCollection(JToken player)
        {
            foreach (JToken it in player?["Inventory"] ?? new JArray())
            {
                JToken cd = it["CustomData"] ?? new JObject();
                int Num(string key, int dflt) => int.TryParse((string)cd[key], out int v) ? v : dflt;
                string cls = (string)it["ItemClass"], id = (string)it["ItemId"], inst = (string)it["ItemInstanceId"];
                if (cls == "Ability" && int.TryParse(id, out int a)) { AbilityLevels[a] = Num("item_level", 1); AbilityExp[a] = Num("item_exp", 0); }
                else if (cls == "Character" && int.TryParse(id, out int c)) { CharacterLevels[c] = Num("item_level", 1); CharacterExp[c] = Num("item_exp", 0); }
                else if ((cls == "Weapon" || cls == "Equipment") && inst != null)
                {
                    Items[inst] = new[] { Num("item_level", 1), Num("item_exp", 0), Num("item_star", 1), Num("bonusAttrLevel", 1) };
                    ItemIds[inst] = id;
                    JToken bonus = (string)cd["item_bonus"] != null ? JObject.Parse((string)cd["item_bonus"]).Properties().FirstOrDefault()?.Value : null;
                    ItemRarity[inst] = bonus != null ? (int)bonus : 0;
                    if ((string)cd["item_bonus"] != null) ItemBonus[inst] = (string)cd["item_bonus"];
                }
            }
            JToken slots = player?["ReadOnlyData"]?["COMMON"]?["chestSlots"];
            for (int i = 0; slots != null && i < slots.Count() && i < ChestSlots.Length; i++)
                ChestSlots[i] = string.IsNullOrEmpty((string)slots[i]["id"]) ? null : (string)slots[i]["id"];
        }
    }

    public partial class GameServer
    {
        private static readonly object configGate = new object();

        /// <summary>The shared config tables, loaded once (the client in the same process may have loaded them already).</summary>
        public static void LoadSharedConfigs()
        {
            lock (configGate)
                if (SGConfigManager.configUpgradeAbility == null || SGConfigManager.configOpenChest == null) SGConfigManager.LoadAllConfigLocal();
        }

        /// <summary>Keeps an equipped list and writes it to the player's PlayFab read-only data, which the next sign-in reads.</summary>
        private void SaveEquipped(PlayerState p, string key, JObject value)
        {
            p.Equipped[key] = value.ToString(Newtonsoft.Json.Formatting.None);
            PlayFab.PlayFabStandIn.UpdateUserReadOnlyData(p.PlayFabId, new Dictionary<string, string> { [key] = p.Equipped[key] });
        }

        private ErrorCode EquipAbility(PlayerState p, object[] body, NetDataWriter w)
        {
            List<PFAbilityEquipped> list = Fill<EquipAbilityRequest>(body).listAbilityIds ?? new List<PFAbilityEquipped>();
            SaveEquipped(p, "AbilityEquipped", new JObject { ["Abilities"] = new JArray(list.Select(a => new JObject { ["id"] = a.id, ["idChar"] = a.idChar })) });
            w.Put(list.Count > 0 ? list[0].idChar : 0);
            w.PutArray(list.Select(a => a.id).ToArray());
            w.PutArray(list.Select(a => p.AbilityLevels.TryGetValue(a.id, out int l) ? l : 1).ToArray());
            return ErrorCode.OK;
        }

        private ErrorCode EquipItem(PlayerState p, object[] body)
        {
            List<PFGearEquipped> list = Fill<EquipItemRequest>(body).listItemIds ?? new List<PFGearEquipped>();
            SaveEquipped(p, "ItemEquipped", new JObject { ["Items"] = new JArray(list.Select(g => new JObject { ["instanceId"] = g.instanceId, ["idChar"] = g.idChar })) });
            return ErrorCode.OK;
        }

        private ErrorCode EquipCharacter(PlayerState p, object[] body)
        {
            List<int> list = Fill<EquipCharacterRequest>(body).listCharacterIds ?? new List<int>();
            if (list.Count == 0) return ErrorCode.INTERNAL_SERVER_ERROR;
            SaveEquipped(p, "CharacterEquipped", new JObject { ["Characters"] = new JArray(list.Select(id => new JObject { ["id"] = id })) });
            return ErrorCode.OK;
        }

        /// <summary>An ability level-up: the level's cards (ability exp) and coins for its rarity, ConfigUpgradeAbility.</summary>
        private ErrorCode UpgradeAbility(PlayerState p, object[] body, NetDataWriter w)
        {
            LoadSharedConfigs();
            int id = Fill<UpgradeLvAbilityRequest>(body).ItemID;
            if (!p.AbilityLevels.TryGetValue(id, out int level)) return ErrorCode.INTERNAL_SERVER_ERROR;
            AbilityRarity rarity = ADSharedUtils.GetAbilityRateById(id);
            ConfigUpgradeAbilityRecord row = SGConfigManager.configUpgradeAbility.GetConfigByLevel(level);
            int cards = row != null ? row.GetAmount(rarity) : -1;
            p.AbilityExp.TryGetValue(id, out int exp);
            if (cards <= 0 || exp < cards) return ErrorCode.UPGRADE_LEVEL_ABILITY_NOT_ENOUGH_EXP;
            ErrorCode e = Pay(p, row.GetCoin(rarity), 0);
            if (e != ErrorCode.OK) return e;
            p.AbilityLevels[id] = level + 1;
            p.AbilityExp[id] = exp - cards;
            p.Exp += Math.Max(0, row.GetExpGain(rarity));
            PFAccountLevelChangedInfo up = LevelUp(p);
            w.Put(id); w.Put(level + 1); w.Put(exp - cards); w.Put(p.Gold); w.Put(p.Exp);
            Bytes(w, up);
            return ErrorCode.OK;
        }

        /// <summary>A character level-up: the level's exp and gold (ConfigCharacterLevel), up to ConfigUpgradeLimit.levelCharacter.</summary>
        private ErrorCode UpgradeCharacter(PlayerState p, object[] body, NetDataWriter w)
        {
            LoadSharedConfigs();
            int id = Fill<UpgradeLvCharacterRequest>(body).charId;
            if (!p.CharacterLevels.TryGetValue(id, out int level)) return ErrorCode.INTERNAL_SERVER_ERROR;
            int expNeeded = SGConfigManager.configCharacterLevel.GetExpRequireByLevel(level);
            p.CharacterExp.TryGetValue(id, out int exp);
            if (expNeeded < 0 || exp < expNeeded) return ErrorCode.NOT_ENOUGH_EXP_CHARACTER;
            ErrorCode e = Pay(p, SGConfigManager.configCharacterLevel.GetGoldRequireByLevel(level), 0);
            if (e != ErrorCode.OK) return e;
            p.CharacterLevels[id] = level + 1;
            p.CharacterExp[id] = exp - expNeeded;
            w.Put(id); w.Put(level + 1); w.Put(exp - expNeeded); w.Put(p.Gold);
            return ErrorCode.OK;
        }

        private static int Tier(PlayerState p, string instanceId)
        {
            return p.ItemIds.TryGetValue(instanceId, out string id) && id.Length > 2 ? id[2] - '0' : 1;
        }

        /// <summary>
        /// An equipment level-up fed with other items: each material is worth its level's valueUpgrade (exp and gold
        /// alike), the levels' expUpgrade are paid in turn up to star * 6 (ConfigEquipmentUpgrade), the materials are used up.
        /// </summary>
        private ErrorCode UpgradeItemLevel(PlayerState p, object[] body, NetDataWriter w)
        {
            LoadSharedConfigs();
            EquipmentUpgradeLvRequest r = Fill<EquipmentUpgradeLvRequest>(body);
            List<string> materials = (r.ItemMaterials ?? new List<string>()).Distinct().ToList();
            if (r.ItemInstenceID == null || !p.Items.TryGetValue(r.ItemInstenceID, out int[] item) || materials.Count == 0
                || materials.Any(m => m == r.ItemInstenceID || !p.Items.ContainsKey(m))) return ErrorCode.INTERNAL_SERVER_ERROR;
            if (item[0] >= SGConfigManager.configUpgradeLimit.GetConfigByLevel(0).levelItem) return ErrorCode.UPGRADE_LEVEL_EQUIPMENT_NOT_ENOUGH_EXP;
            int value = materials.Sum(m => SGConfigManager.configEquipmentUpgrade.GetConfigByLevel(p.Items[m][0]).GetValueUpgrade(Tier(p, m), p.ItemRarity.TryGetValue(m, out int mr) ? mr : 0));
            ErrorCode e = Pay(p, value, 0);
            if (e != ErrorCode.OK) return e;
            int tier = Tier(p, r.ItemInstenceID), rarity = p.ItemRarity.TryGetValue(r.ItemInstenceID, out int ir) ? ir : 0;
            int exp = item[1] + value;
            while (item[0] < item[2] * UpgradeItemUI.StarOneStep)
            {
                int need = SGConfigManager.configEquipmentUpgrade.GetConfigByLevel(item[0]).GetExpUpgrade(tier, rarity);
                if (need <= 0 || exp < need) break;
                exp -= need;
                item[0]++;
            }
            item[1] = exp;
            foreach (string m in materials) { p.Items.Remove(m); p.ItemIds.Remove(m); p.ItemRarity.Remove(m); }
            w.Put(r.ItemInstenceID); w.Put(item[0]); w.Put(item[1]); w.Put(p.Gold);
            Bytes(w, materials);
            return ErrorCode.OK;
        }

        /// <summary>A star-up at the star's level cap (star * 6) for the star's Material1 (ConfigTierAndStar), up to levelStarItem.</summary>
        private ErrorCode UpgradeItemStar(PlayerState p, object[] body, NetDataWriter w)
        {
            LoadSharedConfigs();
            string id = Fill<EquipmentUpgradeStarRequest>(body).ItemInstenceID;
            if (id == null || !p.Items.TryGetValue(id, out int[] item)) return ErrorCode.INTERNAL_SERVER_ERROR;
            if (item[2] >= SGConfigManager.configUpgradeLimit.GetConfigByLevel(0).levelStarItem || item[0] != item[2] * UpgradeItemUI.StarOneStep)
                return ErrorCode.UPGRADE_LEVEL_EQUIPMENT_NOT_ENOUGH_EXP;
            int material = SGConfigManager.configEquipmentStarAndTierStats.GetConfigByLevel(item[2]).GetMaterialUpgradeStar(Tier(p, id));
            if (material < 0 || p.Material1 < material) return ErrorCode.UPGRADE_STAR_EQUIPMENT_NOT_ENOUGH_MATERIAL;
            p.Material1 -= material;
            item[2]++;
            w.Put(id); w.Put(item[2]); w.Put(p.Material1);
            return ErrorCode.OK;
        }

        /// <summary>An enhance: the level's gold and Material1 (ConfigEquipmentEnhance), up to the rarity's limit (ConfigUpgradeLimit).</summary>
        private ErrorCode UpgradeItemEnhance(PlayerState p, object[] body, NetDataWriter w)
        {
            LoadSharedConfigs();
            string id = Fill<EquipmentUpgradeEnhanceRequest>(body).ItemInstenceID;
            if (id == null || !p.Items.TryGetValue(id, out int[] item)) return ErrorCode.INTERNAL_SERVER_ERROR;
            int rarity = p.ItemRarity.TryGetValue(id, out int ir) ? ir : 0, tier = Tier(p, id);
            if (item[3] - 1 >= SGConfigManager.configUpgradeLimit.GetConfigByLevel(0).GetLevelEnhanceLimit(rarity)) return ErrorCode.UPGRADE_ENHANCE_EQUIPMENT_NOT_ENOUGH_MATERIAL;
            ConfigEquipmentEnhanceRecord row = SGConfigManager.configEquipmentEnhance.GetConfigByLevel(item[3] + Math.Clamp(rarity - 1, 0, 15));
            if (row == null || p.Material1 < row.GetMaterialUpgrade(tier)) return ErrorCode.UPGRADE_ENHANCE_EQUIPMENT_NOT_ENOUGH_MATERIAL;
            ErrorCode e = Pay(p, row.GetGoldUpgrade(tier), 0);
            if (e != ErrorCode.OK) return e;
            p.Material1 -= row.GetMaterialUpgrade(tier);
            item[3]++;
            w.Put(id); w.Put(item[3]); w.Put(p.Gold); w.Put(p.Material1);
            return ErrorCode.OK;
        }
        /// <summary>Gems to open a slot chest now: a full 30 minutes each plus one for any second left (PopupChestInfo's price).</summary>
        private int ChestGemPrice(PlayerState p, int key)
        {
            LoadSharedConfigs();
            int seconds = p.ChestOpenAt[key] != default ? (int)Math.Ceiling((p.ChestOpenAt[key] - DateTime.UtcNow).TotalSeconds)
                : SGConfigManager.configOpenChest.GetChestByID(p.ChestSlots[key])?.timeOpen ?? 0;
            if (seconds <= 0) return 0;
            return seconds / 60 / 30 + (p.ChestOpenAt[key] != default && seconds % 60 > 0 ? 1 : 0);
        }

        /// <summary>The seconds a slot chest counts down (ConfigOpenChest.timeOpen).</summary>
        private int ChestOpenSeconds(string chestId)
        {
            LoadSharedConfigs();
            return SGConfigManager.configOpenChest.GetChestByID(chestId ?? "")?.timeOpen ?? 10800;
        }

        /// <summary>Whether the player still may cut a chest's time with an ad today (ConfigGlobalSetting.limitAdsReduceTimeChest).</summary>
        private bool CanAdsReduceChest(PlayerState p)
        {
            LoadSharedConfigs();
            return p.AdsReduceChest < ConfigGlobalSetting.limitAdsReduceTimeChest;
        }

        /// <summary>
        /// A chest's cards and items for the player's rank: its ability cards go to the owned abilities (one kind per
        /// owned ability, up to abilityType kinds), it holds equipmentStack pieces (weapons and equipment by turns) of the rank's first drop tier and
        /// characterStack fighters the player has not got yet; pieces and fighters are granted to the player's PlayFab
        /// inventory too.
        /// </summary>
        private void AddCollectionRewards(PlayerState p, string chestId, ChestRewardResponse reward)
        {
            LoadSharedConfigs();
            ConfigOpenChestRecord row = SGConfigManager.configOpenChest.GetChestByID(chestId ?? "");
            if (row == null) return;
            int[] owned = p.AbilityLevels.Keys.OrderBy(k => k).Take(Math.Max(1, row.GetAbilityTypeByRank(p.Rank))).ToArray();
            int cards = row.GetAbilityStackByRank(p.Rank);
            for (int i = 0; i < owned.Length && cards > 0; i++)
            {
                int n = i == owned.Length - 1 ? cards : Math.Max(1, cards / owned.Length);
                cards -= n;
                p.AbilityExp[owned[i]] = (p.AbilityExp.TryGetValue(owned[i], out int had) ? had : 0) + n;
                reward.itemsExp.Add(new ItemRewardExp { itemId = owned[i].ToString(), expReward = n });
            }
            string tier = (SGConfigManager.configLeagueMatch.GetConfigByRank(p.Rank)?.equipmentTierDrop ?? "1").Split(';')[0];
            // Pieces alternate weapon and equipment of the tier.
            JObject[][] pools = { cfg.Table("ConfigWeapon").OfType<JObject>().Where(r => r["tier"]?.ToString() == tier).ToArray(), cfg.Table("ConfigEquipment").OfType<JObject>().Where(r => r["tier"]?.ToString() == tier).ToArray() };
            var grants = new List<PlayFab.ClientModels.ItemInstance>();
            for (int i = 0; i < row.GetEquipmentStackByRank(p.Rank); i++)
            {
                JObject[] pool = pools[i % 2].Length > 0 ? pools[i % 2] : pools[(i + 1) % 2];
                if (pool.Length == 0) break;
                reward.itemsReward.Add(GrantPiece(p, pool[(p.Items.Count + i) % pool.Length], pool == pools[0] ? "Weapon" : "Equipment"));
            }
            for (int i = 0; i < row.GetCharacterStackByRank(p.Rank); i++)
            {
                JObject fighter = cfg.Table("ConfigCharacter").OfType<JObject>().FirstOrDefault(r => !p.CharacterLevels.ContainsKey((int)r["id"]));
                if (fighter == null) break;
                int id = (int)fighter["id"];
                string inst = p.NewInstanceId();
                var data = new Dictionary<string, string> { ["item_level"] = "1", ["item_exp"] = "0" };
                p.CharacterLevels[id] = 1;
                p.CharacterExp[id] = 0;
                reward.itemsReward.Add(new ItemGrantResponse { id = id.ToString(), instanceId = inst, itemClass = "Character", customData = data });
                grants.Add(new PlayFab.ClientModels.ItemInstance { ItemId = id.ToString(), ItemInstanceId = inst, ItemClass = "Character", DisplayName = (string)fighter["displayName"], CustomData = new Dictionary<string, string>(data) });
            }
            if (grants.Count > 0) PlayFab.PlayFabStandIn.GrantItems(p.PlayFabId, grants);
        }

        /// <summary>
        /// A new piece of a ConfigWeapon or ConfigEquipment row, granted to the player and their PlayFab inventory: level 1,
        /// one star, and as its substats (item_bonus) each bonus the row gives, at the row's rarity.
        /// </summary>
        private ItemGrantResponse GrantPiece(PlayerState p, JObject piece, string cls)
        {
            string id = piece["id"].ToString(), inst = p.NewInstanceId();
            int rarity = I(piece, "rarity");
            var data = new Dictionary<string, string> { ["item_level"] = "1", ["item_exp"] = "0", ["item_star"] = "1", ["bonusAttrLevel"] = "1",
                ["item_bonus"] = Newtonsoft.Json.JsonConvert.SerializeObject(piece.Properties().Where(x => x.Name.StartsWith("bonus") && (double)x.Value != 0).ToDictionary(x => x.Name, x => rarity)) };
            p.Items[inst] = new[] { 1, 0, 1, 1 };
            p.ItemIds[inst] = id;
            p.ItemRarity[inst] = rarity;
            p.ItemBonus[inst] = data["item_bonus"];
            PlayFab.PlayFabStandIn.GrantItems(p.PlayFabId, new List<PlayFab.ClientModels.ItemInstance> { new PlayFab.ClientModels.ItemInstance { ItemId = id, ItemInstanceId = inst, ItemClass = cls, DisplayName = (string)piece["displayName"], CustomData = new Dictionary<string, string>(data) } });
            return new ItemGrantResponse { id = id, instanceId = inst, itemClass = cls, customData = data };
        }
    }
}
