/*
 * A fury-gated channel that fires paired projectiles from the caster's two hands toward the
 * target. OnCastingSkill scales baseDamage by the caster's active states, hides or sheathes the
 * weapon by type, and sets the shot interval from skillDuration. OnPerformSkill empties fury,
 * starts the channel animation and adds the enrage bonus. While the perform phase runs, Update
 * spawns two pooled projectiles per interval until totalProjectile is reached. Near the end it
 * restores pushBack, animation speed and the weapon. OnBeInterrupted turns off effects and shows
 * the weapon again unless the caster is fist, none, transformer or true form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WarsongSkill : BaseSkill
{
    public float speedSheathBack = 2;
    public int totalProjectile = 20;
    private float projectileTime = 0.25f;
    public float percentDamage = 25;
    public float animationSpeed;
    public float pushbackDistance = 0.2f;

    private BaseController selfController;
    private bool triggerUnsheathBack = false;
    private GameObject fxCast;
    private GameObject fxHand1;
    private GameObject fxHand2;
    private int numProjectile;
    private float projectileTimer;
    private float pushbackValueBackup;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        specification.Add("cooldown", Math.Round(timeCooldown, 1).ToString());
    }

    protected override void OnCastingSkill()
    {
        selfController = actTargetInfo.self.GetComponent<BaseController>();
        selfController.SfxCtrl.Channel01(selfController.Character.characterId);
        numProjectile = 0;

        // baseDamage is rescaled in place on each cast by the IsLivingShadow and IsDividedWeStand
        // percentages.
        if (selfController.IsLivingShadow)
        {
            baseDamage = (int)(Math.Round(selfController.damageDealLivingShadow / 100 * baseDamage));
        }
        if (selfController.IsDividedWeStand)
        {
            baseDamage = (int)(Math.Round(selfController.percentDividedWeStand / 100 * baseDamage));
        }

        selfController.AniCtrl.animator.SetBool("Channeling", false);

        StartCoroutine(DelayFxCasting());
        // Fist or no weapon has nothing to hide. A one-hand sword or rifle is hidden at once. Any
        // other type plays a sheathe animation first, and base casting starts only after it.
        if (selfController.Character.weaponType == WeaponType.Fist || selfController.Character.weaponType == WeaponType.None)
        {
            base.OnCastingSkill();
        }
        else if (selfController.Character.weaponType == WeaponType.OneHandSword
            || selfController.Character.weaponType == WeaponType.Rifle)
        {
            if(!beInterrupted)
               selfController.Character.currWeapon.gameObject.SetActive(false);
            base.OnCastingSkill();
        }
        else
        {
            StartCoroutine(SheathBack());
        }

        // Shots come in pairs, so the interval is the duration over the number of pairs, minus
        // 0.05. skillDuration 5 with 20 projectiles gives 5 / 10 - 0.05 = 0.45 s. The halving is
        // integer division, so 21 also gives 10.
        projectileTime = skillDuration / (totalProjectile / 2) - 0.05f;
        // The current pushBack is saved so Update can put it back after the channel sets it to
        // pushbackDistance.
        pushbackValueBackup = selfController.Character.totalAttr.pushBack;
    }

    private IEnumerator DelayFxCasting()
    {
        // The channel effect appears after 1.5 s and lasts timeCast - 1 s. It is skipped if the
        // cast was interrupted in the meantime.
        yield return new WaitForSeconds(1.5f);

        if (!beInterrupted && skillEffect.onCastingFx != null)
        {
            // add effect of cast
            fxCast = ADPoolManager.instance.GetPooledObject("Warsong channeling");
            fxCast.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.5f, 0);
            fxCast.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fxCast, timeCast - 1);
        }
    }

    protected override void OnPerformSkill()
    {
        selfController.Character.totalAttr.furyPower = 0;
        triggerUnsheathBack = true;
        selfController.AniCtrl.animator.SetFloat("AnimationSpeed", animationSpeed);
        selfController.AniCtrl.animator.SetBool("Channeling", true);

        base.OnPerformSkill();

        if (selfController.IsEnrage)
        {
            float hpLost = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / selfController.Character.totalAttr.maxHP * 100;
            // This is the same enrage formula as elsewhere, applied at perform time after the
            // cast-time state scaling.
            baseDamage += (int)Math.Round(hpLost / selfController.percentHPLost * selfController.percentDamageIncrease / 100 * baseDamage);
        }
        
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        yield return null;
    }

    protected override void Update()
    {
        if (selfController != null)
        {
            // performTimer above 0 with castTimer at 0 marks the perform phase.
            if (performTimer > 0 && castTimer == 0)
            {
                selfController.Character.totalAttr.pushBack = pushbackDistance;
                projectileTimer += Time.deltaTime;
                // numProjectile counts single shots and grows by two per tick, so totalProjectile
                // 20 gives 10 ticks.
                if (projectileTimer > projectileTime && numProjectile < totalProjectile)
                {
                    projectileTimer = 0;
                    numProjectile += 2;
                    var rightProjectile = ADPoolManager.instance.GetPooledObject("Warsong projectile");
                    rightProjectile.transform.position = selfController.Character.Model.handMachineLeft.position;
                    rightProjectile.GetComponent<WarsongProjectile>().radius = radius;
                    rightProjectile.GetComponent<WarsongProjectile>().pushbackDistance = pushbackDistance;
                    rightProjectile.GetComponent<BaseProjectile>().Init(actTargetInfo);
                    // Each projectile deals percentDamage percent of attack damage, truncated, so
                    // 25 percent of 90 gives 22.
                    rightProjectile.GetComponent<BaseProjectile>().TotalDamage =
                        (int)(percentDamage / 100 * selfController.Character.totalAttr.atkDamage);
                    rightProjectile.GetComponent<BaseProjectile>().range = castRange;

                    // rotate
                    Transform target = actTargetInfo.targeted.transform;
                    Vector3 targetDir = target.position - actTargetInfo.self.transform.position;

                    // Both projectiles share newDir. This is the caster's forward turned toward
                    // the target by at most 5 * deltaTime radians, so they fly close to the
                    // caster's facing rather than straight at the target.
                    float step = 5 * Time.deltaTime;
                    Vector3 newDir = Vector3.RotateTowards(actTargetInfo.self.transform.forward, targetDir, step, 0.0F);

                    rightProjectile.transform.rotation = Quaternion.LookRotation(newDir);
                    rightProjectile.SetActive(true);

                    var leftProjectile = ADPoolManager.instance.GetPooledObject("Warsong projectile");
                    leftProjectile.transform.position = selfController.Character.Model.handMachineRight.position;
                    leftProjectile.GetComponent<WarsongProjectile>().radius = radius;
                    leftProjectile.GetComponent<WarsongProjectile>().pushbackDistance = pushbackDistance;
                    leftProjectile.GetComponent<BaseProjectile>().Init(actTargetInfo);
                    leftProjectile.GetComponent<BaseProjectile>().TotalDamage =
                        (int)(percentDamage / 100 * selfController.Character.totalAttr.atkDamage);
                    leftProjectile.GetComponent<BaseProjectile>().range = castRange;

                    leftProjectile.transform.rotation = Quaternion.LookRotation(newDir);
                    leftProjectile.SetActive(true);
                }
            }

            // This also holds while idle, when performTimer is 0, so pushBack is rewritten to the
            // backup on those frames. triggerUnsheathBack makes the weapon return happen once per
            // perform.
            if(performTimer < 0.1f)
            {
                selfController.Character.totalAttr.pushBack = pushbackValueBackup;
                if (triggerUnsheathBack && !selfController.Character.IsDied)
                {
                    if (selfController.Character.weaponType == WeaponType.Fist || selfController.Character.weaponType == WeaponType.None)
                    {
                    }
                    else if (selfController.Character.weaponType == WeaponType.OneHandSword
                        || selfController.Character.weaponType == WeaponType.Rifle)
                    {
                        selfController.Character.currWeapon.gameObject.SetActive(true);
                    }
                    else
                    {
                        StartCoroutine(UnsheathBack());
                    }
                    triggerUnsheathBack = false;
                }
            }
            // The animation speed returns to normal in the last 0.05 s of perform.
            if (performTimer < 0.05
                && selfController != null)
            {
                selfController.AniCtrl.animator.SetFloat("AnimationSpeed", 1f);
            }
        }

        base.Update();
    }

    protected override void OnBeInterrupted()
    {
        if (selfController != null)
        {
            selfController.AniCtrl.animator.SetFloat("AnimationSpeed", 1f);
            if (fxCast != null)
                fxCast.SetActive(false);
            if (fxHand1!=null)
                fxHand1.SetActive(false);
            if (fxHand2 != null)
                fxHand2.SetActive(false);
            // Transformer and true form keep their weapon hidden, so it is not reactivated for
            // them.
            if (selfController.Character.weaponType == WeaponType.Fist || selfController.Character.weaponType == WeaponType.None
            || selfController.IsTransformer || selfController.IsTrueForm)
            { }
            else
                selfController.Character.currWeapon.gameObject.SetActive(true);
        }
    }


    private IEnumerator SheathBack()
    {
        if(!selfController.Character.IsDied)
        {
            selfController.AniCtrl.animator.SetFloat("AnimationSpeed", speedSheathBack);
            selfController.Character.IsSheathBack = true;
            // With speedSheathBack 2 the sheathe wait lasts 0.5 s.
            yield return new WaitForSeconds(1f / speedSheathBack);
            selfController.AniCtrl.animator.SetFloat("AnimationSpeed", 1f);
            selfController.Character.IsSheathBack = false;
            if(!beInterrupted)
             selfController.Character.currWeapon.gameObject.SetActive(false);
        }
        // Base casting starts here whether or not the caster is dead.
        base.OnCastingSkill();
    }

    private IEnumerator UnsheathBack()
    {
        if(!selfController.Character.IsDied)
        {
            selfController.AniCtrl.animator.SetFloat("AnimationSpeed", speedSheathBack);
            selfController.Character.IsUnsheathBack = true;
            // Staffs take 0.8 s to draw and other weapons 0.5 s.
            if (selfController.Character.weaponType != WeaponType.Staff)
                yield return new WaitForSeconds(0.5f);
            else
                yield return new WaitForSeconds(0.8f);
            selfController.AniCtrl.animator.SetFloat("AnimationSpeed", 1f);
            selfController.Character.IsUnsheathBack = false;
            // The weapon stays hidden if the caster became a transformer or true form while
            // drawing.
            if (!selfController.IsTransformer && !selfController.IsTrueForm)
                selfController.Character.currWeapon.gameObject.SetActive(true);
        }
    }

    public override bool CanPerform(BaseController self, BaseController target)
    {
        // Compares against the maxFury of the innate-power config with id 0.
        if (self.Character.totalAttr.furyPower >= SGConfigManager.configInnatePower.GetConfigById(0).maxFury)
        {
            return true;
        }
        return false;
    }
}
