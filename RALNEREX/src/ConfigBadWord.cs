/// <summary>
/// A table of nickname words, indexed by the word itself. ContainBadWord removes spaces from its
/// input and lowercases it, then scans every record for a stored word that contains the input. For
/// example, "T a" becomes "ta" and matches a stored "stab". An empty input matches any record.
/// </summary>
public class ConfigBadNicknameRecord
{
	public string word;
}

public class ConfigBadNickname : SGConfigDataTable<ConfigBadNicknameRecord>
{
	public ConfigBadNickname() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<string>("word");
	}

	public ConfigBadNicknameRecord GetConfigByIndex(string _word)
	{
		return this.GetRecordByIndex<string>("word", _word);
	}
	
	public bool ContainBadWord(string badWord)
	{
		badWord = badWord.Replace(" ", string.Empty).ToLower();

		ConfigBadNicknameRecord record = base.Records.Find(r => r.word.ToLower().Contains(badWord));

        return record != null;
	}
}
