/*
 * Fires a volley of pooled frost projectiles from the caster. Casting reads the level's damage
 * from config and scales it by the caster's passive modifiers. It then waits for the caster's
 * ReadySkill flag and launches projectiles 0.4 seconds apart, each carrying the damage, hit count,
 * first status effect and range.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class ChainFrostSkill : BaseSkill
{
    private BaseController selfController;
    /// <summary>
    /// Copied into each launched ChainFrostProjectile.
    /// </summary>
    public int noOfHit=10;
    public ChainFrostSkill()
    {
    }

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        // Rounded to one decimal, so 2.46 is listed as "2.5".
        specification.Add("cooldown", Math.Round(timeCooldown, 1).ToString());
    }
    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        if (IsCasting && skillEffect.onCastingFx != null)
        {
            GameObject castingFx = Instantiate(skillEffect.onCastingFx);
        }

        Dictionary<string, BaseStat> _stats = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(level);
        BaseStat skillDamage = _stats[StatAbilityAndEquipment.Damage];
        // The cast truncates toward zero, so 12.9 becomes 12.
        baseDamage = (int)skillDamage.Value;
        selfController = actTargetInfo.self.GetComponent<BaseController>();
        if (selfController.IsDingDingDing)
        {
            selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();

            // The same count sets how many projectiles the launch loop fires, so a count of 3 also
            // triples castTimer.
            castTimer = castTimer * selfController.currentCountDingDingDing;
        }
        if (selfController.IsLivingShadow)
        {
            // Treated as a percentage: 150 with base damage 40 gives 60.
            this.baseDamage = (int)Math.Round(selfController.damageDealLivingShadow / 100f * this.baseDamage);
        }
        if (selfController.IsDividedWeStand)
        {
            this.baseDamage = (int)Math.Round(selfController.percentDividedWeStand / 100f * this.baseDamage);
        }
        StartCoroutine(WaitReady());
    }
    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();
    }
    IEnumerator DingDingDing()
    {
        // If IsDingDingDing was false this cast, the loop uses whatever count the controller
        // already holds.
        for (int i = 0; i < selfController.currentCountDingDingDing; i++)
        {
            if (performSoundClip != null)
            {
                SfxController.Sound.PlayOneShotReplay(performSoundClip);
            }
            GameObject projectile = ADPoolManager.instance.GetPooledObject("Chain Frost Projectile");
            projectile.transform.position = actTargetInfo.self.transform.position + actTargetInfo.self.transform.forward * 0.5f + new Vector3(0, 1, 0);

            projectile.GetComponent<BaseProjectile>().Init(actTargetInfo);
            // Only the first status effect entry is used, so statusEffect must hold at least one.
            projectile.GetComponent<BaseProjectile>().statusEffectOnHit = ConvertStatusEffect(statusEffect[0].seInstance, 0);
            projectile.GetComponent<BaseProjectile>().timeDestroy = statusEffect[0].duration;
            projectile.GetComponent<ChainFrostProjectile>().TotalDamage = baseDamage;
            projectile.GetComponent<ChainFrostProjectile>().noOfHit = noOfHit;
            projectile.GetComponent<BaseProjectile>().range = radius;
            projectile.SetActive(true);
            yield return new WaitForSeconds(0.4f);
        }
    }

    IEnumerator WaitReady()
    {
        // Polls once per frame; the flag is then cleared so one ready signal starts one volley.
        while (!selfController.ReadySkill)
        {
            yield return null;
        }
        selfController.ReadySkill = false;
        StartCoroutine(DingDingDing());
    }
    protected override void OnBeInterrupted()
    {

    }


    /// <summary>
    /// The check always allows the skill.
    /// </summary>
    public override bool CanPerform(BaseController self, BaseController target)
    {
        if (ManualSingletonMono<GameController>.Instance.botWithAI && self.tag.Equals("Enemy"))
        {

        }
        return true;
    }
}
