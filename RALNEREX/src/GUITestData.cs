using System;

/// <summary>What the stats test panel (TestStatsComp) hands over: typed attributes and two toggles.</summary>
[Serializable]
public class GUITestData
{
    public BaseAttributeData attr;
    public bool allowUseSkill;
    public bool allowNormalAttack;
}

/// <summary>The v2 test panel's setup: the equipped weapon instead of typed attributes.</summary>
[Serializable]
public class GUITestData_v2
{
    public int weaponType;
    public int weaponId;
    public bool allowUseSkill;
    public bool allowNormalAttack;
}

/// <summary>The v3 test panel's setup, saved as JSON in PlayerPrefs: adds the chosen character.</summary>
[Serializable]
public class GUITestData_v3
{
    public int characterEquippedID;
    public int characterEquippedLV;
    public int weaponType;
    public int weaponId;
    public bool allowUseSkill;
    public bool allowNormalAttack;
}

/// <summary>One equipped item of the v3 test panel, saved as JSON (the fields of TestStatsComp_v3.ItemEquipped).</summary>
[Serializable]
public class EquipmentTestData_v3
{
    public string itemClass;
    public int itemType;
    public int itemID;
    public int itemLevel;
    public int itemRarity;
    public int itemStar;
    public BonusAttribute itemBonus;
}
