/// <summary>
/// Gender values with explicit numbers: Male 0, Female 1, Unisex 2.
/// </summary>
public enum Gender
{
    Male        = 0,
    Female      = 1,
    Unisex      = 2,
}
