/// <summary>
/// One stat line to show: the stat key (its name and unit come from it), the value as text, a
/// display name, and whether it is a bonus (highlighted) line.
/// </summary>
public class LineInfoStatsData
{
    public string id;
    public string value;
    public string name;
    public bool isBonus;

    public LineInfoStatsData(string id, string value, string name, bool isBonus = false)
    {
        this.id = id;
        this.value = value;
        this.name = name;
        this.isBonus = isBonus;
    }
}
