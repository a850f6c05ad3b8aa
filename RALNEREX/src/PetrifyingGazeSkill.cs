/*
 * Performs a cone attack that can repeat. OnCastingSkill reads the level's base damage, sets the
 * repeat count, stretches castTimer and starts WaitReady. WaitReady waits for the controller's
 * ReadySkill flag, then DingDingDing calls Action once per repeat, 0.5 s apart. Action shows a
 * pooled effect, collects targets with FindTargetsAround and hits each target inside the cone with
 * full or half damage. listObj and selfController are shared between these calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cone attack; foes facing the caster take full damage and status effect 1, others in the cone
/// half damage and status effect 0.
/// </summary>
public class PetrifyingGazeSkill : BaseSkill
{
	/// <summary>
	/// Full cone width in degrees. Action compares angles against half of it, both for targets and
	/// for living shadows.
	/// </summary>
	public float angleForward = 80f;

	/// <summary>
	/// Replaced by the FindTargetsAround result on every Action call, so it only holds the targets
	/// of the latest repeat.
	/// </summary>
	private List<GameObject> listObj = new List<GameObject>();

	private BaseController selfController;

	public override void LoadStatDefault()
	{
		base.LoadStatDefault();
		specification.Add("duration", skillDuration.ToString());
		specification.Add("cooldown", Math.Round((double)timeCooldown, 1).ToString());
		specification.Add("castTime", timeCast.ToString());
		specification.Add("castRange", castRange.ToString());
		specification.Add("effectRange", radius.ToString());
	}

	protected override void OnCastingSkill()
	{
		base.OnCastingSkill();
		if (IsCasting && skillEffect.onCastingFx != null)
		{
			UnityEngine.Object.Instantiate(skillEffect.onCastingFx);
		}
		// Only the unmodified config value is stored here. Enrage, Living Shadow and Divided We
		// Stand are applied per hit inside Action, so they use the caster's state at the moment of
		// each repeat.
		Dictionary<string, BaseStat> dicStatByLevel = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(level);
		BaseStat baseStat = dicStatByLevel[StatAbilityAndEquipment.Damage];
		baseDamage = (int)baseStat.Value;
		selfController = actTargetInfo.self.GetComponent<BaseController>();
		if (selfController.IsDingDingDing)
		{
			selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
			// Each extra repeat adds 0.7 s of cast time.
			castTimer += (selfController.currentCountDingDingDing - 1f) * 0.7f;
		}
		// The attack chain starts here at cast time. OnPerformSkill only runs the base behaviour.
		StartCoroutine(WaitReady());
	}

	protected override void OnPerformSkill()
	{
		base.OnPerformSkill();
	}

	private void Action()
	{
		// Each repeat takes its own pooled effect, and each one is returned after a fixed 2 s.
		GameObject pooledObject = ADPoolManager.instance.GetPooledObject("Ravage");
		pooledObject.transform.position = actTargetInfo.self.transform.position + new Vector3(0f, 0.05f, 0f);
		pooledObject.SetActive(true);
		ADPoolManager.instance.InactiveAfterFunc(pooledObject, 2f);
		if (performSoundClip != null)
		{
			SfxController.Sound.PlayOneShotReplay(performSoundClip);
		}
		listObj = FindTargetsAround(actTargetInfo.self.transform.position);
		for (int i = 0; i < listObj.Count; i++)
		{
			float angleToTarget = Vector3.Angle(actTargetInfo.self.transform.forward, listObj[i].transform.position - actTargetInfo.self.transform.position);
			// Targets outside the cone of half angleForward on either side are skipped; with 80
			// that is 40 degrees.
			if (!(angleToTarget <= angleForward / 2f))
			{
				continue;
			}
			float facingAngle = Vector3.Angle(actTargetInfo.self.transform.forward, listObj[i].transform.forward);
			// 160 to 180 degrees between forwards means the target faces the caster within 20
			// degrees.
			if (facingAngle <= 180f && facingAngle >= 160f)
			{
				BaseAction action = listObj[i].GetComponent<Interactable>().onGetHit.Find((BaseAction r) => r is GetHitAction);
				ActionTargetInfo hitInfo = new ActionTargetInfo();
				hitInfo.self = listObj[i];
				int fullDamage = baseDamage;
				// Modifiers apply in a fixed order: Enrage adds first, then Living Shadow and
				// Divided We Stand each scale the result. For example, base 20 with a +20% Enrage
				// bonus gives 24, and 50% Living Shadow then gives 12.
				if (selfController.IsEnrage)
				{
					float hpLostPercent = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / (float)selfController.Character.totalAttr.maxHP * 100f;
					fullDamage += (int)Math.Round(hpLostPercent / selfController.percentHPLost * selfController.percentDamageIncrease / 100f * (float)fullDamage);
				}
				if (selfController.IsLivingShadow)
				{
					fullDamage = (int)Math.Round(selfController.damageDealLivingShadow / 100f * (float)fullDamage);
				}
				if (selfController.IsDividedWeStand)
				{
					fullDamage = (int)Math.Round(selfController.percentDividedWeStand / 100f * (float)fullDamage);
				}
				GameController.ExecuteActions(action, hitInfo, new HitInfo
				{
					damage = fullDamage,
					statusEffectOnHit = ConvertStatusEffect(statusEffect[1].seInstance, 1),
					isAbilityDmg = true
				});
				// Living shadows of a petrified foe inside the cone are destroyed along with their
				// cast effect.
				for (int j = 0; j < listObj[i].GetComponent<BaseController>().listLivingShadowObjs.Count; j++)
				{
					GameObject livingShadow = listObj[i].GetComponent<BaseController>().listLivingShadowObjs[j];
					if (!(livingShadow != null))
					{
						continue;
					}
					float angleToShadow = Vector3.Angle(actTargetInfo.self.transform.forward, livingShadow.transform.position - actTargetInfo.self.transform.position);
					if (angleToShadow <= angleForward / 2f)
					{
						// The effect is destroyed first because it is reached through the shadow's
						// own controller.
						UnityEngine.Object.Destroy(livingShadow.GetComponent<BaseController>().fxCastLivingShadow);
						UnityEngine.Object.Destroy(livingShadow);
					}
				}
				continue;
			}
			BaseAction action2 = listObj[i].GetComponent<Interactable>().onGetHit.Find((BaseAction r) => r is GetHitAction);
			ActionTargetInfo hitInfo2 = new ActionTargetInfo();
			hitInfo2.self = listObj[i];
			// Integer halving; an odd base damage like 15 gives 7.
			int halfDamage = baseDamage / 2;
			// The side path applies the same modifiers, in the same order, to the halved value.
			// For example, 15 becomes 7, and Divided We Stand at 200 then gives 14.
			if (selfController.IsEnrage)
			{
				float hpLostPercent = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / (float)selfController.Character.totalAttr.maxHP * 100f;
				halfDamage += (int)Math.Round(hpLostPercent / selfController.percentHPLost * selfController.percentDamageIncrease / 100f * (float)halfDamage);
			}
			if (selfController.IsLivingShadow)
			{
				halfDamage = (int)Math.Round(selfController.damageDealLivingShadow / 100f * (float)halfDamage);
			}
			if (selfController.IsDividedWeStand)
			{
				halfDamage = (int)Math.Round(selfController.percentDividedWeStand / 100f * (float)halfDamage);
			}
			GameController.ExecuteActions(action2, hitInfo2, new HitInfo
			{
				damage = halfDamage,
				statusEffectOnHit = ConvertStatusEffect(statusEffect[0].seInstance),
				isAbilityDmg = true
			});
		}
	}

	private IEnumerator WaitReady()
	{
		// The flag is cleared before waiting, so a ready signal left over from an earlier action
		// cannot start the attack at once.
		selfController.ReadySkill = false;
		while (!selfController.ReadySkill)
		{
			yield return null;
		}
		selfController.ReadySkill = false;
		StartCoroutine(DingDingDing());
	}

	private IEnumerator DingDingDing()
	{
		// With a count of 3, Action runs right away, then 0.5 s and 1.0 s later.
		for (int i = 0; (float)i < selfController.currentCountDingDingDing; i++)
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
