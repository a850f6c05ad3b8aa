/// <summary>
/// Graphics quality levels, from Livetune = 0 up to Ultra = 4.
/// </summary>
public enum QualityLevel
{
    Livetune,
    Low,
    Medium,
    High,
    Ultra,
}
