/*
 * Drives a three-fighter carousel in the main menu. The parent transform is rotated by drag input
 * and snapped to 0, 120 or 240 degrees. `ListFighter` is reordered so index 0 is always the
 * fighter facing front. Each fighter is loaded from the player's equipped characters, with its
 * weapon, equipment, stats and animations. A snap that lands on an empty fighter rotates on to the
 * next position. `tapHoldTime`, tracked in `LateUpdate`, separates a short tap that opens the
 * fighter list from a drag.
 */
using DG.Tweening;
using I2.Loc;
using PlayFab.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControllCharacterMenu_backup : ManualSingletonMono<ControllCharacterMenu_backup>
{
    /// <summary>
    /// Raised after `ChangeItemEquipped` has applied all items and rebuilt stats and animations.
    /// </summary>
    public Action OnChangeItemEquippedComplete;

    /// <summary>
    /// The three fixed fighter objects; `ListFighter` holds these same objects, reordered by
    /// `SetBaseCharacterAfterRotate`.
    /// </summary>
    public BaseCharacter characterSlot1;
    public BaseCharacter characterSlot2;
    public BaseCharacter characterSlot3;

    public List<BaseCharacter> ListFighter;

    public Camera CameraMainMenu;
    public InventoryUI UInventory;

    /// <summary>
    /// Snap position 0, 1 or 2, matching the carousel at 0, 120 or 240 degrees.
    /// </summary>
    public int CharacterIndex;
    public int currWeaponType = 4;
    public float xSpeed = 40f;
    /// <summary>
    /// Accumulated yaw from drag deltas; it is reset to the actual angle after each snap, so the
    /// next drag starts from there.
    /// </summary>
    public float velocityY;
    public Button Btn_OpenInventory;

    /// <summary>
    /// Seconds the mouse button has been held, reset on release and frozen while a dialog or the
    /// shop UI is open.
    /// </summary>
    public float tapHoldTime = 0;

    public override void Awake()
    {
        base.Awake();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Fallback when the first list entry is unassigned: use the `BaseCharacter` on this
        // object.
        if (ListFighter[0] == null)
        {
            ListFighter[0] = gameObject.GetComponent<BaseCharacter>();
        }

        // Without a network singleton, the fighters are neither loaded nor locked.
        if (ManualSingletonMono<SGUNet>.Instance == null)
        {
            return;
        }

        CharacterIndex = 0;

        ChangeCharacterEquipped();

        LockCharacter();
    }

    void LateUpdate()
    {
        // While a dialog or the shop content is showing, hold time does not grow, so taps on the
        // menu are not counted as drags.
        if (UISingleton<UIManager>.IsInstanceValid() && UISingleton<UIManager>.Instance.isAnyDialogShown() || ManualSingletonMono<ShopUIContainer>.Instance.mainUIContent.activeSelf)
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

    public void ShowInventoryUI(int index)
    {
        SfxController.Sound.MenuBtnTap();

        // Only a tap shorter than 0.25 s opens the fighter list for that slot; a longer hold is
        // treated as a rotate drag.
        if (CameraMainMenu.isActiveAndEnabled && tapHoldTime < 0.25f)
        {
            UISingleton<UIDialogManager>.Instance.ShowDialog(UIDialogName.PopupFighterList, null, UIMessageDialogName.None);

            PopupFighterList.Instance.indexSlot = index;
        }
    }

    /// <summary>
    /// Applies drag only while the button is held, setting an absolute yaw from the running total,
    /// then restores each fighter's own facing.
    /// </summary>
    public void RetationCharacter(float y)
    {
        if (!Input.GetMouseButton(0))
        {
            return;
        }

        velocityY += y;

        Quaternion rotation = Quaternion.Euler(0, velocityY, 0);

        transform.rotation = rotation;

        LockCharacter();
    }

    /// <summary>
    /// Rounds the current yaw to whole degrees and snaps to the nearest of 0, 120 or 240. Example:
    /// 75 snaps to 120 (index 1), 200 to 240 (index 2), 310 to 0 (index 0). Exact 0, 120, 240 or
    /// 360 skip the tween and only update the order.
    /// </summary>
    public void EndRetationCharacter()
    {
        var lastRot = System.Math.Round(transform.localEulerAngles.y, 0);

        Vector3 vetor = Vector3.zero;

        if (lastRot > 0 && lastRot < 120) // tu 1-119
        {
            if (lastRot < 60)
            {
                vetor = Vector3.zero;
                SetBaseCharacterAfterRotate(0);
            }
            else // 60-119
            {
                vetor = new Vector3(0, 120, 0);
                SetBaseCharacterAfterRotate(1);
            }
        }
        else if (lastRot > 120 && lastRot < 240) // Tu 121 - 239
        {
            if (lastRot < 180)
            {
                vetor = new Vector3(0, 120, 0);
                SetBaseCharacterAfterRotate(1);
            }
            else // 180-239
            {
                vetor = new Vector3(0, 240, 0);
                SetBaseCharacterAfterRotate(2);
            }
        }
        else if (lastRot > 240 && lastRot < 360) //Tu 241- 359
        {
            if (lastRot < 300) // 241 - 299
            {
                vetor = new Vector3(0, 240, 0);
                SetBaseCharacterAfterRotate(2);
            }
            else // 300 - 359
            {
                vetor = new Vector3(0, 0, 0);
                SetBaseCharacterAfterRotate(0);
            }
        }
        else if (lastRot == 0 || lastRot == 360)
        {
            SetBaseCharacterAfterRotate(0);
            CheckNullCharacter();
            return;
        }
        else if (lastRot == 120)
        {
            SetBaseCharacterAfterRotate(1);
            CheckNullCharacter();
            return;
        }
        else
        {
            SetBaseCharacterAfterRotate(2);
            CheckNullCharacter();
            return;
        }

        // Fighters are re-locked on every tween frame so they keep facing forward while the parent
        // turns. After the tween, the yaw total is resynced and the front fighter is checked for
        // emptiness.
        transform.DOLocalRotate(vetor, 0.3f).OnUpdate(
          () =>
          {
              LockCharacter();
          }
          ).OnComplete(
          () =>
          {
              LockCharacter();
              velocityY = transform.localEulerAngles.y;
              CheckNullCharacter();
          }
          );

    }

    /// <summary>
    /// Ignores a repeat of the current index; otherwise the list is rotated so that index 0 holds
    /// the fighter now at the front.
    /// </summary>
    void SetBaseCharacterAfterRotate(int index)
    {
        if (CharacterIndex == index)
        {
            return;
        }

        CharacterIndex = index;

        // Index 0: slot 1 is in front. Index 1 (120 degrees): slot 3 is in front. Index 2 (240
        // degrees): slot 2 is in front.
        switch (index)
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
            default:
                break;
        }

        // Cancels every pending Invoke on this component and restarts the 5 second delay, so a
        // burst of rotations triggers one equip check.
        CancelInvoke();
        Invoke("CheckEquipCharacter", 5f);
    }

    /// <summary>
    /// When the front fighter has no character, turns the carousel one step back (0 to 240, 120 to
    /// 0, 240 to 120). It then calls `EndRetationCharacter` again, which re-snaps and re-checks the
    /// new front fighter.
    /// </summary>
    void CheckNullCharacter()
    {
        if (ListFighter[0].characterId == 0)
        {
            Vector3 vetor = Vector3.zero;

            switch (CharacterIndex)
            {
                case 0:
                    vetor = new Vector3(0, 240, 0);
                    break;
                case 1:
                    vetor = new Vector3(0, 0, 0);
                    break;
                case 2:
                    vetor = new Vector3(0, 120, 0);
                    break;
                default:
                    break;
            }
            transform.DOLocalRotate(vetor, 0.3f).OnUpdate(
           () =>
           {
               LockCharacter();
           }
           ).OnComplete(
           () =>
           {
               LockCharacter();
               velocityY = transform.localEulerAngles.y;
               EndRetationCharacter();
           }
           );
        }
    }

    /// <summary>
    /// Sets each fighter to a world yaw of 180 so its facing does not follow the parent's rotation.
    /// </summary>
    void LockCharacter()
    {
        var rotation = Quaternion.Euler(0, 180, 0);
        for (int i = 0; i < ListFighter.Count; i++)
        {
            if (ListFighter[i].transform.rotation.y != 180)
            {
                ListFighter[i].transform.rotation = rotation;
            }
        }
    }

    void CheckEquipCharacter()
    {
        if (InventoryUI.Instance != null)
        {
            InventoryUI.Instance.CheckUpdateEquipCharacter();
        }
    }

    /// <summary>
    /// Records the weapon values on the character before building the weapon. Pass
    /// `isInitCharacterStats` false when applying several items, to rebuild stats and animation
    /// once at the end.
    /// </summary>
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

    /// <summary>
    /// Rebuilding the animation with false after removal switches it away from the weapon set.
    /// </summary>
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
    /// Sets the level and class first so stats are computed for the new character, then swaps in
    /// its model from the shared `charactersLoaded` cache.
    /// </summary>
    public void OnChangeCharacter(BaseCharacter _character, int charId, int charLevel)
    {
        _character.level = charLevel;
        _character.InitClass(charId);
        _character.InitCharacterStats();

        PlayerCharacter playerChar = SGPlayersManager.PlayerMe.Inventory.listCharacters.Find(r => r.id == charId);
        // Loads and caches the prefab the first time an owned character is shown. On load failure
        // it logs and returns, leaving the model, visibility and plus markers unchanged.
        if (playerChar != null &&
            !InventoryUI.Instance.charactersLoaded.ContainsKey(playerChar.id))
        {
            var charModel = SGResourceManager.LoadCharacterPrefabByID(playerChar.id);
            if (charModel != null)
            {
                InventoryUI.Instance.charactersLoaded.Add(playerChar.id, charModel);
            }
            else
            {
                Debug.LogErrorFormat("CharacterID {0} Not Found", playerChar.id);
                return;
            }
        }

        if (InventoryUI.Instance.charactersLoaded.ContainsKey(charId))
        {
            _character.ChangeCharacterModel(InventoryUI.Instance.charactersLoaded[charId].GetComponent<CharacterTransform>());
        }

        _character.ShowCurrentModel(true);

        ChangeCharacterStatus_Plus();
    }

    public void RemoveEquipment(BaseCharacter _character, EquipmentType type)
    {
        _character.RemoveEquipment(type);

        _character.InitCharacterStats();
    }

    /// <summary>
    /// Clears the weapon, applies each item recorded for this character without rebuilding stats,
    /// then rebuilds stats and animation once.
    /// </summary>
    public void ChangeItemEquipped(BaseCharacter _character)
    {
        var lstItem = SGPlayersManager.PlayerMe.ItemsEquipped.FindAll(r => r.idChar == _character.characterId);

        _character.RemoveWeapon();

        for (int j = 0; j < lstItem.Count; j++)
        {
            // Item class is matched by exact, case-sensitive string; items of any other class are
            // skipped.
            if (lstItem[j].itemClass.Equals("Weapon"))
            {
                if (lstItem[j].customData != null)
                {
                    int itemLv = 1;
                    if (lstItem[j].customData.ContainsKey("item_level"))
                    {
                        // `int.Parse` throws if the stored level is not an integer; a missing key
                        // keeps the default of 1.
                        itemLv = int.Parse(lstItem[j].customData["item_level"]);
                    }

                    int itemStar = 1;
                    if (lstItem[j].customData.ContainsKey("item_star"))
                    {
                        itemStar = int.Parse(lstItem[j].customData["item_star"]);
                    }

                    var bonusAttributeDict = new Dictionary<string, int>();
                    if (lstItem[j].customData.ContainsKey("item_bonus"))
                    {
                        bonusAttributeDict = JsonWrapper.DeserializeObject<Dictionary<string, int>>(lstItem[j].customData["item_bonus"]);
                    }

                    int bonusAttrLv = 1;
                    string strBonusAttrLv = "1";
                    if (lstItem[j].customData.TryGetValue("bonusAttrLevel", out strBonusAttrLv))
                    {
                        // `TryParse` writes 0 on failure, so a non-numeric bonus level becomes 0,
                        // while a missing key keeps 1.
                        int.TryParse(strBonusAttrLv, out bonusAttrLv);
                    }

                    // Rarity and bonus attributes are both derived from the decoded bonus
                    // dictionary, which stays empty when the record has no bonus entry.
                    OnChangeWeapon(_character, lstItem[j].id, itemLv, itemStar, ADSharedUtils.GetRarityInBonusAttribute(bonusAttributeDict), ADSharedUtils.GetBonusAttributes(lstItem[j].id, bonusAttributeDict, bonusAttrLv), false);
                }
                else
                {
                    OnChangeWeapon(_character, lstItem[j].id, 1, 1, 0, null, false);
                }
            }
            else if (lstItem[j].itemClass.Equals("Equipment"))
            {
                if (lstItem[j].customData != null)
                {
                    int itemLv = 1;
                    if (lstItem[j].customData.ContainsKey("item_level"))
                    {
                        itemLv = int.Parse(lstItem[j].customData["item_level"]);
                    }

                    int itemStar = 1;
                    if (lstItem[j].customData.ContainsKey("item_star"))
                    {
                        itemStar = int.Parse(lstItem[j].customData["item_star"]);
                    }

                    var bonusAttributeDict = new Dictionary<string, int>();
                    if (lstItem[j].customData.ContainsKey("item_bonus"))
                    {
                        bonusAttributeDict = JsonWrapper.DeserializeObject<Dictionary<string, int>>(lstItem[j].customData["item_bonus"]);
                    }

                    int bonusAttrLv = 1;
                    string strBonusAttrLv = "1";
                    if (lstItem[j].customData.TryGetValue("bonusAttrLevel", out strBonusAttrLv))
                    {
                        int.TryParse(strBonusAttrLv, out bonusAttrLv);
                    }

                    OnChangeEquipment(_character, lstItem[j].id, itemLv, itemStar, ADSharedUtils.GetRarityInBonusAttribute(bonusAttributeDict), ADSharedUtils.GetBonusAttributes(lstItem[j].id, bonusAttributeDict, bonusAttrLv), false);
                }
                else
                {
                    OnChangeEquipment(_character, lstItem[j].id, 1, 1, 0, null, false);
                }
            }
        }

        _character.InitCharacterStats();

        _character.Controller.AniCtrl.InitAnimByCurrentWeapon(true);

        if (OnChangeItemEquippedComplete != null)
        {
            OnChangeItemEquippedComplete();
        }
    }

    /// <summary>
    /// Loads the first three equipped characters into positions 0 to 2 in order; positions with no
    /// equipped character are cleared and hidden.
    /// </summary>
    public void ChangeCharacterEquipped()
    {
        for (int i = 0; i < 3; i++)
        {
            if (i < SGPlayersManager.PlayerMe.CharacterEquipped.Count)
            {
                var charItem = SGPlayersManager.PlayerMe.CharacterEquipped[i];
                OnChangeCharacter(ListFighter[i], charItem.id, charItem.level);

                ChangeItemEquipped(ListFighter[i]);
            }
            else
            {
                ListFighter[i].RemoveCharacter();
                ListFighter[i].ShowCurrentModel(false);
            }
        }

        ChangeCharacterStatus_Plus();
    }

    public void ChangeCharacterStatus_Plus()
    {
        for (int i = 0; i < ListFighter.Count; i++)
        {
            // Shows the plus marker on an empty fighter only when the player owns more characters
            // than are equipped, and the owned count is at least the position index.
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
    /// Null entries are skipped, so unassigned fighters do not throw.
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
        for (int i = 0; i < ListFighter.Count; i++)
        {
            if (ListFighter[i] != null)
            {
                ListFighter[i].gameObject.SetActive(isActive);
            }
        }
    }
}
