/*
 * Summons waves of skeleton minions in front of the caster once the caster signals it is ready,
 * and from level 6 taunts the target onto them. Casting reads minion damage and HP for the level,
 * scales damage by the caster's living-shadow, divided-we-stand and enrage modifiers, then waits
 * on the controller's ReadySkill flag. Each wave first marks one existing big skeleton owned by
 * the caster as died, then pulls minions from the pool and places, aims and configures them. The
 * wave repeats currentCountDingDingDing times, half a second apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class Summon1Skill : BaseSkill
{
    public int numSummon = 3;
    public float lifeTime = 10f;
    public float moveSpeed;
    public int maxHP = 10;
    public float percentEntanglingClaws = 20f;
    public float durationEntanglingClaws = 1f;
    public int burningHP = 20;
    public float timePerBurning = 1f;
    public float attackRange = 2f;
    public float attackSpeed = 1.6f;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        specification.Add("cooldown", Math.Round(timeCooldown, 1).ToString());
        specification.Add("duration", lifeTime.ToString());
        specification.Add("atkRange", attackRange.ToString());
        specification.Add("attackSpd", attackSpeed.ToString());
        specification.Add("movSpd", moveSpeed.ToString());
        specification.Add("infoCount", numSummon.ToString());
        specification.Add("infoLevel", level.ToString());
    }

    [SerializeField]
    private GameObject minionPrefab;
    [SerializeField]
    private GameObject entanglingClawsEffect;

    /// <summary>
    /// Ends up holding the last minion spawned, which the level 6 taunt uses as the new target for
    /// the enemy's skeletons.
    /// </summary>
    private GameObject minion;
    private GameObject bigSkeletonTemp;
    private BaseController selfController;



    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        if (IsCasting)
        {
            // VFX cast
            if (skillEffect.onCastingFx != null)
            {
                var fx = ADPoolManager.instance.GetPooledObject("Summon cast");
                fx.transform.position = actTargetInfo.self.transform.position;
                fx.SetActive(true);
                ADPoolManager.instance.InactiveAfterFunc(fx, 1f);
            }
        }
        var dic = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatSummonByLevel(level);
        var taunt = dic.summon[StatAbilityAndEquipment.Damage];
        baseDamage = (int)taunt.Value;
        var hp = dic.summon[StatAbilityAndEquipment.HitPoint];
        maxHP = (int)hp.Value;

        selfController = actTargetInfo.self.GetComponent<BaseController>();
        if (selfController.IsLivingShadow)
        {
            // The modifiers apply one after another. Example: a base of 30 with
            // damageDealLivingShadow 50 becomes 15.
            baseDamage = (int)Math.Round((selfController.damageDealLivingShadow / 100f) * baseDamage);
        }
        if (selfController.IsDividedWeStand)
        {
            baseDamage = (int)Math.Round((selfController.percentDividedWeStand / 100f) * baseDamage);
        }
        if (selfController.IsEnrage)
        {
            // Enrage adds damage for each step of HP lost. Example: with maxHP 1000 and currentHP
            // 600, 40% is lost, and with percentHPLost 10 and percentDamageIncrease 5 that gives
            // 40/10*5/100 = 0.2, so a base of 50 becomes 60.
            float hpLostPercent = ((float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / (float)selfController.Character.totalAttr.maxHP) * 100;
            baseDamage += (int)Math.Round(hpLostPercent / selfController.percentHPLost * selfController.percentDamageIncrease / 100f * baseDamage);
        }
        StartCoroutine(WaitReady());
    }

    /// <summary>
    /// Spawning does not happen here; it waits on the WaitReady coroutine started during casting.
    /// </summary>
    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();
    }

    void Perform()
    {
        // Only the last big skeleton found by HaveBigSkeleton is marked as died.
        if (HaveBigSkeleton())
        {
            bigSkeletonTemp.GetComponent<BaseController>().Character.IsDied = true;
        }
        for (int i = 0; i < numSummon; i++)
        {
            // Quality settings 0 to 2, including a missing key, take the lod2 pool entry, and
            // higher settings take lod1.
            if (PlayerPrefs.GetInt("QualitySetting", 0) <= 2)
            {
                minion = ADPoolManager.instance.GetPooledObject("Summon 1 lod2");
            }
            else
            {
                minion = ADPoolManager.instance.GetPooledObject("Summon 1 lod1");
            }
            // These are world-axis offsets from a point 3 units ahead of the caster and do not
            // turn with it. Example with numSummon 3: (0,0.5,-1), (1,0.5,0), (0,0.5,1).
            Vector3 position = new Vector3(i % 2, 0.5f, (-(numSummon - 2 - i)));
            minion.transform.position = actTargetInfo.self.transform.position + actTargetInfo.self.transform.forward * 3 + position;

            var fx2 = ADPoolManager.instance.GetPooledObject("Summon finished");
            fx2.transform.position = minion.transform.position;
            fx2.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fx2, 2f);

            Vector3 targetDir = actTargetInfo.targeted.transform.position - minion.transform.position;
            // A maximum turn of 25 radians is more than a half turn, so the minion faces the
            // target at once.
            Vector3 newDir = Vector3.RotateTowards(minion.transform.forward, targetDir, 25f, 0.0f);

            minion.transform.rotation = Quaternion.LookRotation(newDir);
            var controller = minion.GetComponent<MinionController>();
            controller.Character.totalAttr.atkDamage = baseDamage;
            controller.lifeTime = lifeTime;
            controller.Character.totalAttr.maxHP = controller.Character.currentHP = maxHP;
            controller.Character.MoveSpeed = moveSpeed;
            controller.tagOwner = actTargetInfo.self.tag;
            controller.TargetObj = actTargetInfo.targeted;
            controller.percentEntanglingClaws = percentEntanglingClaws;
            controller.durationEntanglingClaws = durationEntanglingClaws;
            controller.burningHP = burningHP;
            controller.radiusBurning = radius;
            controller.timePerBurning = timePerBurning;
            controller.attackRange = attackRange;
            controller.entanglingClawsEffect = entanglingClawsEffect;
            controller.level = level;
            controller.taunt = ConvertStatusEffect(statusEffect[0].seInstance, 0);
            // Pooled minions are reset to alive before Init runs.
            controller.Character.IsDied = false;
            controller.Init();
            minion.SetActive(true);
            controller.FindNewTarget(true);
            // Turning the agent off and on after the teleport makes it re-attach to the NavMesh at
            // the minion's new position.
            controller.Navigation.agent.enabled = false;
            controller.Navigation.agent.enabled = true;
        }
        // For debuff action
        if (level >= 6)
        {
            StartCoroutine(Action());
        }
    }
    IEnumerator WaitReady()
    {
        // The flag is cleared first so that only a ready signal raised after casting starts the
        // waves, and it is cleared again once used.
        selfController.ReadySkill = false;
        while (!selfController.ReadySkill)
        {
            yield return null;
        }
        selfController.ReadySkill = false;
        StartCoroutine(DingDingDing());
    }
    IEnumerator DingDingDing()
    {
        // A count of zero spawns nothing, and each wave runs the big-skeleton check and the level
        // 6 taunt again.
        for (int i = 0; i < selfController.currentCountDingDingDing; i++)
        {
            Perform();
            yield return new WaitForSeconds(0.5f);
        }
    }
    protected override void OnBeInterrupted() {
    }

    /// <summary>
    /// After 0.35 s the target gets the taunt status and picks a new target, and every
    /// Skeleton-tagged unit owned by the target is pointed at the last minion spawned.
    /// </summary>
    IEnumerator Action()
    {
        yield return new WaitForSeconds(0.35f);
        actTargetInfo.targeted.GetComponent<BaseController>().AddState(ConvertStatusEffect(statusEffect[0].seInstance, 0));
        actTargetInfo.targeted.GetComponent<BaseController>().FindNewTarget(true);

        GameObject[] objs = GameObject.FindGameObjectsWithTag("Skeleton");
        foreach (var targetObj in objs)
        {
            BaseController targetController = targetObj.GetComponent<BaseController>();
            if (targetController.tagOwner == actTargetInfo.targeted.tag)
            {
                targetController.TargetObj = minion;
            }
        }
    }
    /// <summary>
    /// Reports whether the caster owns any big skeleton and stores the last one found in
    /// bigSkeletonTemp.
    /// </summary>
    private bool HaveBigSkeleton()
    {
        int count = 0;
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Skeleton");
        foreach (var targetObj in objs)
        {
            MinionController controller = targetObj.GetComponent<MinionController>();
            if (controller != null && controller.tagOwner == actTargetInfo.self.tag && controller.minionType == MinionController.MinionType.Big)
            {
                count++;
                bigSkeletonTemp = targetObj;
            }
        }
        if (count == 0)
            return false;
        return true;
    }
}
