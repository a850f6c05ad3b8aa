/// <summary>
/// Tutorial ability setups keyed by index, with an owned list and an equipped list stored as JSON
/// text. Each getter parses its string with JsonUtility into a wrapper object, because JsonUtility
/// cannot read a bare top-level array. It returns the array field, or null when the parse yields
/// null. Nothing is cached, so each call parses again.
/// </summary>
[System.Serializable]
public class ConfigTutorialAbilityRecord
{
    public int index;
    public string abilityData;
    public string abilityEquippedData;

    public AbilityDetailTutorial[] GetListAbilityItemTutorial()
    {
        InitAbilityItemTutorialSerialize data = UnityEngine.JsonUtility.FromJson<InitAbilityItemTutorialSerialize>(abilityData);
        if (data == null) return null;
        return data.abilityDetailTutorials;
    }
    public int[] GetListAbilityIdEquippedTutorial()
    {
        // Equipped entries are plain int ids, held in the abilityIdEquippedTutorials field.
        InitAbilityItemEquippedTutorialSerialize data = UnityEngine.JsonUtility.FromJson<InitAbilityItemEquippedTutorialSerialize>(abilityEquippedData);
        if (data == null) return null;
        return data.abilityIdEquippedTutorials;
    }
}

public class ConfigTutorialAbility : SGConfigDataTable<ConfigTutorialAbilityRecord>
{
	public ConfigTutorialAbility() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("index");
	}

	public ConfigTutorialAbilityRecord GetConfigByIndex(int _index)
	{
		return this.GetRecordByIndex<int>("index", _index);
	}
}
/// <summary>
/// JsonUtility maps fields by exact name, so these field names must match the JSON keys.
/// </summary>
[System.Serializable]
public class InitAbilityItemTutorialSerialize
{
    public AbilityDetailTutorial[] abilityDetailTutorials;
}
[System.Serializable]
public class AbilityDetailTutorial
{
    public string DisplayName;
    public int ID;
    public int Level;
    public bool IsEquip;
    public int Exp;
}

[System.Serializable]
public class InitAbilityItemEquippedTutorialSerialize
{
    public int[] abilityIdEquippedTutorials;
}
