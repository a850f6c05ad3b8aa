/// <summary>
/// Two resource folder paths, each ending in a trailing slash.
/// </summary>
public class SourcePath {
    public const string GAME_DYNAMIC_RESOURCES_PATH = "_AbilityDraft/DynamicResources/Resources/";
    public const string GAME_STATIC_RESOURCES_PATH = "_AbilityDraft/StaticResources/Resources/";
}
