/// <summary>
/// Key strings for saved values; several differ from their names, such as LastHostLogged being
/// "HostLogged" and IgnoreGPGS being "IgnoreGPGS_2", so trace keys by value.
/// </summary>
public class SaveTag
{
    public const string PlayerStats = "PlayerStats";
    public const string EnemyStats = "EnemyStats";
    public const string TestPlayerStats = "TestPlayerStats";
    public const string TestEnemyStats = "TestEnemyStats";
    public const string LastHostLogged = "HostLogged";

    public const string TestCustomID = "CustomID";
    public const string IgnoreGPGS = "IgnoreGPGS_2";

    public const string CustomUID = "CustomUID";
    public const string UseLoginUID = "UseLoginUID";

    public const string LinkGPGS = "LinkGPGS";
    public const string AutoNextMatch = "AutoNextMatch";
}
