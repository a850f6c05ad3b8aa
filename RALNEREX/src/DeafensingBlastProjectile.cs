/*
 * Straight-flying blast that passes through colliders, hitting each eligible object once through
 * OnTriggerEnter rather than the base distance check, and is destroyed timeDestroy seconds after
 * Init. A hit applies ability damage and runs Delay on the victim, which takes it out of
 * navigation and gives it a solid collider for duration seconds before restoring it. A deflecting
 * victim instead turns the blast, cuts its damage and takes ownership of it, so the original
 * caster becomes a valid victim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeafensingBlastProjectile : BaseProjectile
{
    public ParticleSystem[] particlesDisableOnCollide;
    [HideInInspector] public float duration;
    /// <summary>
    /// Objects already handled; an object is added before the remaining checks, so even one that
    /// was skipped is never reconsidered.
    /// </summary>
    private List<GameObject> listColider = new List<GameObject>();
    public override void Init(ActionTargetInfo actTargetInfo)
    {
        speed = originalSpeed;
        owner = actTargetInfo.self;
        target = actTargetInfo.targeted;
        if (owner.GetComponent<BaseController>().IsSlowTime)
            speed -= owner.GetComponent<BaseController>().slowProjectile / 100f * speed;

        // Only checked for being non-zero in UpdateMovement; the actual travel follows
        // transform.forward.
        targetDirection = (transform.forward - transform.position).normalized;

        isCollidedTarget = false;
        if (owner.GetComponent<BaseCharacter>())
        {
            TotalDamage = Mathf.CeilToInt(owner.GetComponent<BaseCharacter>().totalAttr.atkDamage);
        }

        isDeflect = false;
        // The lifetime timer starts at Init, so the blast is destroyed timeDestroy seconds later
        // whether or not it hit anything.
        Destroy(gameObject, timeDestroy);
    }

    protected override void DoDestroy()
    {
    }

    protected override void UpdateMovement()
    {
        if (isDeflect == false)
        {
            if (targetDirection != Vector3.zero)
                transform.position += transform.forward * speed * Time.deltaTime;
        }
        else
        {
            if (targetDirection != Vector3.zero)
                transform.position -= transform.forward * speed * Time.deltaTime;
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    protected override void LateUpdate()
    {
        // Replaces the base LateUpdate entirely, so there is no distance test and no
        // isCollidedTarget gate; hits come only from triggers.
        UpdateMovement();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Skeletons are hit when their tagOwner differs from the owner's tag; any other object is
        // hit when its own tag differs from the owner's tag.
        if ((other.tag == "Skeleton" && other.GetComponent<BaseController>().tagOwner != owner.tag) ||
            (other.tag != owner.tag && other.tag != "Skeleton"))
        {
            if (!listColider.Contains(other.gameObject) && other.gameObject != owner)
            {
                listColider.Add(other.gameObject);
                if (other != null && other.gameObject.GetComponent<BaseController>() != null)
                {
                    var _target = other.gameObject.GetComponent<BaseController>();
                    if (!_target.IsDeflect)
                    {
                        // Victims already under the blast, or not targetable, take no damage and
                        // are not stopped.
                        if (!_target.IsDeafensingBlast&& _target.Character.canBeTargeted)
                        {
                            isDeflect = false;
                            if (collideFx != null && !target.GetComponent<BaseController>().Character.IsDied)
                            {
                                var fx = Instantiate(collideFx);
                                fx.transform.position = other.transform.position + new Vector3(0, 1, 0);
                                fx.SetActive(true);
                                Destroy(fx, 2.5f);
                            }

                            BaseAction actToExes = other.GetComponent<Interactable>()
                                .onGetHit.Find(r => r is GetHitAction);
                            ActionTargetInfo actInfo = new ActionTargetInfo();
                            actInfo.self = other.gameObject;

                            // Uses _totalDamage directly, the same value the TotalDamage property
                            // returns.
                            GameController.ExecuteActions(actToExes, actInfo, new HitInfo
                            {
                                damage = (int)_totalDamage,
                                isAbilityDmg = true,
                                isProjectileDmg = true,
                                rangeProjectile = range,
                            });
                            // The coroutine runs on the victim, so the restore step still runs
                            // after this projectile is destroyed.
                            _target.StartCoroutine(Delay(other.gameObject, duration));
                            if (hitSoundClip != null)
                                SfxController.Sound.PlayOneShotReplay(hitSoundClip);

                            // Stops the trail particles on the first damaging hit, while the blast
                            // itself keeps flying.
                            if (particlesDisableOnCollide != null)
                            {
                                for (int i = 0; i < particlesDisableOnCollide.Length; i++)
                                {
                                    particlesDisableOnCollide[i].Stop();
                                }
                            }
                        }
                    }
                    else
                    {
                        _target.AniCtrl.animator.SetTrigger("BlockGetHitTrigger");
                        ManualSingletonMono<SGHUDTextManager>.Instance.AddText("       Blocked",
                            other.transform, HUDTextType.Block, .7f);

                        var targetT = owner.transform;
                        var targetDir = targetT.position - other.transform.position;
                        float step = 5f * Time.deltaTime;
                        Vector3 newDir = Vector3.RotateTowards(other.transform.forward, targetDir, step, 0.0f);

                        // Faces from the blocker's forward toward the caster, turning at most 5
                        // rad per second; while isDeflect is set, UpdateMovement moves it against
                        // this new forward.
                        transform.rotation = Quaternion.LookRotation(newDir);

                        isDeflect = true;
                        // Truncated percentage: deflectDamageDeal 50 on 9 damage gives (int)4.5 =
                        // 4.
                        TotalDamage = (int)((_target.deflectDamageDeal / 100f) * TotalDamage);
                        var temp = other.gameObject;
                        target = owner;
                        // Swapping makes the blocker the owner, so the tag test above now uses the
                        // blocker's tag.
                        owner = temp;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs on the victim's controller; the setup happens at once and the restore after time
    /// seconds.
    /// </summary>
    IEnumerator Delay(GameObject other, float time)
    {
       
        var targetController =other.GetComponent<BaseController>();
        targetController.IsDeafensingBlast = true;
        targetController.triggerDeafensingBlast = true;
        targetController.IsAttacking = false;
        targetController.Navigation.Stop();
        // Turning off the trigger and the NavMesh agent leaves the victim as a solid collider
        // outside navigation while blasted.
        other.GetComponent<BoxCollider>().isTrigger = false;
        targetController.Navigation.agent.enabled = false;

        yield return new WaitForSeconds(time);

        // Skips the restore when the victim was destroyed during the wait; Unity's null check
        // covers destroyed objects.
        if (other != null)
        {
            targetController.IsDeafensingBlast = false;
            targetController.Navigation.Stop();
            // Only a grounded victim gets its agent and trigger collider back, with velocities
            // zeroed; one still airborne has gravity turned on instead.
            if (targetController.IsOnFloor())
            {
                targetController.Navigation.agent.enabled = true;
                other.GetComponent<BoxCollider>().isTrigger = true;

                other.GetComponent<Rigidbody>().velocity = Vector3.zero;
                other.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            }
            else
            {
                other.GetComponent<Rigidbody>().useGravity = true;
            }
        }
    }
}
