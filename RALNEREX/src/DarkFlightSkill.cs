/*
 * A leap-and-slam skill. Cast reads the damage percent from config, saves global gravity and, with
 * IsDingDingDing set, scales performTimer by the repeat count. Perform runs only if the target is
 * on the floor; it starts one launch per count, one second apart. Each launch hands the caster to
 * rigidbody physics, changes the global Physics.gravity and pushes the caster toward a point above
 * the target. Update watches for the landing, then restores gravity, navigation and collider and
 * damages everything around. OnBeInterrupted restores the same physics state, so shared gravity is
 * not left changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DarkFlightSkill : BaseSkill
{
    /// <summary>
    /// True from 0.8 s after a launch starts until Update sees the caster on the floor; the landing
    /// code runs only while it is set.
    /// </summary>
    bool jump = false;
    /// <summary>
    /// Global gravity saved before it is changed, restored on landing and on interrupt.
    /// </summary>
    Vector3 oldGravity;

    BaseController selfController;

    /// <summary>
    /// Replaced by the config value at every cast.
    /// </summary>
    public float percentDamage = 140;
    List<GameObject> listObj = new List<GameObject>();

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        // Text entries for the skill's info display, keyed by name.
        specification.Add("cooldown", System.Math.Round(timeCooldown, 1).ToString());
        specification.Add("duration", skillDuration.ToString());
        specification.Add("castRange", castRange.ToString());
        specification.Add("effectRange", radius.ToString());
    }
    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        if (IsCasting == true && skillEffect.onCastingFx != null)
        {
            GameObject tempFx = ADPoolManager.instance.GetPooledObject("Darkflight cast");
            tempFx.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.5f, 0);
            tempFx.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(tempFx, 1f);
        }
        selfController = actTargetInfo.self.GetComponent<BaseController>();
        // Stops any auto-attack animation before the leap.
        selfController.AniCtrl.ForceStopAttack(0f);
        oldGravity = Physics.gravity;

        ConfigAbilityStatsRecord data = SGConfigManager.configAbilityStats.GetConfigByid(this.id);
        var datalevel = data.GetDicStatByLevel(this.level);
        var state = datalevel[StatAbilityAndEquipment.DamagePercent];
        percentDamage = state.Value;

        if (selfController.IsDingDingDing == true)
        {
            selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
            // Scales the perform time by the count, matching one launch per second in
            // DingDingDing.
            performTimer *= selfController.currentCountDingDingDing;
        }
    }

    protected override void OnPerformSkill()
    {
        // If the target is airborne, nothing runs, not even the base perform.
        if (actTargetInfo.targeted.GetComponent<BaseController>().IsOnFloor() == true)
        {
            base.OnPerformSkill();
            oldGravity = Physics.gravity;
            StartCoroutine(DingDingDing());
        }
    }

    protected override void OnBeInterrupted()
    {
        if (selfController != null)
        {
            jump = false;
            Physics.gravity = oldGravity;
            selfController.Navigation.agent.enabled = true;
            actTargetInfo.self.GetComponent<BoxCollider>().isTrigger = true;
            actTargetInfo.self.GetComponent<Rigidbody>().useGravity = false;
            actTargetInfo.self.GetComponent<Rigidbody>().velocity = Vector3.zero;
            actTargetInfo.self.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }

    IEnumerator DingDingDing()
    {
        // One launch per count, spaced 1 s apart; an interrupt ends the loop before the next
        // launch.
        for (int i = 0; (i < selfController.currentCountDingDingDing); i++)
        {
            if (beInterrupted)
            {
                yield break;
            }
            StartCoroutine(HitAction_Coroutine());
            yield return new WaitForSeconds(1f);
        }
    }

    IEnumerator HitAction_Coroutine()
    {
        // Moves the caster from NavMesh movement to physics: the collider stops being a trigger so
        // it can land, and gravity applies.
        actTargetInfo.self.GetComponent<BaseController>().Navigation.Stop();
        actTargetInfo.self.GetComponent<BoxCollider>().isTrigger = false;
        selfController.Navigation.agent.enabled = false;
        actTargetInfo.self.GetComponent<Rigidbody>().useGravity = true;
        yield return new WaitForSeconds(0.1f);
        if (!beInterrupted)
        {
            selfController.AniCtrl.animator.SetInteger("Jumping", 2);

            // Gravity becomes 40/skillDuration downward: skillDuration 2 gives -20.
            Physics.gravity = new Vector3(0, -1 * (1 / skillDuration * 40), 0);

            // Aims 10 units above the target so the arc goes up before it comes down.
            Vector3 tempVec = new Vector3(actTargetInfo.targeted.transform.position.x,
                                            actTargetInfo.targeted.transform.position.y + 10f,
                                            actTargetInfo.targeted.transform.position.z);

            Vector3 direction = tempVec - actTargetInfo.self.transform.position;

            // Within 2 m the push is straight up, 15*60/skillDuration (450 for skillDuration 2);
            // otherwise the non-normalized direction times 70/skillDuration, so a farther target
            // gets a stronger push.
            if (Vector3.Distance(actTargetInfo.targeted.transform.position, actTargetInfo.self.transform.position) < 2f)
            {
                actTargetInfo.self.GetComponent<Rigidbody>().AddForce(new Vector3(0, 15f, 0) * (1 / skillDuration * 60), ForceMode.Impulse);
            }
            else
            {
                actTargetInfo.self.GetComponent<Rigidbody>().AddForce(direction * (1 / skillDuration * 70), ForceMode.Impulse);
            }

            yield return new WaitForSeconds(0.7f);
            if (!beInterrupted)
            {
                jump = true;
            }
        }
    }

    protected override void Update()
    {
        //Khong cho npc quay` theo tre'o
        if (selfController != null)
        {
            // Clears pitch and roll every frame so the physics body stays upright.
            Vector3 tempVec = actTargetInfo.self.transform.eulerAngles;
            tempVec.x = 0;
            tempVec.z = 0;
            actTargetInfo.self.transform.eulerAngles = tempVec;
        }

        if (jump == true && actTargetInfo.self.GetComponent<BaseController>().IsOnFloor() == true)
        {
            jump = false;
            Physics.gravity = oldGravity;
            // A caster that died in the air gets gravity back, but its navigation, collider and
            // rigidbody are left as they are.
            if (selfController.Character.IsDied == false)
            {
                selfController.Navigation.agent.enabled = true;
                actTargetInfo.self.GetComponent<BoxCollider>().isTrigger = true;
                actTargetInfo.self.GetComponent<Rigidbody>().useGravity = false;
                actTargetInfo.self.GetComponent<Rigidbody>().velocity = Vector3.zero;
                actTargetInfo.self.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

                selfController.AniCtrl.animator.SetInteger("Jumping", 0);

                if (skillEffect.finishedCastFx != null)
                {
                    GameObject tempFx = ADPoolManager.instance.GetPooledObject("Darkflight finished");
                    tempFx.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.5f, 0);
                    tempFx.SetActive(true);
                    ADPoolManager.instance.InactiveAfterFunc(tempFx, 1f);
                }

                if (finishedPerformSoundClip != null)
                {
                    SfxController.Sound.PlayOneShotReplay(finishedPerformSoundClip);
                }

                GameController.MainCamCtrl.Shakecamera(0.5f, 3f);
                // Every target found around the landing point is hit once.
                listObj = FindTargetsAround(actTargetInfo.self.transform.position);
                for (int i = 0; i < listObj.Count; i++)
                {
                    BaseAction getHitActionTarget = listObj[i].GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);
                    ActionTargetInfo targetInfo = new ActionTargetInfo();
                    targetInfo.self = listObj[i];

                    int tempvalue = (int)Math.Round(actTargetInfo.self.GetComponent<BaseController>().Character.totalAttr.atkDamage * percentDamage / 100);
                    
                    if (selfController.IsEnrage)
                    {
                        // Enrage bonus: maxHP 1000 and currentHP 600 give 40% lost; with
                        // percentHPLost 10 and percentDamageIncrease 5, 40/10*5/100 = 0.2, so
                        // damage rises by 20%.
                        float percenHpLost = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / selfController.Character.totalAttr.maxHP * 100;
                        tempvalue += (int)Math.Round((percenHpLost / selfController.percentHPLost * selfController.percentDamageIncrease / 100) * tempvalue);
                    }

                    if(selfController.IsLivingShadow)
                    {
                        // A living-shadow caster deals damageDealLivingShadow percent of the
                        // result.
                        tempvalue = (int)Math.Round(selfController.damageDealLivingShadow / 100 * tempvalue);
                    }

                    GameController.ExecuteActions(getHitActionTarget, targetInfo, new HitInfo() { damage = tempvalue, statusEffectOnHit = ConvertStatusEffect(statusEffect[0].seInstance) });
                }
                selfController.AniCtrl.ForceIdle();
            }
        }
        base.Update();
    }
    /// <summary>
    /// True when any status on the caster is Stun or Root.
    /// </summary>
    bool CheckStatusEffect()
    {
        List<BaseStatusEffect> temp = actTargetInfo.self.GetComponent<BaseController>().Character.listStatus;
        bool check = false;
        for (int i = 0; i < temp.Count; i++)
        {
            if (temp[i].id == (int)StatusEffectDef.Stun || temp[i].id == (int)StatusEffectDef.Root)
            {
                check = true;
            }
        }
        return check;
    }
    /// <summary>
    /// For Enemy-tagged bots in botWithAI mode, with castRange not 100, the skill is allowed only
    /// as a counter: the target is casting a skill with timeCast of at least 1 and castTimer under
    /// 0.5, or it is performing CoupDeGrace. In every other case the skill is allowed.
    /// </summary>
    public override bool CanPerform(BaseController self, BaseController target)
    {
        if (this.castRange != 100f && ManualSingletonMono<GameController>.Instance.botWithAI && self.tag.Equals(GameTag.Enemy))
        {
            if (target != null)
            {
                if (target.IsCasting == true && (target.currSkill.timeCast >= 1 && target.currSkill.castTimer < 0.5f)
                    || (target.IsPerforming == true && target.currSkill.id == (int)SkillDef.CoupDeGrace))
                {
                    return true;
                }
            }
            return false;
        }
        return true;
    }
}
