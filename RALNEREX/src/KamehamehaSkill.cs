/*
 * A channelled beam skill. Casting loads this level's base damage and scales it by the Living
 * Shadow and Divided We Stand percentages. It then hides the weapon: at once for one-hand swords
 * and rifles, or after a sped-up sheath animation in SheathBack for other armed types. Perform
 * adds the Enrage bonus and starts DingDingDing, which begins one Delay sequence every 0.5 s. Each
 * sequence shows a hand effect, shakes the camera, sets Channeling and fires a projectile. Update
 * brings the weapon back when the perform timer nearly runs out, an interrupt restores the weapon
 * and animator, and CanPerform lets AI enemy bots decline the skill.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class KamehamehaSkill : BaseSkill
{
    /// <summary>
    /// Animator speed multiplier used while sheathing and unsheathing. The sheath wait is
    /// 1/speedSheathBack, so 2 gives 0.5 s.
    /// </summary>
    public float speedSheathBack = 2;
    /// <summary>
    /// In the code here, this is only reported as castTime in the specification.
    /// </summary>
    public float castDuration = 2;
    BaseController selfController;
    /// <summary>
    /// Set on perform and consumed once by Update to bring the weapon back.
    /// </summary>
    private bool triggerUnsheathBack;
    GameObject fxCast;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        this.specification.Add("cooldown", System.Math.Round(timeCooldown, 1).ToString());
        this.specification.Add("castTime", castDuration.ToString());
        this.specification.Add("castRange", castRange.ToString());
        this.specification.Add("effectRange", radius.ToString());
    }

    protected override void OnCastingSkill()
    {
        var dic = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(this.level);
        BaseStat statBaseDmg = dic[StatAbilityAndEquipment.Damage];

        // Recomputed from the config on every cast, so the percentage scaling below never piles up
        // across casts.
        baseDamage = (int)statBaseDmg.Value;
        selfController = actTargetInfo.self.GetComponent<BaseController>();
        selfController.SfxCtrl.Channel01(selfController.Character.characterId);

        if (selfController.IsLivingShadow)
        {
            // The Living Shadow and Divided We Stand scalings multiply, each rounded before the
            // next is applied.
            baseDamage = (int)System.Math.Round(selfController.damageDealLivingShadow / 100 * baseDamage);
        }

        if (selfController.IsDividedWeStand)
        {
            baseDamage = (int)System.Math.Round(selfController.percentDividedWeStand / 100 * baseDamage);
        }

        selfController.AniCtrl.animator.SetBool("Channeling", false);

        // Every branch reaches base.OnCastingSkill, but for sheathing weapon types it happens only
        // after SheathBack's wait.
        if (selfController.Character.weaponType == WeaponType.Hand || selfController.Character.weaponType == WeaponType.None)
        {
            base.OnCastingSkill();
        }
        else if (selfController.Character.weaponType == WeaponType.OneHandSword || selfController.Character.weaponType == WeaponType.Rifle)
        {
            // If the skill is already interrupted, the weapon stays visible.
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

        if (selfController.IsDingDingDing)
        {
            selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
            // Each extra Ding beam extends the perform time by 0.5 s, matching the spacing in
            // DingDingDing. A count of 3 adds 1.0 s.
            performTimer += (selfController.currentCountDingDingDing-1)* 0.5f;
        }
    }

    protected override void OnPerformSkill()
    {
        // Set before base.OnPerformSkill so that Update restores the weapon once performTimer
        // drops below 0.1.
        triggerUnsheathBack = true;
        base.OnPerformSkill();
        if (selfController.IsEnrage)
        {
            float hpLost = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / selfController.Character.totalAttr.maxHP * 100f;
            // The Enrage bonus is added at perform time, on top of the cast-time scaling. With
            // hpLost 50, percentHPLost 10, percentDamageIncrease 4 and baseDamage 100, it adds 20
            // for a total of 120.
            baseDamage += (int)System.Math.Round((hpLost / selfController.percentHPLost * selfController.percentDamageIncrease / 100 * baseDamage));
        }
        StartCoroutine(DingDingDing());
    }

    IEnumerator DingDingDing()
    {
        // Sequences start 0.5 s apart, and each runs its own 2.3 s timeline (0.5 + 1.5 + 0.3), so
        // several beams overlap.
        for (int i = 0; i < selfController.currentCountDingDingDing; i++)
        {
            StartCoroutine(Delay());
            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.5f);
        if (skillEffect.onCastingFx != null)
        {
            fxCast = ADPoolManager.instance.GetPooledObject("Kamehameha channel");
            // Parented to the right hand so the effect follows it. The pool disables it after 2 s.
            fxCast.transform.SetParent(selfController.Character.Model.rightHandTrans);
            fxCast.transform.localPosition = Vector3.zero;
            fxCast.transform.localRotation = Quaternion.identity;
            fxCast.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fxCast, 2);
        }

        GameController.MainCamCtrl.Shakecamera(0.5f, 2.5f);
        yield return new WaitForSeconds(1.5f);
        selfController.AniCtrl.animator.SetBool("Channeling", true);
        yield return new WaitForSeconds(0.3f);
        // The interrupt check happens only at launch, so the effect, shake and Channeling flag of
        // a sequence still play.
        if (!beInterrupted)
        {
            if (performSoundClip != null)
            {
                SfxController.Sound.PlayOneShotReplay(performSoundClip);
            }
            GameObject go1 = ADPoolManager.instance.GetPooledObject("Kamehameha");
            go1.transform.position = actTargetInfo.self.transform.position + actTargetInfo.self.transform.forward + new Vector3(0, 1, 0);
            go1.GetComponent<BaseProjectile>().Init(actTargetInfo);
            // Damage and range are set after Init, so they hold the values computed on this skill.
            go1.GetComponent<BaseProjectile>().TotalDamage = baseDamage;
            go1.GetComponent<BaseProjectile>().range = castRange;

            var target = actTargetInfo.targeted.transform;
            Vector3 targetDir = target.position - actTargetInfo.self.transform.position;
            // The beam turns at most 5*deltaTime radians from the caster's facing toward the
            // target, so it leaves close to the facing direction.
            float step = 5 * Time.deltaTime;
            Vector3 newDir = Vector3.RotateTowards(actTargetInfo.self.transform.forward, targetDir, step, 0.0F);
            go1.transform.rotation = Quaternion.LookRotation(newDir);
            go1.SetActive(true);
            GameController.MainCamCtrl.Shakecamera(0.5f, 4);
        }
    }

    protected override void Update()
    {
        // This runs before base.Update, once per perform, and only while the character is alive.
        if (performTimer < 0.1f && triggerUnsheathBack && !selfController.Character.IsDied)
        {
            if (selfController.Character.weaponType == WeaponType.Hand || selfController.Character.weaponType == WeaponType.None)
            {
            }
            else if (selfController.Character.weaponType == WeaponType.OneHandSword || selfController.Character.weaponType == WeaponType.Rifle)
            {
                selfController.Character.currWeapon.gameObject.SetActive(true);
            }
            else
            {
                StartCoroutine(UnsheathBack());
            }
            triggerUnsheathBack = false;
        }
        base.Update();
    }

    protected override void OnBeInterrupted()
    {
        base.OnBeInterrupted();
        if (selfController != null)
        {
            // Brings the weapon back unless the caster is in Transformer or True Form, then undoes
            // the Channeling flag and the sheath speed-up.
            if (selfController.Character.weaponType != WeaponType.Hand && selfController.Character.weaponType != WeaponType.None
                && !selfController.IsTransformer && !selfController.IsTrueForm)
            {
                selfController.Character.currWeapon.gameObject.SetActive(true);
            }
            selfController.AniCtrl.animator.SetBool("Channeling", false);
            selfController.AniCtrl.animator.SetFloat("AnimationSpeed", 1);
            if (fxCast != null)
            {
                fxCast.SetActive(false);
            }
        }

    }

    IEnumerator SheathBack()
    {
        if (!selfController.Character.IsDied)
        {
            selfController.AniCtrl.animator.SetFloat("AnimationSpeed", speedSheathBack);
            selfController.Character.IsSheathBack = true;

            yield return new WaitForSeconds(1 / speedSheathBack);
            selfController.AniCtrl.animator.SetFloat("AnimationSpeed", 1);
        
            selfController.Character.IsSheathBack = false;
            if (!beInterrupted)
            {
                selfController.Character.currWeapon.gameObject.SetActive(false);
                isWeaponModelDeactive = true;
            }
        }
        // Reached even when the character is dead, so casting always proceeds.
        base.OnCastingSkill();
    }


    IEnumerator UnsheathBack()
    {
        if (!selfController.Character.IsDied)
        {
            selfController.AniCtrl.animator.SetFloat("AnimationSpeed", speedSheathBack);
            selfController.Character.IsUnsheathBack = true;
            // A Staff unsheathes in 0.8 s; other types take 0.5 s.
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

    public override bool CanPerform(BaseController self, BaseController target)
    {
        //if bot is AI controled
        if (castRange != 100 && ManualSingletonMono<GameController>.Instance.botWithAI && self.tag.Equals("Enemy"))
        {
            if (target.Character.currentHP <= self.Character.totalAttr.atkDamage)
            {
                return false;
            }
            else if (target.currSkill != null && target.currSkill.id == 3030600)
            {
                return false;
            }
            return true;
        }
        return true;
    }
}
