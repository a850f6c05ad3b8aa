/*
 * A timed self-buff with a delayed cost. When casting starts, the skill reads this level's damage,
 * attack speed, move speed and self-damage percentages from the ability config. It also plays a
 * channel sound and, after one second, shows a cast effect. On perform, the Action coroutine saves
 * the character's stats, raises them, sets IsKaioken and waits for the duration. It then restores
 * the saved stats and deals self-damage equal to a percentage of controller.totalDamageKaioken. An
 * interrupt stops the coroutine and restores the stats with no self-damage, and Update keeps the
 * effect on the character.
 */
using System.Collections;
using UnityEngine;

public class KaiokenSkill : BaseSkill
{
    public float duration = 12;
    public float atkDamageIncrease = 15;
    public float atkSpeedIncrease = 15;
    public float moveSpeedIncrease = 15;
    /// <summary>
    /// Percentage of controller.totalDamageKaioken dealt back to the caster when the buff ends. For
    /// example, 50 with 400 accumulated gives a 200 damage hit.
    /// </summary>
    public float percentDamageGet = 50;
    /// <summary>
    /// Snapshot taken at the start of Action. It is written back when the buff ends or when an
    /// interrupt arrives while IsKaioken is set.
    /// </summary>
    float oldAtkDamage;
    float oldAtkSpeed;
    float oldMoveSpeed;
    BaseController controller;
    GameObject fx;
    GameObject fxCast;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        this.specification.Add("duration", duration.ToString());
        this.specification.Add("cooldown", System.Math.Round(timeCooldown, 1).ToString());
        this.specification.Add("castTime", timeCast.ToString());
    }

    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        // Replaces the inspector defaults with the values for the current level on every cast.
        var dic = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(this.level);
        BaseStat statatkDamageIncrease = dic[StatAbilityAndEquipment.DamagePercent];
        BaseStat statatkSpeedIncrease = dic[StatAbilityAndEquipment.AttackSpeedPercent];
        BaseStat statmoveSpeedIncrease = dic[StatAbilityAndEquipment.MovementSpeedPercent];
        BaseStat statpercentDamageGet = dic[StatAbilityAndEquipment.SelfDamagePercent];

        atkDamageIncrease = statatkDamageIncrease.Value;
        atkSpeedIncrease = statatkSpeedIncrease.Value;
        moveSpeedIncrease = statmoveSpeedIncrease.Value;
        percentDamageGet = statpercentDamageGet.Value;

        // Cached so that Action, OnBeInterrupted and Update can reach the caster. It stays null
        // until the first cast, which is why the interrupt and Update null-check it.
        controller = actTargetInfo.self.GetComponent<BaseController>();
        controller.SfxCtrl.Channel01(controller.Character.characterId);
        StartCoroutine(this.DelayCast());
    }

    IEnumerator DelayCast()
    {
        // The cast effect appears one second in and is disabled after timeCast - 1 seconds, so it
        // ends together with the cast. With timeCast 3, it is visible from second 1 to second 3.
        yield return new WaitForSeconds(1);
        // An interrupt during the one-second wait suppresses the cast effect.
        if (!beInterrupted && skillEffect.onCastingFx != null)
        {
            fxCast = ADPoolManager.instance.GetPooledObject("Kaioken cast");
            fxCast.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.05f, 0);
            fxCast.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fxCast, timeCast - 1);
        }
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();
        if (skillEffect.finishedCastFx != null)
        {
            fx = ADPoolManager.instance.GetPooledObject("Kaioken finished");
            fx.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.05f, 0);
            fx.SetActive(true);
            // The finished effect lives exactly as long as the buff.
            ADPoolManager.instance.InactiveAfterFunc(fx, duration);
        }
        StartCoroutine(Action());
    }

    /// <summary>
    /// Stops every coroutine, including Action, so an interrupt during the buff skips the
    /// self-damage; the stats and the Kaioken flag are restored here instead.
    /// </summary>
    protected override void OnBeInterrupted()
    {
        if (fxCast != null)
        {
            fxCast.SetActive(false);
        }
        if (fx != null)
        {
            fx.SetActive(false);
        }
        if (controller != null)
        {
            // This also stops DelayCast and Action, so a pending cast effect or the end-of-buff
            // self-hit never happens.
            StopAllCoroutines();
            if (controller.IsKaioken)
            {
                controller.IsKaioken = false;
                controller.totalDamageKaioken = 0;
                controller.Character.totalAttr.atkDamage = oldAtkDamage;
                controller.Character.totalAttr.atkSpeed = oldAtkSpeed;
                // A move speed of zero at restore time is left at zero instead of being
                // overwritten by the snapshot.
                if (controller.Character.MoveSpeed != 0)
                {
                    controller.Character.MoveSpeed = oldMoveSpeed;
                }
                controller.AniCtrl.SetAtkSpeedAnim(controller.Character.totalAttr.atkSpeed);
            }
        }
    }

    IEnumerator Action()
    {

        // The snapshot comes before any change, so restoring it removes the enrage and Kaioken
        // bonuses together.
        oldAtkDamage = controller.Character.totalAttr.atkDamage;
        oldAtkSpeed = controller.Character.totalAttr.atkSpeed;
        oldMoveSpeed = controller.Character.MoveSpeed;

        controller = actTargetInfo.self.GetComponent<BaseController>();

        // hpLost is the percentage of max HP missing. With maxHP 1000, currentHP 600,
        // percentHPLost 10 and percentDamageIncrease 5, hpLost is 40, and damage rises by
        // 40/10*5/100 = 20%.
        if (controller.IsEnrage)
        {
            float hpLost = (float)(controller.Character.totalAttr.maxHP - controller.Character.currentHP) / controller.Character.totalAttr.maxHP * 100f;
            controller.Character.totalAttr.atkDamage += hpLost / controller.percentHPLost * controller.percentDamageIncrease / 100 * controller.Character.totalAttr.atkDamage;
        }

        // This is applied after the enrage bonus, so the two compound. 100 damage becomes 120, and
        // then with 15% it becomes 138.
        controller.Character.totalAttr.atkDamage += atkDamageIncrease / 100 * controller.Character.totalAttr.atkDamage;

        if (controller.Character.currWeapon != null)
        {
            // Attack speed grows by a share of the weapon's base speed, not the current total.
            // With a base of 1.0 and 15%, it gains 0.15.
            controller.Character.totalAttr.atkSpeed += atkSpeedIncrease / 100 * controller.Character.currWeapon.baseStat.atkSpeed;
        }
        else
        {
            controller.Character.totalAttr.atkSpeed += atkSpeedIncrease / 100 * controller.Character.baseAtkSpeedNoWeapon;
        }
        controller.Character.MoveSpeed += moveSpeedIncrease / 100 * controller.Character.MoveSpeed;

        controller.AniCtrl.SetAtkSpeedAnim(controller.Character.totalAttr.atkSpeed);

        controller.IsKaioken = true;

        yield return new WaitForSeconds(duration);

        GameObject fxHit = ADPoolManager.instance.GetPooledObject("Kaioken gethit");
        fxHit.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.05f, 0);
        fxHit.SetActive(true);
        ADPoolManager.instance.InactiveAfterFunc(fxHit, 1);

        controller.IsKaioken = false;

        // The snapshot is written back as absolute values, so any other change made to these stats
        // during the buff is discarded too.
        controller.Character.totalAttr.atkDamage = oldAtkDamage;
		controller.Character.totalAttr.atkSpeed = oldAtkSpeed;
        if (controller.Character.MoveSpeed != 0)
        {
            controller.Character.MoveSpeed = oldMoveSpeed;
        }
        controller.AniCtrl.SetAtkSpeedAnim(controller.Character.totalAttr.atkSpeed);

        controller.isForceInjured = false;
        // IsInjured is set before the self-hit. Update clears it again once the skill's timers
        // stop running.
        controller.Character.IsInjured = true;

        // The first GetHitAction on the caster's Interactable is run with a hit aimed at the
        // caster itself. Damage is truncated: 333 accumulated at 50% gives 166.
        var action = actTargetInfo.self.GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);
        ActionTargetInfo hitInfo = new ActionTargetInfo();
        hitInfo.self = actTargetInfo.self;
        GameController.ExecuteActions(action, hitInfo, new HitInfo
        {
            damage = (int)(controller.totalDamageKaioken * percentDamageGet / 100),
            isAbilityDmg = true
        });
        // Reset so the next activation accumulates from zero.
        controller.totalDamageKaioken = 0;
    }

    protected override void Update()
    {
        base.Update();
        if (fx != null)
        {
            // Each frame the effect snaps to the character's position, without the 0.05 height
            // offset used at spawn.
            fx.transform.position = actTargetInfo.self.transform.position;
        }
        if (controller != null && !timersRunning)
        {
            controller.Character.IsInjured = false;
        }
    }
}
