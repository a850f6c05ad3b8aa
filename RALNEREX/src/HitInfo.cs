/*
 * Data record for one hit: damage amount, source flags, projectile range, an optional status
 * effect and a controller reference.
 */
using UnityEngine;

public class HitInfo
{
    public int damage;
    public bool isWeaponDmg;
    public bool isCritDmg;
    public bool isAbilityDmg;
    public bool isProjectileDmg;
    public bool isLavaDmg;
    public float rangeProjectile;
    public BaseStatusEffect statusEffectOnHit;
    public BaseController selfCtrl;
}
