/*
 * Runs the main menu's three-slot lineup of the player's equipped characters. Dragging rotates
 * them around three fixed positions, and release snaps them to the nearest step. Each slot is
 * filled from the player's equipped characters, abilities and items through the OnChange helpers,
 * with stats rebuilt once per character. ListFighter holds the slot order after rotation,
 * characterSlot1 to 3 are the fixed objects, and CharacterIndex records which of them is in front.
 * A short tap, measured by tapHoldTime, opens the fighter list instead of rotating. Upgrade
 * animations are triggered through one handler shared by all slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;
using PlayFab.Json;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using RALNEREX.UnityNetwork;

public class ControllCharacterMenu : ManualSingletonMono<ControllCharacterMenu> {
	public Action OnChangeItemEquippedComplete;

	public int currWeaponType = 4;
	public BaseCharacter characterSlot1;
	public BaseCharacter characterSlot2;
	public BaseCharacter characterSlot3; 	
	public List<Transform> ListPos;
	public List<BaseCharacter> ListFighter;
	public Camera CameraMainMenu;
	public InventoryUI UInventory;
	/// <summary>
	/// Drag distance in input units for one full step of rotation.
	/// </summary>
	public float xSpeed = 400.0f;
	public int CharacterIndex;
	public float velocityY;
	public Button Btn_OpenInventory;
	public float tapHoldTime = 0;

	private int rotateFighter;
	private float Delta;
	private readonly Dictionary<BaseCharacter, PropAnimationEvent> upgradeAnimBridges = new Dictionary<BaseCharacter, PropAnimationEvent>();

	// Use this for initialization
	public override void Awake () 
	{
		base.Awake ();
		// Makes the screen sleep follow the device setting.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		if (ListFighter[0]==null)
		{
			ListFighter[0] = this.gameObject.GetComponent<BaseCharacter>();
		}

		// Lineup loading waits for the network singleton because it reads the player's equipped
		// lists.
		if(ManualSingletonMono<SGUNet>.Instance != null) {
			CharacterIndex = 0;
			rotateFighter = 0;
			ChangeCharacterEquipped();
			LockCharacter();
		}
	}

	/// <summary>
	/// Measures how long the pointer is held. While a dialog or the shop is showing, the time only
	/// resets on release, so taps on those views are not counted.
	/// </summary>
	void LateUpdate()
	{
		if ((UISingleton<UIManager>.IsInstanceValid()
			&& UISingleton<UIManager>.Instance.isAnyDialogShown()) || ManualSingletonMono<ShopUIContainer>.Instance.mainUIContent.activeSelf)
		{
			if (Input.GetMouseButtonUp(0))
			{
				tapHoldTime = 0;
			}
			return;
		}

		if (Input.GetMouseButton(0))
		{
			tapHoldTime += Time.deltaTime;
		}

		if (Input.GetMouseButtonUp(0))
		{
			tapHoldTime = 0;
		}

	}

	public void ShowPopupFighterUI(int index)
	{
		SfxController.Sound.MenuBtnTap();

		// A hold under 0.25 s counts as a tap; longer holds are treated as a drag.
		if (CameraMainMenu.isActiveAndEnabled && tapHoldTime < 0.25f)
		{
			UISingleton<UIDialogManager>.Instance.ShowDialog(UIDialogName.PopupFighterList);
			PopupFighterList.Instance.indexSlot = index;
		}
	}

	/// <summary>
	/// Moves the three fighters from the drag distance. With xSpeed 400 and a drag of 600, Rotate
	/// is 1.5 and cycle is 1, so fighter 0 sits halfway between ListPos[1] and ListPos[2]. A drag
	/// of -600 gives cycle -1, because the cast truncates toward zero, and fighter 0 goes halfway
	/// from ListPos[2] toward ListPos[1].
	/// </summary>
	public void RotationCharacter(float _delta)
	{
		if (Input.GetMouseButton(0))
		{
			Delta = _delta;
			float Rotate = _delta / xSpeed;
			int cycle = (int)Rotate;
			if (_delta > 0)
			{
				ListFighter[0].transform.position = Vector3.Lerp(ListPos[GetIndexFighter(0, cycle)].transform.position, ListPos[GetIndexFighter(1, cycle)].position, Rotate % 1);
				ListFighter[1].transform.position = Vector3.Lerp(ListPos[GetIndexFighter(1, cycle)].transform.position, ListPos[GetIndexFighter(2, cycle)].position, Rotate % 1);
				ListFighter[2].transform.position = Vector3.Lerp(ListPos[GetIndexFighter(2, cycle)].transform.position, ListPos[GetIndexFighter(0, cycle)].position, Rotate % 1);
			}
			else
			{
				ListFighter[0].transform.position = Vector3.Lerp(ListPos[GetIndexFighter(0, cycle)].transform.position, ListPos[GetIndexFighter(2, cycle)].position, (-Rotate) % 1);
				ListFighter[1].transform.position = Vector3.Lerp(ListPos[GetIndexFighter(1, cycle)].transform.position, ListPos[GetIndexFighter(0, cycle)].position, (-Rotate) % 1);
				ListFighter[2].transform.position = Vector3.Lerp(ListPos[GetIndexFighter(2, cycle)].transform.position, ListPos[GetIndexFighter(1, cycle)].position, (-Rotate) % 1);
			}
			LockCharacter();
		}
	}

	/// <summary>
	/// Steps an index around 0..2 by plus, wrapping both ways; for example, (1, 2) gives 0 and (0,
	/// -1) gives 2.
	/// </summary>
	int GetIndexFighter(int index, int plus)
	{
		if (plus >= 0)
		{
			int result = index;
			for (int i = 0; i < plus; i++)
			{
				result++;
				if (result > 2)
				{
					result = 0;
				}
			}
			return result;
		}
		else
		{
			int result = index;
			for (int i = 0; i < -plus; i++)
			{
				result--;
				if (result < 0)
				{
					result = 2;
				}
			}
			return result;
		}
	}

	/// <summary>
	/// Rounds the drag to whole steps, and a fraction of exactly one half rounds toward zero. A
	/// drag of 700 is 1.75 and becomes 2. A drag of 600 is 1.5 and stays 1. A drag of -700 becomes
	/// -2.
	/// </summary>
	public void EndRetationCharacter()
	{
		float opposite = 0;
		if (Delta > 0)
		{
			opposite = Delta / xSpeed % 1 > 0.5f ? 1 : 0;
		}
		else
		{
			opposite = Math.Abs(Delta / xSpeed % 1) > 0.5f ? -1 : 0;
		}
		int result = (int)(Delta / xSpeed + opposite);
		SetBaseCharacterAfterRotate(GetIndexFighter(CharacterIndex, result));
		rotateFighter = 0;
		Delta = 0;
	}

	/// <summary>
	/// Reorders ListFighter so characterSlot1 sits at list index equal to CharacterIndex and the
	/// others follow in cycle. Each fighter then tweens to its ListPos over 0.2 s, and its facing
	/// is reset on every tween update.
	/// </summary>
	void SetBaseCharacterAfterRotate(int index)
	{
		CharacterIndex = index;
		switch (CharacterIndex)
		{
		case 0:
			ListFighter[0] = characterSlot1;
			ListFighter[1] = characterSlot2;
			ListFighter[2] = characterSlot3;
			break;
		case 1:

			ListFighter[1] = characterSlot1;
			ListFighter[2] = characterSlot2;
			ListFighter[0] = characterSlot3;
			break;
		case 2:
			ListFighter[2] = characterSlot1;
			ListFighter[0] = characterSlot2;
			ListFighter[1] = characterSlot3;
			break;
		}
		ListFighter[0].transform.DOMove(ListPos[0].position, 0.2f).OnUpdate(delegate
		{
			LockCharacter();
		}
		).OnComplete(delegate
		{
			LockCharacter();
		}
		);
		ListFighter[1].transform.DOMove(ListPos[1].position, 0.2f).OnUpdate(delegate
		{
			LockCharacter();
		}
		).OnComplete(delegate
		{
			LockCharacter();
		}
		);
		ListFighter[2].transform.DOMove(ListPos[2].position, 0.2f).OnUpdate(delegate
		{
			LockCharacter();
		}
		).OnComplete(delegate
		{
			LockCharacter();
			// Runs only when the third tween completes, after all three have reached their
			// positions.
			CheckNullCharacter();
		}
		);
		// Cancelling first makes each rotation restart the 5 s delay before the equipment check.
		base.CancelInvoke();
		base.Invoke("CheckEquipCharacter", 5);
	}

	/// <summary>
	/// When the front slot holds no character (id 0), the lineup rotates one more step and the UI
	/// change delay is set to 0.42 s; otherwise the delay is cleared.
	/// </summary>
	void CheckNullCharacter()
	{
		if (ListFighter[0].characterId == 0)
		{
			if (MainMenuUI.instance != null) {
				MainMenuUI.instance.TimeDelayChangeUI = 0.42f;
			}
			SetBaseCharacterAfterRotate(GetIndexFighter(CharacterIndex, 1));
		}
		else
		{
			if (MainMenuUI.instance != null) {
				MainMenuUI.instance.TimeDelayChangeUI = 0;
			}
		}
	}

	void LockCharacter()
	{
		Quaternion tempquaternion = Quaternion.Euler(0, 180, 0);
		for (int i = 0; i < ListFighter.Count; i++)
		{
			if (ListFighter[i].transform.rotation.y !=180)
			{
				ListFighter[i].transform.rotation = tempquaternion;
			}
		}
	}
	void CheckEquipCharacter()
	{
		if (InventoryUI.Instance != null) {
			InventoryUI.Instance.CheckUpdateEquipCharacter ();
		}
	}	
		

	public void OnChangeWeapon(BaseCharacter _character, int weaponId, int level = 1, int star = 1, int rarity = 0, BonusAttribute bonusAttribute = null, bool isInitCharacterStats = true)
	{
		_character.weaponLevel = level;
		_character.weaponStar = star;
		_character.weaponEquippedId = weaponId;
		_character.InitWeapon(weaponId, level, star, rarity, bonusAttribute);
		if (isInitCharacterStats)
		{
			_character.InitCharacterStats();
			_character.Controller.AniCtrl.InitAnimByCurrentWeapon(true);
		}
	}

	public void RemoveWeapon(BaseCharacter _character)
	{
		_character.RemoveWeapon();
		_character.InitCharacterStats();
		_character.Controller.AniCtrl.InitAnimByCurrentWeapon(false);
	}

	public void OnChangeEquipment(BaseCharacter _character, int equipmentId, int level = 1, int star = 1, int rarity = 0, BonusAttribute bonusAttribute = null, bool isInitCharacterStats = true)
	{
		_character.InitEquipment(equipmentId, level, star, rarity, bonusAttribute);
		if (isInitCharacterStats)
		{
			_character.InitCharacterStats();
		}
	}

	/// <summary>
	/// Sets level and class before loading the model. A prefab is cached in InventoryUI's
	/// charactersLoaded only if the player owns the character. If that load fails, the method
	/// returns before the model, plus markers and animation bridge are set up.
	/// </summary>
	public void OnChangeCharacter(BaseCharacter _character, int charId, int charLevel)
	{
		_character.level = charLevel;
		_character.InitClass(charId);
		_character.InitCharacterStats();
		PlayerCharacter playerCharacter = SGPlayersManager.PlayerMe.Inventory.listCharacters.Find((r) => { return r.id == charId; });
		if (playerCharacter != null) {
			if (!InventoryUI.Instance.charactersLoaded.ContainsKey (playerCharacter.id)) {
				var load = SGResourceManager.LoadCharacterPrefabByID (playerCharacter.id);
				if (load != null) {
					InventoryUI.Instance.charactersLoaded.Add (playerCharacter.id, load);
				} else {
					Debug.LogErrorFormat("CharacterID {0} Not Found",playerCharacter.id );
					return;
				}
			}

		}

		if (InventoryUI.Instance.charactersLoaded.ContainsKey (charId)) {
			var tranform = InventoryUI.Instance.charactersLoaded [charId].GetComponent<CharacterTransform> ();
			_character.ChangeCharacterModel(tranform);
		} 			
		_character.ShowCurrentModel(true);
		ChangeCharacterStatus_Plus();
		PropAnimationEvent animBridge = _character.GetComponentInChildren<PropAnimationEvent>();
		animBridge.GetAnimator = () => { return _character.Controller.AniCtrl.animator; };
		// One handler for the menu plays the upgrade on each slot's latest animation bridge; it is
		// removed at destroy.
		if (upgradeAnimBridges.Count == 0)
			InventoryUI.OnUpgradeCharacterSuccess += PlayUpgradeAnim;
		// Indexing by character replaces an earlier bridge for the same slot instead of adding a
		// second one.
		upgradeAnimBridges [_character] = animBridge;

	}
	
	/// <summary>
	/// Triggers "Upgrade" on the animator of every registered slot bridge.
	/// </summary>
	void PlayUpgradeAnim()
	{
		foreach (PropAnimationEvent bridge in upgradeAnimBridges.Values)
			bridge.animator.SetTrigger ("Upgrade");
	}

	protected override void OnDestroy()
	{
		base.OnDestroy ();
		InventoryUI.OnUpgradeCharacterSuccess -= PlayUpgradeAnim;
	}

	public void RemoveEquipment(BaseCharacter _character, EquipmentType type)
	{
		_character.RemoveEquipment(type);
		_character.InitCharacterStats();
	}

	/// <summary>
	/// Applies only items whose idChar matches this slot's characterId. The weapon is removed first
	/// so a slot with no weapon entry ends up unarmed. Every item is applied with the stats rebuild
	/// off. Stats and animation are rebuilt once after the loop, and then
	/// OnChangeItemEquippedComplete is raised.
	/// </summary>
	public void ChangeItemEquipped(BaseCharacter _character)
	{
		List<GeneralItemEquipped> ItemsEquipped = SGPlayersManager.PlayerMe.ItemsEquipped.FindAll (r => r.idChar == _character.characterId);
		_character.RemoveWeapon ();
		for (int i = 0; i < ItemsEquipped.Count; i++) {
            if (ItemsEquipped [i].itemClass.Equals ("Weapon")){
				//Change Weapon equipped 
				if (ItemsEquipped [i].customData != null)
				{
					int item_level = 1;
					if (ItemsEquipped [i].customData.ContainsKey("item_level"))
					{
						item_level = int.Parse (ItemsEquipped [i].customData ["item_level"]);
					}
					int item_star = 1;
					if (ItemsEquipped [i].customData.ContainsKey("item_star"))
					{
						item_star = int.Parse (ItemsEquipped [i].customData ["item_star"]);
					}
					Dictionary<string, int> dictionary = new Dictionary<string, int>();
					if (ItemsEquipped [i].customData.ContainsKey("item_bonus"))
					{
						dictionary = JsonWrapper.DeserializeObject<Dictionary<string, int>>(ItemsEquipped [i].customData ["item_bonus"]);
					}
					int bonusAttrLevel = 1;
					string _bonusAttrLevel = "1";
					ItemsEquipped [i].customData.TryGetValue("bonusAttrLevel",out _bonusAttrLevel);	
					if (!int.TryParse(_bonusAttrLevel,out bonusAttrLevel))
						bonusAttrLevel = 1;
					OnChangeWeapon(_character, ItemsEquipped [i].id, item_level, item_star, ADSharedUtils.GetRarityInBonusAttribute(dictionary), ADSharedUtils.GetBonusAttributes(ItemsEquipped[i].id, dictionary,bonusAttrLevel), false);
				}
				else
				{
					OnChangeWeapon(_character, ItemsEquipped [i].id, 1, 1, 0, null, false);
				}
			}
			else if (ItemsEquipped [i].itemClass.Equals ("Equipment"))
			{
					//Change Equipment equipped
				if (ItemsEquipped [i].customData != null)
				{
					int item_level = 1;
					if (ItemsEquipped [i].customData.ContainsKey("item_level"))
					{
						item_level = int.Parse (ItemsEquipped [i].customData ["item_level"]);
					}
					int item_star = 1;
					if (ItemsEquipped [i].customData.ContainsKey("item_star"))
					{
						item_star = int.Parse (ItemsEquipped [i].customData ["item_star"]);
					}
					Dictionary<string, int> dictionary = new Dictionary<string, int>();
					if (ItemsEquipped [i].customData.ContainsKey("item_bonus"))
					{
						dictionary = JsonWrapper.DeserializeObject<Dictionary<string, int>>(ItemsEquipped [i].customData ["item_bonus"]);
					}

					int bonusAttrLevel = 1;
					string _bonusAttrLevel = "1";
					ItemsEquipped [i].customData.TryGetValue("bonusAttrLevel",out _bonusAttrLevel);	
					if (!int.TryParse(_bonusAttrLevel,out bonusAttrLevel))
						bonusAttrLevel = 1;

					OnChangeEquipment(_character, ItemsEquipped [i].id, item_level, item_star,
						ADSharedUtils.GetRarityInBonusAttribute(dictionary), ADSharedUtils.GetBonusAttributes(ItemsEquipped[i].id, dictionary, bonusAttrLevel), false);
				}
				else
				{
					OnChangeEquipment(_character, ItemsEquipped [i].id, 1, 1, 0, null, false);
				}
			}
		}
		_character.InitCharacterStats();
		_character.Controller.AniCtrl.InitAnimByCurrentWeapon(true);

		if (OnChangeItemEquippedComplete != null)
			OnChangeItemEquippedComplete();
	}

	/// <summary>
	/// Replaces the slot's starting skills with the player's abilities for this characterId. The
	/// level is set on each object returned by GetAbilityByID before its GameObject is added.
	/// </summary>
	public void ChangeAbilityEquipped(BaseCharacter _character)
	{
		List<GeneralItemEquipped> AbilitysEquipped = SGPlayersManager.PlayerMe.AbilityEquipped.FindAll (r => r.idChar == _character.characterId);
		//Change Abilitys equipped 

		_character.Controller.ClearStartingSkills ();
		for (int i = 0; i < AbilitysEquipped.Count; i++) {
	
			BaseSkill PrefabSkill= SGResourceManager.GetAbilityByID (AbilitysEquipped[i].id);
			PrefabSkill.level=AbilitysEquipped[i].level;
			_character.Controller.startingSkills.Add (PrefabSkill.gameObject);          
		}

	}

	/// <summary>
	/// Fills at most three slots in equipped order and clears and hides the rest. The character is
	/// changed first, because the ability and item steps filter by the slot's characterId.
	/// </summary>
	public void ChangeCharacterEquipped()
	{
		for (int i = 0; i < 3; i++) {
			if (i < SGPlayersManager.PlayerMe.CharacterEquipped.Count) {
				GeneralItemEquipped foundCharacter = SGPlayersManager.PlayerMe.CharacterEquipped [i];
				OnChangeCharacter(ListFighter[i], foundCharacter.id, foundCharacter.level);
				//Change Abilitys equipped 
				ChangeAbilityEquipped (ListFighter[i]);
				//Change Items equipped 
				ChangeItemEquipped(ListFighter[i]);
			} else {
				ListFighter [i].RemoveCharacter ();
				ListFighter [i].ShowCurrentModel(false);
			}
		}
		ChangeCharacterStatus_Plus();
	}

	/// <summary>
	/// Shows the plus marker on an empty slot (id 0) only when the player owns more characters than
	/// are equipped.
	/// </summary>
	public void ChangeCharacterStatus_Plus()
	{
        for (int i = 0; i < ListFighter.Count; i++)
        {
            if (ListFighter[i].characterId == 0 && SGPlayersManager.PlayerMe.Inventory.listCharacters.Count >= i && SGPlayersManager.PlayerMe.Inventory.listCharacters.Count > SGPlayersManager.PlayerMe.CharacterEquipped.Count)
            {
                ListFighter[i].ShowPlus(true);
            }
            else
            {
                ListFighter[i].ShowPlus(false);
            }
        }
    }

    /// <summary>
    /// Toggles one slot by index; index must be inside ListFighter.
    /// </summary>
    public void ActiveCharacter(bool isActive, int index = 0)
    {
        if (ListFighter[index] != null)
        {
            ListFighter[index].gameObject.SetActive(isActive);
        }
    }

    public void ActiveAllCharacters(bool isActive)
    {
        for (int i = 0 ; i < ListFighter.Count; i++)
        {
            if (ListFighter[i] != null)
            {
                ListFighter[i].gameObject.SetActive(isActive);
            }
        }
    }
}
