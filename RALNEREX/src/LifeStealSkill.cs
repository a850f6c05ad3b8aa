/*
 * Raises the caster's life steal by a per-level percent read from config on each cast, and keeps a
 * pooled effect following the caster. The cast step stores the controller, places the effect on
 * that controller and records the caster's starting height. The perform step applies the bonus,
 * and Update moves the effect each frame using that height.
 */
using UnityEngine;

public class LifeStealSkill : BaseSkill
{
    public float percentSteal = 10;
    BaseController controller;
    float posYOriginal;
    float appliedSteal;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        this.specification.Add("effectRange", radius.ToString());
    }

    protected override void OnCastingSkill()
    {
        // Stored here for OnPerformSkill and Update; Update does nothing until it is set.
        controller = actTargetInfo.self.GetComponent<BaseController>();
        base.OnCastingSkill();

        if (IsCasting)
        {
            if (skillEffect.onCastingFx != null)
            {
                controller.lifeStealFx = ADPoolManager.instance.GetPooledObject("Lifesteal");
                controller.lifeStealFx.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.3f, 0);
                controller.lifeStealFx.SetActive(true);
            }
        }
        // Reference height for the effect placement in Update, taken fresh on every cast.
        posYOriginal = actTargetInfo.self.transform.position.y;
        var dic = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(this.level);
        BaseStat statPercentSteal = dic[StatAbilityAndEquipment.LifestealPercent];
        percentSteal = statPercentSteal.Value;
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();
        // Adds only the change from what this skill already applied, so repeated performs do not
        // stack: a first perform at 10 adds 10, a later one at 15 adds 5, leaving 15 in total from
        // this skill.
        controller.Character.totalAttr.lifeSteal += percentSteal - appliedSteal;
        appliedSteal = percentSteal;
    }

    protected override void OnBeInterrupted()
    {
    }

    protected override void Update()
    {
        base.Update();
        if (controller != null && controller.lifeStealFx != null)
        {
            // The effect stays just above the feet while the caster is within 0.5 of the starting
            // height; above that, e.g. in a jump, it is held at starting height plus 0.4.
            controller.lifeStealFx.transform.position = new Vector3(actTargetInfo.self.transform.position.x, (actTargetInfo.self.transform.position.y - posYOriginal < 0.5f ? actTargetInfo.self.transform.position.y + 0.07f : posYOriginal + 0.4f), actTargetInfo.self.transform.position.z);
        }
    }
}
