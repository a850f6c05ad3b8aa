using UnityEngine.SceneManagement;

/// <summary>
/// The scene names the game loads, and tests on the active scene's name. Battle scenes are
/// "scene_battle_&lt;map&gt;"; test scenes start with "scene_test" and name their map too.
/// </summary>
public static class SceneName
{
    public const string Login = "scene_login";
    public const string UI = "scene_ui";
    public const string BattleFloatingIsland = "scene_battle_floatingisland";
    public const string BattleGroundOnFire = "scene_battle_groundonfire";
    public const string TestPrefix = "scene_test";

    static string Active { get { return SceneManager.GetActiveScene().name ?? string.Empty; } }

    public static bool IsBattleScene { get { return Active.StartsWith("scene_battle"); } }
    public static bool IsBattleFloatingIsland { get { return Active == BattleFloatingIsland; } }
    public static bool IsBattleGroundOnFire { get { return Active == BattleGroundOnFire; } }
    public static bool IsTestFloatingIsland { get { return Active.StartsWith(TestPrefix) && Active.Contains("floatingisland"); } }
    public static bool IsTestGroundOnFire { get { return Active.StartsWith(TestPrefix) && Active.Contains("groundonfire"); } }
}
