/// <summary>
/// Tutorial equipment setups keyed by index, holding an item list and an equipped list as two JSON
/// strings. Each getter parses its own string with JsonUtility into a wrapper type. It returns the
/// wrapped array, or null when the parse yields null. Results are not cached, so repeated calls
/// parse repeatedly.
/// </summary>
[System.Serializable]
public class ConfigTutorialEquipmentRecord
{
	public int index;
	public string equipmentData;
    public string itemEquippedData;

    public EquipmentDetailTutorial[] GetListEquipmentItemTutorial()
    {
        InitEquipmentTutorialSerialize data = UnityEngine.JsonUtility.FromJson<InitEquipmentTutorialSerialize>(equipmentData);
        if (data == null) return null;
        return data.equipmentDetailTutorials;
    }
    public string[] GetListItemEquippedTutorial()
    {
        // Equipped entries are strings here, whereas the ability table stores equipped entries as
        // ints.
        InitItemEquippedTutorialSerialize data = UnityEngine.JsonUtility.FromJson<InitItemEquippedTutorialSerialize>(itemEquippedData);
        if (data == null) return null;
        return data.itemInstanceIdEquippedTutorials;
    }
}

public class ConfigTutorialEquipment : SGConfigDataTable<ConfigTutorialEquipmentRecord>
{
	public ConfigTutorialEquipment() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("index");
	}

	public ConfigTutorialEquipmentRecord GetConfigByIndex(int _index)
	{
		return this.GetRecordByIndex<int>("index", _index);
	}
}
[System.Serializable]
public class InitEquipmentTutorialSerialize
{
    public EquipmentDetailTutorial[] equipmentDetailTutorials;
}
/// <summary>
/// Each field name must match its JSON key exactly, including case, for JsonUtility to fill it.
/// Keys absent from the JSON leave their field at its default.
/// </summary>
[System.Serializable]
public class EquipmentDetailTutorial
{
    public string itemInstanceId;
    public string ClassItem;
    public int Type;
    public string ItemName;
    public int IDItem;
    public int Level;
    public int Star;
    public bool IsEquip;
    public int Tier;
    public int Exp;
    public string BonusAttr;
    public int BonusAttrLevel;
    public int Rarity;
}
[System.Serializable]
public class InitItemEquippedTutorialSerialize
{
    public string[] itemInstanceIdEquippedTutorials;
}
