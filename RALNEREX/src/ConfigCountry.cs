/// <summary>
/// Country records, each with a code, a name and an icon name, indexed by the code string so
/// GetConfigByCode can look one up through the base table.
/// </summary>
public class ConfigCountryRecord
{
	public string code;
    public string countryName;
    public string iconName;
}

public class ConfigCountry : SGConfigDataTable<ConfigCountryRecord>
{
	public ConfigCountry() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<string>("code");
	}

	public ConfigCountryRecord GetConfigByCode(string _code)
	{
		return this.GetRecordByIndex<string>("code", _code);
	}
}
