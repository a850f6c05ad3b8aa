using UnityEngine;

/// <summary>
/// A summoned skeleton (Summon1Skill, Summon2Skill): it chases and attacks like a golem but hurls
/// no boulder. Big minions carry the claw, burn and taunt values their summoner hands them.
/// </summary>
public class MinionController : ShardGolemController
{
    public enum MinionType
    {
        Small,
        Big
    }

    public MinionType minionType;
    [HideInInspector] public float percentEntanglingClaws;
    [HideInInspector] public int burningHP;
    [HideInInspector] public float radiusBurning;
    [HideInInspector] public float timePerBurning;
    [HideInInspector] public GameObject entanglingClawsEffect;
    [HideInInspector] public BaseStatusEffect taunt;

    public MinionController()
    {
        cooldownHurlBoulder = float.MaxValue;
    }
}
