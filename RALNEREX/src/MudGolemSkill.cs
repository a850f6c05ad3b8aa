/*
 * Summons waves of mud golems in front of the caster. OnCastingSkill reads summon damage and HP
 * for the current level from config, scales damage by the caster's LivingShadow, DividedWeStand
 * and Enrage modifiers, and lengthens castTimer for DingDingDing. WaitReady clears ReadySkill and
 * waits for it to be raised again, then DingDingDing runs Perform once per repeat count, 0.5 s
 * apart. Each Perform creates numSummon golems, copies this skill's stats onto them and hides each
 * for 0.3 s; interruption stops every pending coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MudGolemSkill : BaseSkill
{
	public int numSummon = 3;

	public float lifeTimeMudGolem = 8f;

	public float lifeTimeShardGolem = 6f;

	public float cooldownHurlBoulderMudgolem = 7f;

	public float cooldownHurlBoulderShardgolem = 5f;

	public GameObject mudGolemPrefab;

	private BaseController selfController;

	private GameObject minion;

	public float moveSpeed;

	public int maxHP = 10;

	public float attackRange = 2f;

	public float attackSpeed = 1.6f;

	public override void LoadStatDefault()
	{
		base.LoadStatDefault();
		specification.Add("cooldown", Math.Round((double)timeCooldown, 1).ToString());
		specification.Add("duration", lifeTimeMudGolem.ToString());
		specification.Add("atkRange", attackRange.ToString());
		specification.Add("attackSpd", attackSpeed.ToString());
		specification.Add("movSpd", moveSpeed.ToString());
		specification.Add("infoCount", numSummon.ToString());
		specification.Add("infoLevel", level.ToString());
	}

	protected override void OnCastingSkill()
	{
		base.OnCastingSkill();
		if (IsCasting && skillEffect.onCastingFx != null)
		{
			GameObject castingFx = UnityEngine.Object.Instantiate(skillEffect.onCastingFx);
			castingFx.transform.position = actTargetInfo.self.transform.position;
		}
		SummonStat dicStatSummonByLevel = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatSummonByLevel(level);
		BaseStat baseStat = dicStatSummonByLevel.summon[StatAbilityAndEquipment.Damage];
		baseDamage = (int)baseStat.Value;
		BaseStat baseStat2 = dicStatSummonByLevel.summon[StatAbilityAndEquipment.HitPoint];
		maxHP = (int)baseStat2.Value;
		selfController = actTargetInfo.self.GetComponent<BaseController>();
		if (selfController.IsLivingShadow)
		{
			// Both percentage modifiers multiply, e.g. 50 with a LivingShadow percent of 80
			// becomes 40 before DividedWeStand applies.
			baseDamage = (int)Math.Round(selfController.damageDealLivingShadow / 100f * (float)baseDamage);
		}
		if (selfController.IsDividedWeStand)
		{
			baseDamage = (int)Math.Round(selfController.percentDividedWeStand / 100f * (float)baseDamage);
		}
		if (selfController.IsDingDingDing)
		{
			selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
			// Adds 0.5 s per extra repeat, e.g. a count of 3 adds 1 s and a count of 1 adds
			// nothing.
			castTimer += (selfController.currentCountDingDingDing - 1f) * 0.5f;
		}
		if (selfController.IsEnrage)
		{
			float hpLostPercent = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / (float)selfController.Character.totalAttr.maxHP * 100f;
			// E.g. maxHP 100 and currentHP 40 give 60 % lost; with percentHPLost 10 and
			// percentDamageIncrease 5 that is a 30 % bonus, so 20 becomes 26.
			baseDamage += (int)Math.Round(hpLostPercent / selfController.percentHPLost * selfController.percentDamageIncrease / 100f * (float)baseDamage);
		}
		StartCoroutine(WaitReady());
	}

	private IEnumerator WaitReady()
	{
		// Clearing the flag first means a ReadySkill left raised from earlier can't release this
		// wait immediately.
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
			Perform();
			yield return new WaitForSeconds(0.5f);
		}
	}

	private void Perform()
	{
		for (int i = 0; i < numSummon; i++)
		{
			minion = UnityEngine.Object.Instantiate(mudGolemPrefab);
			// Random.Range on ints excludes 5, so z spans -2..2 shifted by i, while x alternates 0
			// and 1; the offset is in world space around a point 3 units ahead of the caster.
			Vector3 spawnOffset = new Vector3(i % 2, 0.5f, -(UnityEngine.Random.Range(0, 5) - 2 - i));
			minion.transform.position = actTargetInfo.self.transform.position + actTargetInfo.self.transform.forward * 3f + spawnOffset;
			if (skillEffect.finishedCastFx != null)
			{
				GameObject castFx = UnityEngine.Object.Instantiate(skillEffect.finishedCastFx);
				castFx.transform.position = minion.transform.position;
			}
			Vector3 toTarget = actTargetInfo.targeted.transform.position - minion.transform.position;
			// A 25-radian step exceeds a half turn, so the golem ends fully facing the target; the
			// zero magnitude step keeps the forward vector's length.
			Vector3 facing = Vector3.RotateTowards(minion.transform.forward, toTarget, 25f, 0f);
			minion.transform.rotation = Quaternion.LookRotation(facing);
			MudGolemController golem = minion.GetComponent<MudGolemController>();
			golem.Character.totalAttr.atkDamage = baseDamage;
			golem.lifeTime = lifeTimeMudGolem;
			golem.lifeTimeShardGolem = lifeTimeShardGolem;
			golem.Character.totalAttr.maxHP = (golem.Character.currentHP = maxHP);
			golem.Character.MoveSpeed = moveSpeed;
			golem.tagOwner = actTargetInfo.self.tag;
			golem.TargetObj = actTargetInfo.targeted;
			golem.attackRange = attackRange;
			golem.level = level;
			golem.cooldownHurlBoulder = cooldownHurlBoulderMudgolem;
			golem.cooldownHurlBoulderShardgolem = cooldownHurlBoulderShardgolem;
			golem.projectile = skillEffect.projectilePrefab;
			golem.statusEffect = ConvertStatusEffect(statusEffect[0].seInstance);
			golem.FindNewTarget(true);
			// Toggling the agent after the transform has been moved makes it re-place itself on
			// the navmesh at the new spawn point.
			golem.Navigation.agent.enabled = false;
			golem.Navigation.agent.enabled = true;
			StartCoroutine(Delay(minion));
		}
	}

	protected override void OnPerformSkill()
	{
		base.OnPerformSkill();
	}

	private IEnumerator Delay(GameObject minion)
	{
		// The golem is hidden for 0.3 s after spawning; the parameter keeps each coroutine on its
		// own golem even though the minion field is overwritten every iteration.
		minion.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		minion.SetActive(true);
	}

	protected override void OnBeInterrupted()
	{
		if (selfController != null)
		{
			// Also stops any running Delay, so a golem still inside its 0.3 s hidden window stays
			// inactive.
			StopAllCoroutines();
		}
	}
}
