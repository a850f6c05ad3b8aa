/*
 * Hands an attack-speed buff to the caster's controller. Casting reads the level's AttackSpeed
 * stat into percentAttackSpeedIncrease. Perform sets IsFervor and passes that percent, maxCount
 * and the finished-cast effect to the controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class FervorSkill : BaseSkill
{
    public float percentAttackSpeedIncrease = 5;

    /// <summary>
    /// maxCount comes only from the inspector and is never read from config.
    /// </summary>
    public int maxCount = 7;

    private BaseController controller;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
    }

    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();

        if (IsCasting && skillEffect.onCastingFx != null)
        {
            GameObject caFx = GameObject.Instantiate(skillEffect.onCastingFx);
        }
        Dictionary<string, BaseStat> dic = SGConfigManager.configAbilityStats.GetConfigByid(this.id).GetDicStatByLevel(this.level);
        BaseStat _percentAtkSpeed = dic[StatAbilityAndEquipment.AttackSpeed];
        percentAttackSpeedIncrease = _percentAtkSpeed.Value;
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();

        controller = actTargetInfo.self.GetComponent<BaseController>();
        controller.IsFervor = true;
        controller.percentAttackSpeedIncrease = percentAttackSpeedIncrease;
        controller.maxCount = maxCount;
        controller.fevorFx = skillEffect.finishedCastFx;
    }

    protected override void OnBeInterrupted()
    {
    }
}
