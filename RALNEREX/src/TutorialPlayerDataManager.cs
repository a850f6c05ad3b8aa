/*
 * Builds a player's tutorial inventory, equipped lists and profile values from local tutorial
 * config tables. The ByIndex loaders fill three separate objects (InventoryClone, PropertyClone
 * and PlayerModelClone) from the config record at a given index. The PlayerMe loaders read the
 * last record of each table and write into SGPlayersManager.PlayerMe, turning entries into PlayFab
 * ItemInstance objects first. In both groups the equipped lists are resolved against inventory
 * entries loaded earlier, so an inventory loader must run before its equipped loader, and
 * unmatched IDs are skipped. The ByIndex collection loaders and both equipped loaders replace the
 * collection they fill, while the PlayerMe inventory loaders append through Inventory.AddItem.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

using Object = UnityEngine.Object;

public class TutorialPlayerDataManager : Singleton<TutorialPlayerDataManager>
{
    /// <summary>
    /// Tutorial inventory filled only by the ByIndex loaders; created lazily on first use, and no
    /// method here ever resets it to null.
    /// </summary>
    public PlayerInventory InventoryClone;
    /// <summary>
    /// Gold, Exp and Gem for the tutorial profile, set only by LoadUserProfileByIndex.
    /// </summary>
    public PlayerProperty PropertyClone;
    /// <summary>
    /// Holds the tutorial's Level, RankPoint and the two equipped lists; whichever loader runs
    /// first creates it.
    /// </summary>
    public PlayerModel PlayerModelClone;

    /// <summary>
    /// Turns the tutorial ability config at index into AbilityDetail entries keyed by ability ID.
    /// LoadAbilityEquippedDataByIndex later looks these entries up by the same key.
    /// </summary>
    public void LoadAbilityDataByIndex(int index)
    {
        if (InventoryClone == null)
        {
            InventoryClone = new PlayerInventory();
        }
        // A new dictionary on every call, so loading another index discards the abilities from the
        // previous one.
        InventoryClone.listAbility = new Dictionary<int, AbilityDetail>();
        AbilityDetailTutorial[] listAbility = SGConfigManager.configTutorialAbility.GetConfigByIndex(index).GetListAbilityItemTutorial();
        if (listAbility != null)
        {
            for (int i = 0; i < listAbility.Length; i++)
            {
                AbilityDetail newAbility = new AbilityDetail();
                newAbility.DisplayName = listAbility[i].DisplayName;
                newAbility.ID = listAbility[i].ID;
                newAbility.Level = listAbility[i].Level;
                newAbility.IsEquip = listAbility[i].IsEquip;
                newAbility.Exp = listAbility[i].Exp;
                // Dictionary.Add throws ArgumentException if two config entries share an ID, so
                // each ability ID must be unique within a record.
                InventoryClone.listAbility.Add(newAbility.ID, newAbility);
            }
        }
        else
        {
            // A null list still leaves listAbility empty rather than holding the old abilities,
            // because it was replaced above.
            Debug.Log("Load Ability Fail");
        }
    }

    /// <summary>
    /// Same pattern as the ability loader, but the items are keyed by their instance ID from
    /// config, so two copies of one IDItem can coexist as separate entries.
    /// </summary>
    public void LoadEquipmentDataByIndex(int index)
    {
        if (InventoryClone == null)
        {
            InventoryClone = new PlayerInventory();
        }
        InventoryClone.listItems = new Dictionary<string, ItemDetail>();
        EquipmentDetailTutorial[] listItem = SGConfigManager.configTutorialEquipment.GetConfigByIndex(index).GetListEquipmentItemTutorial();
        if (listItem != null)
        {
            for (int i = 0; i < listItem.Length; i++)
            {
                ItemDetail newItem = new ItemDetail();
                newItem.ClassItem = listItem[i].ClassItem;
                // The config's type value is cast straight to EquipmentType; C# allows the cast
                // even when the number matches no named member.
                newItem.Type = (EquipmentType)listItem[i].Type;
                newItem.ItemName = listItem[i].ItemName;
                newItem.IDItem = listItem[i].IDItem;
                newItem.Level = listItem[i].Level;
                newItem.Star = listItem[i].Star;
                newItem.IsEquip = listItem[i].IsEquip;
                newItem.Tier = listItem[i].Tier;
                newItem.Exp = listItem[i].Exp;
                newItem.BonusAttr = listItem[i].BonusAttr;
                newItem.BonusAttrLevel = listItem[i].BonusAttrLevel;
                newItem.Rarity = listItem[i].Rarity;
                // Duplicate itemInstanceId values in one record make Add throw and stop the loop
                // partway through.
                InventoryClone.listItems.Add(listItem[i].itemInstanceId, newItem);
            }
        }
        else
        {
            Debug.Log("Load Equipment Fail");
        }
    }

    /// <summary>
    /// Needs InventoryClone.listAbility filled first: InventoryClone is not created here, so
    /// calling this before LoadAbilityDataByIndex fails on the lookup below.
    /// </summary>
    public void LoadAbilityEquippedDataByIndex(int index)
    {
        int[] listAbilityEquipped = SGConfigManager.configTutorialAbility.GetConfigByIndex(index).GetListAbilityIdEquippedTutorial();
        if (PlayerModelClone == null)
        {
            PlayerModelClone = new PlayerModel();
        }
        // Replaced before the null check, so a missing ID list still clears the previously
        // equipped abilities.
        PlayerModelClone.AbilityEquipped = new List<GeneralItemEquipped>();
        if (listAbilityEquipped != null)
        {
            for (int i = 0; i < listAbilityEquipped.Length; i++)
            {
                int id = listAbilityEquipped[i];
                // IDs with no matching ability in the inventory are skipped without a log message.
                if (InventoryClone.listAbility.ContainsKey(id))
                {
                    GeneralItemEquipped abilityEquipped = new GeneralItemEquipped();
                    abilityEquipped.id = InventoryClone.listAbility[id].ID;
                    abilityEquipped.itemClass = "Ability";
                    abilityEquipped.level = InventoryClone.listAbility[id].Level;
                    // Every equipped ability is assigned to GameConst.DEFAULT_CHARACTER_ID.
                    abilityEquipped.idChar = GameConst.DEFAULT_CHARACTER_ID;
                    PlayerModelClone.AbilityEquipped.Add(abilityEquipped);
                    // abilityEquipped.id equals the dictionary key here, because
                    // LoadAbilityDataByIndex keys each entry by its own ID; the flag is written to
                    // the shared AbilityDetail object in the inventory.
                    InventoryClone.listAbility[abilityEquipped.id].IsEquip = true;
                }
            }
        }
        else
        {
            Debug.Log("Load AbilityEquipped Failed");
        }
    }

    /// <summary>
    /// Matches config instance IDs against InventoryClone.listItems, so LoadEquipmentDataByIndex
    /// must run first; unlike the ability version, nothing is logged when the list is null.
    /// </summary>
    public void LoadItemEquippedDataByIndex(int index)
    {
        string[] listItemEquipped = SGConfigManager.configTutorialEquipment.GetConfigByIndex(index).GetListItemEquippedTutorial();
        if (PlayerModelClone == null)
        {
            PlayerModelClone = new PlayerModel();
        }
        PlayerModelClone.ItemsEquipped = new List<GeneralItemEquipped>();
        if (listItemEquipped != null)
        {
            for (int i = 0; i < listItemEquipped.Length; i++)
            {
                string instanceId = listItemEquipped[i];
                if (InventoryClone.listItems.ContainsKey(instanceId))
                {
                    GeneralItemEquipped itemEquipped = new GeneralItemEquipped();
                    itemEquipped.id = InventoryClone.listItems[instanceId].IDItem;
                    itemEquipped.itemClass = InventoryClone.listItems[instanceId].ClassItem;
                    itemEquipped.level = InventoryClone.listItems[instanceId].Level;
                    itemEquipped.instanceId = instanceId;
                    PlayerModelClone.ItemsEquipped.Add(itemEquipped);
                    // Marks the inventory entry itself as equipped, so the inventory and
                    // ItemsEquipped stay in agreement.
                    InventoryClone.listItems[instanceId].IsEquip = true;
                }
            }
        }
    }

    /// <summary>
    /// Both clone objects are created even when the profile is null; in that case their existing
    /// values stay as they were.
    /// </summary>
    public void LoadUserProfileByIndex(int index)
    {
        UserProfileDataTutorial userProfile = SGConfigManager.configTutorialUserProfile.GetConfigByIndex(index).GetUserProfileDataTutorial();
        if (PropertyClone == null)
        {
            PropertyClone = new PlayerProperty();
        }
        if (PlayerModelClone == null)
        {
            PlayerModelClone = new PlayerModel();
        }
        if (userProfile != null)
        {
            // The config's coin value becomes Gold; Exp and Gem map one to one.
            PropertyClone.Gold = userProfile.coin;
            PropertyClone.Exp = userProfile.exp;
            PropertyClone.Gem = userProfile.gem;
            PlayerModelClone.Level = userProfile.level;
            PlayerModelClone.RankPoint = userProfile.rankPoint;
        }
    }

    #region Original Data

    public void LoadEquipmentPlayerMeTutorial()
    {
        // Unlike the ByIndex loaders, the PlayerMe loaders take no index and read the last record
        // of each tutorial config (Records.Count - 1), writing straight into PlayerMe.
        if (SGPlayersManager.PlayerMe == null)
            return;

        //Get Data từ Local => Convert => ItemInstance
        EquipmentDetailTutorial[] listItem = SGConfigManager.configTutorialEquipment.Records[SGConfigManager.configTutorialEquipment.Records.Count - 1].GetListEquipmentItemTutorial();
        if (listItem != null)
        {
            for (int i = 0; i < listItem.Length; i++)
            {
                ItemInstance itemEquipment = new ItemInstance();
                // IDItem is stored as text; each lookup below parses it back with int.Parse, which
                // throws FormatException on a non-numeric ID.
                itemEquipment.ItemId = listItem[i].IDItem.ToString();
                itemEquipment.ItemClass = listItem[i].ClassItem;
                itemEquipment.ItemInstanceId = listItem[i].itemInstanceId;

                // String.Equals is case-sensitive, so the class must match exactly. An unknown
                // class, or a lookup that returns null, leaves DisplayName unset.
                if (itemEquipment.ItemClass.Equals("Equipment"))
                {
                    ConfigEquipmentRecord equipmentData = SGConfigManager.configEquipment.GetEquipmentByID(int.Parse(itemEquipment.ItemId));
                    if (equipmentData != null)
                    {
                        itemEquipment.DisplayName = equipmentData.displayName;
                    }
                }

                if (itemEquipment.ItemClass.Equals("Weapon"))
                {
                    ConfigWeaponRecord weaponData = SGConfigManager.configWeapon.GetWeaponByID(int.Parse(itemEquipment.ItemId));
                    if (weaponData != null)
                    {
                        itemEquipment.DisplayName = weaponData.displayName;
                    }
                }

                if (itemEquipment.ItemClass.Equals("Ability"))
                {
                    BaseSkill abilityData = SGResourceManager.GetAbilityByID(int.Parse(itemEquipment.ItemId));
                    if (abilityData != null)
                    {
                        itemEquipment.DisplayName = abilityData.displayName;
                    }
                }

                if (itemEquipment.ItemClass.Equals("Character"))
                {
                    ConfigCharacterRecord characterData = SGConfigManager.configCharacter.GetCharacterByID(int.Parse(itemEquipment.ItemId));
                    if (characterData != null)
                    {
                        itemEquipment.DisplayName = characterData.displayName;
                    }
                }

                // Appended to the existing inventory rather than replacing it, so calling this
                // twice adds every item again.
                SGPlayersManager.PlayerMe.Inventory.AddItem(itemEquipment);
            }
        }
        else
        {
            Debug.Log("Load Equipment Fail");
        }
    }

    public void LoadAbilityPlayerMeTutorial()
    {
        if (SGPlayersManager.PlayerMe == null)
            return;

        //Get Data từ Local => Convert => ItemInstance
        AbilityDetailTutorial[] listItem = SGConfigManager.configTutorialAbility.Records[SGConfigManager.configTutorialAbility.Records.Count - 1].GetListAbilityItemTutorial();

        if (listItem != null)
        {
            for (int i = 0; i < listItem.Length; i++)
            {
                ItemInstance itemAbility = new ItemInstance();
                itemAbility.ItemId = listItem[i].ID.ToString();
                // The class is fixed to "Ability" and no ItemInstanceId is set, so of the checks
                // below only the ability lookup through SGResourceManager applies.
                itemAbility.ItemClass = "Ability";

                if (itemAbility.ItemClass.Equals("Equipment"))
                {
                    ConfigEquipmentRecord equipmentData = SGConfigManager.configEquipment.GetEquipmentByID(int.Parse(itemAbility.ItemId));
                    if (equipmentData != null)
                    {
                        itemAbility.DisplayName = equipmentData.displayName;
                    }
                }

                if (itemAbility.ItemClass.Equals("Weapon"))
                {
                    ConfigWeaponRecord weaponData = SGConfigManager.configWeapon.GetWeaponByID(int.Parse(itemAbility.ItemId));
                    if (weaponData != null)
                    {
                        itemAbility.DisplayName = weaponData.displayName;
                    }
                }

                if (itemAbility.ItemClass.Equals("Ability"))
                {
                    BaseSkill abilityData = SGResourceManager.GetAbilityByID(int.Parse(itemAbility.ItemId));
                    if (abilityData != null)
                    {
                        itemAbility.DisplayName = abilityData.displayName;
                    }
                }

                if (itemAbility.ItemClass.Equals("Character"))
                {
                    ConfigCharacterRecord characterData = SGConfigManager.configCharacter.GetCharacterByID(int.Parse(itemAbility.ItemId));
                    if (characterData != null)
                    {
                        itemAbility.DisplayName = characterData.displayName;
                    }
                }

                // Adds each tutorial ability to PlayerMe's inventory.
                // LoadAbilityEquippedPlayerMeTutorial then looks the entries up in
                // Inventory.listAbility by ability ID.
                SGPlayersManager.PlayerMe.Inventory.AddItem(itemAbility);
            }
        }
        else
        {
            Debug.Log("Load Ability Fail");
        }
    }

    public void LoadCharacterPlayerMeTutorial()
    {
        if (SGPlayersManager.PlayerMe == null)
            return;

        //Get Data từ Local => Convert => ItemInstance
        CharacterDetailTutorial[] characterTutorial = SGConfigManager.configTutorialCharacter.Records[SGConfigManager.configTutorialCharacter.Records.Count - 1].GetCharacterDetailTutorials();
        if (characterTutorial != null)
        {
            for (int i = 0; i < characterTutorial.Length; i++)
            {
                Debug.Log("Load Character Success: " + characterTutorial[i].itemID);

                ItemInstance itemCharacter = new ItemInstance();
                itemCharacter.ItemId = characterTutorial[i].itemID.ToString();
                itemCharacter.ItemClass = "Character";
                // Unlike abilities, characters carry their config instance ID into the
                // ItemInstance.
                itemCharacter.ItemInstanceId = characterTutorial[i].itemInstanceID;

                if (itemCharacter.ItemClass.Equals("Equipment"))
                {
                    ConfigEquipmentRecord equipmentData = SGConfigManager.configEquipment.GetEquipmentByID(int.Parse(itemCharacter.ItemId));
                    if (equipmentData != null)
                    {
                        itemCharacter.DisplayName = equipmentData.displayName;
                    }
                }

                if (itemCharacter.ItemClass.Equals("Weapon"))
                {
                    ConfigWeaponRecord weaponData = SGConfigManager.configWeapon.GetWeaponByID(int.Parse(itemCharacter.ItemId));
                    if (weaponData != null)
                    {
                        itemCharacter.DisplayName = weaponData.displayName;
                    }
                }

                if (itemCharacter.ItemClass.Equals("Ability"))
                {
                    BaseSkill abilityData = SGResourceManager.GetAbilityByID(int.Parse(itemCharacter.ItemId));
                    if (abilityData != null)
                    {
                        itemCharacter.DisplayName = abilityData.displayName;
                    }
                }

                if (itemCharacter.ItemClass.Equals("Character"))
                {
                    ConfigCharacterRecord characterData = SGConfigManager.configCharacter.GetCharacterByID(int.Parse(itemCharacter.ItemId));
                    if (characterData != null)
                    {
                        itemCharacter.DisplayName = characterData.displayName;
                    }
                }

                SGPlayersManager.PlayerMe.Inventory.AddItem(itemCharacter);

                // The list is recreated on every pass, so after the loop it holds only the last
                // character in the record.
                SGPlayersManager.PlayerMe.CharacterEquipped = new List<GeneralItemEquipped>();
                SGPlayersManager.PlayerMe.CharacterEquipped.Add(new GeneralItemEquipped()
                {
                    id = int.Parse(characterTutorial[i].itemID),
                    itemClass = "Character",
                    level = characterTutorial[i].level,
                });

                // Index 0 is always present at this point because exactly one entry was added just
                // above.
                Debug.Log("ID Character Equipped: " + SGPlayersManager.PlayerMe.CharacterEquipped[0].id);
            }
        }
        else
        {
            Debug.Log("Load Character Failllllllllllllllllllllllllll");
        }
    }

    public void LoadItemEquippedPlayerMeTutorial()
    {
        if (SGPlayersManager.PlayerMe == null)
            return;

        //Get Data từ Local => Convert => ItemInstance
        string[] listItemEquipped = SGConfigManager.configTutorialEquipment.Records[SGConfigManager.configTutorialEquipment.Records.Count - 1].GetListItemEquippedTutorial();
        // Reset before the null check, so a record without an equipped list leaves PlayerMe with
        // no equipped items.
        SGPlayersManager.PlayerMe.ItemsEquipped = new List<GeneralItemEquipped>();
        if (listItemEquipped != null)
        {
            for (int i = 0; i < listItemEquipped.Length; i++)
            {
                string instanceId = listItemEquipped[i];
                // Only instance IDs already in PlayerMe's inventory are equipped, which is why
                // LoadEquipmentPlayerMeTutorial must run first; missing IDs are skipped silently.
                if (SGPlayersManager.PlayerMe.Inventory.listItems.ContainsKey(instanceId))
                {
                    GeneralItemEquipped itemEquipped = new GeneralItemEquipped();
                    itemEquipped.id = SGPlayersManager.PlayerMe.Inventory.listItems[instanceId].IDItem;
                    itemEquipped.itemClass = SGPlayersManager.PlayerMe.Inventory.listItems[instanceId].ClassItem;
                    itemEquipped.level = SGPlayersManager.PlayerMe.Inventory.listItems[instanceId].Level;
                    itemEquipped.instanceId = instanceId;
                    SGPlayersManager.PlayerMe.ItemsEquipped.Add(itemEquipped);

                    // Sets IsEquip on the inventory entry so it matches the ItemsEquipped list
                    // built here.
                    SGPlayersManager.PlayerMe.Inventory.listItems[instanceId].IsEquip = true;
                }
            }
        }
    }

    public void LoadAbilityEquippedPlayerMeTutorial()
    {
        if (SGPlayersManager.PlayerMe == null)
            return;

        //Get Data từ Local => Convert => ItemInstance
        int[] listAbilityEquipped = SGConfigManager.configTutorialAbility.Records[SGConfigManager.configTutorialAbility.Records.Count - 1].GetListAbilityIdEquippedTutorial();
        // Also reset before the null check; abilities missing from Inventory.listAbility are
        // skipped, and each equipped one goes to GameConst.DEFAULT_CHARACTER_ID.
        SGPlayersManager.PlayerMe.AbilityEquipped = new List<GeneralItemEquipped>();
        if (listAbilityEquipped != null)
        {
            for (int i = 0; i < listAbilityEquipped.Length; i++)
            {
                int id = listAbilityEquipped[i];
                if (SGPlayersManager.PlayerMe.Inventory.listAbility.ContainsKey(id))
                {
                    GeneralItemEquipped abilityEquipped = new GeneralItemEquipped();
                    abilityEquipped.id = SGPlayersManager.PlayerMe.Inventory.listAbility[id].ID;
                    abilityEquipped.itemClass = "Ability";
                    abilityEquipped.level = SGPlayersManager.PlayerMe.Inventory.listAbility[id].Level;
                    abilityEquipped.idChar = GameConst.DEFAULT_CHARACTER_ID;
                    SGPlayersManager.PlayerMe.AbilityEquipped.Add(abilityEquipped);

                    SGPlayersManager.PlayerMe.Inventory.listAbility[abilityEquipped.id].IsEquip = true;
                }
            }
        }
        else
        {
            Debug.Log("Load AbilityEquipped Failed");
        }
    }

    /// <summary>
    /// Order matters: abilities must exist before LoadAbilityEquippedPlayerMeTutorial looks them
    /// up. Equipment must be added to the inventory before LoadItemEquippedPlayerMeTutorial
    /// matches instance IDs in it.
    /// </summary>
    public void LoadCustomDataPlayerMeTutorial()
    {
        LoadEquipmentPlayerMeTutorial();
        LoadAbilityPlayerMeTutorial();
        // Must come before the two equipped loaders if they are to see the full inventory, but
        // nothing shown reads the characters it adds.
        LoadCharacterPlayerMeTutorial();
        LoadItemEquippedPlayerMeTutorial();
        LoadAbilityEquippedPlayerMeTutorial();
    }
    #endregion
}
