/*
 * Creates a timed area slow centred where the caster stood when the skill performed. Casting
 * resets the remaining duration and reads this level's attack and move slow from the ability
 * config. Performing places the area effect and starts a coroutine that repeatedly applies a
 * zero-damage hit carrying the slow to each target around that center. ConvertStatusEffect fills
 * that hit's status effect from the given statusEffect entry plus the stored slow values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class SlowTimeSkill : BaseSkill
{
    public float duration = 5;

    public float slowAttackSpeed = 15f;
    public float slowMoveSpeed = 30f;
    public float slowProjectile = 90f;
    private float durationTemp;

    private BaseController selfController;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        specification.Add("duration", duration.ToString());
        specification.Add("cooldown", Math.Round(timeCooldown, 1).ToString());
    }

    private GameObject fxPerform;
    private Vector3 posCenter;

    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        if (IsCasting)
        {
            // VFX cast
            if (skillEffect.onCastingFx != null)
            {
                var fx = Instantiate(skillEffect.onCastingFx);
                fx.transform.position = actTargetInfo.self.transform.position + new Vector3(0,0.5f,0);
                fx.SetActive(true);
                Destroy(fx, timeCast);
            }
        }
        durationTemp = duration;
        var dict1 = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(level);
        var attackSpeedTemp = dict1[StatAbilityAndEquipment.AttackSpeedPercent];
        var moveSpeedTemp = dict1[StatAbilityAndEquipment.MovementSpeedPercent];
        // The config values may be signed, so Abs keeps the stored slows as positive magnitudes.
        slowAttackSpeed = System.Math.Abs(attackSpeedTemp.Value);
        slowMoveSpeed = System.Math.Abs(moveSpeedTemp.Value);
        selfController = actTargetInfo.self.GetComponent<BaseController>();
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();

        if (skillEffect.finishedCastFx != null)
        {
            fxPerform = ADPoolManager.instance.GetPooledObject("Slowtime cast");
            fxPerform.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.05f, 0);
            fxPerform.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fxPerform, duration);
            // The center is fixed at perform time, so the slow area does not follow the caster
            // afterwards.
            posCenter = actTargetInfo.self.transform.position;
        }

        StartCoroutine(HitAction_Coroutine());
    }


    protected override void OnBeInterrupted() {
        if (selfController != null && fxPerform != null)
        {
            fxPerform.SetActive(false);
        }
    }


    List<GameObject> listObj = new List<GameObject>();
    /// <summary>
    /// Pulses while duration remains and the targeted character lives, spending one status-effect
    /// duration per pulse. Example: a duration of 5 with a 1 s effect gives 5 pulses, and with a 2
    /// s effect the values 5, 3 and 1 give 3 pulses over 6 s.
    /// </summary>
    IEnumerator HitAction_Coroutine()
    {
        while (durationTemp > 0 && !actTargetInfo.targeted.GetComponent<BaseCharacter>().IsDied)
        {
            listObj = FindTargetsAround(posCenter);
            for (int i = 0; i < listObj.Count; i++)
            {
                listObj[i].GetComponent<BaseController>().slowProjectile = slowProjectile;

                var action = listObj[i].GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);
                ActionTargetInfo targetInfo = new ActionTargetInfo();
                targetInfo.self = listObj[i];
                // The hit deals no damage and only delivers the slow status through each target's
                // GetHitAction.
                GameController.ExecuteActions(action, targetInfo, new HitInfo() { damage = 0, statusEffectOnHit = ConvertStatusEffect(statusEffect[0].seInstance, 0), isAbilityDmg = true });
            }
            durationTemp -= statusEffect[0].duration;
            yield return new WaitForSeconds(statusEffect[0].duration);
        }
    }


    public override BaseStatusEffect ConvertStatusEffect(BaseStatusEffect effect, int id)
    {
        var effTemp = effect;
        effTemp.value = statusEffect[id].value;
        effTemp.duration = statusEffect[id].duration;
        effTemp.slowAttackSpeed = slowAttackSpeed;
        effTemp.slowMoveSpeed = slowMoveSpeed;
        effTemp.slowProjectile = slowProjectile;
        return effTemp;
    }

}
