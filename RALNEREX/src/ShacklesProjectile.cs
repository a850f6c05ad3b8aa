/*
 * A projectile that latches onto its target on impact and then deals damage on a repeating timer
 * until it is removed. Init sets speed, owner, target and damage from the caster's attack stat,
 * with no slow-time adjustment. OnCollideTarget attaches the object to the target, shows a pooled
 * effect, applies the on-hit status and starts the TakeDamage coroutine. Update keeps the object
 * and effect on the target and shuts down when the target revives or is destroyed. Interrupt ends
 * the effect early.
 */
using UnityEngine;
using System.Collections;


public class ShacklesProjectile : BaseProjectile
{
    [HideInInspector]
    public GameObject shacklesParent;

    [HideInInspector]
    public float timeTakeDamageDelay;

    private GameObject fx;

    public override void Init(ActionTargetInfo actTargetInfo)
    {
        speed = originalSpeed;
        owner = actTargetInfo.self;
        target = actTargetInfo.targeted;
        targetDirection = target ? (target.transform.position - actTargetInfo.self.transform.position).normalized : Vector3.zero;

        isCollidedTarget = false;

        if (owner.GetComponent<BaseCharacter>())
        {
            TotalDamage = Mathf.CeilToInt(owner.GetComponent<BaseCharacter>().totalAttr.atkDamage);
        }
    }

    protected override void OnCollideTarget()
    {
        if (hitSoundClip != null)
        {
            SfxController.Sound.PlayOneShotReplay(hitSoundClip);
        }

        // Parenting to the target's stomach transform and resetting the local transform makes the
        // projectile ride with the target's model.
        gameObject.transform.SetParent(target.GetComponent<BaseCharacter>().Model.stomachTrans);

        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.transform.localScale = Vector3.one;

        if (target.GetComponent<BaseController>().Character.IsDied == false)
        {
            fx = ADPoolManager.instance.GetPooledObject("Shackles hit");
            fx.transform.position = target.transform.position + new Vector3(0, 1f, 0);

            // The effect faces from the target toward the caster, turned from the target's forward
            // by at most 5 × deltaTime radians.
            var lookPos = owner.transform.position - target.transform.position;
            var deltaTime = 5f * Time.deltaTime;
            var rotation = Vector3.RotateTowards(target.transform.forward, lookPos, deltaTime, 0f);

            fx.transform.rotation = Quaternion.LookRotation(rotation);


            fx.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fx, timeDestroy);
        }

        if (statusEffectOnHit != null && target.GetComponent<BaseController>() != null)
        {
            target.GetComponent<BaseController>().AddState(statusEffectOnHit);
        }

        // The parent object is destroyed after the same timeDestroy that releases the pooled
        // effect.
        Destroy(shacklesParent, timeDestroy);

        // Damage runs on a coroutine, so Interrupt can stop it with StopAllCoroutines.
        StartCoroutine(TakeDamage(timeTakeDamageDelay));
    }
    protected override void DoDestroy()
    {

    }
    public void Interrupt()
    {
        // Removing the status needs a target. The effect and the parent are cleaned up either way.
        if (target != null)
        {
            target.GetComponent<BaseController>().RemoveState(statusEffectOnHit);
        }
        if (fx != null)
        {
            fx.SetActive(false);
        }

        Destroy(shacklesParent);
        StopAllCoroutines();
    }
    protected override void UpdateMovement()
    {
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position + new Vector3(0f, 1f, 0f), speed * Time.deltaTime);
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    private void Update()
    {
        if (isCollidedTarget == true && target != null && fx != null)
        {
            // Once attached, and while the effect exists, both are pinned one unit above the
            // target's pivot every frame.
            Vector3 fxPos = target.transform.position + new Vector3(0f, 1f, 0f); ;
            gameObject.transform.position = fxPos;
            fx.transform.position = fxPos;
        }

        // A revived target releases the shackles. Deactivating the object also halts the damage
        // coroutine, because Unity stops coroutines on inactive objects.
        if (target != null && target.GetComponent<BaseController>().Character.IsRevive == true)
        {
            gameObject.SetActive(false);
        }

        // A destroyed Unity object compares equal to null, so this also catches a target removed
        // while the effect is running.
        if (target == null)
        {
            gameObject.SetActive(false);

            if (fx != null)
            {
                fx.SetActive(false);
            }
        }
    }

    private IEnumerator TakeDamage(float timeDelay)
    {
        // The wait comes before each tick. With a delay of 0.5, damage lands at 0.5, 1.0, 1.5
        // seconds and so on after impact.
        while (this.gameObject.activeInHierarchy && target != null)
        {
            yield return new WaitForSeconds(timeDelay);
            if (target != null)
            {
                var actTargetInfo = new ActionTargetInfo();
                actTargetInfo.self = target;
                actTargetInfo.selfTargetedBy = owner;
                BaseAction actionPerformHit = null;
                // useFromSkill chooses between the target's GetHitAction and its
                // GetNormalHitAction.
                if (useFromSkill)
                    actionPerformHit = target.GetComponent<Interactable>().onGetHit.Find(r => (r is GetHitAction));
                else
                    actionPerformHit = target.GetComponent<Interactable>().onGetHit.Find(r => (r is GetNormalHitAction));

                // A reviving target takes no damage on this tick, but the hit sound below still
                // plays.
                if (!target.GetComponent<BaseController>().Character.IsRevive)
                {
                    GameController.ExecuteActions(actionPerformHit, actTargetInfo, new HitInfo()
                    {
                        damage = this.TotalDamage,
                        isAbilityDmg = true
                    });
                }

                if (hitSoundClip != null)
                {
                    SfxController.Sound.PlayOneShotReplay(hitSoundClip);
                }
            }
        }
    }
}
