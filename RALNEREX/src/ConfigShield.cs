/*
 * Shield configs with duration, cooldown and prices, indexed and looked up by their string id.
 */
using System;

[Serializable]
public class ConfigShieldRecord
{
    public string id;
    public string title;
    public string icon;
    public int timeExpiredByHour;
    public int timeCooldownByHour;
    public int goldPrice;
    public int gemPrice;
    public string titleParam;
}

public class ConfigShield : SGConfigDataTable<ConfigShieldRecord>
{
    /// <summary>
    /// Nine static values shared by every instance. Nothing in this class reads them.
    /// </summary>
    public static readonly int[] timeReducePerBattle = { 1, 2, 3, 4, 5, 6, 8, 10, 12};
    public override void RebuildIndex()
    {
        RebuildIndexByField("id");
    }

    public ConfigShieldRecord GetConfigById(string _id)
    {
        return GetRecordByIndex<string>("id", _id);
    }
}
