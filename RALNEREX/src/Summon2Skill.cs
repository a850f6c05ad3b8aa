/*
 * A summon ability. OnCastingSkill reads damage and hit points for the current level from the
 * ability stats config, scales the damage by the caster controller's flags and sets the number of
 * waves, then waits for the controller's ReadySkill flag. Each wave takes numSummon minions from
 * the pool, places them ahead of the caster, turns them toward the target and sets their stats.
 * Waves come 0.5 s apart, and 0.35 s after each wave the target picks a new target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Summons minions in front of the caster that chase the target. Unlike Summon1 it has no
/// Big-skeleton limit, no claws or burning stats, and no level gate on the follow-up.
/// </summary>
public class Summon2Skill : BaseSkill
{
    /// <summary>
    /// Inspector defaults. baseDamage and maxHP are overwritten from config on every cast.
    /// </summary>
    public int numSummon = 3;
    public float lifeTime = 10f;
    public float moveSpeed;
    public int maxHP = 10;
    public float attackRange = 1f;
    public float attackSpeed = 2f;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        // Cooldown is rounded to one decimal. The other values are written as they stand.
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

    private BaseController selfController;



    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        if (IsCasting)
        {
            // VFX cast
            if (skillEffect.onCastingFx != null)
            {
                // onCastingFx is only tested for null. The effect itself comes from the pool key
                // "Summon cast" and is deactivated after 1 s.
                var fx = ADPoolManager.instance.GetPooledObject("Summon cast");
                fx.transform.position = actTargetInfo.self.transform.position;
                fx.SetActive(true);
                ADPoolManager.instance.InactiveAfterFunc(fx, 1f);
            }
        }

        // Damage and hit points for this level come from the summon stats.
        var dic = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatSummonByLevel(level);
        var taunt = dic.summon[StatAbilityAndEquipment.Damage];
        baseDamage = (int)taunt.Value;
        var hp = dic.summon[StatAbilityAndEquipment.HitPoint];
        maxHP = (int)hp.Value;
        selfController = actTargetInfo.self.GetComponent<BaseController>();
        if (selfController.IsLivingShadow)
        {
            // For example, damageDealLivingShadow 60 turns a base of 50 into 30.
            baseDamage = (int)Math.Round((selfController.damageDealLivingShadow / 100f) * baseDamage);
        }
        if (selfController.IsDividedWeStand)
        {
            // Applied after the living-shadow scaling, so both percentages multiply.
            baseDamage = (int)Math.Round((selfController.percentDividedWeStand / 100f) * baseDamage);
        }
        if (selfController.IsDingDingDing)
        {
            selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
            // Each extra repeat adds 0.5s to the cast, matching the gap between repeats in
            // DingDingDing. For example, 3 repeats add 1s.
            castTimer += (selfController.currentCountDingDingDing - 1) * 0.5f;
        }
        if (selfController.IsEnrage)
        {
            // For example, maxHP 1000 and currentHP 600 give 40 percent lost. With percentHPLost
            // 10 and percentDamageIncrease 5, a base of 100 gains 40/10*5/100*100 = 20, giving
            // 120.
            float hpLostPercent = ((float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / (float)selfController.Character.totalAttr.maxHP) * 100;
            baseDamage += (int)Math.Round(hpLostPercent / selfController.percentHPLost * selfController.percentDamageIncrease / 100f * baseDamage);
        }
        StartCoroutine(WaitReady());
    }



    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();
    }

    IEnumerator WaitReady()
    {
        // Cleared first so that only a fresh true set elsewhere releases the wait, then cleared
        // again so the next cast must wait too.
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
        // The wave count is the controller's currentCountDingDingDing, which this cast recomputes
        // only when IsDingDingDing is set.
        for (int i = 0; i < selfController.currentCountDingDingDing; i++)
        {
            Perform();
            yield return new WaitForSeconds(0.5f);
        }
    }
    void Perform()
    {
        for (int i = 0; i < numSummon; i++)
        {
            GameObject minion = null;
            // QualitySetting 0 to 2, or no stored value, uses the lod2 prefab. Higher settings use
            // lod1.
            if (PlayerPrefs.GetInt("QualitySetting", 0) <= 2)
            {
                minion = ADPoolManager.instance.GetPooledObject("Summon 2 lod2");
            }
            else
            {
                minion = ADPoolManager.instance.GetPooledObject("Summon 2 lod1");
            }
            // The z offset runs forward here, where Summon1 runs backward. With 3 summons the z
            // values are 1, 0 and -1.
            Vector3 position = new Vector3(i % 2, 0.5f, (numSummon - 2 - i));
            // Three units ahead along the caster's forward, plus the offset: x alternates 0 and 1.
            minion.transform.position = actTargetInfo.self.transform.position + actTargetInfo.self.transform.forward * 3 + position;

            var fx2 = ADPoolManager.instance.GetPooledObject("Summon finished");
            fx2.transform.position = minion.transform.position;
            fx2.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fx2, 2f);

            Vector3 targetDir = actTargetInfo.targeted.transform.position - minion.transform.position;
            // A maxRadiansDelta of 25 exceeds a half turn, so the minion faces the target
            // direction at once.
            Vector3 newDir = Vector3.RotateTowards(minion.transform.forward, targetDir, 25f, 0.0f);

            minion.transform.rotation = Quaternion.LookRotation(newDir);
            var controller = minion.GetComponent<MinionController>();
            controller.Character.totalAttr.atkDamage = baseDamage;
            controller.lifeTime = lifeTime;
            // Every minion starts at full hit points.
            controller.Character.totalAttr.maxHP = controller.Character.currentHP = maxHP;
            controller.Character.MoveSpeed = moveSpeed;
            controller.tagOwner = actTargetInfo.self.tag;
            controller.TargetObj = actTargetInfo.targeted;
            controller.attackRange = attackRange;
            // Pooled minions may have died before, so the death flag is reset before Init.
            controller.Character.IsDied = false;
            controller.Init();
            minion.SetActive(true);
            controller.FindTargetFirstTime();
            // Disabling and re-enabling the NavMeshAgent makes it start from the position set
            // directly above.
            controller.Navigation.agent.enabled = false;
            controller.Navigation.agent.enabled = true;
        }
        // One retarget per wave.
        StartCoroutine(Action());
    }
    protected override void OnBeInterrupted() {
        
    }
    IEnumerator Action()
    {
        yield return new WaitForSeconds(0.35f);
        // After the delay the target picks a new target, so it can react to the minions that just
        // spawned.
        actTargetInfo.targeted.GetComponent<BaseController>().FindNewTarget(true);
    }
}
