/*
 * Lets a tester pick, set up or clear one equipment slot on a TestStatsComp_v3 and see the stats
 * recomputed. Awake reads the equipment and weapon configs once and builds, for each type, a
 * dropdown name list and a name-to-id map, plus fixed level, star and rarity lists. Each time the
 * popup is enabled, equipmentType picks the slot: its entry in testStatsComp.listItemEquipped is
 * found, the name dropdown is filled, and LoadUI copies that entry into the controls a moment
 * later. Equip and UnEquip write the controls into that entry or reset it, have testStatsComp
 * recompute and redraw, then hide the popup so the next opening reloads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using UnityEngine.UI;

public class TestPopupEquipment : MonoBehaviour
{
    /// <summary>
    /// Stats component that owns listItemEquipped; every method here finds the slot's entry with
    /// Find, which returns the first entry whose itemType matches.
    /// </summary>
    public TestStatsComp_v3 testStatsComp;

    [Header("--------------Head--------------")]
    public Dropdown dropdownEquipment;
    public Text txtEquipment;
    public Dropdown dropdownLevel;
    public Dropdown dropdownRarity;
    public Dropdown dropdownStar;

    /// <summary>
    /// Option strings filled once in Awake; the caption text shown is later read back with
    /// Int32.Parse or a rarityDict lookup, so these strings must stay parseable that way.
    /// </summary>
    private List<string> m_DropOptionsLevel = new List<string>();
    private List<string> m_DropOptionsRarity = new List<string>();
    private List<string> m_DropOptionsStar = new List<string>();

    [Header("--------------Body--------------")]
    public int equipmentType;
    public Text tittle;
    /// <summary>
    /// Inputs read by GetBonusAttribute and written by LoadUI must hold text that float.Parse
    /// accepts, or be empty for zero.
    /// </summary>
    public InputField bonusDamage;
    public InputField bonusIncrAtkSpd;
    public InputField bonusMovSpeed;
    public InputField bonusCritChance;
    public InputField bonusCritDamage;
    public InputField bonusPushBack;
    public InputField bonusResistPushBack;
    public InputField bonusLifeSteal;
    public InputField bonusCleaveDamage;
    public InputField bonusIncrAtkRange;
    public InputField bonusCooldownReduction;
    public InputField bonusSpellAmplification;
    public InputField bonusSpellVamp;
    public InputField bonusMaxHpPercent;
    public InputField bonusAtkDamageReduction;
    public InputField bonusSpellDamageResist;
    public InputField bonusThorn;
    public InputField bonusReduceCCTime;
    public InputField bonusIncrWeight;
    public InputField bonusExp;
    public InputField bonusGold;

    /// <summary>
    /// For each type, the m_DropOptions list keeps display names in config order, which is the
    /// order shown in the dropdown, and the dictionary maps a display name back to its record id,
    /// which is how Equip turns the caption text into an itemID.
    /// </summary>
    private Dictionary<string, int> weaponDict = new Dictionary<string, int>();
    private List<ConfigEquipmentRecord> configEquipmentAccessory = new List<ConfigEquipmentRecord>();
    private List<string> m_DropOptionsAccessory = new List<string>();
    private Dictionary<string, int> accessoryDict = new Dictionary<string, int>();
    private List<ConfigEquipmentRecord> configEquipmentArmor = new List<ConfigEquipmentRecord>();
    private List<string> m_DropOptionsArmor = new List<string>();
    private Dictionary<string, int> armorDict = new Dictionary<string, int>();
    private List<ConfigEquipmentRecord> configEquipmentBoots = new List<ConfigEquipmentRecord>();
    private List<string> m_DropOptionsBoots = new List<string>();
    private Dictionary<string, int> bootsDict = new Dictionary<string, int>();
    private List<ConfigEquipmentRecord> configEquipmentGloves = new List<ConfigEquipmentRecord>();
    private List<string> m_DropOptionsGloves = new List<string>();
    private Dictionary<string, int> glovesDict = new Dictionary<string, int>();
    private List<ConfigEquipmentRecord> configEquipmentHelmet = new List<ConfigEquipmentRecord>();
    private List<string> m_DropOptionsHelmet = new List<string>();
    private Dictionary<string, int> helmetDict = new Dictionary<string, int>();
    private List<ConfigWeaponRecord> configEquipmentWeapon = new List<ConfigWeaponRecord>();
    private List<string> m_DropOptionsWeapon = new List<string>();
    /// <summary>
    /// Maps rarity names to 0 through 5 for EquipItem; LoadUI searches it by value for the reverse
    /// lookup.
    /// </summary>
    private Dictionary<string, int> rarityDict = new Dictionary<string, int>();

    private void Awake()
    {
        // Config lists are read once here, so OnEnable only swaps in prebuilt option lists.
        configEquipmentAccessory = SGConfigManager.configEquipment.GetListEquipmentByType(EquipmentType.Accessory);
        configEquipmentArmor = SGConfigManager.configEquipment.GetListEquipmentByType(EquipmentType.Armor);
        configEquipmentBoots = SGConfigManager.configEquipment.GetListEquipmentByType(EquipmentType.Boots);
        configEquipmentGloves = SGConfigManager.configEquipment.GetListEquipmentByType(EquipmentType.Gloves);
        configEquipmentHelmet = SGConfigManager.configEquipment.GetListEquipmentByType(EquipmentType.Helmet);
        // Weapons come from a separate config with their own record type, so their records are
        // copied one by one instead of fetched by equipment type.
        for (int i = 0; i < SGConfigManager.configWeapon.Records.Count; i++)
        {
            configEquipmentWeapon.Add(SGConfigManager.configWeapon.Records[i]);
        }
        // Dictionary.Add throws if two records of one type share a displayName, so names must be
        // unique within a type; the name is added to the list first, so a duplicate is already in
        // the options when Add fails.
        for (int i = 0; i < configEquipmentAccessory.Count; i++)
        {
            int id = configEquipmentAccessory[i].id;
            string displayName = configEquipmentAccessory[i].displayName;
            m_DropOptionsAccessory.Add(displayName);
            accessoryDict.Add(displayName, id);
        }
        for (int i = 0; i < configEquipmentArmor.Count; i++)
        {
            int id = configEquipmentArmor[i].id;
            string displayName = configEquipmentArmor[i].displayName;
            m_DropOptionsArmor.Add(displayName);
            armorDict.Add(displayName, id);
        }
        for (int i = 0; i < configEquipmentBoots.Count; i++)
        {
            int id = configEquipmentBoots[i].id;
            string displayName = configEquipmentBoots[i].displayName;
            m_DropOptionsBoots.Add(displayName);
            bootsDict.Add(displayName, id);
        }
        for (int i = 0; i < configEquipmentGloves.Count; i++)
        {
            int id = configEquipmentGloves[i].id;
            string displayName = configEquipmentGloves[i].displayName;
            m_DropOptionsGloves.Add(displayName);
            glovesDict.Add(displayName, id);
        }
        for (int i = 0; i < configEquipmentHelmet.Count; i++)
        {
            int id = configEquipmentHelmet[i].id;
            string displayName = configEquipmentHelmet[i].displayName;
            m_DropOptionsHelmet.Add(displayName);
            helmetDict.Add(displayName, id);
        }
        for (int i = 0; i < configEquipmentWeapon.Count; i++)
        {
            int id = configEquipmentWeapon[i].id;
            string displayName = configEquipmentWeapon[i].displayName;
            m_DropOptionsWeapon.Add(displayName);
            weaponDict.Add(displayName, id);
        }

        #region Level
        // Levels 1 to 30 as text; OnLevelChange and OnStarChange split this range into five bands
        // of six.
        for (int i = 1; i <= 30; i++)
        {
            m_DropOptionsLevel.Add($"{i}");
        }
        dropdownLevel.ClearOptions();
        dropdownLevel.AddOptions(m_DropOptionsLevel);
        #endregion

        #region Star
        for (int i = 1; i <= 5; i++)
        {
            m_DropOptionsStar.Add($"{i}");
        }
        dropdownStar.ClearOptions();
        dropdownStar.AddOptions(m_DropOptionsStar);
        #endregion

        #region Rare
        // Each rarity goes into the list and the map side by side, so the dropdown order matches
        // the numbers 0 (Common) up to 5 (Ultimate).
        m_DropOptionsRarity.Add("Common");
        rarityDict.Add("Common", 0);
        m_DropOptionsRarity.Add("Rare");
        rarityDict.Add("Rare", 1);
        m_DropOptionsRarity.Add("Epic");
        rarityDict.Add("Epic", 2);
        m_DropOptionsRarity.Add("Legendary");
        rarityDict.Add("Legendary", 3);
        m_DropOptionsRarity.Add("Immortal");
        rarityDict.Add("Immortal", 4);
        m_DropOptionsRarity.Add("Ultimate");
        rarityDict.Add("Ultimate", 5);
        dropdownRarity.ClearOptions();
        dropdownRarity.AddOptions(m_DropOptionsRarity);
        #endregion
    }

    void OnEnable()
    {
        TestStatsComp_v3.ItemEquipped itemEquipped = null;
        // Options are cleared first because AddOptions appends and the same popup can be shown for
        // different slots.
        dropdownEquipment.ClearOptions();
        switch (equipmentType)
        {
            // Each case does the same four steps for its type: find the equipped entry, label the
            // popup, load that type's names into the dropdown, and start LoadUI with the matching
            // name map.
            case (int)EquipmentType.Accessory: //Accessory
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Accessory);
                tittle.text = txtEquipment.text = "Accessory";
                dropdownEquipment.AddOptions(m_DropOptionsAccessory);
                // LoadUI runs as a coroutine, so the controls are filled after OnEnable has
                // returned, not during it.
                StartCoroutine(LoadUI(itemEquipped, accessoryDict));
                break;
            case (int)EquipmentType.Armor: //Armor
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Armor);
                tittle.text = txtEquipment.text = "Armor";
                dropdownEquipment.AddOptions(m_DropOptionsArmor);
                StartCoroutine(LoadUI(itemEquipped, armorDict));
                break;
            case (int)EquipmentType.Boots: //Boots
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Boots);
                tittle.text = txtEquipment.text = "Boots";
                dropdownEquipment.AddOptions(m_DropOptionsBoots);
                StartCoroutine(LoadUI(itemEquipped, bootsDict));
                break;
            case (int)EquipmentType.Gloves: //Gloves
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Gloves);
                tittle.text = txtEquipment.text = "Gloves";
                dropdownEquipment.AddOptions(m_DropOptionsGloves);
                StartCoroutine(LoadUI(itemEquipped, glovesDict));
                break;
            case (int)EquipmentType.Helmet: //Helmet
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Helmet);
                tittle.text = txtEquipment.text = "Helmet";
                dropdownEquipment.AddOptions(m_DropOptionsHelmet);
                StartCoroutine(LoadUI(itemEquipped, helmetDict));
                break;
            case (int)EquipmentType.Weapon: //Weapon
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Weapon);
                tittle.text = txtEquipment.text = "Weapon";
                dropdownEquipment.AddOptions(m_DropOptionsWeapon);
                StartCoroutine(LoadUI(itemEquipped, weaponDict));
                break;
            default:
                break;
        }
    }

    void Update()
    {

    }

    public void Equip()
    {
        // An empty caption means no name is shown, for example after LoadUI found no name for the
        // entry's itemID; the slot is then left untouched and the popup stays open.
        if (string.IsNullOrEmpty(dropdownEquipment.captionText.text))
        {
            UIManager.ShowMessage("Please choose equipment @_@", ":))))))))))))");
            return;
        }

        TestStatsComp_v3.ItemEquipped itemEquipped = null;
        switch (equipmentType)
        {
            case (int)EquipmentType.Accessory: //Accessory
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Accessory);
                EquipItem(ref itemEquipped, accessoryDict);
                break;
            case (int)EquipmentType.Armor: //Armor
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Armor);
                EquipItem(ref itemEquipped, armorDict);
                break;
            case (int)EquipmentType.Boots: //Boots
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Boots);
                EquipItem(ref itemEquipped, bootsDict);
                break;
            case (int)EquipmentType.Gloves: //Gloves
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Gloves);
                EquipItem(ref itemEquipped, glovesDict);
                break;
            case (int)EquipmentType.Helmet: //Helmet
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Helmet);
                EquipItem(ref itemEquipped, helmetDict);
                break;
            case (int)EquipmentType.Weapon: //Weapon
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Weapon);
                EquipItem(ref itemEquipped, weaponDict);
                // The weapon case also passes the id that EquipItem just wrote to OnChangeWeapon,
                // after EquipItem has already recomputed the stats.
                testStatsComp.OnChangeWeapon(itemEquipped.itemID);
                break;
            default:
                break;
        }


        // Hiding the popup means the next SetActive(true) runs OnEnable again and reloads
        // whichever slot equipmentType names.
        this.gameObject.SetActive(false);
    }

    public void UnEquip()
    {
        TestStatsComp_v3.ItemEquipped itemEquipped = null;
        // Only finds the entry; nothing from the controls is read on this path.
        switch (equipmentType)
        {
            case (int)EquipmentType.Accessory: //Accessory
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Accessory);
                break;
            case (int)EquipmentType.Armor: //Armor
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Armor);
                break;
            case (int)EquipmentType.Boots: //Boots
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Boots);
                break;
            case (int)EquipmentType.Gloves: //Gloves
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Gloves);
                break;
            case (int)EquipmentType.Helmet: //Helmet
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Helmet);
                break;
            case (int)EquipmentType.Weapon: //Weapon
                itemEquipped = testStatsComp.listItemEquipped.Find(r => r.itemType == (int)EquipmentType.Weapon);
                break;
            default:
                break;
        }
        // The entry is cleared in place, then stats are recomputed and redrawn in the same order
        // EquipItem uses.
        itemEquipped.Reset();
        testStatsComp.SetAllStats();
        testStatsComp.LoadUIFunc();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Copies the current dropdown captions and bonus inputs onto the entry. ItemEquipped is a
    /// reference type (Equip sets it to null), so the fields change on the object inside
    /// listItemEquipped. The method reads caption text, not the dropdown's value index, matching
    /// LoadUI and the level and star handlers, which write only captions. A caption missing from
    /// itemDict or rarityDict throws KeyNotFoundException, and non-numeric level or star text makes
    /// Int32.Parse throw; fields set before that point stay written and no recompute runs. Example:
    /// captions "13", "3" and "Epic" give itemLevel 13, itemStar 3 and itemRarity 2.
    /// </summary>
    public void EquipItem(ref TestStatsComp_v3.ItemEquipped itemEquipped, Dictionary<string, int> itemDict)
    {
        itemEquipped.itemID = itemDict[dropdownEquipment.captionText.text];
        itemEquipped.itemLevel = Int32.Parse(dropdownLevel.captionText.text);
        itemEquipped.itemStar = Int32.Parse(dropdownStar.captionText.text);
        itemEquipped.itemRarity = rarityDict[dropdownRarity.captionText.text];
        itemEquipped.itemBonus = GetBonusAttribute();
        // Stats are recomputed from the updated list before the stats UI is redrawn.
        testStatsComp.SetAllStats();
        testStatsComp.LoadUIFunc();
    }

    /// <summary>
    /// Builds a BonusAttribute from the input fields. An empty field gives 0; any other text goes
    /// through float.Parse, which uses the current culture and throws on text that is not a number.
    /// The bonusIncrWeight field feeds bonusIncrCarryWeight.
    /// </summary>
    public BonusAttribute GetBonusAttribute()
    {
        var bonusAttribute = new BonusAttribute
        {
            bonusDamage = string.IsNullOrEmpty(bonusDamage.text) ? 0 : float.Parse($"{bonusDamage.text}"),
            bonusIncrAtkSpd = string.IsNullOrEmpty(bonusIncrAtkSpd.text) ? 0 : float.Parse($"{bonusIncrAtkSpd.text}"),
            bonusMovSpeed = string.IsNullOrEmpty(bonusMovSpeed.text) ? 0 : float.Parse($"{bonusMovSpeed.text}"),
            bonusCritChance = string.IsNullOrEmpty(bonusCritChance.text) ? 0 : float.Parse($"{bonusCritChance.text}"),
            bonusCritDamage = string.IsNullOrEmpty(bonusCritDamage.text) ? 0 : float.Parse($"{bonusCritDamage.text}"),
            bonusPushBack = string.IsNullOrEmpty(bonusPushBack.text) ? 0 : float.Parse($"{bonusPushBack.text}"),
            bonusIncrCarryWeight = string.IsNullOrEmpty(bonusIncrWeight.text) ? 0 : float.Parse($"{bonusIncrWeight.text}"),
            bonusLifeSteal = string.IsNullOrEmpty(bonusLifeSteal.text) ? 0 : float.Parse($"{bonusLifeSteal.text}"),
            bonusCleaveDamage = string.IsNullOrEmpty(bonusCleaveDamage.text) ? 0 : float.Parse($"{bonusCleaveDamage.text}"),
            bonusIncrAtkRange = string.IsNullOrEmpty(bonusIncrAtkRange.text) ? 0 : float.Parse($"{bonusIncrAtkRange.text}"),
            bonusCooldownReduction = string.IsNullOrEmpty(bonusCooldownReduction.text) ? 0 : float.Parse($"{bonusCooldownReduction.text}"),
            bonusSpellAmplification = string.IsNullOrEmpty(bonusSpellAmplification.text) ? 0 : float.Parse($"{bonusSpellAmplification.text}"),
            bonusMaxHpPercent = string.IsNullOrEmpty(bonusMaxHpPercent.text) ? 0 : float.Parse($"{bonusMaxHpPercent.text}"),
            bonusAtkDamageReduction = string.IsNullOrEmpty(bonusAtkDamageReduction.text) ? 0 : float.Parse($"{bonusAtkDamageReduction.text}"),
            bonusSpellDamageResist = string.IsNullOrEmpty(bonusSpellDamageResist.text) ? 0 : float.Parse($"{bonusSpellDamageResist.text}"),
            bonusThorn = string.IsNullOrEmpty(bonusThorn.text) ? 0 : float.Parse($"{bonusThorn.text}"),
        };

        return bonusAttribute;
    }

    /// <summary>
    /// Copies an equipped entry into the controls after waiting at least 0.01 seconds. Only
    /// captionText is set, not each dropdown's value, so the selected index stays the same and only
    /// the shown text changes. Names come from a reverse search by value. When no entry has that
    /// id, FirstOrDefault returns a default pair whose Key is null, so the caption shows no name
    /// and Equip refuses. Numbers are written with ToString in the current culture, the same format
    /// GetBonusAttribute parses.
    /// </summary>
    public IEnumerator LoadUI(TestStatsComp_v3.ItemEquipped _itemEquipped, Dictionary<string, int> itemDict)
    {
        yield return new WaitForSeconds(0.01f);
        var bonusAttribute = _itemEquipped.itemBonus;
        bonusDamage.text = bonusAttribute.bonusDamage.ToString();
        bonusIncrAtkSpd.text = bonusAttribute.bonusIncrAtkSpd.ToString();
        bonusMovSpeed.text = bonusAttribute.bonusMovSpeed.ToString();
        bonusCritChance.text = bonusAttribute.bonusCritChance.ToString();
        bonusCritDamage.text = bonusAttribute.bonusCritDamage.ToString();
        bonusPushBack.text = bonusAttribute.bonusPushBack.ToString();
        bonusIncrWeight.text = bonusAttribute.bonusIncrCarryWeight.ToString();
        bonusLifeSteal.text = bonusAttribute.bonusLifeSteal.ToString();
        bonusCleaveDamage.text = bonusAttribute.bonusCleaveDamage.ToString();
        bonusIncrAtkRange.text = bonusAttribute.bonusIncrAtkRange.ToString();
        bonusCooldownReduction.text = bonusAttribute.bonusCooldownReduction.ToString();
        bonusSpellAmplification.text = bonusAttribute.bonusSpellAmplification.ToString();
        bonusMaxHpPercent.text = bonusAttribute.bonusMaxHpPercent.ToString();
        bonusAtkDamageReduction.text = bonusAttribute.bonusAtkDamageReduction.ToString();
        bonusSpellDamageResist.text = bonusAttribute.bonusSpellDamageResist.ToString();
        bonusThorn.text = bonusAttribute.bonusThorn.ToString();
        dropdownEquipment.captionText.text = itemDict.FirstOrDefault(x => x.Value == _itemEquipped.itemID).Key;
        dropdownLevel.captionText.text = _itemEquipped.itemLevel.ToString();
        dropdownStar.captionText.text = _itemEquipped.itemStar.ToString();
        dropdownRarity.captionText.text = rarityDict.FirstOrDefault(x => x.Value == _itemEquipped.itemRarity).Key;
    }
    /// <summary>
    /// Sets the star caption to the band the level falls in, six levels per star: 1 to 6 gives 1, 7
    /// to 12 gives 2, and so on, so level 13 gives star 3. A level above 30 changes nothing.
    /// </summary>
    public void OnLevelChange()
    {
        int currLevel = Int32.Parse(dropdownLevel.captionText.text);
        if (currLevel <= 6)
            dropdownStar.captionText.text = "1";
        else if (currLevel <= 12)
            dropdownStar.captionText.text = "2";
        else if (currLevel <= 18)
            dropdownStar.captionText.text = "3";
        else if (currLevel <= 24)
            dropdownStar.captionText.text = "4";
        else if (currLevel <= 30)
            dropdownStar.captionText.text = "5";
    }
    /// <summary>
    /// Keeps the level inside the chosen star's band, from 6 × (star − 1) + 1 to 6 × star; a level
    /// outside the band moves to the band's lowest level. Example: star 3 with level 25 is outside
    /// 13 to 18, so the level caption becomes 13, while star 3 with level 15 stays. A star outside
    /// 1 to 5 changes nothing.
    /// </summary>
    public void OnStarChange()
    {
        int currStar = Int32.Parse(dropdownStar.captionText.text);
        int currLevel = Int32.Parse(dropdownLevel.captionText.text);
        const int numberLevelPerStar = 6;
        switch (currStar)
        {
            case 1:
                // For star 1 the band starts at level 1, so only the upper bound needs a check.
                if (currLevel > numberLevelPerStar) dropdownLevel.captionText.text = "1";
                break;
            case 2:
                if (currLevel > (numberLevelPerStar * 2) || currLevel < (numberLevelPerStar + 1)) dropdownLevel.captionText.text = $"{(numberLevelPerStar + 1)}";
                break;
            case 3:
                if (currLevel > (numberLevelPerStar * 3) || currLevel < (numberLevelPerStar * 2 + 1)) dropdownLevel.captionText.text = $"{(numberLevelPerStar * 2 + 1)}";
                break;
            case 4:
                if (currLevel > (numberLevelPerStar * 4) || currLevel < (numberLevelPerStar * 3 + 1)) dropdownLevel.captionText.text = $"{(numberLevelPerStar * 3 + 1)}";
                break;
            case 5:
            if (currLevel > (numberLevelPerStar * 5) || currLevel < (numberLevelPerStar * 4 + 1)) dropdownLevel.captionText.text = $"{(numberLevelPerStar * 4 + 1)}";
                break;
            default:
                break;
        }
    }

/// <summary>
/// Serializable lets Unity store this id and level pair in serialized data and show it in the
/// inspector; the class is nested inside TestPopupEquipment.
/// </summary>
[Serializable]
public class TestData
{
    public int id;
    public int level;
}
}
