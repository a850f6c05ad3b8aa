/*
 * Holds spec rows of cpuSpeed, cpuCores and ram keyed by id, and ranks a given spec against them.
 * GetMyTier places the spec among all rows once per field and keeps its weakest rank.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
[System.Serializable]
public class ConfigQualitySettingRecord
{
	public int id;
	public int cpuSpeed;
	public int cpuCores;
	public int ram;

    public ConfigQualitySettingRecord() { }
    public ConfigQualitySettingRecord(int id, int cpuSpeed, int cpuCores, int ram)
    {
        this.id = id;
        this.cpuSpeed = cpuSpeed;
        this.cpuCores = cpuCores;
        this.ram = ram;
    }
}

public class ConfigQualitySetting : SGConfigDataTable<ConfigQualitySettingRecord>
{
	public ConfigQualitySetting() : base()
	{
	}

	public override void RebuildIndex()
	{
		this.RebuildIndexByField<int>("id");
	}

	public ConfigQualitySettingRecord GetRecordByInt(int id)
	{
		return this.GetRecordByIndex<int>("id", id);
	}
    public int GetMyTier(ConfigQualitySettingRecord mySpec)
    {
        // Works on a copy, so adding mySpec leaves the table's own list unchanged.
        var specList = new List<ConfigQualitySettingRecord>(Records);
        specList.Add(mySpec);

        // OrderBy is a stable sort, so mySpec, added last, lands after any row with an equal
        // value. IndexOf finds it by reference.
        var score1 = specList.OrderBy(x => x.cpuSpeed).ToList().IndexOf(mySpec);

        var score2 = specList.OrderBy(x => x.cpuCores).ToList().IndexOf(mySpec);

        var score3 = specList.OrderBy(x => x.ram).ToList().IndexOf(mySpec);
        
        // Example: rows with ram 2, 3 and 4 and a mySpec ram of 3 sort as 2, 3, mySpec, 4, giving
        // index 2. If that is the lowest of the three ranks, the tier is 1. Index 0 or 1 both give
        // tier 0.
        return Mathf.Max(Mathf.Min(score1, score2, score3) - 1, 0);
    }
}
