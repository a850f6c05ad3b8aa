/// <summary>
/// Currency strings whose values differ from the names, such as GEM being "Crypto".
/// </summary>
public class GameVirtualCurrencyName
{
    public const string GOLD = "Coin";
    public const string GEM = "Crypto";
    public const string MATERIAL = "Battle Essence";
    public const string TOWER_KEY = "Tower Key";
}
