/*
 * A projectile that flies to a scattered point near its target, damaging and pushing back the
 * first hostile body it passes through, unless that body is deflecting and sends it back. Init
 * resets per-flight state, sets speed, damage and the aim point, and may spawn a short-lived
 * launch effect. LateUpdate then moves the object each frame through UpdateMovement.
 * OnTriggerEnter filters colliders by tag and either applies a hit and pushback or, on a deflect,
 * swaps owner and target and re-aims at the caster. A hit or reaching the aim point ends the
 * flight by deactivating the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarsongProjectile : BaseProjectile
{
    [HideInInspector]
    public float pushbackDistance;

    public ParticleSystem[] particlesDisableOnCollide;

    public GameObject performFx;
    private GameObject fx;
    private GameObject fxDeflect;

    private Vector3 targetBackup;

    [HideInInspector]
    public float radius;
    /// <summary>
    /// Guards the arrival effect in UpdateMovement so it plays at most once per flight. A body hit
    /// clears it too.
    /// </summary>
    private bool triggerEffect = true;

    /// <summary>
    /// Objects already handled during this flight. Each collider is processed at most once, and
    /// Init empties the list before the next flight.
    /// </summary>
    private List<GameObject> listColider = new List<GameObject>();

    public override void Init(ActionTargetInfo actTargetInfo)
    {
        speed = originalSpeed;
        owner = actTargetInfo.self;
        target = actTargetInfo.targeted;

        targetBackup = target.transform.position;
        // Scatters the aim point by up to radius on x and z and keeps the target's height. With
        // radius 1.5 and a target at (4, 0, 4), the point lands in x 2.5..5.5, z 2.5..5.5.
        targetBackup = new Vector3(targetBackup.x + Random.Range(-radius, radius), targetBackup.y, targetBackup.z + Random.Range(-radius, radius));

        if (owner.GetComponent<BaseController>().IsSlowTime)
        {
            // Under slow time, speed drops by slowProjectile percent. For example, speed 20 with
            // slowProjectile 25 becomes 15 when the division is done in floating point.
            speed -= (owner.GetComponent<BaseController>().slowProjectile / 100) * speed;
        }
        targetDirection = target ? (target.transform.position - actTargetInfo.self.transform.position).normalized : Vector3.zero;

        isCollidedTarget = false;

        if (owner.GetComponent<BaseCharacter>())
        {
            TotalDamage = Mathf.CeilToInt(owner.GetComponent<BaseCharacter>().totalAttr.atkDamage);
        }

        if (performFx != null)
        {
            fx = Instantiate(performFx);

            fx.transform.position = transform.position;

            Destroy(fx, 0.3f);

            // Turns the caster's forward toward the target by at most 5 × deltaTime radians, with
            // no change in length, and faces the launch effect along the result.
            var lookPos = actTargetInfo.targeted.transform.transform.position - actTargetInfo.self.transform.position;
            var deltaTime = 5f * Time.deltaTime;
            var rotation = Vector3.RotateTowards(actTargetInfo.self.transform.forward, lookPos, deltaTime, 0f);

            fx.transform.rotation = Quaternion.LookRotation(rotation);
        }

        // This retarget comes after the aim point and direction are set. The shot still flies to
        // the scattered point near the skeleton, while target becomes the first object tagged with
        // the skeleton's tagOwner.
        if (target.tag == "Skeleton")
        {
            target = GameObject.FindGameObjectWithTag(target.GetComponent<BaseController>().tagOwner);
        }

        triggerEffect = true;
        listColider.Clear();
    }

    protected override void DoDestroy()
    {

    }

    protected override void UpdateMovement()
    {
        // Moves toward the fixed aim point rather than the live target, covering at most speed ×
        // deltaTime per frame.
        transform.position = Vector3.MoveTowards(transform.position, targetBackup, speed * Time.deltaTime);

        // Arriving within 0.3 units of the aim point ends the flight with the hit sound and a
        // pooled hit effect released after 2.5 seconds. triggerEffect keeps this from repeating.
        if(Vector3.Distance(transform.position, targetBackup) < 0.3f && triggerEffect)
        {
            triggerEffect = false;

            if (hitSoundClip != null)
            {
                SfxController.Sound.PlayOneShotReplay(hitSoundClip);
            }

            if (collideFx != null)
            {
                GameObject fxHit = ADPoolManager.instance.GetPooledObject("Warsong hit");
                fxHit.transform.position = transform.position + new Vector3(0, 1f, 0); 
                fxHit.SetActive(true);
                ADPoolManager.instance.InactiveAfterFunc(fxHit, 2.5f);
            }

            gameObject.SetActive(false);
        }
        
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
    /// <summary>
    /// Movement is driven from LateUpdate here, so each rendered frame moves the projectile once,
    /// after the frame's Update calls.
    /// </summary>
    protected override void LateUpdate()
    {
        UpdateMovement();
    }

    private void OnTriggerEnter(Collider other)
    {
        // && binds tighter than ||. The collider passes when it is a skeleton whose tagOwner
        // differs from the owner's tag, or when it is neither a skeleton nor tagged like the
        // owner.
        if (other.tag == "Skeleton" && other.GetComponent<BaseController>().tagOwner != owner.tag
            || other.tag != owner.tag && other.tag != "Skeleton")
        {
            // The owner is excluded. The collider is recorded before any further check, so one
            // without a BaseController is also ignored on later overlaps.
            if (listColider.Contains(other.gameObject) == false && other.gameObject != owner)
            {
                listColider.Add(other.gameObject);
                if (other != null && other.gameObject.GetComponent<BaseController>() != null)
                {
                    if (!other.gameObject.GetComponent<BaseController>().IsDeflect)
                    {
                        // Clearing triggerEffect stops the arrival branch in UpdateMovement from
                        // also firing for this flight.
                        triggerEffect = false;

                        isDeflect = false;
                        if (collideFx != null && target.GetComponent<BaseController>().Character.IsDied == false)
                        {
                            GameObject fxHit = ADPoolManager.instance.GetPooledObject("Ragingblast hit");
                            fxHit.transform.position = other.transform.position + new Vector3(0, 1f, 0); 
                            fxHit.SetActive(true);
                            ADPoolManager.instance.InactiveAfterFunc(fxHit, 2.5f);
                        }


                        // The hit goes through the struck object's first GetHitAction, with a new
                        // ActionTargetInfo whose self is that object. It carries the stored
                        // damage, flagged as ability and projectile damage, along with this
                        // projectile's range.
                        var actionPerformHit = other.GetComponent<Interactable>().onGetHit.Find(r => (r is GetHitAction)) as GetHitAction;
                        var actTargetInfoCopy = new ActionTargetInfo();
                        actTargetInfoCopy.self = other.gameObject;
                        GameController.ExecuteActions(actionPerformHit, actTargetInfoCopy, new HitInfo()
                        {
                            damage = _totalDamage,
                            isAbilityDmg = true,
                            isProjectileDmg = true,
                            rangeProjectile = range
                        });
                        if (hitSoundClip != null)
                        {
                            SfxController.Sound.PlayOneShotReplay(hitSoundClip);
                        }

                        // Pushback comes after the damage call and uses the pushBack attribute of
                        // Owner's BaseCharacter.
                        other.GetComponent<BaseController>().ForcePushback(Owner.GetComponent<BaseCharacter>().totalAttr.pushBack);
                        

                        if (particlesDisableOnCollide != null)
                        {
                            for (int i = 0; i < particlesDisableOnCollide.Length; i++)
                            {
                                particlesDisableOnCollide[i].Stop();
                            }
                        }

                        gameObject.SetActive(false);
                    }
                    else
                    {
                        // Deflect branch: the blocker plays its block animation and shows
                        // "Blocked" text, and the launch effect is hidden.
                        other.gameObject.GetComponent<BaseController>().AniCtrl.animator.SetTrigger("BlockGetHitTrigger");
                        ManualSingletonMono<SGHUDTextManager>.Instance.AddText("       Blocked",
                                                                                    other.transform, HUDTextType.Block, 0.7f);

                        if (fx != null)
                            fx.SetActive(false);

                        // Turns from the deflector's forward toward the caster by at most 5 ×
                        // deltaTime radians, about 0.083 radians (4.8 degrees) at 60 frames per
                        // second. This sets only the facing, because movement follows
                        // targetBackup.
                        var lookPos = owner.transform.position - other.transform.position;
                        var deltaTime = 5f * Time.deltaTime;
                        var rotation = Vector3.RotateTowards(other.transform.forward, lookPos, deltaTime, 0f);

                        transform.rotation = Quaternion.LookRotation(rotation);

                        isDeflect = true;

                        // deflectDamageDeal is read from the deflector, divided by 100 and
                        // multiplied into the current damage. The int cast truncates.
                        TotalDamage = (int)(other.GetComponent<BaseController>().deflectDamageDeal / 100 * TotalDamage);

                        // The deflector becomes the owner and the caster the target, so the tag
                        // check above treats the original caster as hostile. The new aim point
                        // is the caster's position, without scatter.
                        target = owner;
                        owner = other.gameObject;

                        targetBackup = target.transform.position;
                    }
                }
            }
        }
    }

}
