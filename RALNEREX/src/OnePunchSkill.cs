/*
 * Turns the caster's next normal attack into an empowered punch. OnCastingSkill plays the channel
 * sound, attaches a pooled channel effect to the left hand, reads DamagePercent for the level and
 * sets a DingDingDing count only when none is stored. OnPerformSkill writes the punch's percent,
 * status effect, effect, sound and action trigger onto the controller and forces the current
 * attack to stop. HitAction_Coroutine resolves a direct hit with lifesteal, Enrage scaling and a
 * delayed reflect back onto the caster.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnePunchSkill : BaseSkill
{
	public int actionTrigger = -2;

	private BaseController selfController;

	public float percentDamageWeapon;

	public override void LoadStatDefault()
	{
		base.LoadStatDefault();
		specification.Add("cooldown", Math.Round((double)timeCooldown, 1).ToString());
		specification.Add("castTime", timeCast.ToString());
		specification.Add("castRange", castRange.ToString());
	}

	protected override void OnCastingSkill()
	{
		// The controller is fetched before base.OnCastingSkill because the channel sound and the
		// effect below both use it.
		selfController = actTargetInfo.self.GetComponent<BaseController>();
		selfController.SfxCtrl.Channel01(selfController.Character.characterId);
		base.OnCastingSkill();
		if (IsCasting && skillEffect.onCastingFx != null)
		{
			selfController.effectNormalPunchChannel = ADPoolManager.instance.GetPooledObject("Punch channel");
			selfController.effectNormalPunchChannel.transform.SetParent(selfController.Character.Model.leftHandTrans);
			selfController.effectNormalPunchChannel.transform.localPosition = Vector3.zero;
			selfController.effectNormalPunchChannel.transform.localRotation = Quaternion.identity;
			selfController.effectNormalPunchChannel.SetActive(true);
		}
		Dictionary<string, BaseStat> dicStatByLevel = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(level);
		BaseStat baseStat = dicStatByLevel[StatAbilityAndEquipment.DamagePercent];
		percentDamageWeapon = baseStat.Value;
		// A count already stored on the controller is kept rather than recalculated.
		if (selfController.IsDingDingDing && selfController.currentCountDingDingDing == 0f)
		{
			selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
		}
	}

	protected override void OnPerformSkill()
	{
		base.OnPerformSkill();
		selfController.IsNormalPunch = true;
		selfController.percentDamageWeaponNormalPunch = percentDamageWeapon;
		selfController.statusEffectNormalPunch = ConvertStatusEffect(statusEffect[0].seInstance);
		selfController.effectNormalPunch = skillEffect.finishedCastFx;
		selfController.soundNormalPunch = performSoundClip;
		selfController.normalPunchActionTrigger = actionTrigger;
		// Stopping the running attack at once lets the next attack pick up the punch settings
		// written above.
		selfController.AniCtrl.ForceStopAttack(0f);
	}

	protected override void OnBeInterrupted()
	{
		if (selfController != null && selfController.effectNormalPunchChannel != null)
		{
			selfController.effectNormalPunchChannel.SetActive(false);
		}
	}

	private IEnumerator HitAction_Coroutine()
	{
		yield return new WaitForSeconds(0.4f);
		if (skillEffect.finishedCastFx != null)
		{
			GameObject castFx = UnityEngine.Object.Instantiate(skillEffect.finishedCastFx);
			castFx.transform.position = actTargetInfo.targeted.transform.position + new Vector3(0f, 2f, 0f);
			castFx.SetActive(true);
		}
		BaseAction action = actTargetInfo.targeted.GetComponent<Interactable>().onGetHit.Find((BaseAction r) => r is GetHitAction);
		ActionTargetInfo hitInfo = new ActionTargetInfo();
		hitInfo.self = actTargetInfo.targeted;
		BaseController defender = actTargetInfo.targeted.GetComponent<BaseController>();
		BaseController attacker = actTargetInfo.self.GetComponent<BaseController>();
		if (baseDamage > 0 && attacker.Character.totalAttr.lifeSteal > 0f)
		{
			// Lifesteal is based on baseDamage, capped at the defender's remaining HP, e.g. 20 %
			// lifesteal with baseDamage 50 heals ceil(30 × 0.2) = 6 against 30 HP, or ceil(50 ×
			// 0.2) = 10 against 100 HP.
			if (baseDamage > defender.Character.currentHP && defender.Character.currentHP > 0)
			{
				int heal = Mathf.CeilToInt(defender.Character.currentHP * (attacker.Character.totalAttr.lifeSteal / 100f));
				attacker.OnLifeSteal(heal);
			}
			else
			{
				int heal2 = Mathf.CeilToInt((float)baseDamage * (attacker.Character.totalAttr.lifeSteal / 100f));
				attacker.OnLifeSteal(heal2);
			}
		}
		// Damage is a percentage of the equipped weapon's base attack, e.g. 40 at 150 % gives 60,
		// then Enrage adds its share as in MudGolemSkill.
		int dam = (int)Math.Round((float)actTargetInfo.self.GetComponent<BaseController>().Character.currWeapon.baseStat.atkDamage * percentDamageWeapon / 100f);
		if (attacker.IsEnrage)
		{
			float hpLostPercent = (float)(attacker.Character.totalAttr.maxHP - attacker.Character.currentHP) / (float)attacker.Character.totalAttr.maxHP * 100f;
			dam += (int)Math.Round(hpLostPercent / attacker.percentHPLost * attacker.percentDamageIncrease / 100f * (float)dam);
		}
		GameController.ExecuteActions(action, hitInfo, new HitInfo
		{
			damage = dam,
			statusEffectOnHit = ConvertStatusEffect(statusEffect[0].seInstance)
		});
		yield return new WaitForSeconds(0.1f);
		// After 0.1 s, a defender with reflect damage hits the caster through the caster's own
		// GetHitAction, with no status effect attached.
		if (defender.Character.totalAttr.reflectAtkDamage > 0)
		{
			BaseAction actReflect = actTargetInfo.self.GetComponent<Interactable>().onGetHit.Find((BaseAction r) => r is GetHitAction);
			ActionTargetInfo hitInfoReflect = new ActionTargetInfo();
			hitInfoReflect.self = actTargetInfo.self;
			GameController.ExecuteActions(actReflect, hitInfoReflect, new HitInfo
			{
				damage = defender.Character.totalAttr.reflectAtkDamage
			});
		}
	}

	public override bool CanPerform(BaseController self, BaseController target)
	{
		// Only AI-controlled Enemy bots are restricted when castRange isn't 100; they cast on
		// impact maps or when the target carries status id 1.
		if (base.castRange != 100f && GameController.Instance.botWithAI && self.tag.Equals("Enemy"))
		{
			if (GameController.Instance.isMapImpact)
			{
				return true;
			}
			if (target != null && target.Character.listStatus.Find((BaseStatusEffect r) => r.id == 1) != null)
			{
				return true;
			}
			return false;
		}
		return true;
	}

	public override void Stop()
	{
		base.Stop();
		if (selfController != null && selfController.AniCtrl != null)
		{
			// Forces the attack stop again after the base skill stops, so no attack keeps running
			// after the skill ends.
			selfController.AniCtrl.ForceStopAttack(0f);
		}
	}
}
