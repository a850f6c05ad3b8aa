/// <summary>
/// A format pattern for which formatting with 42 yields "_42".
/// </summary>
public class ReplayFileName
{
    public const string KEY_LOG_ID = "_{0}";
}
