/*
 * Runs a beam skill that binds one target. Casting loads damage and duration, scales the damage,
 * and derives the status-effect duration and performTimer, stretched by the DingDingDing count.
 * Performing waits for the controller's ReadySkill signal. One frame later it creates the beam,
 * anchors its start to the left hand and turns its end into a projectile that carries half the
 * damage, the status effect and a lifetime. Interruption hands off to the projectile's Interrupt
 * and stops pending coroutines.
 */
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ShacklesSkill : BaseSkill
{
	public float timeTakeDamageDelay;

	private GameObject projectile;
	private GameObject fxPerform;
	private BaseController selfController;

	public override void LoadStatDefault()
	{
		base.LoadStatDefault();

		specification.Add("cooldown", Math.Round((double)timeCooldown,1).ToString());
		specification.Add("castTime", timeCast.ToString());
		specification.Add("castRange", castRange.ToString());
		specification.Add("effectRange", radius.ToString());
	}

	protected override void OnCastingSkill()
	{
		base.OnCastingSkill();

		if(IsCasting && skillEffect.onCastingFx != null)
		{
			Instantiate(skillEffect.onCastingFx);
		}
		
		Dictionary<string, BaseStat> statsByAbilityId = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(level);
		BaseStat tempDamage = statsByAbilityId[StatAbilityAndEquipment.Damage];
		BaseStat tempDuration = statsByAbilityId[StatAbilityAndEquipment.Duration];
		baseDamage = (int)tempDamage.Value;				
		// For example, a configured duration of 2 gives skillDuration and performTimer 2.5, while
		// the status effect lasts 2.
		performTimer = skillDuration = tempDuration.Value + 0.5f;//more 500ms
		statusEffect[0].duration = tempDuration.Value;

		selfController = actTargetInfo.self.GetComponent<BaseController>();

		if (selfController.IsLivingShadow)
		{
			baseDamage = (int)Math.Round(selfController.damageDealLivingShadow / 100f * baseDamage);
		}

		if (selfController.IsDividedWeStand)
		{
			baseDamage = (int)Math.Round(selfController.percentDividedWeStand / 100f * baseDamage);
		}

		if (selfController.IsDingDingDing)
		{
			selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
			// With a count of 3, performTimer becomes 2.5 × 3 = 7.5 and the status effect lasts
			// 7.0. Without DingDingDing, the line after this block sets performTimer back to
			// duration + 0.5.
			performTimer *= selfController.currentCountDingDingDing;

			statusEffect[0].duration = performTimer - 0.5f;
		}
		performTimer = statusEffect[0].duration + 0.5f;
	}

	protected override void OnPerformSkill()
	{
		base.OnPerformSkill();

		StartCoroutine(WaitReady());
	}

	IEnumerator WaitReady()
	{
		selfController.ReadySkill = false;

		while(!selfController.ReadySkill)
		{
			yield return null;
		}
		selfController.ReadySkill = false;
		
		StartCoroutine(Delay());
	}
	
	IEnumerator Delay()
	{
		yield return null;
		
		if (actTargetInfo.targeted != null && !beInterrupted)
		{
			GameObject s = Instantiate(skillEffect.finishedCastFx);
			GameObject startBeam = s.GetComponent<lightbeam>().StartPos.gameObject;
			startBeam.transform.SetParent(selfController.Character.Model.leftHandTrans);
			startBeam.transform.localPosition = Vector3.zero;
			startBeam.transform.localRotation = Quaternion.identity;
			startBeam.transform.localScale = Vector3.one;

			projectile = s.GetComponent<lightbeam>().EndPos.gameObject;

			projectile.transform.position = actTargetInfo.self.transform.position + actTargetInfo.self.transform.forward*0.5f + new Vector3(0, 1f, 0);
			projectile.GetComponent<BaseProjectile>().Init(actTargetInfo);
			// Integer division halves the already scaled damage and drops the remainder, so 101
			// gives 50.
			projectile.GetComponent<BaseProjectile>().TotalDamage = baseDamage/2;
			projectile.GetComponent<BaseProjectile>().statusEffectOnHit = ConvertStatusEffect(statusEffect[0].seInstance, 0);
			// The projectile lasts exactly as long as the bind status effect.
			projectile.GetComponent<BaseProjectile>().timeDestroy = statusEffect[0].duration;
			projectile.GetComponent<ShacklesProjectile>().timeTakeDamageDelay = timeTakeDamageDelay;
			projectile.GetComponent<ShacklesProjectile>().shacklesParent = s;
			
			projectile.SetActive(true);

			BaseController control = this.actTargetInfo.targeted.GetComponent<BaseController>();
			// The target's IsAttacking is cleared once the beam is active.
			control.IsAttacking = false;
		}
	}

	protected override void OnBeInterrupted()
	{
		base.OnBeInterrupted();

		if (projectile != null)
		{
			projectile.GetComponent<ShacklesProjectile>().Interrupt();
		}

		if(fxPerform != null)
		{
			fxPerform.SetActive(false);
		}

		if(selfController != null)
		{
			// This stops WaitReady and Delay, so no beam is created after an interruption.
			StopAllCoroutines();
		}
	}

	public override bool CanPerform(BaseController self, BaseController target)
	{
		// This always returns true, whatever self and target are.
		return true;
	}
}
