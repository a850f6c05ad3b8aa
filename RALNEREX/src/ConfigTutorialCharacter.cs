/// <summary>
/// Tutorial character lists keyed by index. GetCharacterDetailTutorials parses characterData with
/// JsonUtility into a wrapper and returns its characterDetailTutorials array, or null when the
/// parse gives null. Each call parses afresh.
/// </summary>
[System.Serializable]
public class ConfigTutorialCharacterRecord
{
    public int index;
    public string characterData;

    public CharacterDetailTutorial[] GetCharacterDetailTutorials()
    {
        InitCharacterTutorialSerialize data = UnityEngine.JsonUtility.FromJson<InitCharacterTutorialSerialize>(characterData);
        if (data == null) return null;
        return data.characterDetailTutorials;
    }
}

public class ConfigTutorialCharacter : SGConfigDataTable<ConfigTutorialCharacterRecord>
{
	public ConfigTutorialCharacter() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("index");
	}

	public ConfigTutorialCharacterRecord GetConfigByIndex(int _index)
	{
		return this.GetRecordByIndex<int>("index", _index);
	}
}
[System.Serializable]
public class InitCharacterTutorialSerialize
{
    public CharacterDetailTutorial[] characterDetailTutorials;
}
[System.Serializable]
public class CharacterDetailTutorial
{
    /// <summary>
    /// Ids here are strings, unlike the int ID in AbilityDetailTutorial.
    /// </summary>
    public string itemID;
    public string itemInstanceID;
    public int exp;
    public int level;
    public bool isEquipped;
}
