/// <summary>
/// Actor categories, each a distinct single bit so they can be combined with OR, e.g. Player |
/// Enemy is 9.
/// </summary>
public enum ActorType
{
    None      = 0,
    Player    = (1 << 0),
    Friendly  = (1 << 1),
    Neutral   = (1 << 2),
    Enemy     = (1 << 3),
    Self      = (1 << 4),
    Item      = (1 << 5),
    Object    = (1 << 6)
}
