/// <summary>
/// Two enums with matching members and values, so an int cast carries a member across unchanged,
/// e.g. (MapName)(int)Map.GroundOnFire.
/// </summary>
public enum Map
{
    FloatingIsland = 0,
    GroundOnFire
}
public enum MapName
{
    FloatingIsland = 0,
    GroundOnFire
}
