/*
 * Keeps the player's inventory in memory, sorted by item class into separate collections.
 * AddItem(ItemGrantResponse) builds an ItemInstance, filling DisplayName from config, and passes
 * it to AddItem(ItemInstance). That method switches on ItemClass to build weapon, equipment,
 * ability, character, booster, shield and reward entries. Gift boxes are written to
 * SGPlayersManager.PlayerMe rather than to this class. The remaining methods read these
 * collections together with chest slots, server time and config tables to answer queries about
 * exp, boosters, chests and character collection.
 */
using PlayFab.ClientModels;
using PlayFab.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerInventory
{
    /// <summary>
    /// Weapons and equipment keyed by item instance id, so several copies of the same catalog item
    /// are kept apart.
    /// </summary>
    public Dictionary<string, ItemDetail> listItems = new Dictionary<string, ItemDetail>();
    /// <summary>
    /// Abilities keyed by numeric catalog id, so a second instance of the same ability overwrites
    /// the first.
    /// </summary>
    public Dictionary<int, AbilityDetail> listAbility = new Dictionary<int, AbilityDetail>();
    public Dictionary<int, AbilityDetail> listInnateAbility = new Dictionary<int, AbilityDetail>();
    /// <summary>
    /// Kept to one entry per character id, because AddItem merges into an existing entry with the
    /// same id.
    /// </summary>
    public List<PlayerCharacter> listCharacters = new List<PlayerCharacter>();
    /// <summary>
    /// Keyed by catalog ItemId rather than instance id, so a newer grant of the same booster
    /// replaces the older one.
    /// </summary>
    public Dictionary<string, PFBoosterCustomData> boosters = new Dictionary<string, PFBoosterCustomData>();
    public Dictionary<string, string> shields = new Dictionary<string, string>();
    /// <summary>
    /// Maps each reward instance to its rank. Duplicates are detected by comparing ItemInstanceId,
    /// not by key lookup.
    /// </summary>
    public Dictionary<ItemInstance, int> dailyRewards = new Dictionary<ItemInstance, int>();
    public Dictionary<ItemInstance, int> weeklyRewards = new Dictionary<ItemInstance, int>();

    /// <summary>
    /// Empties only this object's collections. Gift boxes stored on PlayerMe are left untouched.
    /// </summary>
    public void Clear()
    {
        listItems.Clear();
        listAbility.Clear();
        listInnateAbility.Clear();
        listCharacters.Clear();
        boosters.Clear();
        shields.Clear();
        dailyRewards.Clear();
        weeklyRewards.Clear();
    }

    /// <summary>
    /// For the four classes checked here, item.id must be numeric, because int.Parse throws
    /// otherwise. DisplayName stays null when the class is not one of these or its config record is
    /// missing.
    /// </summary>
    public void AddItem(ItemGrantResponse item)
    {
        ItemInstance temp = new ItemInstance();
        temp.ItemId = item.id;
        temp.ItemClass = item.itemClass;
        temp.ItemInstanceId = item.instanceId;
        temp.CustomData = item.customData;

        if (item.itemClass.Equals("Equipment"))
        {
            ConfigEquipmentRecord equipConfig = SGConfigManager.configEquipment.GetEquipmentByID(int.Parse(item.id));
            
            if (equipConfig != null)
            {
                temp.DisplayName = equipConfig.displayName;
            }
        }
        if (item.itemClass.Equals("Weapon"))
        {
            ConfigWeaponRecord weaponConfig = SGConfigManager.configWeapon.GetWeaponByID(int.Parse(item.id));
            if (weaponConfig != null)
            {
                temp.DisplayName = weaponConfig.displayName;
            }
        }
        if (item.itemClass.Equals("Ability"))
        {
            BaseSkill ability = SGResourceManager.GetAbilityByID(int.Parse(item.id));
            if(ability != null)
            {
                temp.DisplayName = ability.displayName;
            }
        }

        if (item.itemClass.Equals("Character"))
        {
            ConfigCharacterRecord characterConfig = SGConfigManager.configCharacter.GetCharacterByID(int.Parse(item.id));
            if (characterConfig != null)
            {
                temp.DisplayName = characterConfig.displayName;
            }
        }
        

        AddItem(temp);
    }

    public void AddItem(ItemInstance item)
    {
        // Entries without an instance id are dropped for every class.
        if(string.IsNullOrEmpty(item.ItemInstanceId))
        {
            return;
        }

        switch (item.ItemClass)
        {
            case "Weapon":
            case "Equipment":

                ItemDetail detail = new ItemDetail();

                detail.ItemName = item.DisplayName;
                detail.IDItem = int.Parse(item.ItemId);
                detail.ClassItem = item.ItemClass;

                if (item.ItemClass.Equals("Equipment"))
                {
                    ConfigEquipmentRecord equipConfig = SGConfigManager.configEquipment.GetEquipmentByID(int.Parse(item.ItemId));
                    // Here break leaves the outer switch, so equipment or weapons without a config
                    // record are never stored.
                    if (equipConfig == null)
                        break;

                    detail.Type = (EquipmentType)equipConfig.type;
                }
                else if(item.ItemClass.Equals("Weapon"))
                {
                    ConfigWeaponRecord weaponConfig = SGConfigManager.configWeapon.GetWeaponByID(int.Parse(item.ItemId));
                    if (weaponConfig == null)
                        break;

                    detail.Type = EquipmentType.Weapon;
                }

                // Missing keys or missing CustomData give these defaults: level 1, exp 0, star 1,
                // bonusAttrLevel 1 and rarity 0.
                if(item.CustomData != null)
                {
                    if (item.CustomData.ContainsKey("item_level"))
                        detail.Level = int.Parse(item.CustomData["item_level"]);
                    else
                        detail.Level = 1;

                    if (item.CustomData.ContainsKey("item_exp"))
                        detail.Exp = int.Parse(item.CustomData["item_exp"]);
                    else
                        detail.Exp = 0;

                    if (item.CustomData.ContainsKey("item_star"))
                        detail.Star = int.Parse(item.CustomData["item_star"]);
                    else
                        detail.Star = 1;

                    if (item.CustomData.ContainsKey("bonusAttrLevel"))
                        detail.BonusAttrLevel = int.Parse(item.CustomData["bonusAttrLevel"]);
                    else
                        detail.BonusAttrLevel = 1;

                    if (item.CustomData.ContainsKey("item_bonus"))
                    {
                        detail.BonusAttr = item.CustomData["item_bonus"].ToString();
                        // Rarity is the value of the first entry the parsed dictionary enumerates.
                        // For example, {"atk":3} gives rarity 3, while an empty object leaves it
                        // at 0.
                        Dictionary<string, int> bonusAttrs = JsonWrapper.DeserializeObject<Dictionary<string, int>>(detail.BonusAttr);
                        foreach (var kv in bonusAttrs)
                        {
                            detail.Rarity = kv.Value;
                            break;
                        }
                    }
                    else
                        detail.Rarity = 0;
                }
                else
                {
                    detail.Level = 1;
                    detail.Rarity = 0;
                    detail.Exp = 0;
                    detail.Star = 1;
                    detail.BonusAttrLevel = 1;
                }

                // Tier is the third character of the ItemId. For example, "10305" gives
                // Substring(2,1) = "3" and tier 3. The id must have at least three characters.
                detail.Tier = int.Parse(item.ItemId.ToString().Substring(2, 1));

                // Writing by instance id replaces an existing entry instead of throwing on a
                // duplicate.
                listItems[item.ItemInstanceId] = detail;
                break;
            case "Ability":

                AbilityDetail ability = new AbilityDetail();

                ability.ID = int.Parse(item.ItemId);
                ability.DisplayName = item.DisplayName;

                // The resource supplies both icons and also decides whether the ability is kept.
                BaseSkill abilityResource = SGResourceManager.GetAbilityByID(ability.ID);

                // If the ability resource is unknown, the ability is skipped and never stored.
                if (abilityResource == null)
                    break;

                ability.Icon = abilityResource.GetSpriteIcon;

                ability.IconCooldown = abilityResource.GetCooldownIcon;

                if(item.CustomData != null)
                {
                    if(item.CustomData.ContainsKey("item_level"))
                        ability.Level = int.Parse(item.CustomData["item_level"]);
                    else
                        ability.Level = 1;

                    if (item.CustomData.ContainsKey("item_exp"))
                        ability.Exp = int.Parse(item.CustomData["item_exp"]);
                    else
                        ability.Exp = 0;
                }
                else
                {
                    ability.Level = 1;
                    ability.Exp = 0;
                }

                listAbility[ability.ID] = ability;

                // Listeners are notified only after the ability is stored. The null check covers
                // the case of no subscribers.
                if(UINotiEvent.CheckuUpdateAbility != null)
                {
                    UINotiEvent.CheckuUpdateAbility();
                }
                break;
            case "InnateAbility":

                // Unlike regular abilities, innate abilities need no resource record, get no icons
                // and raise no notification.
                AbilityDetail innateability = new AbilityDetail();
                innateability.ID = int.Parse(item.ItemId);
                innateability.DisplayName = item.DisplayName;

                if (item.CustomData != null)
                {
                    if (item.CustomData.ContainsKey("item_level"))
                        innateability.Level = int.Parse(item.CustomData["item_level"]);
                    else
                        innateability.Level = 1;

                    if (item.CustomData.ContainsKey("item_exp"))
                        innateability.Exp = int.Parse(item.CustomData["item_exp"]);
                    else
                        innateability.Exp = 0;
                }
                else
                {
                    innateability.Level = 1;
                    innateability.Exp = 0;
                }

                listInnateAbility[innateability.ID] = innateability;

                break;
            case "Character":

                PlayerCharacter character = new PlayerCharacter();
                character.id = int.Parse(item.ItemId);
                character.instanceId = item.ItemInstanceId;
                if (item.CustomData != null)
                {
                    // TryParse writes 0 into the field when the text is not a number. A missing
                    // key keeps the value the new PlayerCharacter started with.
                    if (item.CustomData.ContainsKey("item_level"))
                        int.TryParse(item.CustomData["item_level"], out character.level);
                    if (item.CustomData.ContainsKey("item_exp"))
                        int.TryParse(item.CustomData["item_exp"], out character.exp);
                }
                // An owned character is updated in place through CopyPropertyFrom. Only a new
                // character is appended and reported to the character menu, while the fighter
                // notification below fires in both cases.
                PlayerCharacter existCharacter = listCharacters.Find(r => r.id == character.id);

                if (existCharacter != null)
                {
                    existCharacter.CopyPropertyFrom(character);
                }
                else
                {
                    listCharacters.Add(character);
                    // thêm vào fighter marker
                    if (ManualSingletonMono<ControllCharacterMenu>.Instance != null)
                    {
                        ManualSingletonMono<ControllCharacterMenu>.Instance.ChangeCharacterStatus_Plus();
                    }
                }
                
               
                if(UINotiEvent.CheckuUpdateFighter != null)
                {
                    UINotiEvent.CheckuUpdateFighter();
                }

                break;
            case "Booster":
                if (boosters == null)
                    boosters = new Dictionary<string, PFBoosterCustomData>();
                if(item.CustomData != null)
                {
                    string value = string.Empty;
                    // When a key is absent, TryGetValue sets its out variable to null. A missing
                    // item_value therefore stores a null value, and a missing item_time_expired
                    // replaces the initial value of owner with null.
                    item.CustomData.TryGetValue("item_value", out value);
                    string owner = GlobalTimer.curTimeSinceLogin.ToString();
                    item.CustomData.TryGetValue("item_time_expired", out owner);
                    boosters[item.ItemId] = new PFBoosterCustomData { value = value, timeExpiredByHour = owner };
                    // The same expiry text is also handed to GlobalTimer together with the time
                    // since login, to start the booster countdown.
                    GlobalTimer.SetTimeBoostCountdown(item.ItemId, owner, GlobalTimer.curTimeSinceLogin);
                }
                break;
            case "Shield":
                if (shields == null)
                    shields = new Dictionary<string, string>();
                if (item.CustomData != null)
                {
                    string ownerTime = string.Empty;
                    item.CustomData.TryGetValue("item_time_cooldown", out ownerTime);
                    shields[item.ItemId] = ownerTime;
                }
                break;
            case "GiftBox":
                if (SGPlayersManager.PlayerMe.giftboxes == null)
                    SGPlayersManager.PlayerMe.giftboxes = new Dictionary<string, PFGiftbox>();
                // Keyed by instance id on PlayerMe. A missing expiration becomes the current local
                // time, and missing uses become 0.
                SGPlayersManager.PlayerMe.giftboxes[item.ItemInstanceId] = new PFGiftbox
                {
                    itemId = item.ItemId,
                    instanceId = item.ItemInstanceId,
                    title = item.DisplayName,
                    timeExpired = item.Expiration.HasValue ? item.Expiration.Value : DateTime.Now,
                    usesLeft = (item.RemainingUses.HasValue ? item.RemainingUses.Value : 0)
                };
                break;
            // ktra tồn tại trước khi add vào
            case "DailyReward":
                if (dailyRewards == null)
                    dailyRewards = new Dictionary<ItemInstance, int>();
                
                bool isExisted = false;
                // Linear scan by instance id. An already present reward keeps its stored rank and
                // is not updated.
                foreach (KeyValuePair<ItemInstance, int> entry in dailyRewards)
                {
                    if (entry.Key.ItemInstanceId.Equals(item.ItemInstanceId))
                    {
                        isExisted = true;
                        break;
                    }
                }

                if (!isExisted)
                {
                    string tmp = "0";
                    if (item.CustomData != null)
                    {
                        // A failed lookup resets tmp to "0", so a reward without a rank gets rank
                        // 0. A rank that is present but not numeric makes int.Parse throw.
                        if (!item.CustomData.TryGetValue("rank", out tmp))
                            tmp = "0";
                    }

                    dailyRewards[item] = int.Parse(tmp);
                }
                break;
            case "WeeklyReward":
                if (weeklyRewards == null)
                    weeklyRewards = new Dictionary<ItemInstance, int>();

                bool isExisted1 = false;
                foreach (KeyValuePair<ItemInstance, int> entry in weeklyRewards)
                {
                    if (entry.Key.ItemInstanceId.Equals(item.ItemInstanceId))
                    {
                        isExisted1 = true;
                        break;
                    }
                }

                if (!isExisted1)
                {
                    string tmp = "0";
                    if (item.CustomData != null)
                    {
                        if (!item.CustomData.TryGetValue("rank", out tmp))
                            tmp = "0";
                    }

                    weeklyRewards[item] = int.Parse(tmp);
                }
                break;
            // SpecialOffer and any unknown class are ignored.
            case "SpecialOffer":

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Adds reward exp to the matching ability, or failing that to the character with the same id.
    /// An id found in both gets exp only on the ability, and a non-numeric id is treated as 0. No
    /// level is recalculated here.
    /// </summary>
    public void UpdateItemsExp(List<ItemRewardExp> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            int itemId = 0;
            int.TryParse(items[i].itemId, out itemId);

            if(listAbility.ContainsKey(itemId))
            {
                listAbility[itemId].Exp += items[i].expReward;
            }
            else
            {
                PlayerCharacter existCharacter = listCharacters.Find(r => r.id == itemId);

                if (existCharacter != null)
                {
                    existCharacter.exp += items[i].expReward;
                }
            }
        }        
    }

    static Dictionary<string, int> cachedValues;
    /// <summary>
    /// Returns the index of the first slot that has an id, has c equal to 1 and gets a positive
    /// result from Utils.GetTimeSpanByTotalSeconds against server time. Returns -1 when no slot
    /// qualifies or the slot list is null.
    /// </summary>
    public int ChestInCountdown()
    {
        if (SGPlayersManager.PlayerMe.listChestSlots != null)
        {
            for(int indx = 0; indx < SGPlayersManager.PlayerMe.listChestSlots.Count; indx++)
            {
                if(!string.IsNullOrEmpty(SGPlayersManager.PlayerMe.listChestSlots[indx].id))
                {
                    if(SGPlayersManager.PlayerMe.listChestSlots[indx].c == 1)
                    {
                        int totalseconds = Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, SGPlayersManager.PlayerMe.listChestSlots[indx].t);
                        if (totalseconds > 0)//check if chest is done countdown or not.
                        {
                            return indx;
                        }
                    }
                }
            }
        }        
        return -1;
    }

    /// <summary>
    /// True only when every slot has an id. A null list gives false, while an empty list gives true
    /// because the loop never runs.
    /// </summary>
    public bool IsFullChest()
    {
        if (SGPlayersManager.PlayerMe.listChestSlots != null)
        {
            for (int indx = 0; indx < SGPlayersManager.PlayerMe.listChestSlots.Count; indx++)
            {
                if (string.IsNullOrEmpty(SGPlayersManager.PlayerMe.listChestSlots[indx].id))
                {
                    return false;
                }
            }
            return true;
        }
        return false;        
    }

    /// <summary>
    /// True when the player owns every configured character of this rarity, which includes the case
    /// where the config lists none.
    /// </summary>
    public bool IsFullCharacterSameRarity(int rarity)
    {
        List<ConfigCharacterRecord> _listChars = SGConfigManager.configCharacter.GetCharacterByRarity(rarity);
        for (int i = 0; i < _listChars.Count; i++)
        {
            PlayerCharacter findChar = listCharacters.Find(r => r.id == _listChars[i].id);
            if (findChar == null) return false;
        }
        return true;
    }

    /// <summary>
    /// Only the first booster whose configured type matches is considered. Its value counts only
    /// while the time check is positive, otherwise 0 is returned, and a value that does not parse
    /// also gives 0.
    /// </summary>
    public float GetBoosterValue(string boosterType)
    {
        float boosterValue = 0;
        foreach (KeyValuePair<string, PFBoosterCustomData> entry in boosters)
        {
            string entryBoosterType = SGConfigManager.configBooster.GetBoosterTypeById(entry.Key);
            if (boosterType.Equals(entryBoosterType))
            {
                // check still available comparing with server time
                DateTime tExpireByHours = GlobalTimer.timeServer;
                DateTime.TryParse(entry.Value.timeExpiredByHour, out tExpireByHours);
                int totalSecBooster = Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, tExpireByHours);
                if (totalSecBooster > 0)
                {
                    float.TryParse(entry.Value.value, out boosterValue);
                }
                return boosterValue;
            }
        }

        return boosterValue;
    }

    public Vector2Int GetExpAbility(int id, AbilityRarity rarity)
    {
        AbilityDetail abilityExist = null;
        listAbility.TryGetValue(id, out abilityExist);
        // An entry at level 1 with 0 exp is treated as absent, which gives the same result as the
        // level-1 fallback.
        bool isExist = abilityExist != null && (abilityExist.Level > 1 || abilityExist.Exp > 0);
        if (isExist)
        {
            // Returns the current exp in x and the upgrade amount for the current level and rarity
            // in y. For example, level 3 with 40 exp gives (40, the level-3 amount for that
            // rarity).
            return new Vector2Int(abilityExist.Exp,
                                  SGConfigManager.configUpgradeAbility.GetConfigByLevel(abilityExist.Level).GetAmount(rarity));
        }

        return new Vector2Int(0, SGConfigManager.configUpgradeAbility.GetConfigByLevel(1).GetAmount(rarity));
    }

    public Vector2Int GetExpCharacter(int id, AbilityRarity rarity)
    {
        PlayerCharacter inventoryChar = listCharacters.FirstOrDefault(x => x.id == id);
        if (inventoryChar != null)
        {
            // For an owned character the requirement is clamped to at least 0. The fallback for an
            // unowned character uses the level-1 requirement without clamping.
            return new Vector2Int(inventoryChar.exp,
                Mathf.Max(SGConfigManager.configCharacterLevel.GetExpRequireByLevel(inventoryChar.level), 0));
        }

        return new Vector2Int(0, SGConfigManager.configCharacterLevel.GetExpRequireByLevel(1));
    }
    
    public bool HasChestSpdUp()
    {
        foreach (KeyValuePair<string, PFBoosterCustomData> entry in boosters)
        {
            string entryBoosterType = SGConfigManager.configBooster.GetBoosterTypeById(entry.Key);
            // The first booster configured as CHEST_SPEED_UP decides the result, even when a later
            // one of that type would still be active.
            if (entryBoosterType.Equals("CHEST_SPEED_UP"))
            {
                // check still available comparing with server time
                DateTime tExpireByHours = GlobalTimer.timeServer;
                DateTime.TryParse(entry.Value.timeExpiredByHour, out tExpireByHours);
                int totalSecBooster = Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, tExpireByHours);
                return totalSecBooster > 0;
            }
        }

        return false;
    }

    public void TryRemoveDailyWeeklyRewards(string itemInstanceId)
    {
        //remove exist one
        for(int i = dailyRewards.Count - 1; i >= 0; i--)
        {
            var dailyKey = dailyRewards.ElementAt(i).Key;
            if (dailyKey.ItemInstanceId.Equals(itemInstanceId))
            {
                dailyRewards.Remove(dailyKey);
            }
        }
        for (int i = weeklyRewards.Count - 1; i >= 0; i--)
        {
            var weeklyKey = weeklyRewards.ElementAt(i).Key;
            if (weeklyKey.ItemInstanceId.Equals(itemInstanceId))
            {
                weeklyRewards.Remove(weeklyKey);
            }
        }
    }
}



/// <summary>
/// Plain holder for one weapon or equipment instance, filled by PlayerInventory.AddItem. Level and
/// star start at 1.
/// </summary>
public class ItemDetail
{
    private Sprite icon;
    private string classItem;
    private EquipmentType type;
    private string itemName;
    private int level = 1;
    private int idItem;
    private bool isEquip;
    private int tier;
    private int exp;
    private int star = 1;
    private string bonusAttr;
    private int bonusAttrLevel;
    private int rarity;

    public Sprite Icon { get => icon; set => icon = value; }
    public string ClassItem { get => classItem; set => classItem = value; }
    public EquipmentType Type { get => type; set => type = value; }
    public string ItemName { get => itemName; set => itemName = value; }
    public int IDItem { get => idItem; set => idItem = value; }
    public int Level { get => level; set => level = value; }
    public int Star { get => star; set => star = value; }
    public bool IsEquip { get => isEquip; set => isEquip = value; }
    public int Tier { get => tier; set => tier = value; }
    public int Exp { get => exp; set => exp = value; }
    /// <summary>
    /// Reading BonusAttr never returns null, because a null field is replaced by an empty string
    /// and stored on first read.
    /// </summary>
    public string BonusAttr { get => bonusAttr ?? (bonusAttr = string.Empty); set => bonusAttr = value; }
    public int BonusAttrLevel { get => bonusAttrLevel; set => bonusAttrLevel = value; }
    public int Rarity { get => rarity; set => rarity = value; }
}

public class AbilityDetail
{
    /// <summary>
    /// Level defaults to 1, which matches the default AddItem applies when no item_level is
    /// present.
    /// </summary>
    public int Level { get; set; } = 1;
    public Sprite Icon { get; set; }
    public Sprite IconCooldown { get; set; }
    public string DisplayName { get; set; }
    public int ID { get; set; }
    public bool IsEquip { get; set; }
    public int Exp { get; set; }
}

public class ChestDetail
{
    public string id;
    public string instanceId;
    public bool checkedOpen = false;
    public int timeOpenRemaining = 0;
    public bool isCountdown = false;
}
