/*
 * Sets up a timed guard on the caster. At cast it reads the level's damage percent into the
 * controller as deflectDamageDeal and, when repeating is on, stretches performTimer by the repeat
 * count. Perform starts a 0.2 s delay that shows a pooled effect aimed at the target and sets
 * IsDeflect. Update then keeps the effect on the caster and lowers the guard near the end of
 * performTimer. An interrupt stops the delay and undoes the guard and both effects. CanPerform
 * limits only enemy AI bots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guard that deflects for the perform time, dealing a percentage of damage kept on the controller.
/// </summary>
public class DeflectSkill : BaseSkill
{
    private BaseController selfController;
    /// <summary>
    /// Instantiated per cast and destroyed after timeCast, or sooner on interrupt.
    /// </summary>
    private GameObject castFx;
    /// <summary>
    /// A pooled object, so it is deactivated rather than destroyed.
    /// </summary>
    private GameObject performFx;
    /// <summary>
    /// Kept so an interrupt can cancel the delay before it raises the guard.
    /// </summary>
    private Coroutine delayRoutine;

    public float dealDamage = 50f;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        specification.Add("cooldown", System.Math.Round(timeCooldown, 1).ToString());
        specification.Add("castTime", timeCast.ToString());
        specification.Add("castRange", castRange.ToString());
        specification.Add("effectRange", radius.ToString());
        specification.Add("duration", skillDuration.ToString());
    }
    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        if (IsCasting == true && skillEffect.onCastingFx != null)
        {
            castFx = Instantiate(skillEffect.onCastingFx);
            castFx.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 1.5f, 0);
            Destroy(castFx, timeCast);
        }

        ConfigAbilityStatsRecord data = SGConfigManager.configAbilityStats.GetConfigByid(this.id);
        var datalevel = data.GetDicStatByLevel(this.level);
        var state = datalevel[StatAbilityAndEquipment.DamagePercent];
        // The level value replaces the serialized default on every cast.
        dealDamage = state.Value;

        selfController = actTargetInfo.self.GetComponent<BaseController>();
        selfController.deflectDamageDeal = dealDamage;

        if (selfController.IsDingDingDing == true)
        {
            selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
            // Stretches the guard window. Example: a count of 3 turns a 2 s perform into 6 s.
            performTimer *= selfController.currentCountDingDingDing;
        }

    }
    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();
        delayRoutine = StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        // The guard comes up 0.2 s after perform, and the effect's lifetime is shortened by the
        // same 0.2 s.
        yield return new WaitForSeconds(0.2f);
        if (skillEffect.finishedCastFx != null)
        {
            performFx = ADPoolManager.instance.GetPooledObject("Deflect cast");
            performFx.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 1, 0);

            Transform targeTrans = actTargetInfo.targeted.transform;
            Vector3 targetDir = targeTrans.position - actTargetInfo.self.transform.position;
            // Turns at most 5 × deltaTime radians from the caster's forward, about 4.8 degrees at
            // 60 fps, so the effect only leans toward the target.
            float step = 5 * Time.deltaTime;
            Vector3 newDir = Vector3.RotateTowards(actTargetInfo.self.transform.forward, targetDir, step, 0f);
            performFx.transform.rotation = Quaternion.LookRotation(newDir);

            performFx.SetActive(true);
            // Uses the perform timer as it stands after the delay, so the effect is hidden near
            // the guard's end.
            ADPoolManager.instance.InactiveAfterFunc(performFx, performTimer - 0.2f);
        }
        // IsDeflect is set even when there is no perform effect; Update clears it when the
        // perform timer runs low.
        selfController.IsDeflect = true;
    }

    protected override void OnBeInterrupted()
    {
        // Stopped first, so the delay cannot set IsDeflect back to true after it is cleared below.
        if (delayRoutine != null)
        {
            StopCoroutine(delayRoutine);
        }
        if (selfController != null)
        {
            selfController.IsDeflect = false;
            if (castFx != null)
            {
                Destroy(castFx);
            }
            if (performFx != null)
            {
                performFx.SetActive(false);
            }
        }
    }

    protected override void Update()
    {
        base.Update();
        // The guard drops just before the perform timer runs out.
        if (selfController != null && performTimer < 0.1f)
        {
            selfController.IsDeflect = false;
        }
        // Drops the reference once the pool hides the effect, so it is no longer moved once the
        // pool may reuse it.
        if (performFx != null && !performFx.activeSelf)
        {
            performFx = null;
        }
        if (performFx != null)
        {
            performFx.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 1, 0);
        }
    }
    public override bool CanPerform(BaseController self, BaseController target)
    {
        // Only enemy bots with AI and a cast range other than 100 are limited; everyone else may
        // always perform.
        if (this.castRange != 100f && ManualSingletonMono<GameController>.Instance.botWithAI && self.tag.Equals(GameTag.Enemy))
        {
            if (target != null)
            {
                if (target.currSkill != null)
                {
                    // Bots guard against the crit boost, the blast, and ranged attacks.
                    if (target.currSkill.id == (int)SkillDef.CoupDeGrace 
                        || target.currSkill.id == (int)SkillDef.DeafeningBlast
                        || target.Character.UsingRangedWeapon() //Cổ có thể block đạn
                        )
                    {
                        return true;
                    }
                }
            }
            // Bots also guard at 25% health or less.
            if(self.Character.currentHP <= 0.25f * self.Character.totalAttr.maxHP)
            {
                return true;
            }

            return false;
        }
        return true;
    }

}
