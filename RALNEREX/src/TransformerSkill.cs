/*
 * A dash-and-transform skill. On perform, the caster lerps to a point just in front of the target,
 * knocks that target back, then leaps backward under heavy gravity. On landing it swaps to a
 * transformer model with boosted attack range, speed and damage for duration seconds. Update
 * drives the dash and keeps the caster upright; arrival starts Delay (the knockback) and
 * JumpBack_Coroutine (leap, transform, timed revert) on the same frame. The coroutines record what
 * they change in fields (oldGravity, pushedTarget, the old attack stats) so OnBeInterrupted can
 * undo whichever step was in progress. OnCastingSkill must run first because it sets
 * selfController and the original model.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class TransformerSkill : BaseSkill
{
    public GameObject transformerPrefab;
    public int duration = 15;
    public float distancePushback = 2;
    public float increaseAtkRange = 2;
    public float increaseAtkSpeed = 10;
    public float increaseSplashDamage = 50;
    public float splashDamageRadius = 3;

    GameObject transformer;
    GameObject selfModel;
    float oldAtkRange;
    float oldAtkSpeed;
    float oldAtkDamage;
    BaseController selfController;
    GameObject fxCast;
    GameObject go;
    BaseController goController;
    Vector3 target;
    bool isDash;
    Vector3 oldGravity;
    bool isGravityChanged;
    GameObject pushedTarget;

    // Load stat defaut for view only
    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        specification.Add("cooldown", Math.Round(timeCooldown, 1).ToString());
    }

    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        // Level config overrides the inspector defaults. The locals read the atkRangePlus and
        // attackSpdPercent keys, and both values are truncated to int.
        var dicStats = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(level);
        BaseStat maxHPPercent = dicStats["atkRangePlus"];
        increaseAtkRange = (int)maxHPPercent.Value;
        BaseStat maxMpPercent = dicStats["attackSpdPercent"];
        increaseAtkSpeed = (int)maxMpPercent.Value;

        selfController = actTargetInfo.self.GetComponent<BaseController>();
        // The original model is remembered so the timed revert and interrupts can switch back to
        // it.
        selfModel = selfController.Character.Model.gameObject;
    }

    protected override void OnPerformSkill()
    {
        // The dash goal is fixed at perform time, 0.7 units along the target's forward.
        // base.OnPerformSkill is not called here; JumpBack_Coroutine calls it once the leap
        // starts.
        target = actTargetInfo.targeted.transform.position + actTargetInfo.targeted.transform.forward * 0.7f;
        isDash = true;
    }


    protected override void OnBeInterrupted()
    {
        // stop all func
        if (selfController != null)
        {
            // Stopping the coroutines halts Delay and JumpBack_Coroutine wherever they are. The
            // flags and fields below tell which of their changes still need undoing.
            StopAllCoroutines();
            isDash = false;
            if (isGravityChanged)
            {
                isGravityChanged = false;
                Physics.gravity = oldGravity;
                SetNavigation(true);
            }
            // pushedTarget is non-null only during Delay's wait, so the target is restored here
            // the same way Delay would restore it when the wait ends.
            if (pushedTarget != null)
            {
                BaseController pushedController = pushedTarget.GetComponent<BaseController>();
                pushedController.IsDashedByTransformer = false;
                if (pushedController.IsOnFloor())
                {
                    pushedController.Navigation.agent.enabled = true;
                    pushedTarget.GetComponent<BoxCollider>().isTrigger = true;
                }
                else
                {
                    pushedTarget.GetComponent<Rigidbody>().useGravity = true;
                }
            }
            pushedTarget = null;
            // IsTransformer is set just before the old stats are saved, with no yield in between.
            // Stats are therefore restored only when they were actually boosted.
            if (selfController.IsTransformer)
            {
                selfController.IsTransformer = false;
                selfController.Character.totalAttr.atkRange = oldAtkRange;
                selfController.Character.totalAttr.atkSpeed = oldAtkSpeed;
                selfController.Character.totalAttr.atkDamage = oldAtkDamage;
                selfController.interactDistanceMin = selfController.Character.totalAttr.atkRange * selfController.Character.totalAttr.atkRange;
                selfController.Character.ChangeCharacterModel(selfModel.GetComponent<CharacterTransform>());
                selfController.Character.InitWeapon();
                ShowWeapon(true);
            }
            // In demo mode the original model is put back even if the transform never happened.
            if (ManualSingletonMono<GameController>.Instance != null)
            {
                if (ManualSingletonMono<GameController>.Instance.isDemoAbility)
                {
                    selfController.Character.ChangeCharacterModel(selfModel.GetComponent<CharacterTransform>());
                    selfController.Character.InitWeapon();
                }
            }
        }
    }

    protected override void Update()
    {
        if (selfController != null)
        {
            // Pitch and roll are zeroed every frame so the dash and physics impulses only turn the
            // caster about the vertical axis.
            Vector3 euler = actTargetInfo.self.transform.eulerAngles;
            euler.x = 0;
            euler.z = 0;
            actTargetInfo.self.transform.eulerAngles = euler;
        }

        if (isDash)
        {
            // Lerp by deltaTime * 7 closes a fixed fraction of the remaining gap each frame, about
            // 11.7 percent at 60 fps. The approach therefore slows near the goal, and reaching
            // within 0.5 counts as arrival.
            actTargetInfo.self.transform.position = Vector3.Lerp(actTargetInfo.self.transform.position, target, Time.deltaTime * 7);
            if (Vector3.Distance(actTargetInfo.self.transform.position, target) < 0.5f)
            {
                isDash = false;
                StartCoroutine(Delay(actTargetInfo.targeted, 0.7f));
                StartCoroutine(JumpBack_Coroutine());
            }
        }
        base.Update();
    }

    private IEnumerator Delay(GameObject other, float time)
    {
        // Hands the target to physics: navigation stops, its agent is disabled and its BoxCollider
        // is made solid so ForcePushback can move it. pushedTarget records it for OnBeInterrupted.
        BaseController targetController = other.GetComponent<BaseController>();
        pushedTarget = other;
        targetController.distancePushbackByTransformer = distancePushback;
        targetController.IsDashedByTransformer = true;
        targetController.ForcePushback(distancePushback);
        targetController.triggerTransformer = true; // skip effect punch
        targetController.IsAttacking = false; // skip effect punch
        targetController.Navigation.Stop();
        other.GetComponent<BoxCollider>().isTrigger = false;
        targetController.Navigation.agent.enabled = false;

        yield return new WaitForSeconds(time);
        pushedTarget = null;
        // reset
        if (other != null)
        {
            targetController.IsDashedByTransformer = false;
            targetController.Navigation.Stop();
            actTargetInfo.targeted.GetComponent<Rigidbody>().velocity = Vector3.zero;
            actTargetInfo.targeted.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            // Only a grounded target gets its nav agent and trigger collider back; an airborne one
            // only regains rigidbody gravity.
            if (targetController.IsOnFloor())
            {
                targetController.Navigation.agent.enabled = true;
                other.GetComponent<BoxCollider>().isTrigger = true;
            }
            else
            {
                other.GetComponent<Rigidbody>().useGravity = true;
            }
        }
    }


    private IEnumerator JumpBack_Coroutine()
    {
        // Gravity is saved before the override so both the landing step and OnBeInterrupted can
        // put it back.
        oldGravity = Physics.gravity;
        // Physics.gravity is global, so the -50 value affects every rigidbody until it is restored
        // 0.8 s later, or when the skill is interrupted.
        Physics.gravity = new Vector3(0, -50f, 0);
        isGravityChanged = true;
        selfController.GetComponent<BaseController>().Navigation.Stop();
        SetNavigation(false);
        yield return new WaitForSeconds(0.1f);
        selfController.AniCtrl.animator.SetInteger("Jumping", 2);
        // The impulse points from the caster to a spot 2 units behind and 10 up, roughly (0, 10,
        // -2) in the caster's local axes. Times 120 this gives an impulse of about 1224, mostly
        // upward with a backward drift.
        Vector3 back = actTargetInfo.self.transform.position - actTargetInfo.self.transform.forward * 2f;
        Vector3 tempVec = new Vector3(back.x, back.y + 10f, back.z);
        Vector3 direction = tempVec - actTargetInfo.self.transform.position;
        actTargetInfo.self.GetComponent<Rigidbody>().AddForce(direction * 120, ForceMode.Impulse);

        base.OnPerformSkill();

        // The caster spends 0.1 + 0.7 = 0.8 s airborne before gravity and navigation are restored
        // and its velocity is zeroed.
        yield return new WaitForSeconds(0.7f);
        selfController.AniCtrl.animator.SetInteger("Jumping", 0);
        selfController.AniCtrl.ForceIdle();
        Physics.gravity = oldGravity;
        isGravityChanged = false;
        SetNavigation(true);
        actTargetInfo.self.GetComponent<Rigidbody>().velocity = Vector3.zero;
        actTargetInfo.self.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        // cast skill when land
        if (skillEffect.finishedCastFx != null)
        {
            // add effect of cast
            fxCast = ADPoolManager.instance.GetPooledObject("Transformer cast");
            fxCast.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.05f, 0);
            fxCast.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fxCast, 1);
        }
        // The transformer instance is created once, parented to the caster, and reused on later
        // casts.
        if (transformer == null)
        {
            transformer = Instantiate(transformerPrefab);
            transformer.transform.SetParent(actTargetInfo.self.transform);
        }
        selfController.Character.ChangeCharacterModel(transformer.GetComponent<CharacterTransform>());

        selfController.IsTransformer = true;
        ShowWeapon(false);
        // update target atk range and speed
        oldAtkRange = selfController.Character.totalAttr.atkRange;
        oldAtkSpeed = selfController.Character.totalAttr.atkSpeed;
        oldAtkDamage = selfController.Character.totalAttr.atkDamage;

        // set attr boonus
        selfController.Character.totalAttr.atkRange += increaseAtkRange;
        // The attack-speed bonus is a percentage of the weapon's base speed, or of the no-weapon
        // base speed: 10 percent of 1.5 adds 0.15.
        if (selfController.Character.currWeapon != null)
        {
            selfController.Character.totalAttr.atkSpeed += increaseAtkSpeed / 100 * selfController.Character.currWeapon.baseStat.atkSpeed;
        }
        else
        {
            selfController.Character.totalAttr.atkSpeed += increaseAtkSpeed / 100 * selfController.Character.baseAtkSpeedNoWeapon;
        }
        // Damage grows by increaseSplashDamage percent of its current value, so 50 percent of 80
        // adds 40.
        selfController.Character.totalAttr.atkDamage += increaseSplashDamage / 100 * selfController.Character.totalAttr.atkDamage;
        // splashDamageRadius is set here and not reset at the revert below.
        selfController.splashDamageRadius = splashDamageRadius;

        // update distance attack
        selfController.interactDistanceMin = selfController.Character.totalAttr.atkRange * selfController.Character.totalAttr.atkRange;

        // delay time with animation followed
        yield return new WaitForSeconds(duration);

        // reset everything
        if (skillEffect.finishedCastFx != null)
        {
            // add effect of cast
            fxCast = ADPoolManager.instance.GetPooledObject("Transformer cast");
            fxCast.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.05f, 0);
            fxCast.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fxCast, 1);
        }

        selfController.IsTransformer = false;
        selfController.Character.totalAttr.atkRange = oldAtkRange;
        selfController.Character.totalAttr.atkSpeed = oldAtkSpeed;
        selfController.Character.totalAttr.atkDamage = oldAtkDamage;
        // update distance attack
        selfController.interactDistanceMin = selfController.Character.totalAttr.atkRange * selfController.Character.totalAttr.atkRange;

        // The animator state, the Ability parameter, the animator speed and the weapon visibility
        // are captured before the model swap. TryResumeAnimation then continues the current
        // animation on the restored model.
        AnimatorStateInfo currentState = selfController.AniCtrl.animator.GetCurrentAnimatorStateInfo(0);
        CharacterAnimCtrl.ParameterSnapshot[] currentAnimParams = new CharacterAnimCtrl.ParameterSnapshot[]{
                                                    new CharacterAnimCtrl.ParameterSnapshot(AnimatorControllerParameterType.Int, Animator.StringToHash("Ability"), selfController.AniCtrl.animator.GetInteger("Ability"))
                                                };
        float currentAnimSpeed = selfController.AniCtrl.animator.speed;
        bool weaponIsActive = selfController.Character.IsWeaponModelActive();

        selfController.Character.ChangeCharacterModel(selfModel.GetComponent<CharacterTransform>());
        selfController.Character.InitWeapon();

        // Weapons stay hidden when the skill now running has isWeaponModelDeactive set.
        ShowWeapon(selfController.currSkill == null || !selfController.currSkill.isWeaponModelDeactive);

        selfController.AniCtrl.TryResumeAnimation(currentState, currentAnimSpeed, currentAnimParams);
    }

    /// <summary>
    /// Only the attached weapon objects are toggled, and only while a weapon is equipped.
    /// </summary>
    private void ShowWeapon(bool show)
    {
        if (selfController.Character.currWeapon != null)
        {
            for (int i = 0; i < selfController.Character.listWeaponAttached.Count; i++)
            {
                selfController.Character.listWeaponAttached[i].SetActive(show);
            }
        }
    }

    /// <summary>
    /// true returns the caster to NavMesh control with a trigger collider and no rigidbody gravity;
    /// false hands it to physics for the leap.
    /// </summary>
    private void SetNavigation(bool navi)
    {
        selfController.GetComponent<BoxCollider>().isTrigger = navi;
        selfController.Navigation.agent.enabled = navi;
        selfController.GetComponent<Rigidbody>().useGravity = !navi;
    }
}
