/*
 * Grants the caster a bonus tied to the target's max HP. Casting reads the level's
 * LifestealPercent stat into percentDamageIncrease. Perform sets IsFeast on the caster's
 * controller, stores that percent there and converts it into a flat amount of the targeted unit's
 * max HP.
 */
using System.Collections.Generic;
using UnityEngine;

public class FeastSkill : BaseSkill
{
    public float percentDamageIncrease = 4;

    public class Data
    {
        public int lifestealPercent;
    }

    private Data data;
    private BaseController selfController;
    private BaseController targetController;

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
        BaseStat _percentDamage = dic[StatAbilityAndEquipment.LifestealPercent];
        percentDamageIncrease = _percentDamage.Value;
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();

        selfController = actTargetInfo.self.GetComponent<BaseController>();
        targetController = actTargetInfo.targeted.GetComponent<BaseController>();

        selfController.IsFeast = true;
        selfController.percentDamageFeastIncrease = percentDamageIncrease;
        // The flat amount is percentDamageIncrease percent of the target's max HP: 4 percent of
        // 2500 gives 100. A target is required, because its BaseController is read.
        selfController.damageFeastIncrease = (int)System.Math.Round(percentDamageIncrease / 100 * targetController.Character.totalAttr.maxHP);
    }

    protected override void OnBeInterrupted()
    {
    }
}
