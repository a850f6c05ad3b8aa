/*
 * Shows one preview character dressed as the local player's first equipped character, with their
 * equipped weapon and equipment. Start and OnEnable read the player's equipped lists. Each piece
 * of gear goes through the OnChange helpers into BaseCharacter, followed by a stats rebuild and,
 * for most changes, an animation reset for the current weapon. OnEnable first strips the weapon
 * and the five equipment types so stale gear does not remain. The public helpers let other screens
 * change or remove a single item on the same character.
 */
using System;
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class ControllCharacterAbilityShow : ManualSingletonMono<ControllCharacterAbilityShow> {
	[HideInInspector]
	public BaseCharacter character;

	// Use this for initialization
	void Start () {
		// Falls back to a BaseCharacter on this object when none is assigned in the Inspector.
		if (character == null)
		{
			character = this.gameObject.GetComponent<BaseCharacter>();
		}
		this.ChangeCharacterEquipped();
		this.ChangeItemEquipped();
	}

	public void OnEnable()
	{
		// Runs only once character and actorClass exist, so the first enable before Start is
		// skipped and Start does the initial dressing.
		if(character!=null && character.actorClass!=null)
		{
			character.RemoveWeapon();
			character.RemoveEquipment(EquipmentType.Accessory);
			character.RemoveEquipment(EquipmentType.Armor);
			character.RemoveEquipment(EquipmentType.Boots);
			character.RemoveEquipment(EquipmentType.Gloves);
			character.RemoveEquipment(EquipmentType.Helmet);
			character.InitCharacterStats();
			character.Controller.AniCtrl.InitAnimByCurrentWeapon(false);
			ChangeCharacterEquipped();
			ChangeItemEquipped();
		}
	}

	/// <summary>
	/// Sets level, star and id on the character before InitWeapon. Passing isInitCharacterStats
	/// false lets a caller apply several items and rebuild stats once.
	/// </summary>
	public void OnChangeWeapon(int weaponId, int level = 1, int star = 1, int rarity = 0, BonusAttribute bonusAttribute = null, bool isInitCharacterStats = true)
	{
		character.weaponLevel = level;
		character.weaponStar = star;
		character.weaponEquippedId = weaponId;
		character.InitWeapon(weaponId, level, star, rarity, bonusAttribute);
		if (isInitCharacterStats)
		{
			character.InitCharacterStats();
			character.Controller.AniCtrl.InitAnimByCurrentWeapon(false);
		}
	}

	public void RemoveWeapon()
	{
		character.RemoveWeapon();
		character.InitCharacterStats();
		character.Controller.AniCtrl.InitAnimByCurrentWeapon(false);
	}

	/// <summary>
	/// Rebuilds stats at once, with no animation reset, since equipment does not change the weapon
	/// animation set.
	/// </summary>
	public void OnChangeEquipment(int equipmentId, int level = 1, int star = 1, int rarity = 0, BonusAttribute bonusAttribute = null)
	{
		character.InitEquipment(equipmentId, level, star, rarity, bonusAttribute);
		character.InitCharacterStats();
	}

	/// <summary>
	/// Level is set before InitClass and InitCharacterStats so stats use the new level. The model
	/// is swapped only when the prefab loads.
	/// </summary>
	public void OnChangeCharacter(int charId, int charLevel)
	{
		character.level = charLevel;
		character.InitClass(charId);
		character.InitCharacterStats();
		GameObject _model = SGResourceManager.LoadCharacterPrefabByID(charId);
		if (_model != null)
		{
			character.ChangeCharacterModel(_model.GetComponent<CharacterTransform>());

		}
	}

	public void RemoveEquipment(EquipmentType type)
	{


		character.RemoveEquipment(type);
		character.InitCharacterStats();
	}

	/// <summary>
	/// Goes through every equipped item of the player, not filtered by character. Missing
	/// customData or missing keys fall back to level 1, star 1, rarity 0 and no bonus. int.Parse
	/// throws on non-numeric level or star text.
	/// </summary>
	public void ChangeItemEquipped()
	{
		for (int i = 0; i < SGPlayersManager.PlayerMe.ItemsEquipped.Count; i++) {
			GeneralItemEquipped item = SGPlayersManager.PlayerMe.ItemsEquipped [i];

            if (item.itemClass.Equals ("Weapon")){
				//Change Weapon equipped 
				if (item.customData != null)
				{
					int item_level = 1;
					if (item.customData.ContainsKey("item_level"))
					{
						item_level = int.Parse (item.customData ["item_level"]);
					}
					int item_star = 1;
					if (item.customData.ContainsKey("item_star"))
					{
						item_star = int.Parse (item.customData ["item_star"]);
					}
					Dictionary<string, int> dictionary = new Dictionary<string, int>();
					BonusAttribute _bonusAttribute = null;
					if (item.customData.ContainsKey("item_bonus"))
					{
						dictionary = JsonWrapper.DeserializeObject<Dictionary<string, int>>(item.customData ["item_bonus"]);
						// Weapons here always use bonus attribute level 1.
						_bonusAttribute = ADSharedUtils.GetBonusAttributes(item.id, dictionary, 1);
					}
					// Rarity comes from the bonus dictionary, which stays empty when there is no
					// item_bonus key.
					OnChangeWeapon(item.id, item_level, item_star, ADSharedUtils.GetRarityInBonusAttribute(dictionary), _bonusAttribute, false);
				}
				else
				{
					OnChangeWeapon (item.id, 1, 1, 0, null, false);
				}

				character.InitCharacterStats();
				character.Controller.AniCtrl.InitAnimByCurrentWeapon(false);
			}
			else if (item.itemClass.Equals ("Equipment"))
			{
				//Change Equipment equipped
				if (item.customData != null)
				{
					int item_level = 1;
					if (item.customData.ContainsKey("item_level"))
					{
						item_level = int.Parse (item.customData ["item_level"]);
					}
					int item_star = 1;
					if (item.customData.ContainsKey("item_star"))
					{
						item_star = int.Parse (item.customData ["item_star"]);
					}
					Dictionary<string, int> dictionary = new Dictionary<string, int>();
					BonusAttribute _bonusAttribute = null;
					if (item.customData.ContainsKey("item_bonus"))
					{
						dictionary = JsonWrapper.DeserializeObject<Dictionary<string, int>>(item.customData ["item_bonus"]);
						int bonusAttrLevel = 1;
						string _bonusAttrLevel = "1";
						// When the key is missing, TryGetValue sets the string to null.
						// int.TryParse then fails, so the level falls back to 1.
						item.customData.TryGetValue("bonusAttrLevel",out _bonusAttrLevel);	
						if (!int.TryParse(_bonusAttrLevel,out bonusAttrLevel))
							bonusAttrLevel = 1;
						_bonusAttribute = ADSharedUtils.GetBonusAttributes(item.id, dictionary, bonusAttrLevel);
					}
					OnChangeEquipment(item.id, item_level, item_star, ADSharedUtils.GetRarityInBonusAttribute(dictionary), _bonusAttribute);
				}
				else
				{
					OnChangeEquipment (item.id, 1, 1, 0, null);
				}
				character.InitCharacterStats();
				character.Controller.AniCtrl.InitAnimByCurrentWeapon(false);
			}
		}
	}

	/// <summary>
	/// Only the first equipped character is shown. A different id triggers a full class and model
	/// change, a level-only change just rebuilds stats, and a match does nothing.
	/// </summary>
	public void ChangeCharacterEquipped()
	{
		GeneralItemEquipped foundCharacter = SGPlayersManager.PlayerMe.CharacterEquipped[0];
        if (character.characterId != foundCharacter.id)
        {
            OnChangeCharacter(foundCharacter.id, foundCharacter.level);
        }
        else if (character.level != foundCharacter.level)
        {
            character.level = foundCharacter.level;
            character.InitCharacterStats();
        }
    }

    public void ActiveCharacter(bool isActive)
    {
        if (character != null)
        {
            character.gameObject.SetActive(isActive);
        }
    }
}
