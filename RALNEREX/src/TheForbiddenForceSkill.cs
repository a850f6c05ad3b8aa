/*
 * A fury-gated area skill that hits everything around the caster with damage scaled by the
 * caster's missing HP. Casting caches the caster's controller and starts WaitReady, which polls
 * every frame until the controller raises ReadySkill. It then empties fury and launches
 * DingDingDing. That coroutine starts Action once per currentCountDingDingDing, 0.5 s apart, and
 * each Action grows a ring outward in 0.5 steps until it reaches castRange, hitting each target at
 * most once per wave. CanPerform allows the skill only when fury has reached the configured
 * maximum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class TheForbiddenForceSkill : BaseSkill
{
    private BaseController selfController;
    public float percentHpLost = 50f;
    private List<GameObject> listObj = new List<GameObject>();
    private List<GameObject> listAllTarget = new List<GameObject>();

    // Load stat defaut for view only
    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        specification.Add("duration", skillDuration.ToString());
        specification.Add("cooldown", Math.Round(timeCooldown, 1).ToString());
        specification.Add("castTime", timeCast.ToString());
        specification.Add("castRange", castRange.ToString());
        specification.Add("effectRange", radius.ToString());
    }

    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        if (IsCasting)
        {
            if (skillEffect.onCastingFx != null)
            {
                // add effect of cast
                Instantiate(skillEffect.onCastingFx);
            }
        }

        selfController = actTargetInfo.self.GetComponent<BaseController>();

        StartCoroutine(WaitReady());
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();
    }

    private IEnumerator Action()
    {
        var fx = ADPoolManager.instance.GetPooledObject("The forbidden force casting");
        fx.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.05f, 0);
        fx.SetActive(true);
        ADPoolManager.instance.InactiveAfterFunc(fx, 2);

        if (performSoundClip != null)
        {
            SfxController.Sound.PlayOneShotReplay(performSoundClip);
        }

        // The shared radius field is overwritten at each step so FindTargetsAround searches the
        // growing ring. For example, castRange 3 gives six searches at 0.5, 1, ... 3, 0.05 s
        // apart, and radius is left at 3 afterwards.
        float waveRadius = 0;
        List<GameObject> waveTargets = new List<GameObject>();
        do
        {
            waveRadius += 0.5f;
            radius = waveRadius;
            listObj = FindTargetsAround(actTargetInfo.self.transform.position);

            for (int i = 0; i < listObj.Count; i++)
            {
                // waveTargets is local to one wave, so a target is hit once per wave but can be
                // hit again by the next overlapping wave.
                if (!waveTargets.Contains(listObj[i]))
                {
                    waveTargets.Add(listObj[i]);

                    // Each target's Interactable must hold a GetHitAction in onGetHit. The hit is
                    // sent through GameController.ExecuteActions with a fresh ActionTargetInfo
                    // whose self is the target.
                    var getHitAction = listObj[i].GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);
                    ActionTargetInfo actTargetInfo_tmp = new ActionTargetInfo();
                    actTargetInfo_tmp.self = listObj[i];


                    // Base damage is percentHpLost percent of the caster's missing HP: maxHP 1000,
                    // currentHP 400 and 50 percent give 300.
                    int damage = (int)Math.Round(percentHpLost / 100 * (selfController.Character.totalAttr.maxHP - selfController.Character.currentHP));

                    if (selfController.IsEnrage)
                    {
                        float hpLost = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / selfController.Character.totalAttr.maxHP * 100;
                        // The enrage bonus grows with the missing-HP percentage. With 60 percent
                        // lost, percentHPLost 10 and percentDamageIncrease 5, the factor is 60 /
                        // 10 * 5 / 100 = 0.3, so 300 becomes 390.
                        damage += (int)Math.Round(hpLost / selfController.percentHPLost * selfController.percentDamageIncrease / 100 * damage);
                    }
                    // The IsLivingShadow and IsDividedWeStand states each rescale the whole damage
                    // to a percentage, applied in this order after the enrage bonus.
                    if (selfController.IsLivingShadow)
                    {
                        damage = (int)(Math.Round(selfController.damageDealLivingShadow / 100 * damage));
                    }
                    if (selfController.IsDividedWeStand)
                    {
                        damage = (int)(Math.Round(selfController.percentDividedWeStand / 100 * damage));
                    }

                    GameController.ExecuteActions(getHitAction, actTargetInfo_tmp, new HitInfo()
                    {
                        damage = damage,
                        statusEffectOnHit = ConvertStatusEffect(statusEffect[0].seInstance, 0),
                        isAbilityDmg = true
                    });
                }
            }
            yield return new WaitForSeconds(0.05f);
        }
        while (waveRadius < castRange);
    }

    private IEnumerator WaitReady()
    {
        selfController.ReadySkill = false; // reset if skill before
        while (!selfController.ReadySkill)
        {
            yield return null;
        }
        // Clearing the flag again consumes the signal. Fury is emptied only once the controller
        // reports ready.
        selfController.ReadySkill = false;
        selfController.Character.totalAttr.furyPower = 0;
        StartCoroutine(DingDingDing());
    }

    private IEnumerator DingDingDing()
    {
        // Each Action runs on its own, so a new wave starts every 0.5 s even while earlier waves
        // are still expanding.
        for (int i = 0; i < selfController.currentCountDingDingDing; i++)
        {
            StartCoroutine(Action());
            yield return new WaitForSeconds(0.5f);
        }
    }

    protected override void OnBeInterrupted()
    {
        if (selfController != null)
        {
        }
    }

    /// <summary>
    /// Compares against the maxFury of the innate-power config with id 0.
    /// </summary>
    public override bool CanPerform(BaseController self, BaseController target)
    {
        if (self.Character.totalAttr.furyPower >= SGConfigManager.configInnatePower.GetConfigById(0).maxFury)
        {
            return true;
        }
        return false;
    }
}
