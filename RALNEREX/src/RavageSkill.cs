/*
 * Runs a ground slam that damages everything around the caster one or more times. Casting loads
 * the base damage. With DingDingDing active, it also gets a hit count from the controller and
 * lengthens the cast. WaitReady then blocks until the controller raises ReadySkill, and
 * DingDingDing calls Action currentCountDingDingDing times, 0.5 s apart. Each Action plays the
 * effect, sound and camera shake, then sends a get-hit action with separately scaled damage to
 * every object FindTargetsAround returns.
 */
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class RavageSkill : BaseSkill
{
	private List<GameObject> listObj = new List<GameObject>();

	private BaseController selfController;

	public override void LoadStatDefault()
	{
		base.LoadStatDefault();

		specification.Add("duration", skillDuration.ToString());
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
		baseDamage = (int)tempDamage.Value;

		selfController = actTargetInfo.self.GetComponent<BaseController>();

		if (selfController.IsDingDingDing)
		{
			selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
			// Each hit beyond the first adds 0.7 s of casting, so 3 hits add 1.4 s.
			castTimer += (selfController.currentCountDingDingDing - 1) * 0.7f;
		}

		StartCoroutine(WaitReady());
	}

	protected override void OnPerformSkill()
	{
		base.OnPerformSkill();
	}

	void Action()
	{	
		if (skillEffect.finishedCastFx != null) 
		{
			GameObject fx = ADPoolManager.instance.GetPooledObject("Ravage");
			fx.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.05f, 0);
			fx.SetActive(true);
			ADPoolManager.instance.InactiveAfterFunc(fx, 2);
		}

		if (performSoundClip != null)
			SfxController.Sound.PlayOneShotReplay(performSoundClip);

		GameController.MainCamCtrl.Shakecamera(0.5f,3);

		listObj = FindTargetsAround(actTargetInfo.self.transform.position);

		for (int i = 0; i < listObj.Count; i++)
		{
			// The first GetHitAction in the target's onGetHit list receives the hit.
			BaseAction getHitAction = listObj[i].GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);

			ActionTargetInfo ati = new ActionTargetInfo();
			ati.self = listObj[i];

			int damage = baseDamage;

			// The order is enrage bonus first, then living shadow, then divided-we-stand. For
			// example, 200 with 40% HP lost, percentHPLost 10 and percentDamageIncrease 5 becomes
			// 240; a living shadow at 50 then turns it into 120.
			if (selfController.IsEnrage)
			{
				float temp = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / selfController.Character.totalAttr.maxHP * 100;

				damage = damage +
						(int)Math.Round(temp / selfController.percentHPLost * selfController.percentDamageIncrease / 100f * damage);
			}

			if (selfController.IsLivingShadow)
			{
				damage = (int)Math.Round(selfController.damageDealLivingShadow / 100f * damage);
			}
			if (selfController.IsDividedWeStand)
			{
				damage = (int)Math.Round(selfController.percentDividedWeStand / 100f * damage);
			}

			GameController.ExecuteActions(getHitAction, ati,
				new HitInfo(){ damage = damage, statusEffectOnHit = ConvertStatusEffect(statusEffect[0].seInstance, 0), isAbilityDmg = true });
		}
	}

	IEnumerator WaitReady()
	{
		// Clearing the flag first means only a ready signal raised after this cast counts.
		// Clearing it again afterwards consumes that signal.
		selfController.ReadySkill = false;

		while(!selfController.ReadySkill)
		{
			yield return null;
		}
		selfController.ReadySkill = false;
		
		StartCoroutine(DingDingDing());
	}

	IEnumerator DingDingDing()
	{
		for (int i = 0; i < selfController.currentCountDingDingDing; i++)
		{
			Action();
			yield return new WaitForSeconds(0.5f);
		}
	}
	protected override void OnBeInterrupted()
	{
		if (selfController != null)
		{
		}
	}
}
