/// <summary>
/// NPC facing animations, Right = 0 and Left = 1.
/// </summary>
public enum NPCAnim
{
    Right,
    Left
}
