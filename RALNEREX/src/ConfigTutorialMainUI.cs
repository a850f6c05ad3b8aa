/// <summary>
/// Records are keyed by index, and each stores a JSON object. GetListMainUIIndex extracts that
/// object's listMainUIIndex int array via JsonUtility, returning null when the parse yields null.
/// </summary>
[System.Serializable]
public class ConfigTutorialMainUIRecord
{
	public int index;
	public string JsonData;

    public int[] GetListMainUIIndex()
    {
        InitTutorialMainUIIndex data = UnityEngine.JsonUtility.FromJson<InitTutorialMainUIIndex>(JsonData);
        if (data == null) return null;
        return data.listMainUIIndex;
    }
}

public class ConfigTutorialMainUI : SGConfigDataTable<ConfigTutorialMainUIRecord>
{
	public ConfigTutorialMainUI() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("index");
	}

	public ConfigTutorialMainUIRecord GetConfigByIndex(int _index)
	{
		return this.GetRecordByIndex<int>("index", _index);
	}
}
/// <summary>
/// This wrapper exists because JsonUtility reads only an object at the top level.
/// </summary>
[System.Serializable]
public class InitTutorialMainUIIndex
{
    public int[] listMainUIIndex;
}
