/*
 * Turns on an enraged state on the caster's controller. On cast, the level's DamagePercent config
 * stat replaces percentDamageIncrease, while the other three percents keep their inspector values.
 * On perform, the enrage flag, all four percents and the finished-cast effect are written to the
 * controller. FinalExplosion and Hook read percentHPLost and percentDamageIncrease there to add
 * damage that grows with missing HP.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnrageSkill : BaseSkill
{
    /// <summary>
    /// This is the step size for the missing-HP bonus: each percentHPLost percent of missing HP
    /// adds percentDamageIncrease percent of damage.
    /// </summary>
    public float percentHPLost = 3;

    public float percentDamageIncrease = 1;

    public float percentHPSteal = 25;

    public float percentMaxHP = 75;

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
        BaseStat _percentEnrage = dic[StatAbilityAndEquipment.DamagePercent];
        percentDamageIncrease = _percentEnrage.Value;
    }

    protected override void OnPerformSkill()
    {

        base.OnPerformSkill();

        // The controller keeps these values after the skill ends, and nothing in this class clears
        // IsEnrage.
        controller = actTargetInfo.self.GetComponent<BaseController>();
        controller.IsEnrage = true;
        controller.percentHPLost = percentHPLost;
        controller.percentDamageIncrease = percentDamageIncrease;
        controller.percentHPSteal = percentHPSteal;
        controller.percentMaxHP = percentMaxHP;
        controller.enrageFx = skillEffect.finishedCastFx;
    }

    protected override void OnBeInterrupted()
    {
    }
}
