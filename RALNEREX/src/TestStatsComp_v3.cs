/*
 * Drives a fuller stats test panel: a character dropdown built from the character config, a level
 * stepper, weapon type and tier steppers, and six equipment slots kept as ItemEquipped entries in
 * listItemEquipped. Awake builds the slots and keeps the scene's slot icons as defaults, and Start
 * fills the dropdown. characterDict (display name to id) and characterLoaded (id to loaded prefab)
 * are shared by the dropdown and model-change paths. The equipment popup edits the slots. LoadUI
 * redraws the caption, level text and icons from them, and SetAllStats applies every slot to the
 * character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MessageBox;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestStatsComp_v3 : MonoBehaviour
{
    /// <summary>
    /// These are the icons the slot Images show in the scene. They are captured in Awake, and
    /// LoadUI restores them for an empty slot.
    /// </summary>
    private Sprite defaultWeapon;
    private Sprite defaultAccessory;
    private Sprite defaultArmor;
    private Sprite defaultBoots;
    private Sprite defaultGloves;
    private Sprite defaultHelmet;

    public Image weapon;
    public Image accessory;
    public Image armor;
    public Image boots;
    public Image gloves;
    public Image helmet;

    public Text lbMaxHP;
    public Text lbAtkDamage;
    public Text lbAtkSpeed;
    public Text lbAtkRange;
    public Text lbMovSpeed;
    public Text lbCritChance;
    public Text lbCritDamage;
    public Text lbLifeSteal;
    public Text lbEvasion;
    public Text lbCooldown;
    public Text lbWeaponName;

    public Toggle toggleAllowUseSkill;
    public Toggle toggleAllowNormalAttack;
    public Toggle togglePrototype1;
    public Toggle togglePrototype2;
    public Toggle toggleSwitchFighter;
    public Dropdown dropdownCharacter;
    public Text levelCharacerTxt;
    /// <summary>
    /// This is the level shown in levelCharacerTxt. OnClickedChangeLevelCharacter keeps
    /// characterLevel equal to it.
    /// </summary>
    public int levelCharacer = 1;
    public GameObject popupEquipment;

    /// <summary>
    /// Maps each character's display name to its id, so the dropdown caption can be turned back
    /// into an id.
    /// </summary>
    Dictionary<string, int> characterDict = new Dictionary<string, int>();
    /// <summary>
    /// Caches prefabs by character id, so each character's prefab is loaded from resources once and
    /// then reused.
    /// </summary>
    Dictionary<int, GameObject> characterLoaded = new Dictionary<int, GameObject>();
    public BaseCharacter character;
    public ConfigWeaponRecord record;

    /// <summary>
    /// GetTestData saves this character id and level. SetAllStats and LoadUI read both, and the id
    /// is passed to InitClass.
    /// </summary>
    public int characterEquippedID = GameConst.DEFAULT_CHARACTER_ID;
    public int characterLevel = 1;
    [HideInInspector]
    public List<ItemEquipped> listItemEquipped = new List<ItemEquipped>();
    [HideInInspector]
    public ItemEquipped weaponEquipped = new ItemEquipped();
    [HideInInspector]
    public ItemEquipped accessoryEquipped = new ItemEquipped();
    [HideInInspector]
    public ItemEquipped armorEquipped = new ItemEquipped();
    [HideInInspector]
    public ItemEquipped bootsEquipped = new ItemEquipped();
    [HideInInspector]
    public ItemEquipped glovesEquipped = new ItemEquipped();
    [HideInInspector]
    public ItemEquipped helmetEquipped = new ItemEquipped();

    /// <summary>
    /// One equipment slot. An itemID of -1 marks the slot empty: LoadUI then shows the default
    /// icon, and SetAllStats removes the item from the character. itemClass is "Weapon" for the
    /// weapon slot and "Equipment" for the rest, and these two strings choose the path taken in
    /// LoadUI and SetAllStats.
    /// </summary>
    public class ItemEquipped
    {
        public string itemClass;
        public int itemType;
        public int itemID;
        public int itemLevel;
        public int itemRarity;
        public int itemStar;
        public BonusAttribute itemBonus;

        public ItemEquipped()
        {
            itemClass = "Equipment";
            itemType = -1;
            itemID = -1;
            itemLevel = 1;
            itemRarity = 0;
            itemStar = 1;
            itemBonus = new BonusAttribute();
        }

        /// <summary>
        /// Empties the slot and zeroes every bonus on the existing BonusAttribute. itemClass and
        /// itemType are kept, so the slot still maps to its place.
        /// </summary>
        public void Reset()
        {
            itemID = -1;
            itemLevel = 1;
            itemRarity = 0;
            itemStar = 1;
            itemBonus.bonusDamage = 0;
            itemBonus.bonusIncrAtkSpd = 0;
            itemBonus.bonusMovSpeed = 0;
            itemBonus.bonusCritChance = 0;
            itemBonus.bonusCritDamage = 0;
            itemBonus.bonusPushBack = 0;
            itemBonus.bonusIncrCarryWeight = 0;
            itemBonus.bonusLifeSteal = 0;
            itemBonus.bonusCleaveDamage = 0;
            itemBonus.bonusIncrAtkRange = 0;
            itemBonus.bonusCooldownReduction = 0;
            itemBonus.bonusSpellAmplification = 0;
            itemBonus.bonusMaxHpPercent = 0;
            itemBonus.bonusAtkDamageReduction = 0;
            itemBonus.bonusSpellDamageResist = 0;
            itemBonus.bonusThorn = 0;
        }
    }

    /// <summary>
    /// Builds the six slots with the weapon first. Every slot's itemType is an EquipmentType value,
    /// the weapon's EquipmentType.Weapon, which the equipment popup and the saved-settings loader
    /// look it up by.
    /// </summary>
    private void Awake()
    {
        weaponEquipped.itemClass = "Weapon";
        weaponEquipped.itemType = (int)EquipmentType.Weapon;
        listItemEquipped.Add(weaponEquipped);

        accessoryEquipped.itemType = (int)EquipmentType.Accessory;
        listItemEquipped.Add(accessoryEquipped);

        armorEquipped.itemType = (int)EquipmentType.Armor;
        listItemEquipped.Add(armorEquipped);

        bootsEquipped.itemType = (int)EquipmentType.Boots;
        listItemEquipped.Add(bootsEquipped);

        glovesEquipped.itemType = (int)EquipmentType.Gloves;
        listItemEquipped.Add(glovesEquipped);

        helmetEquipped.itemType = (int)EquipmentType.Helmet;
        listItemEquipped.Add(helmetEquipped);

        // These are captured before anything changes the Images, so they hold the scene's
        // placeholder icons.
        defaultAccessory = accessory.sprite;
        defaultArmor = armor.sprite;
        defaultBoots = boots.sprite;
        defaultGloves = gloves.sprite;
        defaultHelmet = helmet.sprite;
        defaultWeapon = weapon.sprite;
    }

    private void Start()
    {
        Init();
    }

    /// <summary>
    /// Adds one dropdown option per character record, in record order, and stores each name's id. A
    /// display name repeated across records makes Dictionary.Add throw.
    /// </summary>
    private void Init()
    {
        dropdownCharacter.ClearOptions();
        List<string> optionsCharacter = new List<string>();
        for (int i = 0; i < SGConfigManager.configCharacter.Records.Count; i++)
        {
            int id = SGConfigManager.configCharacter.Records[i].id;
            string characterName = SGConfigManager.configCharacter.Records[i].displayName;
            optionsCharacter.Add(characterName);
            characterDict.Add(characterName, id);
        }
        dropdownCharacter.AddOptions(optionsCharacter);
    }

    /// <summary>
    /// Snapshots the weapon type, weapon id, toggles, and the selected character id and level into
    /// a GUITestData_v3.
    /// </summary>
    public GUITestData_v3 GetTestData()
    {
        GUITestData_v3 data = new GUITestData_v3();
        data.weaponType = (int)character.weaponType;
        data.allowUseSkill = toggleAllowUseSkill.isOn;
        data.allowNormalAttack = toggleAllowNormalAttack.isOn;
        data.weaponId = character.weaponEquippedId;
        data.characterEquippedID = characterEquippedID;
        data.characterEquippedLV = characterLevel;
        return data;
    }

    /// <summary>
    /// Copies each field of one slot into a new EquipmentTestData_v3.
    /// </summary>
    public EquipmentTestData_v3 GetEquipmentTestData(ItemEquipped itemEquipped)
    {
        EquipmentTestData_v3 data = new EquipmentTestData_v3();
        data.itemClass = itemEquipped.itemClass;
        data.itemType = itemEquipped.itemType;
        data.itemID = itemEquipped.itemID;
        data.itemLevel = itemEquipped.itemLevel;
        data.itemRarity = itemEquipped.itemRarity;
        data.itemStar = itemEquipped.itemStar;
        data.itemBonus = itemEquipped.itemBonus;
        return data;
    }

    /// <summary>
    /// Writes each label as the total attribute followed by a green gain over the actor class base
    /// stat. For example, an atkDamage of 150 over a base of 120 gives "150 (+30)". Crit damage,
    /// life steal and evasion always report +0, and the move-speed gain is rounded to two decimals.
    /// </summary>
    public void SetAttributesUI(bool allowUseSkill, bool allowNormalAttack)
    {
        // update UI
        lbMaxHP.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.maxHP, character.totalAttr.maxHP - character.actorClass.baseStat.maxHP);
        lbAtkDamage.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.atkDamage, character.totalAttr.atkDamage - character.actorClass.baseStat.atkDamage);
        lbAtkSpeed.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.atkSpeed, character.totalAttr.atkSpeed - character.actorClass.baseStat.atkSpeed);
        lbAtkRange.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.atkRange, character.totalAttr.atkRange - character.actorClass.baseStat.atkRange);
        lbMovSpeed.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.movSpeed, Math.Round(character.totalAttr.movSpeed - character.actorClass.baseStat.movSpeed, 2));
        lbCritChance.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.critChance, character.totalAttr.critChance - character.actorClass.baseStat.critChance);
        lbCritDamage.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.critDamage, 0);
        lbLifeSteal.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.lifeSteal, 0);
        lbEvasion.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.evasion, 0);
        lbCooldown.text = String.Format("{0} (<color=#00ff00>+{1}</color>)", character.totalAttr.cooldownReduction, character.totalAttr.cooldownReduction - character.actorClass.baseStat.cooldownReduction);

        // The callers here pass the toggles' current values, so isOn is unchanged and no
        // onValueChanged fires.
        toggleAllowUseSkill.isOn = allowUseSkill;
        toggleAllowNormalAttack.isOn = allowNormalAttack;
    }

    /// <summary>
    /// Steps the weapon type, passing over Torc, Bracelet and Staff, and wraps it using the weapon
    /// animation record count as the number of types. With 5 records, type 4 plus 1 gives 0, and
    /// type 0 minus 1 gives 4.
    /// </summary>
    public void OnClickedChangeWeapon(int step)
    {
        var weaponType = (int)character.currWeapon.weaponType;
        weaponType += step;
        if (weaponType == (int)WeaponType.Torc || weaponType == (int)WeaponType.Bracelet || weaponType == (int)WeaponType.Staff)
        {
            weaponType += step;
        }

        if (weaponType >= SGConfigManager.configWeaponAnim.Records.Count)
            weaponType = 0;
        else if (weaponType < 0)
            weaponType = SGConfigManager.configWeaponAnim.Records.Count - 1;

        // The type's first weapon; a type with none in the config (None too) changes nothing.
        List<ConfigWeaponRecord> weapons = SGConfigManager.configWeapon.GetListWeaponByType((WeaponType)weaponType);
        if (weapons.Count > 0)
            OnChangeWeapon(weapons[0].id);
    }

    /// <summary>
    /// Moves step places through the weapons of the current type, starting from the equipped one.
    /// It wraps to the first weapon past the end and to the last before the start. With three
    /// weapons and index 2 equipped, step 1 picks index 0. Nothing happens when the equipped id is
    /// not in the list, and step 0 re-applies the same weapon.
    /// </summary>
    public void OnClickedChangeTier(int step)
    {
        var list = SGConfigManager.configWeapon.GetListWeaponByType(character.currWeapon.weaponType);
        for (var i = 0; i < list.Count; i++)
        {
            if (list[i].id == character.weaponEquippedId)
            {
                if (step > 0)
                {
                    if (i + step < list.Count)
                    {
                        character.InitWeapon(list[i + step].id, 1, 1, 0, null);
                        record = list[i + step];
                    }
                    else
                    {
                        character.InitWeapon(list[0].id, 1, 1, 0, null);
                        record = list[0];
                    }
                }
                else
                {
                    if (i + step >= 0)
                    {
                        character.InitWeapon(list[i + step].id, 1, 1, 0, null);
                        record = list[i + step];
                    }
                    else
                    {
                        character.InitWeapon(list[list.Count - 1].id, 1, 1, 0, null);
                        record = list[list.Count - 1];
                    }
                }
                // The label, stats, animation and attribute labels are refreshed in this order, so
                // SetAttributesUI reads totals after InitCharacterStats has run for the new
                // weapon.
                lbWeaponName.text = I2.Loc.LocalizationManager.GetLocalizeWithName(record.displayName);
                character.InitCharacterStats();
                character.Controller.AniCtrl.InitAnimByCurrentWeapon(true);
                SetAttributesUI(toggleAllowUseSkill.isOn, toggleAllowNormalAttack.isOn);
                return;
            }
        }
    }

    /// <summary>
    /// Applies a weapon by id and uses its config record for the localised label. An id of 0
    /// changes nothing.
    /// </summary>
    public void ChangeWeaponFirstTime(int weaponId)
    {
        if (weaponId == 0)
        {
            return;
        }
        character.InitWeapon(weaponId, 1, 1, 0, null);
        record = SGConfigManager.configWeapon.GetWeaponByID(weaponId);
        lbWeaponName.text = I2.Loc.LocalizationManager.GetLocalizeWithName(record.displayName);
        character.InitCharacterStats();
        character.Controller.AniCtrl.InitAnimByCurrentWeapon(true);
        SetAttributesUI(toggleAllowUseSkill.isOn, toggleAllowNormalAttack.isOn);
    }

    /// <summary>
    /// Swaps in a character model only when charId is neither cached nor the character's current
    /// id. A cached id, or the current one, leaves the character untouched, and 0 returns at once.
    /// After a swap, the weapon is re-initialised with -1 and the animation refreshed with false.
    /// </summary>
    public void ChangeCharacterFirstTime(int charId)
    {
        if (charId == 0)
            return;

        if (!characterLoaded.ContainsKey(charId) && charId != character.characterId)
        {
            GameObject prefabObj = SGResourceManager.LoadCharacterPrefabByID(charId);
            characterLoaded.Add(charId, prefabObj);
            character.ChangeCharacterModel(characterLoaded[charId].GetComponent<CharacterTransform>());
            character.InitWeapon(-1, 1, 1, 0, null);
            character.Controller.AniCtrl.InitAnimByCurrentWeapon(false);
        }
    }

    /// <summary>
    /// Equips a weapon by id. The weapon type is read from that id's config record, then the
    /// weapon, stats, animation and labels are refreshed. The label takes currWeapon.displayName as
    /// it is, without the localisation lookup the tier path uses.
    /// </summary>
    public void OnChangeWeapon(int weaponID)
    {
        character.weaponType = (WeaponType)SGConfigManager.configWeapon.GetWeaponByID(weaponID).weaponType;
        character.weaponEquippedId = weaponID;
        character.InitWeapon(weaponID, 1, 1, 0, null);
        lbWeaponName.text = character.currWeapon.displayName;
        character.InitCharacterStats();
        character.Controller.AniCtrl.InitAnimByCurrentWeapon(true);
        SetAttributesUI(toggleAllowUseSkill.isOn, toggleAllowNormalAttack.isOn);
    }

    /// <summary>
    /// Reads the selected name from the caption text, not from the dropdown index, so the caption
    /// must hold a key of characterDict. The chained assignment also stores the id in
    /// characterEquippedID, which GetTestData, LoadUI and SetAllStats read.
    /// </summary>
    public void DropdownCharacterValueChanged(Dropdown change)
    {
        int charId = characterEquippedID = characterDict[change.captionText.text];
        if (!characterLoaded.ContainsKey(charId))
        {
            GameObject prefabObj = SGResourceManager.LoadCharacterPrefabByID(charId);
            characterLoaded.Add(charId, prefabObj);
        }
        // The prefab's CharacterTransform becomes the model. The weapon is then re-initialised
        // with -1 and the animation refreshed with false.
        character.ChangeCharacterModel(characterLoaded[charId].GetComponent<CharacterTransform>());
        character.InitWeapon(-1, 1, 1, 0, null);
        character.Controller.AniCtrl.InitAnimByCurrentWeapon(false);
        // characterLevel is written to the character before InitClass runs, because InitClass is
        // given only the id.
        character.level = characterLevel;
        character.InitClass(characterEquippedID);
        character.InitCharacterStats();
        character.Controller.IkHands.enabled = true;
        SetAttributesUI(toggleAllowUseSkill.isOn, toggleAllowNormalAttack.isOn);
    }
    /// <summary>
    /// Steps the level and wraps it within 1 to 21: 21 plus 1 gives 1, and 1 minus 1 gives 21. A
    /// larger step only wraps to the far end, so 20 plus 5 gives 1. The class and stats are then
    /// rebuilt at the new level.
    /// </summary>
    public void OnClickedChangeLevelCharacter(int step)
    {
        levelCharacer += step;
        if (levelCharacer > 21)
        {
            levelCharacer = 1;
        }
        if (levelCharacer < 1)
        {
            levelCharacer = 21;
        }
        characterLevel = levelCharacer;
        levelCharacerTxt.text = levelCharacer.ToString();
        character.level = characterLevel;
        character.InitClass(characterEquippedID);
        character.InitCharacterStats();
        SetAttributesUI(toggleAllowUseSkill.isOn, toggleAllowNormalAttack.isOn);
    }

    /// <summary>
    /// Hands this panel and the slot type to the popup before activating it, so both are in place
    /// by the time its components are enabled.
    /// </summary>
    public void ShowPopupEquipment(int equipmentType)
    {
        popupEquipment.GetComponent<TestPopupEquipment>().testStatsComp = this;
        popupEquipment.GetComponent<TestPopupEquipment>().equipmentType = equipmentType;
        popupEquipment.SetActive(true);
    }

    /// <summary>
    /// Starts LoadUI as a coroutine on this component, so the redraw runs after its short wait
    /// rather than at once.
    /// </summary>
    public void LoadUIFunc()
    {
        StartCoroutine(LoadUI());
    }

    /// <summary>
    /// After a 0.01-second wait, writes the caption and level text from characterEquippedID and
    /// characterLevel. It then sets each slot's Image to its configured icon, or to the default
    /// sprite when itemID is -1.
    /// </summary>
    public IEnumerator LoadUI()
    {
        yield return new WaitForSeconds(0.01f);
        // Setting captionText directly changes only the shown text, not the dropdown value, so
        // DropdownCharacterValueChanged is not raised. An id with no name in characterDict yields
        // a null caption.
        dropdownCharacter.captionText.text = characterDict.FirstOrDefault(x => x.Value == characterEquippedID).Key;
        levelCharacerTxt.text = characterLevel.ToString();
        for (int i = 0; i < listItemEquipped.Count; i++)
        {
            if (listItemEquipped[i].itemClass == "Equipment")
            {
                // An Equipment slot whose type matches no case leaves every Image as it is.
                switch (listItemEquipped[i].itemType)
                {
                    case (int)EquipmentType.Accessory:
                        if (listItemEquipped[i].itemID != -1)
                        {
                            accessory.sprite = SGResourceManager.GetEquipmentIcon(SGConfigManager.configEquipment.GetEquipmentByID(listItemEquipped[i].itemID).icon);
                        }
                        else
                        {
                            accessory.sprite = defaultAccessory;
                        }
                        break;
                    case (int)EquipmentType.Armor:
                        if (listItemEquipped[i].itemID != -1)
                        {
                            armor.sprite = SGResourceManager.GetEquipmentIcon(SGConfigManager.configEquipment.GetEquipmentByID(listItemEquipped[i].itemID).icon);
                        }
                        else
                        {
                            armor.sprite = defaultArmor;
                        }
                        break;
                    case (int)EquipmentType.Boots:
                        if (listItemEquipped[i].itemID != -1)
                        {
                            boots.sprite = SGResourceManager.GetEquipmentIcon(SGConfigManager.configEquipment.GetEquipmentByID(listItemEquipped[i].itemID).icon);
                        }
                        else
                        {
                            boots.sprite = defaultBoots;
                        }
                        break;
                    case (int)EquipmentType.Gloves:
                        if (listItemEquipped[i].itemID != -1)
                        {
                            gloves.sprite = SGResourceManager.GetEquipmentIcon(SGConfigManager.configEquipment.GetEquipmentByID(listItemEquipped[i].itemID).icon);
                        }
                        else
                        {
                            gloves.sprite = defaultGloves;
                        }
                        break;
                    case (int)EquipmentType.Helmet:
                        if (listItemEquipped[i].itemID != -1)
                        {
                            helmet.sprite = SGResourceManager.GetEquipmentIcon(SGConfigManager.configEquipment.GetEquipmentByID(listItemEquipped[i].itemID).icon);
                        }
                        else
                        {
                            helmet.sprite = defaultHelmet;
                        }
                        break;
                    default:
                        break;
                }
            }
            else if (listItemEquipped[i].itemClass == "Weapon")
            {
                // Weapon icons come from the weapon config and GetWeaponIcon, not from the
                // equipment config.
                if (listItemEquipped[i].itemID != -1)
                {
                    weapon.sprite = SGResourceManager.GetWeaponIcon(SGConfigManager.configWeapon.GetWeaponByID(listItemEquipped[i].itemID).icon);
                }
                else
                {
                    weapon.sprite = defaultWeapon;
                }
            }
        }
    }

    /// <summary>
    /// Applies every slot to the character. The class is built at characterLevel first, then each
    /// filled slot is equipped and each empty one removed. Stats are recomputed once, after all
    /// slots, before the labels refresh.
    /// </summary>
    public void SetAllStats()
    {
        character.level = characterLevel;
        character.InitClass(characterEquippedID);
        for (int i = 0; i < listItemEquipped.Count; i++)
        {
            if (listItemEquipped[i].itemID != -1)
            {
                // The weapon slot also copies its type, id, bonus, level and star onto the
                // character's weapon fields before InitWeapon, and refreshes the animation with
                // true.
                if (listItemEquipped[i].itemClass.Equals("Weapon"))
                {
                    character.weaponType = (WeaponType)SGConfigManager.configWeapon.GetWeaponByID(listItemEquipped[i].itemID).weaponType;
                    character.weaponEquippedId = listItemEquipped[i].itemID;
                    character.weaponBonusStat = listItemEquipped[i].itemBonus;
                    character.weaponLevel = listItemEquipped[i].itemLevel;
                    character.weaponStar = listItemEquipped[i].itemStar;
                    character.InitWeapon(listItemEquipped[i].itemID, listItemEquipped[i].itemLevel, listItemEquipped[i].itemStar, listItemEquipped[i].itemRarity, listItemEquipped[i].itemBonus);
                    character.Controller.AniCtrl.InitAnimByCurrentWeapon(true);
                }
                else
                {
                    character.InitEquipment(listItemEquipped[i].itemID, listItemEquipped[i].itemLevel, listItemEquipped[i].itemStar, listItemEquipped[i].itemRarity, listItemEquipped[i].itemBonus);
                }
            }
            else
            {
                // An empty weapon slot removes the weapon and refreshes the animation with false.
                // An empty equipment slot removes that type's item.
                if (listItemEquipped[i].itemClass.Equals("Weapon"))
                {
                    character.RemoveWeapon();
                    character.Controller.AniCtrl.InitAnimByCurrentWeapon(false);
                }
                else
                {
                    character.RemoveEquipment((EquipmentType)listItemEquipped[i].itemType);
                }
            }
        }

        character.InitCharacterStats();
        SetAttributesUI(toggleAllowUseSkill.isOn, toggleAllowNormalAttack.isOn);
    }
}
