/*
 * Gives the caster a timed protection and then heals it. Casting reads the level's Heal stat into
 * hpHeal. Perform starts Action. Action applies the first status effect to the caster through its
 * own GetHitAction with no damage set. It shows an effect that Update keeps on the caster and
 * hands minimumHP and percentReflect to the controller. The caster is immune to effects for the
 * duration, after which reflect damage is zeroed and hpHeal is granted through OnLifeSteal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InterventionSkill : BaseSkill
{
    public float duration = 3;

    public int minimumHP = 1;

    public int hpHeal = 5;

    public float percentReflect = 25;

    GameObject fx;

    BaseController controller;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        // Duration and minimum HP come only from the inspector, while the heal amount comes from
        // config.
        specification.Add("duration", duration.ToString());
        specification.Add("hpMin", minimumHP.ToString());
        specification.Add("cooldown", System.Math.Round(this.timeCooldown, 1).ToString());
        specification.Add("castRange", this.castRange.ToString());
    }

    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();

        if (IsCasting && skillEffect.onCastingFx != null)
        {
            GameObject caFx = GameObject.Instantiate(skillEffect.onCastingFx);
            caFx.transform.position = actTargetInfo.self.transform.position;
        }
        Dictionary<string, BaseStat> dic = SGConfigManager.configAbilityStats.GetConfigByid(this.id).GetDicStatByLevel(this.level);
        BaseStat _heal = dic[StatAbilityAndEquipment.Heal];
        this.hpHeal = (int)_heal.Value;
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();

        controller = actTargetInfo.self.GetComponent<BaseController>();
        StartCoroutine(Action());
    }

    protected override void OnBeInterrupted()
    {
    }

    IEnumerator Action()
    {
        BaseAction action = this.ActTargetInfo.self.GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);
        ActionTargetInfo hitInfo = new ActionTargetInfo();
        hitInfo.self = this.ActTargetInfo.self;
        // Only the status effect is set on the HitInfo, so this call applies the effect without
        // dealing set damage.
        GameController.ExecuteActions(action, hitInfo, new HitInfo() { statusEffectOnHit = ConvertStatusEffect(this.statusEffect[0].seInstance) });
        if (skillEffect.finishedCastFx != null)
        {
            fx = GameObject.Instantiate(skillEffect.finishedCastFx);
            fx.transform.position = actTargetInfo.self.transform.position;
            // The effect is destroyed after the same duration that the coroutine waits.
            GameObject.Destroy(fx, this.duration);
        }
        controller.minHPIntervention = minimumHP;
        controller.interventionReflect = percentReflect;
        controller.IsImmuneEffect = true;
        // Immunity lasts exactly this duration, and the heal comes only after it ends.
        yield return new WaitForSeconds(this.duration);
        controller.IsImmuneEffect = false;
        controller.Character.totalAttr.reflectAtkDamage = 0;
        controller.OnLifeSteal(hpHeal);
    }

    protected override void Update()
    {
        base.Update();
        if(fx != null)
        {
            fx.transform.position = actTargetInfo.self.transform.position;
        }
    }

    public override bool CanPerform(BaseController self, BaseController target)
    {
        // The test is exact equality: with minimumHP 1, the skill is usable only at exactly 1 HP.
        if (self.Character.currentHP == minimumHP)
        {
            return true;
        }
        return false;
    }
}
