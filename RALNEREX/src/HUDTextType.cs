/// <summary>
/// Kinds of HUD text, numbered 1 to 8, so 0 matches no member.
/// </summary>
public enum HUDTextType 
{
	Damage = 1,
    AbilityDamage =2,
	Heal= 3,
    CriticalDamage=4,
    Block=5,
    RingOut= 6,
    KO= 7,
    Perfect= 8,
}
