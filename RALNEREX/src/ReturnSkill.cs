/*
 * Turns a skill cast into extra reflect damage on the caster's attributes. Casting reloads the
 * level's base reflect damage from ability config. Performing may scale it up under Enrage, adds a
 * percent of max HP, and adjusts reflectAtkDamage by only the change from the last applied bonus.
 */
using UnityEngine.AI;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ReturnSkill : BaseSkill
{
	private BaseController controller;
	public float percentHP = 3f;
	/// <summary>
	/// Bonus currently added to reflectAtkDamage, kept so the next perform swaps it instead of
	/// stacking.
	/// </summary>
	private int appliedReflectDamage;

	public override void LoadStatDefault()
	{
		base.LoadStatDefault();
	}

	protected override void OnCastingSkill()
	{
		base.OnCastingSkill();

		if (IsCasting && skillEffect.onCastingFx != null)
		{
			Instantiate(skillEffect.onCastingFx);
		}

		Dictionary<string, BaseStat> statsByAbilityId = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(level);
		BaseStat tempReflectDamage = statsByAbilityId[StatAbilityAndEquipment.ReflectDamage];
		// Reloaded on every cast, so the Enrage bonus below never compounds across casts.
		baseDamage = (int)tempReflectDamage.Value;
	}

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();

		controller = actTargetInfo.self.GetComponent<BaseController>();

		if (controller.IsEnrage)
		{
			// Percent of max HP lost, e.g. maxHP 2000 and currentHP 1500 give 25.
			float temp = (float)(controller.Character.totalAttr.maxHP - controller.Character.currentHP) / controller.Character.totalAttr.maxHP * 100;

			// With percentHPLost 10 and percentDamageIncrease 20, base 100 gains round(25 / 10 *
			// 20 / 100 * 100) = 50.
			this.baseDamage = this.baseDamage +
					(int)Math.Round(temp / controller.percentHPLost * controller.percentDamageIncrease / 100f * this.baseDamage);
		}

		// Replaces the previous cast's bonus. Base 100 plus 3% of maxHP 2000 (60) gives 160.
		int reflectBonus = baseDamage + (int)Math.Round(percentHP / 100 * controller.Character.totalAttr.maxHP);
		controller.Character.totalAttr.reflectAtkDamage += reflectBonus - appliedReflectDamage;
		appliedReflectDamage = reflectBonus;
    }

    /// <summary>
    /// Interruption leaves any applied reflect bonus in place.
    /// </summary>
    protected override void OnBeInterrupted()
    {
		
    }
}
