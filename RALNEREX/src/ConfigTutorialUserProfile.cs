/// <summary>
/// Tutorial user profile snapshots keyed by index. GetUserProfileDataTutorial parses JsonData with
/// JsonUtility and returns its userProfileDataTutorial object. When the parse yields null, it falls
/// back to a new UserProfileDataTutorial instead.
/// </summary>
[System.Serializable]
public class ConfigTutorialUserProfileRecord
{
	public int index;
	public string JsonData;

    public UserProfileDataTutorial GetUserProfileDataTutorial()
    {
        InitUserProfileDataTutorial data = UnityEngine.JsonUtility.FromJson<InitUserProfileDataTutorial>(JsonData);
        if (data == null) return new UserProfileDataTutorial();
        return data.userProfileDataTutorial;
    }
}

public class ConfigTutorialUserProfile : SGConfigDataTable<ConfigTutorialUserProfileRecord>
{
	public ConfigTutorialUserProfile() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("index");
	}

	public ConfigTutorialUserProfileRecord GetConfigByIndex(int _index)
	{
		return this.GetRecordByIndex<int>("index", _index);
	}
}
[System.Serializable]
public class InitUserProfileDataTutorial
{
    public UserProfileDataTutorial userProfileDataTutorial;
}
/// <summary>
/// Every field is an int, so the fallback instance reads as zero everywhere.
/// </summary>
[System.Serializable]
public class UserProfileDataTutorial
{
	public int rankPoint;
	public int exp;
	public int level;
    public int coin;
    public int gem;
    public int currWin;
}
