/// <summary>
/// Server asset set choice, DEV = 0 or REAL = 1.
/// </summary>
public enum ServerAssetType
{
    DEV,
    REAL
}
