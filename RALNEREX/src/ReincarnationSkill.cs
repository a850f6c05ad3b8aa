/*
 * Passes revive settings to the caster's controller. Casting reads the MinimumHP stat for this
 * level into HPRevive. Performing sets IsRevive along with that HP, timeRevive and the finishing
 * effect, which the controller acts on.
 */
using UnityEngine.AI;
using System.Collections.Generic;
using UnityEngine;

public class ReincarnationSkill : BaseSkill
{
	private BaseController controller;

	public int HPRevive = 30;
	public float timeRevive = 3;

	public override void LoadStatDefault()
	{
		base.LoadStatDefault();
	}

	protected override void OnCastingSkill()
	{
		base.OnCastingSkill();

		if(IsCasting && skillEffect.onCastingFx != null)
		{
			Instantiate(skillEffect.onCastingFx);
		}

		Dictionary<string, BaseStat> statsByAbilityId = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(level);
		BaseStat tempHP= statsByAbilityId[StatAbilityAndEquipment.MinimumHP];
		// The config value replaces the HPRevive of 30 set in the Inspector on every cast.
		HPRevive = (int)tempHP.Value;
	}

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();

		controller = actTargetInfo.self.GetComponent<BaseController>();

		controller.IsRevive = true;
		controller.HPRevive = HPRevive;
		controller.timeRevive = timeRevive;
		controller.reincarnationFx = skillEffect.finishedCastFx;
    }

    protected override void OnBeInterrupted()
    {
		
    }
}
