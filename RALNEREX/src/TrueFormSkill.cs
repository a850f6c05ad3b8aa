/*
 * A leap-and-transform skill. On perform, the caster is launched forward under heavy global
 * gravity. On landing it swaps to a true-form model, raises max HP by a configured percentage,
 * sets a fist-range attack distance, and turns the skill passive with its cooldown stopped.
 * OnCastingSkill reads the HP percentage for the level and remembers the caster and its original
 * model; JumpFront_Coroutine and OnBeInterrupted both rely on these. isLeaping marks the window in
 * which an interrupt must restore gravity and navigation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class TrueFormSkill : BaseSkill
{
    public GameObject trueFormPrefab;
    public float trueFormAtkRange = 3;
    public float increaseBaseHP = 25;


    GameObject trueForm;

    bool isChangeModel;
    BaseController selfController;
    GameObject fxCast;
    GameObject go;
    BaseController goController;
    Vector3 oldGravity;
    bool isLeaping;

    GameObject selfModel;
    // Load stat defaut for view only
    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
    }

    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();

        var dicStats = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(level);
        BaseStat maxHPPercent = dicStats["maxHPPercent"];
        // The level's maxHPPercent replaces the inspector default.
        increaseBaseHP = maxHPPercent.Value;

        selfController = actTargetInfo.self.GetComponent<BaseController>();
        selfModel = selfController.Character.Model.gameObject;
    }

    protected override void OnPerformSkill()
    {
        StartCoroutine(JumpFront_Coroutine());

    }


    protected override void OnBeInterrupted()
    {
        // stop all func
        if (selfController != null)
        {
            // An interrupt during the 0.8 s leap restores gravity and navigation. After landing
            // the new form stays, except in demo mode, where the original model returns.
            StopAllCoroutines();
            if (isLeaping)
            {
                isLeaping = false;
                Physics.gravity = oldGravity;
                SetNavigation(true);
            }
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
            Vector3 euler = actTargetInfo.self.transform.eulerAngles;
            euler.x = 0;
            euler.z = 0;
            actTargetInfo.self.transform.eulerAngles = euler;
        }
        base.Update();
    }

    private IEnumerator JumpFront_Coroutine()
    {
        oldGravity = Physics.gravity;
        isLeaping = true;
        // The global gravity override is the same as in TransformerSkill and is restored 0.8 s
        // later, or when the skill is interrupted.
        Physics.gravity = new Vector3(0, -50f, 0);
        selfController.GetComponent<BaseController>().Navigation.Stop();
        SetNavigation(false);
        yield return new WaitForSeconds(0.1f);
        selfController.AniCtrl.animator.SetInteger("Jumping", 2);


        Vector3 front = actTargetInfo.self.transform.position + actTargetInfo.self.transform.forward * 2f;
        Vector3 tempVec = new Vector3(front.x, front.y + 5, front.z);
        Vector3 direction = tempVec - actTargetInfo.self.transform.position;

        // The distance to the target is clamped to 2 to 2.2, so range changes the impulse by at
        // most 10 percent. The direction is about 2 forward and 5 up, scaled by 260 to 286.
        float distance = Vector3.Distance(actTargetInfo.self.transform.position, actTargetInfo.targeted.transform.position);
        distance = Mathf.Clamp(distance, 2, 2.2f);
        actTargetInfo.self.GetComponent<Rigidbody>().AddForce(direction * distance * 130, ForceMode.Impulse);

        base.OnPerformSkill();

        yield return new WaitForSeconds(0.7f);
        selfController.AniCtrl.animator.SetInteger("Jumping", 0);
        selfController.AniCtrl.ForceIdle();
        Physics.gravity = oldGravity;
        isLeaping = false;
        SetNavigation(true);
        actTargetInfo.self.GetComponent<Rigidbody>().velocity = Vector3.zero;
        actTargetInfo.self.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        // isChangeModel is set only outside demo mode. In normal play the true-form instance is
        // created once; in demo mode a new one is made on each cast.
        if (!isChangeModel)
        {
            if (!ManualSingletonMono<GameController>.Instance.isDemoAbility)
            {
                isChangeModel = true;
            }
            trueForm = Instantiate(trueFormPrefab);
            trueForm.transform.SetParent(actTargetInfo.self.transform);
            selfController.Character.ChangeCharacterModel(trueForm.GetComponent<CharacterTransform>());
        }

        selfController.IsTrueForm = true;
        ShowWeapon(false);

        // cast skill when land
        if (skillEffect.finishedCastFx != null)
        {
            // add effect of cast
            fxCast = ADPoolManager.instance.GetPooledObject("Trueform cast");
            fxCast.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.05f, 0);
            fxCast.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fxCast, 1);
        }

        // increase HP: baseHP & curHP
        int lifeSteal = (int)(System.Math.Round(increaseBaseHP / 100 * selfController.Character.totalAttr.maxHP));
        selfController.Character.totalAttr.maxHP += lifeSteal;
        selfController.OnLifeSteal(lifeSteal);
        // update distance attack
        selfController.interactDistanceMin = trueFormAtkRange * trueFormAtkRange;

        //change invisible weapon to fist
        selfController.Character.weaponType = WeaponType.Fist;
        // Reloads the animation set for the fist weapon type just assigned.
        selfController.AniCtrl.InitAnimByCurrentWeapon(false);

        // These flags are set only after a completed landing, so an interrupted leap leaves the
        // skill active with its normal cooldown.
        passiveSkill = true;
        stopCoolDown = true;
    }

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
    /// true restores NavMesh control with a trigger collider and no rigidbody gravity; false hands
    /// the caster to physics for the leap.
    /// </summary>
    private void SetNavigation(bool navi)
    {
        selfController.GetComponent<BoxCollider>().isTrigger = navi;
        selfController.Navigation.agent.enabled = navi;
        selfController.GetComponent<Rigidbody>().useGravity = !navi;
    }
}
