/*
 * A buff skill that raises crit. At cast it reads crit damage for the current level from the
 * ability config. At perform it flags the caster's controller, raises its crit chance and crit
 * damage, and gives the controller the cast and finish effects. The per-attack crit chance comes
 * from inverting PfromC, which gives the average hit rate when the chance grows by C after each
 * miss, with CfromP searching for the C that yields the wanted rate.
 */
using System;
using UnityEngine;

public class CoupDeGraceSkill : BaseSkill
{
    private BaseController controller;

    public float percentCritChance = 25f;
    public float percentCritDamage = 50f;
    /// <summary>
    /// Amounts already added to the caster's attributes, so a new perform applies only the
    /// difference.
    /// </summary>
    float appliedCritChance, appliedCritDamage;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
    }

    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        ConfigAbilityStatsRecord data = SGConfigManager.configAbilityStats.GetConfigByid(this.id);
        var datalevel = data.GetDicStatByLevel(this.level);

        var stateCritDame = datalevel[StatAbilityAndEquipment.CriticalDamage];
        percentCritDamage = stateCritDame.Value;
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();

        controller = actTargetInfo.self.GetComponent<BaseController>();
        controller.IsCoupDeGrace = true;
        // Only the difference is added: the first perform adds 25, and a second perform at the
        // same value adds 0.
        controller.Character.totalAttr.critChance += percentCritChance - appliedCritChance;
        appliedCritChance = percentCritChance;
        controller.Character.totalAttr.critDamage += percentCritDamage - appliedCritDamage;
        appliedCritDamage = percentCritDamage;
        // Stores the rising-chance step C whose average rate equals the nominal crit chance,
        // scaled back to percent.
        controller.Character.totalAttr.critChanceCurrent = controller.Character.totalAttr.critChanceEachAttack = (float)CfromP((decimal)(controller.Character.totalAttr.critChance / 100)) * 100;

        controller.coupDeGraceCastFx = skillEffect.onCastingFx;
        controller.coupDeGraceFx = skillEffect.finishedCastFx;
    }

    protected override void OnBeInterrupted()
    {

    }

    /// <summary>
    /// Bisects between 0 and p, moving the upper bound a when PfromC(c) is too high and the lower
    /// bound b otherwise, and stops when two successive PfromC results are equal.
    /// </summary>
    public decimal CfromP(decimal p)
    {
        decimal a = p, b = 0, c, d, eps = 1;
        while (true)
        {
            c = (a + b) / 2;
            d = PfromC(c);
            if (Math.Abs(d - eps) <= 0) break;
            if (d > p) a = c; else b = c;
            eps = d;
        }
        return c;
    }
    /// <summary>
    /// Each attempt j hits with chance min(1, j*C) given no earlier hit; the result is 1 divided by
    /// the expected attempt count. For C=0.5: j=1 gives p1=0.5 and bx=0.5, j=2 gives p1=0.5 and
    /// bx=1.5, so the result is 1/1.5 ≈ 0.667.
    /// </summary>
    private decimal PfromC(decimal C)
    {
        decimal p1, a = 0, B = 0, bx = 0;
        for (int i = (int)Math.Ceiling(1 / C), j = 1; j <= i; j++)
        {
            p1 = Math.Min(1, (decimal)j * C) * (1 - B);
            B += p1;
            bx += (decimal)j * p1;
        }
        a = 1 / bx;
        return a;
    }

}
