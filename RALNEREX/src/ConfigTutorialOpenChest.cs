/// <summary>
/// Scripted chest openings keyed by tutorialChestIndex. Each record gives the slot, type, gem cost
/// and remaining time, plus JSON listing the chest's items. GetItemOpenChestTutorials parses that
/// JSON with JsonUtility on every call. It returns the item array, or null when the parse yields
/// null.
/// </summary>
[System.Serializable]
public class ConfigTutorialOpenChestRecord
{
	public int tutorialChestIndex;
    public string instanceId;
    public int chestSlot;
    public int chestType;
    public int gemRequired;
    public int timeRemaining;
    public string JsonData;

    public ItemOpenChestTutorial[] GetItemOpenChestTutorials()
    {
        InitChestInfoTutorial data = UnityEngine.JsonUtility.FromJson<InitChestInfoTutorial>(JsonData);
        if (data == null) return null;
        return data.itemOpenChestTutorials;
    }
}

public class ConfigTutorialOpenChest : SGConfigDataTable<ConfigTutorialOpenChestRecord>
{
	public ConfigTutorialOpenChest() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("tutorialChestIndex");
	}

	public ConfigTutorialOpenChestRecord GetConfigByTutorialChestIndex(int _tutorialChestIndex)
	{
		return this.GetRecordByIndex<int>("tutorialChestIndex", _tutorialChestIndex);
	}
}
[System.Serializable]
public class InitChestInfoTutorial
{
    public ItemOpenChestTutorial[] itemOpenChestTutorials;
}

[System.Serializable]
public class ItemOpenChestTutorial
{
    public string itemClass;
    public string itemId;
    public CustomDataTutorial[] customDataTutorials;
}
/// <summary>
/// Key and value pairs are stored as an array of objects because JsonUtility does not serialize
/// dictionaries.
/// </summary>
[System.Serializable]
public class CustomDataTutorial
{
    public string key;
    public string value;
}
