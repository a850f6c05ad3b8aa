/// <summary>
/// The game mode and map of the battle being set up, and how it was started.
/// </summary>
public class GameModeManager : Singleton<GameModeManager>
{
    public GameMode gameMode;
    public Map map;

    public static BattleType battleType;
    public static bool autoNext;
}
