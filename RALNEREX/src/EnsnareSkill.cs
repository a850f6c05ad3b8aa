/*
 * Throws one or more pooled "Ensnare fly" projectiles that carry the skill's first status effect.
 * Casting reads the effect duration for the current level. Under IsDingDingDing it also multiplies
 * the cast timer by the repeat count, then starts WaitReady. WaitReady polls the controller's
 * ReadySkill flag every frame and consumes it. It then runs DingDingDing, which fires one
 * projectile per count, 0.4 seconds apart. CanPerform restricts when AI-driven enemies may use the
 * skill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnsnareSkill : BaseSkill
{
    private BaseController selfController;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();

        // These strings feed the skill's description data. The cooldown is rounded to one decimal
        // place.
        specification.Add("cooldown", System.Math.Round(this.timeCooldown, 1).ToString());
        specification.Add("castTime", this.timeCast.ToString());
        specification.Add("castRange", this.castRange.ToString());
        specification.Add("effectRange", this.radius.ToString());
    }

    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();

        if (IsCasting && skillEffect.onCastingFx != null)
        {
            GameObject caFx = GameObject.Instantiate(skillEffect.onCastingFx);
        }
        Dictionary<string, BaseStat> dic = SGConfigManager.configAbilityStats.GetConfigByid(this.id).GetDicStatByLevel(this.level);
        BaseStat _duration = dic[StatAbilityAndEquipment.Duration];
        // The config duration sets the status effect's length and also the projectile's lifetime,
        // as timeDestroy.
        statusEffect[0].duration = _duration.Value;

        selfController = actTargetInfo.self.GetComponent<BaseController>();
        if(selfController.IsDingDingDing)
        {
            selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
            // A count of 3 triples the cast timer.
            castTimer *= selfController.currentCountDingDingDing;
        }
        StartCoroutine(WaitReady());
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();
    }

    IEnumerator DingDingDing()
    {
        // When IsDingDingDing is false, the loop uses whatever count the controller already holds.
        for (int i = 0; i < selfController.currentCountDingDingDing; i++)
        {
            GameObject projectile = ADPoolManager.instance.GetPooledObject("Ensnare fly");
            projectile.transform.position = actTargetInfo.self.transform.position + actTargetInfo.self.transform.forward * 0.5f + new Vector3(0, 1, 0);
            projectile.GetComponent<BaseProjectile>().Init(actTargetInfo);
            projectile.GetComponent<BaseProjectile>().statusEffectOnHit = ConvertStatusEffect(this.statusEffect[0].seInstance);
            projectile.GetComponent<BaseProjectile>().timeDestroy = statusEffect[0].duration;
            projectile.SetActive(true);
            yield return new WaitForSeconds(0.4f);
        }
    }

    IEnumerator WaitReady()
    {
        // The loop waits one frame at a time until another component sets ReadySkill. Resetting it
        // to false makes each flag release exactly one volley.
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
    /// Only AI-driven enemies are limited. They may cast when the target is in a skill with a cast
    /// time of at least 1 second and a castTimer below 0.5, or is performing skill 3020100. A null
    /// target returns false. All other casters always return true.
    /// </summary>
    public override bool CanPerform(BaseController self, BaseController target)
    {
        if(GameController.Instance.botWithAI && self.tag.Equals("Enemy"))
        {
            if (target != null)
            {
                if ((target.IsCasting && target.currSkill.timeCast >= 1f && target.currSkill.castTimer < 0.5f) || (target.IsPerforming && target.currSkill.id == 3020100))
                {
                    return true;
                }
            }
            return false;
        }    
        return true;
    }
}
