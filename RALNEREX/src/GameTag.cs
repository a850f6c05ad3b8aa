/// <summary>
/// Object tag strings; MainCamera and Player match Unity's built-in tag names, while Lava's value
/// is lowercase "lava", so exact casing matters.
/// </summary>
public class GameTag {
    public const string MainCamera = "MainCamera";
    public const string Player = "Player";
    public const string Enemy = "Enemy";
    public const string Floor = "Floor";
    public const string Skeleton = "Skeleton";
    public const string ProjectileAttachPoint = "ProjectileAttachPoint";
    public const string Ability = "Ability";
    public const string BattleNet = "BattleNet";
    public const string Projectile = "Projectile";
    public const string Lava = "lava";
}
