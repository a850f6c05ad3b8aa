/// <summary>
/// Holds a single connection key string for network setup.
/// </summary>
public class NetworkConst {
    public const string KEY_CONNECTION = "CONNECTION_KEY_PLACEHOLDER";
}
