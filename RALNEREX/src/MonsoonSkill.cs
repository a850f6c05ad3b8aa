/*
 * Casts an area effect around the caster that heals allies and shoves nearby targets outward.
 * OnCastingSkill derives the heal tick and may stretch performTimer. OnPerformSkill waits on the
 * controller's ReadySkill flag, then Action_Coroutine spawns the pooled effect, starts
 * HealHP_Action and freezes the targets from FindTargetsAround. After 0.1 s it raises force so
 * Update pushes them each frame while a hit is applied, and after another 0.6 s it releases
 * grounded targets. OnBeInterrupted does the same release early, and listObj, force and
 * selfController are the state these routines share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class MonsoonSkill : BaseSkill
{
	/// <summary>
	/// While true, Update moves every entry of listObj outward each frame; it is set only between
	/// the two waits in Action_Coroutine and cleared on interruption.
	/// </summary>
	private bool force;

	public int HPHeal = 10;

	private BaseController selfController;

	private GameObject fxPerform;

	/// <summary>
	/// Targets caught by the current cast, filled by Action_Coroutine and read by Update and
	/// OnBeInterrupted, so it must hold this cast's objects until they are released.
	/// </summary>
	private List<GameObject> listObj = new List<GameObject>();

	public override void LoadStatDefault()
	{
		base.LoadStatDefault();
		specification.Add("duration", skillDuration.ToString());
		specification.Add("cooldown", Math.Round((double)timeCooldown, 1).ToString());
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
		BaseStat baseStat = dicStatByLevel[StatAbilityAndEquipment.Healing_sec];
		// HealHP_Action applies HPHeal every 0.5 s, so the per-second stat is halved; the int cast
		// truncates, e.g. a Healing_sec of 25 gives 12 per tick.
		HPHeal = (int)(baseStat.Value / 2f);
		selfController = actTargetInfo.self.GetComponent<BaseController>();
		if (selfController.IsDingDingDing)
		{
			selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
			// Scales the whole perform window by the repeat count, e.g. 3 s with a count of 2
			// becomes 6 s; the pooled effect lifetime and the heal loop both read performTimer
			// later.
			performTimer *= selfController.currentCountDingDingDing;
		}
	}

	protected override void OnPerformSkill()
	{
		BaseController caster = actTargetInfo.self.GetComponent<BaseController>();
		if (animPerformInfo != null && animPerformInfo.Length > 0)
		{
			caster.Character.OnAboutUseSkill(this, true);
		}
		StartCoroutine(WaitReady());
	}

	private IEnumerator WaitReady()
	{
		// Polls once per frame until the controller raises ReadySkill, then consumes the flag so a
		// later skill has to wait for it again.
		while (!selfController.ReadySkill)
		{
			yield return null;
		}
		selfController.ReadySkill = false;
		StartCoroutine(Action_Coroutine());
	}

	protected override void OnBeInterrupted()
	{
		if (selfController != null)
		{
			if (fxPerform != null)
			{
				fxPerform.SetActive(false);
			}
			force = false;
			for (int i = 0; i < listObj.Count; i++)
			{
				if (!(listObj[i] != null))
				{
					continue;
				}
				// Grounded targets get navigation and a trigger collider back; airborne ones only
				// regain gravity so they fall, keeping IsMonsoon set and the agent disabled.
				if (listObj[i].GetComponent<BaseController>().IsOnFloor())
				{
					listObj[i].GetComponent<BaseController>().IsMonsoon = false;
					listObj[i].GetComponent<NavMeshAgent>().enabled = true;
					listObj[i].GetComponent<BoxCollider>().isTrigger = true;
					continue;
				}
				listObj[i].GetComponent<Rigidbody>().useGravity = true;
			}
		}
	}

	private IEnumerator Action_Coroutine()
	{
		if (!beInterrupted)
		{
			if (skillEffect.finishedCastFx != null)
			{
				fxPerform = ADPoolManager.instance.GetPooledObject("Monsoon");
				fxPerform.transform.position = actTargetInfo.self.transform.position + new Vector3(0f, 0.05f, 0f);
				fxPerform.SetActive(true);
				ADPoolManager.instance.InactiveAfterFunc(fxPerform, performTimer);
			}
			if (performSoundClip != null)
			{
				SfxController.Sound.PlayOneShotReplay(performSoundClip);
			}
			StartCoroutine(HealHP_Action());
			listObj.Clear();
			// The list is replaced before any shove begins, so objects from an earlier cast stop
			// being tracked here.
			listObj = FindTargetsAround(actTargetInfo.self.transform.position);
			for (int i = 0; i < listObj.Count; i++)
			{
				if (listObj[i] != null)
				{
					listObj[i].GetComponent<BaseController>().IsMonsoon = true;
					listObj[i].GetComponent<BaseController>().Navigation.Stop();
					// Disabling the agent and making the box collider solid leaves movement to
					// physics and Update's push; zeroing both velocities stops any motion already
					// under way.
					listObj[i].GetComponent<NavMeshAgent>().enabled = false;
					listObj[i].GetComponent<BoxCollider>().isTrigger = false;
					listObj[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
					listObj[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				}
			}
			yield return new WaitForSeconds(0.1f);
			force = true;
			for (int i = 0; i < listObj.Count; i++)
			{
				// Targets may have been destroyed during the 0.1 s wait.
				if (listObj[i] == null)
				{
					continue;
				}
				// Damage goes through each target's own GetHitAction, carrying baseDamage and the
				// first configured status effect.
				BaseAction action = listObj[i].GetComponent<Interactable>().onGetHit.Find((BaseAction r) => r is GetHitAction);
				ActionTargetInfo hitInfo = new ActionTargetInfo();
				hitInfo.self = listObj[i];
				GameController.ExecuteActions(action, hitInfo, new HitInfo
				{
					damage = baseDamage,
					statusEffectOnHit = ConvertStatusEffect(statusEffect[0].seInstance)
				});
			}
			yield return new WaitForSeconds(0.6f);
			// Ends the 0.6 s push window; grounded targets are restored the same way as on
			// interruption, airborne ones only regain gravity.
			selfController.IsMonsoon = false;
			force = false;
			for (int i = 0; i < listObj.Count; i++)
			{
				// Each target carrying status id 5 is skipped on its own.
				if (!(listObj[i] != null) || CheckStatusEffectOn(listObj[i]))
				{
					continue;
				}
				if (listObj[i].GetComponent<BaseController>().IsOnFloor())
				{
					listObj[i].GetComponent<BaseController>().IsMonsoon = false;
					listObj[i].GetComponent<NavMeshAgent>().enabled = true;
					listObj[i].GetComponent<BoxCollider>().isTrigger = true;
					listObj[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
					listObj[i].GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				}
				else
				{
					listObj[i].GetComponent<Rigidbody>().useGravity = true;
				}
			}
		}
	}

	private bool CheckStatusEffectSelf()
	{
		bool result = false;
		List<BaseStatusEffect> listStatus = actTargetInfo.self.GetComponent<BaseController>().Character.listStatus;
		for (int i = 0; i < listStatus.Count; i++)
		{
			if (listStatus[i].id == 3)
			{
				result = true;
			}
		}
		return result;
	}

	private bool CheckStatusEffectOn(GameObject obj)
	{
		List<BaseStatusEffect> listStatus = obj.GetComponent<BaseController>().Character.listStatus;
		for (int i = 0; i < listStatus.Count; i++)
		{
			if (listStatus[i].id == 5)
			{
				return true;
			}
		}
		return false;
	}

	private bool CheckStatusEffectTarget()
	{
		bool result = false;
		List<BaseStatusEffect> listStatus = actTargetInfo.targeted.GetComponent<BaseController>().Character.listStatus;
		for (int i = 0; i < listStatus.Count; i++)
		{
			if (listStatus[i].id == 5)
			{
				result = true;
			}
		}
		return result;
	}

	protected override void Update()
	{
		if (listObj.Count > 0 && force)
		{
			for (int i = 0; i < listObj.Count; i++)
			{
				if (!(listObj[i] == null))
				{
					// Each target is moved a fraction of the gap toward the radius edge, e.g.
					// radius 5, distance 2, deltaTime 0.02 gives a 3-unit goal and t 0.04, so 0.12
					// units this frame; past the radius the goal points inward, and at distance 0
					// nothing moves.
					Vector3 normalized = (listObj[i].transform.position - actTargetInfo.self.transform.position).normalized;
					float distance = Vector3.Distance(listObj[i].transform.position, actTargetInfo.self.transform.position);
					listObj[i].transform.position = Vector3.Lerp(listObj[i].transform.position, listObj[i].transform.position + normalized * (radius - distance), Time.deltaTime * distance);
				}
			}
		}
		base.Update();
	}

	private IEnumerator HealHP_Action()
	{
		while (performTimer > 0f)
		{
			// Allies are re-queried every tick, so units entering or leaving the radius change who
			// is healed; the loop ends once performTimer is no longer positive.
			List<GameObject> listUnit = FindUnitAround(actTargetInfo.self.transform.position);
			for (int i = 0; i < listUnit.Count; i++)
			{
				listUnit[i].GetComponent<BaseController>().OnLifeSteal(HPHeal);
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	public List<GameObject> FindUnitAround(Vector3 pos)
	{
		// Starting 1000 units above pos and casting 2000 down sweeps a vertical column of the
		// given radius, so height differences between units don't exclude them.
		pos.y += 1000f;
		RaycastHit[] hits = Physics.SphereCastAll(pos, radius, Vector3.down, 2000f);
		if (hits.Length > 0)
		{
			List<GameObject> list = new List<GameObject>();
			for (int i = 0; i < hits.Length; i++)
			{
				// At most maxTargets are returned; a collider hit twice is added once,
				// untargetable units are skipped, and null is returned when the cast hits nothing.
				if (list.Count >= maxTargets)
				{
					break;
				}
				// An ally is any object with the caster's tag, or a Skeleton whose tagOwner
				// matches the caster's tag.
				if ((hits[i].collider.tag == "Skeleton" && hits[i].collider.GetComponent<BaseController>().tagOwner == actTargetInfo.self.tag) || hits[i].collider.gameObject.tag == actTargetInfo.self.tag)
				{
					if (!list.Contains(hits[i].collider.gameObject) && hits[i].collider.GetComponent<BaseCharacter>().canBeTargeted)
					{
						list.Add(hits[i].collider.gameObject);
					}
				}
			}
			return list;
		}
		return null;
	}

	public override bool CanPerform(BaseController self, BaseController target)
	{
		// Only AI-controlled Enemy bots are restricted, and only when castRange isn't 100; they
		// cast at or below half HP, against more than one opponent, or when the target's current
		// skill has id 3010400.
		if (base.castRange != 100f && GameController.Instance.botWithAI && self.tag.Equals("Enemy"))
		{
			if (self.Character.currentHP <= 0.5f * self.Character.totalAttr.maxHP)
			{
				return true;
			}
			if (GetNumEnemy(self.gameObject) > 1)
			{
				return true;
			}
			if (target.currSkill != null && target.currSkill.id == 3010400)
			{
				return true;
			}
			return false;
		}
		return true;
	}

	private int GetNumEnemy(GameObject self)
	{
		int enemyCount = 0;
		GameObject[] skeletons = GameObject.FindGameObjectsWithTag("Skeleton");
		// Counts the opposing side: active objects with the other tag plus Skeletons owned by that
		// tag; any other caller tag yields 0.
		if (self.tag == "Player")
		{
			enemyCount += GameObject.FindGameObjectsWithTag("Enemy").Length;
			for (int i = 0; i < skeletons.Length; i++)
			{
				if (skeletons[i].GetComponent<BaseController>().tagOwner.Equals("Enemy"))
				{
					enemyCount++;
				}
			}
		}
		else if (self.tag == "Enemy")
		{
			enemyCount += GameObject.FindGameObjectsWithTag("Player").Length;
			for (int i = 0; i < skeletons.Length; i++)
			{
				if (skeletons[i].GetComponent<BaseController>().tagOwner.Equals("Player"))
				{
					enemyCount++;
				}
			}
		}
		return enemyCount;
	}
}
