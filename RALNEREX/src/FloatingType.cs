/// <summary>
/// Floating message severities: OK = 0, WARNING = 1, ERROR = 2.
/// </summary>
public enum FloatingType
{
    OK = 0,
    WARNING,
    ERROR,
}
