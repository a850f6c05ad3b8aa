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
	public float angleForward = 80f;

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
		StartCoroutine(WaitReady());
	}

	protected override void OnPerformSkill()
	{
		base.OnPerformSkill();
	}

	private void Action()
	{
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
			float num = Vector3.Angle(actTargetInfo.self.transform.forward, listObj[i].transform.position - actTargetInfo.self.transform.position);
			// Targets outside the cone of half angleForward on either side are skipped; with 80
			// that is 40 degrees.
			if (!(num <= angleForward / 2f))
			{
				continue;
			}
			float num2 = Vector3.Angle(actTargetInfo.self.transform.forward, listObj[i].transform.forward);
			// 160 to 180 degrees between forwards means the target faces the caster within 20
			// degrees.
			if (num2 <= 180f && num2 >= 160f)
			{
				BaseAction action = listObj[i].GetComponent<Interactable>().onGetHit.Find((BaseAction r) => r is GetHitAction);
				ActionTargetInfo hitInfo = new ActionTargetInfo();
				hitInfo.self = listObj[i];
				int num3 = baseDamage;
				if (selfController.IsEnrage)
				{
					float num4 = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / (float)selfController.Character.totalAttr.maxHP * 100f;
					num3 += (int)Math.Round(num4 / selfController.percentHPLost * selfController.percentDamageIncrease / 100f * (float)num3);
				}
				if (selfController.IsLivingShadow)
				{
					num3 = (int)Math.Round(selfController.damageDealLivingShadow / 100f * (float)num3);
				}
				if (selfController.IsDividedWeStand)
				{
					num3 = (int)Math.Round(selfController.percentDividedWeStand / 100f * (float)num3);
				}
				GameController.ExecuteActions(action, hitInfo, new HitInfo
				{
					damage = num3,
					statusEffectOnHit = ConvertStatusEffect(statusEffect[1].seInstance, 1),
					isAbilityDmg = true
				});
				// Living shadows of a petrified foe inside the cone are destroyed along with their
				// cast effect.
				for (int j = 0; j < listObj[i].GetComponent<BaseController>().listLivingShadowObjs.Count; j++)
				{
					GameObject gameObject = listObj[i].GetComponent<BaseController>().listLivingShadowObjs[j];
					if (!(gameObject != null))
					{
						continue;
					}
					float num5 = Vector3.Angle(actTargetInfo.self.transform.forward, gameObject.transform.position - actTargetInfo.self.transform.position);
					if (num5 <= angleForward / 2f)
					{
						UnityEngine.Object.Destroy(gameObject.GetComponent<BaseController>().fxCastLivingShadow);
						UnityEngine.Object.Destroy(gameObject);
					}
				}
				continue;
			}
			BaseAction action2 = listObj[i].GetComponent<Interactable>().onGetHit.Find((BaseAction r) => r is GetHitAction);
			ActionTargetInfo hitInfo2 = new ActionTargetInfo();
			hitInfo2.self = listObj[i];
			// Integer halving; an odd base damage like 15 gives 7.
			int num6 = baseDamage / 2;
			if (selfController.IsEnrage)
			{
				float num7 = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / (float)selfController.Character.totalAttr.maxHP * 100f;
				num6 += (int)Math.Round(num7 / selfController.percentHPLost * selfController.percentDamageIncrease / 100f * (float)num6);
			}
			if (selfController.IsLivingShadow)
			{
				num6 = (int)Math.Round(selfController.damageDealLivingShadow / 100f * (float)num6);
			}
			if (selfController.IsDividedWeStand)
			{
				num6 = (int)Math.Round(selfController.percentDividedWeStand / 100f * (float)num6);
			}
			GameController.ExecuteActions(action2, hitInfo2, new HitInfo
			{
				damage = num6,
				statusEffectOnHit = ConvertStatusEffect(statusEffect[0].seInstance),
				isAbilityDmg = true
			});
		}
	}

	private IEnumerator WaitReady()
	{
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
