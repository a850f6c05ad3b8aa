/// <summary>
/// Plain data holder for an opponent's profile; abilities and items stay as raw strings.
/// </summary>
public class OpponentDataDetail
{
    public string nickname;
    public string clanName;
    public int level;
    public int rank;
    public int rankPoint;
    public int charId;
    public int charLevel;
    public string abilities;
    public string items;
}
