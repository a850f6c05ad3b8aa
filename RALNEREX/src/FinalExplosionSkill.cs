/*
 * A channelled blast that costs the caster HP and hits everything around it. Casting shows a
 * pooled channel effect that Update keeps on the caster. It computes target damage from max HP and
 * self damage from current HP, adds the enrage bonus, deals the self damage at once and lengthens
 * performTimer for repeated blasts. Perform scales the damage and fires HitAction_Coroutine once
 * per DingDingDing count, 0.5 seconds apart. Each blast hits all nearby targets, freezes the
 * caster's cooldowns and keeps it injured for skillDuration. Interrupting during the cast triggers
 * a partial blast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinalExplosionSkill : BaseSkill
{
    public float percentHPSelf = 50;

    public float percentHPTarget = 50;

    int damTarget = 0;
    int damSeft = 0;

    BaseController selfController;

    List<GameObject> listObj = new List<GameObject>();

    GameObject fxCast;
    GameObject fxPerform;
    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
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
            fxCast = ADPoolManager.instance.GetPooledObject("Final channel");
            fxCast.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.3f, 0);
            fxCast.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fxCast, timeCast);
        }
        Dictionary<string, BaseStat> dic = SGConfigManager.configAbilityStats.GetConfigByid(this.id).GetDicStatByLevel(this.level);
        BaseStat _percent = dic[StatAbilityAndEquipment.DamagePercent];
        percentHPTarget = _percent.Value;

        selfController = actTargetInfo.self.GetComponent<BaseController>();
        // With a max HP of 2000 and percentHPTarget at 50, the target damage is 1000.
        damTarget = (int)Math.Round(selfController.Character.totalAttr.maxHP * (percentHPTarget / 100));
        // The self cost uses current HP, not max HP: 800 HP at 50 percent costs 400.
        damSeft = (int)Math.Round(selfController.Character.currentHP * (percentHPSelf / 100));

        selfController.SfxCtrl.Channel01(selfController.Character.characterId);
        if(selfController.IsEnrage)
        {
            float stackHPLost = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / (float)selfController.Character.totalAttr.maxHP * 100f;
            // With a max HP of 1000 and 700 current, stackHPLost is 30. With percentHPLost 3 and
            // percentDamageIncrease 1, that gives 30/3*1/100 = 0.1, so 1000 becomes 1100.
            damTarget += (int)Math.Round(stackHPLost / selfController.percentHPLost * selfController.percentDamageIncrease / 100 * damTarget);
        }

        BaseAction action = actTargetInfo.self.GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);
        ActionTargetInfo hitInfo = new ActionTargetInfo();
        hitInfo.self = actTargetInfo.self;

        // The self damage goes through the caster's own GetHitAction as ability damage, during the
        // cast rather than at the blast.
        GameController.ExecuteActions(action, hitInfo, new HitInfo() { damage = this.damSeft, statusEffectOnHit = null, isAbilityDmg = true });

        if(selfController.IsDingDingDing)
        {
            selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
            // A count of 3 adds 1.0 second, covering the two extra 0.5-second gaps between blasts.
            performTimer += (selfController.currentCountDingDingDing -1) * 0.5f;
        }
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();

        if(selfController.IsLivingShadow)
        {
            // The two reductions multiply: 1000 at 50 percent for each becomes 250. Every repeated
            // blast uses this same value.
            damTarget = (int)Math.Round(selfController.damageDealLivingShadow / 100 * damTarget);
        }
        if(selfController.IsDividedWeStand)
        {
            damTarget = (int)Math.Round(selfController.percentDividedWeStand / 100 * damTarget);
        }
        StartCoroutine(DingDingDing(damTarget));
    }

    IEnumerator DingDingDing(int dam)
    {
        for (int i = 0; i < selfController.currentCountDingDingDing; i ++)
        { 
            StartCoroutine(HitAction_Coroutine(dam));
            yield return new WaitForSeconds(0.5f);
        }
    }

    protected override void OnBeInterrupted()
    {
        // The partial blast happens only while still casting, and only once a target damage has
        // been computed.
        if (damTarget != 0 && IsCasting)
        {
            if (fxCast != null)
            {
                fxCast.SetActive(false);
            }
            if (fxPerform != null)
            {
                fxPerform.SetActive(false);
            }
            if (GameController.Instance != null && !GameController.Instance.isDemoAbility)
            {
                GameController.MainCamCtrl.Shakecamera(0.5f, 3);
                if (performSoundClip != null)
                {
                    SfxController.Sound.PlayOneShotReplay(performSoundClip);
                }
                // Damage scales with (timeCast - castTimer) / timeCast. With timeCast 2, castTimer
                // 0.5 and a target damage of 1000, the result is 750.
                int dam = (int)Math.Round((timeCast - castTimer) / timeCast * damTarget);
                if (selfController.IsLivingShadow)
                {
                    dam = (int)Math.Round(selfController.damageDealLivingShadow / 100 * dam);
                }
                if (selfController.IsDividedWeStand)
                {
                    dam = (int)Math.Round(selfController.percentDividedWeStand / 100 * dam);
                }
                // Unity cannot start a coroutine on an inactive GameObject, so the blast is
                // skipped in that case.
                if (this.gameObject.activeInHierarchy)
                {
                    StartCoroutine(HitAction_Coroutine(dam));
                }
            }
        }
    }

    IEnumerator HitAction_Coroutine(int dam)
    {
        // Targets are searched again at each blast, around the caster's current position.
        listObj = FindTargetsAround(actTargetInfo.self.transform.position);
        if (skillEffect.finishedCastFx != null)
        {
            fxPerform = ADPoolManager.instance.GetPooledObject("Final cast");
            fxPerform.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.2f, 0);
            fxPerform.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fxPerform, 1.5f);
        }
        if (performSoundClip != null)
        {
            SfxController.Sound.PlayOneShotReplay(performSoundClip);
        }
        GameController.MainCamCtrl.Shakecamera(0.5f, 3);
        for (int i = 0; i < listObj.Count; i++)
        {
            BaseAction action = listObj[i].GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);
            ActionTargetInfo hitInfo = new ActionTargetInfo();
            hitInfo.self = listObj[i];
            GameController.ExecuteActions(action, hitInfo, new HitInfo() { damage = dam, isAbilityDmg = true });
        }
        // During skillDuration the caster stops attacking, all its skill cooldowns are frozen and
        // it is flagged injured. Afterwards cooldowns resume and injury clears. Attacking resumes
        // except for an object named "LivingShadow" or in ability demo mode.
        selfController.IsAttacking = false;
        for (int i = 0; i < selfController.Character.skills.Count; i++)
        {
            selfController.Character.skills[i].stopCoolDown = true;
        }
        selfController.AniCtrl.animator.SetTrigger("CastEndTrigger");
        selfController.isForceInjured = true;
        selfController.Character.IsInjured = true;
        yield return new WaitForSeconds(this.skillDuration);
        for (int i = 0; i < selfController.Character.skills.Count; i++)
        {
            selfController.Character.skills[i].stopCoolDown = false;
        }
        selfController.Character.IsInjured = false;
        if (selfController.gameObject.name != "LivingShadow" && !GameController.Instance.isDemoAbility)
        {
            selfController.IsAttacking = true;
        }
    }

    protected override void Update()
    {
        base.Update();
        if(fxCast != null)
        {
            fxCast.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.3f, 0);
        }
        // Once the base timers have stopped, IsInjured is cleared on every frame.
        if(selfController != null && !this.timersRunning)
        {
            selfController.Character.IsInjured = false;
        }
    }

    /// <summary>
    /// An AI enemy whose castRange is not 100 may cast only at or below half HP: with a max HP of
    /// 1000, that means 500 or less. Every other case returns true.
    /// </summary>
    public override bool CanPerform(BaseController self, BaseController target)
    {
        if (this.castRange != 100 && GameController.Instance.botWithAI && self.tag.Equals("Enemy"))
        {
            if(self.Character.currentHP <= 0.5f * self.Character.totalAttr.maxHP)
            {
                return true;
            }
            return false;
        }
        return true;
    }
}
