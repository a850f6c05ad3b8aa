/// <summary>
/// A stat line of the item popups: the ability stat line, fed from a LineInfoStatsData.
/// </summary>
public class LineInfoStats : AbilityLineInfoStat
{
    public void SetData(LineInfoStatsData data)
    {
        SetData(data.id, data.name, data.value, data.isBonus);
    }
}
