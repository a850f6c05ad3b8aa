/*
 * Fires a hook projectile from the caster toward the target. Casting records the caster's move
 * speed, reads the level's Damage stat into baseDamage and caches the controller. Perform adds the
 * enrage bonus and starts Shoot. Shoot waits 0.4 seconds and does nothing if the skill was
 * interrupted meanwhile. Otherwise it scales the damage and launches a pooled "Hook leader"
 * configured with damage, status effect, anchor, target and range. An interruption restores the
 * recorded move speed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HookSkill : BaseSkill
{
    float oldMoveSpeed;

    BaseController selfController;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        specification.Add("cooldown", Math.Round(this.timeCooldown, 1).ToString());
        specification.Add("castRange", this.castRange.ToString());
        specification.Add("effectRange", this.radius.ToString());
    }

    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();

        if (IsCasting && skillEffect.onCastingFx != null)
        {
            GameObject caFx = GameObject.Instantiate(skillEffect.onCastingFx);
        }
        // This value is restored if the skill is interrupted.
        this.oldMoveSpeed = actTargetInfo.self.GetComponent<BaseController>().Character.MoveSpeed;
        Dictionary<string, BaseStat> dic = SGConfigManager.configAbilityStats.GetConfigByid(this.id).GetDicStatByLevel(this.level);
        BaseStat _damage = dic[StatAbilityAndEquipment.Damage];
        this.baseDamage = (int)_damage.Value;

        selfController = actTargetInfo.self.GetComponent<BaseController>();
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();

       if(selfController.IsEnrage)
        {
            float stackHPLost = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / (float)selfController.Character.totalAttr.maxHP * 100f;
            // Same formula as FinalExplosion: 30 percent missing HP with steps of 3 and 1 percent
            // adds 10 percent, so 200 becomes 220.
            baseDamage += (int)Math.Round(stackHPLost / selfController.percentHPLost * selfController.percentDamageIncrease / 100 * baseDamage);
        }

        StartCoroutine(Shoot());
    }

    protected override void OnBeInterrupted()
    {
        // A recorded speed of zero is treated as nothing to restore.
        if (this.oldMoveSpeed != 0)
        {
            actTargetInfo.self.GetComponent<BaseController>().Character.MoveSpeed = this.oldMoveSpeed;
        }
    }

    IEnumerator Shoot()
    {
        yield return new WaitForSeconds(0.4f);
        // The 0.4-second delay lets an interruption during it cancel the shot entirely.
        if (!this.beInterrupted)
        {
            if (performSoundClip != null)
            {
                SfxController.Sound.PlayOneShotReplay(performSoundClip);
            }
            Transform go = null;
            // Only direct children are scanned. If several are named "HookPos", the last one wins,
            // and its rotation aims the hook.
            foreach (Transform child in actTargetInfo.self.transform)
            {
                if (child.name == "HookPos")
                {
                    go = child;
                }
            }
            // The left hand is shrunk to zero scale; the hook is anchored to that same hand
            // transform through Init.
            if (selfController.haveChargeAndRushSkill)
            {
                selfController.Character.Model.leftHandTrans.localScale = Vector3.zero;
            }
            GameObject pro = ADPoolManager.instance.GetPooledObject("Hook leader");
            pro.transform.position = actTargetInfo.self.transform.position + actTargetInfo.self.transform.forward * 1f + new Vector3(0, 1f, 0);
            pro.transform.rotation = go.rotation;
            // The scaling applies after the enrage bonus: 220 at 50 percent becomes 110.
            if (selfController.IsLivingShadow)
            {
                baseDamage = (int)Math.Round(selfController.damageDealLivingShadow / 100 * baseDamage);
            }
            if (selfController.IsDividedWeStand)
            {
                baseDamage = (int)Math.Round(selfController.percentDividedWeStand / 100 * baseDamage);
            }
            pro.GetComponent<HookLeader>().damage = baseDamage;
            pro.GetComponent<HookLeader>().statusEffect = ConvertStatusEffect(this.statusEffect[0].seInstance);
            pro.GetComponent<HookLeader>().Init(selfController.Character.Model.leftHandTrans, actTargetInfo.targeted, actTargetInfo.self);
            pro.GetComponent<HookLeader>().range = castRange;
            pro.SetActive(true);
        }
    }

    /// <summary>
    /// AI enemies never hook a target whose current skill is 3030600. Otherwise they use the same
    /// rule as Ensnare: a target casting a skill with a cast time of at least 1 second and
    /// castTimer below 0.5, or performing 3020100. Other casters always may.
    /// </summary>
    public override bool CanPerform(BaseController self, BaseController target)
    {
        if(GameController.Instance.botWithAI && self.tag.Equals("Enemy"))
        {
            if (target != null && target.currSkill != null && target.currSkill.id == 3030600)
            {   
                return false;
            }
            else if (target != null)
            {
                if ((target.IsCasting && target.currSkill.timeCast >= 1f && target.currSkill.castTimer < 0.5f) || (target.IsPerforming && target.currSkill.id == 3020100))
                {
                    return true;
                }
            }
            return false;
        }    
        return true;
    }
}
