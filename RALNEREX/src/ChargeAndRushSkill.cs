/*
 * Runs a charge attack. At cast it sets the damage from the distance to the target. At perform it
 * clears fury and starts a coroutine that spawns effects, picks the real target, works out an end
 * point past it and starts the dash. While IsDash is true, Update moves the caster toward that
 * point each frame and hits each object in the controller's listTargetChargeAndRush once. The dash
 * ends when it reaches the point or hits the main target. Every start or stop of the dash goes
 * through the IsDash setter, and OnBeInterrupted removes the effects, stops the coroutines and
 * zeroes the rigidbody's motion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChargeAndRushSkill : BaseSkill
{
    /// <summary>
    /// Assigned in OnCastingSkill and used without a check by the IsDash setter, Update and OnStop,
    /// so casting must run before perform.
    /// </summary>
    private BaseController selfController;
    /// <summary>
    /// Caster-to-target vector taken when the dash starts; it is not normalized, so the overshoot
    /// grows with the distance.
    /// </summary>
    private Vector3 dir;
    /// <summary>
    /// Percent of atkDamage per metre of distance: 4 m at 50 gives 4*50/100 = 2 times atkDamage.
    /// </summary>
    public float damagePercentPerDistance = 50;
    public float speedDash = 10f;
    public float percentHP = 50;

    /// <summary>
    /// Objects already hit in the current dash, so each one takes damage only once even though the
    /// controller's list is scanned every frame.
    /// </summary>
    List<GameObject> listTarget = new List<GameObject>();
    
    /// <summary>
    /// Overshoot as a multiple of dir: caster at x=0 and target at x=10 give dir 10, so the dash
    /// ends at 10 + 10*1.3 = 23.
    /// </summary>
    public float posBack = 1.3f;
    public GameObject finishedSmoke;
    private Vector3 posEndDash;

    /// <summary>
    /// Live instance of finishedSmoke, kept so an interrupt can destroy it early.
    /// </summary>
    private GameObject finishedCastSmoke;
    /// <summary>
    /// Live casting effect; Update moves it with the caster, and OnStop or an interrupt destroys
    /// it.
    /// </summary>
    private GameObject onCasting;

    private bool isDash;
    /// <summary>
    /// Setting true turns off the NavMesh agent, so the agent does not steer the caster while
    /// Update moves its transform, and makes the caster untargetable; setting false restores both.
    /// </summary>
    bool IsDash
    {
        get
        {
            return isDash;
        }
        set
        {
            isDash = value;
            if (isDash)
            {
                selfController.Navigation.agent.enabled = false;
                selfController.Character.canBeTargeted = false;
            }
            else
            {
                selfController.Navigation.agent.enabled = true;
                selfController.Character.canBeTargeted = true;
            }
        }
    }
    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        selfController = actTargetInfo.self.GetComponent<BaseController>();

        GameObject temp = actTargetInfo.targeted;
        // A target that is neither Player nor Enemy is measured through the first object tagged
        // with its controller's tagOwner.
        if (temp.tag != "Player" && temp.tag != "Enemy")
        {
            temp = GameObject.FindGameObjectWithTag(temp.GetComponent<BaseController>().tagOwner);
        }
        float distance = Vector3.Distance(actTargetInfo.self.transform.position, temp.transform.position);
        Debug.Log(string.Format("Khoang cach = {0} m", distance));
        // The clamp keeps damage between 1 times atkDamage and 9999999: atk 100 at 1 m and 50%
        // gives 50, raised to 100.
        baseDamage = (int)Mathf.Clamp(distance * damagePercentPerDistance / 100 * selfController.Character.totalAttr.atkDamage, selfController.Character.totalAttr.atkDamage, 9999999);
        if (selfController.IsLivingShadow)
        {
            // A living-shadow caster deals damageDealLivingShadow percent of the computed damage.
            baseDamage = (int)Math.Round(selfController.damageDealLivingShadow / 100 * baseDamage);
        }
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();
        // Empties the fury that CanPerform requires to be full.
        selfController.Character.totalAttr.furyPower = 0f;
        StartCoroutine(Action());
    }

    protected override void OnBeInterrupted()
    {
        if (selfController != null)
        {
            if(finishedCastSmoke != null)
            {
                Destroy(finishedCastSmoke);
            }
            if (onCasting != null)
            {
                Destroy(onCasting);
            }
            // Also stops Action if it has not yet passed its first frame; IsDash = false gives the
            // agent and targetability back.
            StopAllCoroutines();
            IsDash = false;
            actTargetInfo.self.GetComponent<Rigidbody>().velocity = Vector3.zero;
            actTargetInfo.self.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }

    IEnumerator Action()
    {
        // Waits one frame before effects and dash setup.
        yield return null;
        if (finishedSmoke != null)
        {
            finishedCastSmoke = Instantiate(finishedSmoke);
            finishedCastSmoke.transform.SetParent(selfController.Character.Model.leftLegTrans);
            finishedCastSmoke.transform.localPosition = Vector3.zero;
            finishedCastSmoke.transform.localRotation = Quaternion.identity;
            finishedCastSmoke.transform.localScale = new Vector3(2, 2, 2);
            // The smoke removes itself after skillDuration even if nothing destroys it sooner.
            Destroy(finishedCastSmoke, skillDuration);
        }


        if(skillEffect.onCastingFx != null)
        {
            onCasting = Instantiate(skillEffect.onCastingFx);
            onCasting.transform.SetParent(selfController.Character.Model.stomachTrans);
            onCasting.transform.localPosition = Vector3.zero;
            onCasting.transform.localRotation = Quaternion.identity;
            onCasting.transform.localScale = Vector3.one;
        }

        // Both lists are cleared so contacts from an earlier dash are not hit again.
        selfController.listTargetChargeAndRush.Clear();
        listTarget.Clear();
        // A non-Player/Enemy target is swapped for the GameController's player or enemy according
        // to its tagOwner; any other tagOwner keeps the target.
        if (!actTargetInfo.targeted.tag.Equals("Player") && !actTargetInfo.targeted.tag.Equals("Enemy"))
        {
            BaseController temp = actTargetInfo.targeted.GetComponent<BaseController>();
            if (temp.tagOwner.Equals("Player"))
            {
                actTargetInfo.targeted = ManualSingletonMono<GameController>.Instance.player.gameObject;
            }
            else if (temp.tagOwner.Equals("Enemy"))
            {
                actTargetInfo.targeted = ManualSingletonMono<GameController>.Instance.enemy.gameObject;
            }
        }
        dir = actTargetInfo.targeted.transform.position - actTargetInfo.self.transform.position;
        posEndDash = actTargetInfo.targeted.transform.position + dir * posBack;
        selfController.IsChargeAndRush = true;
        // Set last, once posEndDash is known, because Update starts moving the caster as soon as
        // this is true.
        IsDash = true;

        if (performSoundClip != null)
        {
            SfxController.Sound.PlayOneShotReplay(performSoundClip);
        }
    }

    protected override void Update()
    {
        base.Update();
        if (IsDash == true)
        {
            onCasting.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 1, 0);
            // MoveTowards never passes posEndDash, so the exact equality check below can become
            // true.
            actTargetInfo.self.transform.position = Vector3.MoveTowards(actTargetInfo.self.transform.position, posEndDash, Time.deltaTime * speedDash);
            // listTargetChargeAndRush is filled outside this class; new entries are hit once and
            // recorded in listTarget.
            for (int i = 0; i < selfController.listTargetChargeAndRush.Count; i++)
            {
                if (!listTarget.Contains(selfController.listTargetChargeAndRush[i]))
                {
                    listTarget.Add(selfController.listTargetChargeAndRush[i]);

                    if (finishedPerformSoundClip != null)
                    {
                        SfxController.Sound.PlayOneShotReplay(finishedPerformSoundClip); //Gây ra âm thanh khi trúng đích
                    }

                    // gay hiệu ứng lên đối thủ
                    BaseAction getHitActionTarget = selfController.listTargetChargeAndRush[i].GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);
                    ActionTargetInfo targetInfo = new ActionTargetInfo();
                    targetInfo.self = selfController.listTargetChargeAndRush[i];
                    // With zero or negative damage, only the status effect is applied.
                    if (baseDamage <= 0)
                    {
                        GameController.ExecuteActions(getHitActionTarget, targetInfo, new HitInfo() { statusEffectOnHit = ConvertStatusEffect(statusEffect[0].seInstance) });
                    }
                    else
                    {
                        GameController.ExecuteActions(getHitActionTarget, targetInfo, new HitInfo() { damage = baseDamage, statusEffectOnHit = ConvertStatusEffect(statusEffect[0].seInstance), isAbilityDmg = true });
                    }

                    // Pooled hit effect placed 1 unit above the victim and returned to the pool
                    // after 1 s.
                    GameObject tempFx = ADPoolManager.instance.GetPooledObject("Innate bigdaddy hit");
                    tempFx.transform.position = selfController.listTargetChargeAndRush[i].transform.position + new Vector3(0, 1, 0);
                    tempFx.SetActive(true);
                    ADPoolManager.instance.InactiveAfterFunc(tempFx, 1f);

                    // Hitting the chosen target ends the dash before the end point.
                    if (selfController.listTargetChargeAndRush[i] == actTargetInfo.targeted) 
                    {
                        OnStop();
                    }
                }

            }
            // IsDash is checked again because OnStop inside the loop may already have ended the
            // dash.
            if (IsDash && actTargetInfo.self.transform.position == posEndDash)
            {
                OnStop();
            }
        }
    }

    /// <summary>
    /// Ends the dash: releases the agent and the flags, stops the skill, fires the end animation
    /// trigger, sets IsAttacking and removes the casting effect.
    /// </summary>
    private void OnStop()
    {
        IsDash = false;
        selfController.IsChargeAndRush = false;
        Stop();
        selfController.AniCtrl.animator.SetTrigger("CastEndTrigger");
        selfController.IsAttacking = true;
        Destroy(onCasting);
    }

    /// <summary>
    /// Only fury matters: it must reach the maxFury of config record 0.
    /// </summary>
    public override bool CanPerform(BaseController self, BaseController target)
    {
        if (self.Character.totalAttr.furyPower >= SGConfigManager.configInnatePower.GetConfigById(0).maxFury)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts opponents of self: every object with the opposing tag plus each "Skeleton"-tagged
    /// object whose tagOwner is that opposing tag; any other self tag gives 0.
    /// </summary>
    int GetNumEnemy(GameObject self)
    {
        int enemyCount = 0;
        GameObject[] listLivingShadow = GameObject.FindGameObjectsWithTag("Skeleton");
        if (self.tag == GameTag.Player)
        {
            enemyCount += GameObject.FindGameObjectsWithTag(GameTag.Enemy).Length;
            for (int i = 0; i < listLivingShadow.Length; i++)
            {
                if (listLivingShadow[i].GetComponent<BaseController>().tagOwner.Equals(GameTag.Enemy))
                {
                    enemyCount += 1;
                }
            }            
        }
        else if(self.tag == GameTag.Enemy)
        {
            enemyCount += GameObject.FindGameObjectsWithTag(GameTag.Player).Length;
            for (int i = 0; i < listLivingShadow.Length; i++)
            {
                if (listLivingShadow[i].GetComponent<BaseController>().tagOwner.Equals(GameTag.Player))
                {
                    enemyCount += 1;
                }
            }
        }
        return enemyCount;
    }
}
