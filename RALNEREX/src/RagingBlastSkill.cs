/*
 * Runs a channelled blast that fires pooled "Ragingblast" projectiles during the perform phase.
 * Casting loads the damage and scales it, schedules the channel effect, and gets the weapon out of
 * the way according to its type before base casting runs. Performing switches on the channel
 * animation, adds the enrage bonus and attaches effects to both fists. While performing, Update
 * spawns one projectile each time the controller raises IsRagingBlast and clears that flag, so the
 * controller sets the firing rate. Near the end of perform, Update brings the weapon back the same
 * way it was put away. An interruption resets the effects, the animation speed and the weapon
 * model.
 */
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class RagingBlastSkill : BaseSkill
{
	public float speedSheathBack = 2;
	public float animationSpeed;

	private BaseController selfController;
	private bool triggerUnsheathBack = false;

	private GameObject fxCast;
	private GameObject fxHand1;
	private GameObject fxHand2;

	public override void LoadStatDefault()
	{
		base.LoadStatDefault();

		specification.Add("cooldown", Math.Round((double)timeCooldown,1).ToString());
	}

	private int numProjectile;

	protected override void OnCastingSkill()
	{
		Dictionary<string, BaseStat> statsByAbilityId = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(level);
		BaseStat tempDamage = statsByAbilityId[StatAbilityAndEquipment.Damage];
		baseDamage = (int)tempDamage.Value;

		selfController = actTargetInfo.self.GetComponent<BaseController>();

		selfController.SfxCtrl.Channel01(selfController.Character.characterId);

		// Reset on each cast; Update adds one for every projectile fired.
		numProjectile = 0;

		// These modifiers are applied once here, so every projectile carries damage that is
		// already scaled. The enrage bonus is added later, in OnPerformSkill, on top of this
		// value.
		if (selfController.IsLivingShadow)
		{
			baseDamage = (int)Math.Round(selfController.damageDealLivingShadow / 100f * baseDamage);
		}

		if (selfController.IsDividedWeStand)
		{
			baseDamage = (int)Math.Round(selfController.percentDividedWeStand / 100f * baseDamage);
		}

		// Channeling stays off while casting; OnPerformSkill sets it to true.
		selfController.AniCtrl.animator.SetBool("Channeling", false);
		StartCoroutine(DelayFxCasting());

		// With no weapon, casting proceeds at once. A one-hand sword or rifle is simply hidden.
		// Any other weapon type plays a sheath animation first, and SheathBack calls base casting
		// after it.
		if (selfController.Character.weaponType == WeaponType.None || selfController.Character.weaponType == 0)
		{
			base.OnCastingSkill();
		}
		else if(selfController.Character.weaponType == WeaponType.OneHandSword ||
			selfController.Character.weaponType == WeaponType.Rifle)
		{

			if (!beInterrupted)
			{
				selfController.Character.currWeapon.gameObject.SetActive(false);
				isWeaponModelDeactive = true;
			}
			base.OnCastingSkill();
		}
		else
		{
			StartCoroutine(SheathBack());
		}
	}

	IEnumerator DelayFxCasting()
	{
		// The channel effect appears 1.5 seconds after casting starts, and only if the skill has
		// not been interrupted by then.
		yield return new WaitForSeconds(1.5f);

		if(!beInterrupted && skillEffect.onCastingFx != null)
		{
			this.fxCast = ADPoolManager.instance.GetPooledObject("Ragingblast channel");
			this.fxCast.transform.position = actTargetInfo.self.transform.position + new Vector3(0,.5f,0);
			this.fxCast.SetActive(true);
				
			ADPoolManager.instance.InactiveAfterFunc(fxCast, timeCast - 1);
		}
	}

	protected override void OnPerformSkill()
	{
		// This arms the one-time weapon-restore step in Update.
		triggerUnsheathBack = true;

		selfController.AniCtrl.animator.SetFloat("AnimationSpeed", animationSpeed);
		selfController.AniCtrl.animator.SetBool("Channeling", true);

		base.OnPerformSkill();

		if (selfController.IsEnrage)
		{
			// temp is the percentage of max HP lost. For example, maxHP 1000 and currentHP 600
			// give 40. With percentHPLost 10 and percentDamageIncrease 5 the bonus is 40/10 ×
			// 5/100 = 0.2, so baseDamage 200 becomes 240.
			float temp = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / selfController.Character.totalAttr.maxHP * 100;

			this.baseDamage = this.baseDamage +
					(int)Math.Round(temp / selfController.percentHPLost * selfController.percentDamageIncrease / 100f * this.baseDamage);
		}

		StartCoroutine(Delay());
	}

	IEnumerator Delay()
	{
		// After one frame, an effect is parented to the first left and the first right fist bone
		// with a zeroed local transform, so each effect follows its hand for skillDuration.
		yield return null;

		if (skillEffect.onCastingFx != null)
		{
			fxHand1 = ADPoolManager.instance.GetPooledObject("Ragingblast hand");
			fxHand1.transform.SetParent(selfController.Character.Model.wep_Fist_L[0]);
			fxHand1.transform.localPosition = Vector3.zero;
			fxHand1.transform.localRotation = Quaternion.identity;
			fxHand1.SetActive(true);

			ADPoolManager.instance.InactiveAfterFunc(fxHand1, skillDuration);

			fxHand2 = ADPoolManager.instance.GetPooledObject("Ragingblast hand");
			fxHand2.transform.SetParent(selfController.Character.Model.wep_Fist_R[0]);
			fxHand2.transform.localPosition = Vector3.zero;
			fxHand2.transform.localRotation = Quaternion.identity;
			fxHand2.SetActive(true);

			ADPoolManager.instance.InactiveAfterFunc(fxHand2, skillDuration);
		}
	}
	protected override void Update()
    {
		// Shots fire only in the perform phase, when performTimer is above 0 and castTimer is 0.
		// Clearing IsRagingBlast here limits each controller signal to one projectile.
		if (performTimer > 0 && castTimer == 0 && selfController.IsRagingBlast)
		{
			numProjectile++;

			selfController.IsRagingBlast = false;

			GameObject projectile = ADPoolManager.instance.GetPooledObject("Ragingblast");
			// Each projectile spawns 1 unit in front of the caster and 1.5 units up.
			projectile.transform.position = actTargetInfo.self.transform.position + actTargetInfo.self.transform.forward*1f + new Vector3(0, 1.5f, 0);

			projectile.GetComponent<RagingBlastProjectile>().radius = radius;
			projectile.GetComponent<BaseProjectile>().Init(actTargetInfo);
			projectile.GetComponent<BaseProjectile>().TotalDamage = baseDamage;
			projectile.GetComponent<BaseProjectile>().range = castRange;

			Transform target = actTargetInfo.targeted.transform;
			Vector3 forward = target.position - actTargetInfo.self.transform.position;

			// The aim turns from the caster's facing toward the target by at most 5 rad/s ×
			// deltaTime, about 0.083 rad (roughly 4.8°) at 60 fps. A target far off to the side is
			// therefore not aimed at directly.
			float maxRadiansDelta = 5 * Time.deltaTime;
			Vector3 newDirection = Vector3.RotateTowards(actTargetInfo.self.transform.forward, forward, maxRadiansDelta, 0.0f);
			projectile.transform.rotation = Quaternion.LookRotation(newDirection);

			projectile.SetActive(true);
		}

		// This runs once near the end of perform, because triggerUnsheathBack is cleared
		// afterwards. It restores the weapon in the same three ways used during casting, and is
		// skipped if the caster is dead.
		if(performTimer < 0.1f  && triggerUnsheathBack && !selfController.Character.IsDied)
		{
			if (selfController.Character.weaponType == WeaponType.None || selfController.Character.weaponType == 0)
			{
			}
			else if (selfController.Character.weaponType == WeaponType.OneHandSword || 
				selfController.Character.weaponType == WeaponType.Rifle)
			{
				selfController.Character.currWeapon.gameObject.SetActive(true);
			}
			else
			{
				StartCoroutine(UnsheathBack());
			}
				
			triggerUnsheathBack = false;
		}

		// The normal animation speed is set again whenever performTimer is below 0.05, which
		// undoes animationSpeed and speedSheathBack.
		if (performTimer < 0.05f && selfController != null)
		{
			selfController.AniCtrl.animator.SetFloat("AnimationSpeed", 1);
		}

		base.Update();
	}

	protected override void OnBeInterrupted()
	{
		base.OnBeInterrupted();

		if(selfController != null)
		{
			selfController.AniCtrl.animator.SetFloat("AnimationSpeed", 1);

			if (fxCast != null)
			{
				fxCast.SetActive(false);
			}

			if (fxHand1 != null)
			{
				fxHand1.SetActive(false);
			}

			if (fxHand2 != null)
			{
				fxHand2.SetActive(false);
			}

			// The weapon is shown again unless there is none or the controller is in a transformed
			// or true form.
			if (selfController.Character.weaponType != WeaponType.None && selfController.Character.weaponType != 0 &&
				!selfController.IsTransformer && !selfController.IsTrueForm)
			{
				selfController.Character.currWeapon.gameObject.SetActive(true);
			}
		}		
	}

	IEnumerator SheathBack()
	{
		if (!selfController.Character.IsDied)
		{
			selfController.AniCtrl.animator.SetFloat("AnimationSpeed", speedSheathBack);

			selfController.Character.IsSheathBack = true;
			// The sheath animation plays faster, and the wait shrinks to match: 1/speedSheathBack
			// seconds, so 0.5 s at the default speed of 2.
			yield return new WaitForSeconds(1 / speedSheathBack);
			selfController.AniCtrl.animator.SetFloat("AnimationSpeed", 1);
			selfController.Character.IsSheathBack = false;

			if (!beInterrupted)
			{
				selfController.Character.currWeapon.gameObject.SetActive(false);
				isWeaponModelDeactive = true;
			}

		}

		// Base casting runs after the sheath finishes. It still runs when the caster is dead,
		// because that check only skips the animation.
		base.OnCastingSkill();
	}

	IEnumerator UnsheathBack()
	{
		if (!selfController.Character.IsDied) 
		{
			selfController.AniCtrl.animator.SetFloat("AnimationSpeed", speedSheathBack);

			selfController.Character.IsUnsheathBack = true;
			// A staff waits 0.8 s and any other weapon 0.5 s. These waits do not depend on
			// speedSheathBack.
			if (selfController.Character.weaponType != WeaponType.Staff)
			{
				yield return new WaitForSeconds(0.5f);
			}
			else
			{
				yield return new WaitForSeconds(0.8f);
			}
			selfController.AniCtrl.animator.SetFloat("AnimationSpeed", 1);
			selfController.Character.IsUnsheathBack = false;

			if (!selfController.IsTransformer && !selfController.IsTrueForm)
			{
				selfController.Character.currWeapon.gameObject.SetActive(true);
			}

		}		
	}
}
