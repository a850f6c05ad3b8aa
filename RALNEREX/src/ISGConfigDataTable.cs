/// <summary>
/// Contract for a config data table: load it from an asset path or a JSON string, clear it, and
/// write it back out as JSON.
/// </summary>
public interface ISGConfigDataTable
{
    void LoadFromAssetPath(string path, bool useAppDataPath=true);
    void LoadFromJson(string json);
    void Clear();
    string ConvertToJson();
}
