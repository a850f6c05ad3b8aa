/*
 * Moves a projectile each frame toward the target captured at Init, detects a hit by squared
 * distance in LateUpdate, and applies damage through the target's Interactable hit actions via
 * GameController.ExecuteActions. Init must run before use: it resets speed from the value stored
 * in Awake, reads owner and target, and takes damage from the owner's attributes. A contact either
 * ends the shot through OnCollideTarget and DoDestroy or, when the target is deflecting, sends it
 * back toward the owner with reduced damage. Subclasses override OnCollideTarget, UpdateMovement
 * and DoDestroy to change how the shot moves and ends.
 */
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

public class BaseProjectile : MonoBehaviour
{
    [HideInInspector] public float range;
    [HideInInspector] public HitInfo normalHitInfo;

    [SerializeField] public GameObject collideFx;
    [HideInInspector] public BaseStatusEffect statusEffectOnHit;
    [SerializeField] protected bool useFromSkill;
    [SerializeField] protected AudioClip hitSoundClip;
    [SerializeField] protected bool isFollowTarget;

    /// <summary>
    /// On a block these two swap roles in effect: target is set to owner, so later proximity checks
    /// and hits are against the shooter.
    /// </summary>
    protected GameObject owner;
    protected GameObject target;
    protected Vector3 targetDirection;
    /// <summary>
    /// Set once a non-deflected hit is processed; it gates both further hits and movement in
    /// LateUpdate.
    /// </summary>
    protected bool isCollidedTarget;
    protected bool isDeflect;

    public float timeDestroy = 1f;
    [HideInInspector] public int TotalDamage
    {
        get { return _totalDamage; }
        set { _totalDamage = value; }
    }
    protected int _totalDamage = 5;
    public float speed = 1f;
    [HideInInspector] public float originalSpeed;

    protected float criticalDamage = .5f;
    public float CriticalDamage
    {
        get { return criticalDamage; }
        set { criticalDamage = value; }
    }
    /// <summary>
    /// Compared with the squared distance, so the default 1 means within one unit and a value of 4
    /// would mean within two.
    /// </summary>
    [SerializeField] protected float maxDistanceCollide = 1f;

    public bool IsFollowTarget
    {
        get { return isFollowTarget; }
        set { isFollowTarget = value; }
    }

    public GameObject Owner { get => owner; set => owner = value; }
    public GameObject Target { get => target; set => target = value; }

    protected virtual void Awake()
    {
        // Captured once so Init can restore the unslowed speed; without it, each Init under slow
        // time would slow the speed reduced by the previous one.
        originalSpeed = speed;
    }

    public virtual void Init(ActionTargetInfo actTargetInfo)
    {
        speed = originalSpeed;
        owner = actTargetInfo.self;
        target = actTargetInfo.targeted;
        tag = actTargetInfo.self.tag;
        // Slow time cuts speed by slowProjectile percent: speed 10 with slowProjectile 30 becomes
        // 10 - 0.3 * 10 = 7.
        if (owner.GetComponent<BaseController>().IsSlowTime)
            speed -= owner.GetComponent<BaseController>().slowProjectile / 100f * speed;

        // With no target the direction stays zero, and UpdateMovement then leaves the projectile
        // where it is.
        targetDirection = target
            ? (target.transform.position - actTargetInfo.self.transform.position).normalized
            : Vector3.zero;
        isCollidedTarget = false;
        if (owner.GetComponent<BaseCharacter>())
        {
            // Damage is rounded up, so atkDamage 12.3 gives 13; an owner without a BaseCharacter
            // leaves TotalDamage at its current value.
            TotalDamage = Mathf.CeilToInt(owner.GetComponent<BaseCharacter>().totalAttr.atkDamage);
        }

        isDeflect = false;
    }

    protected virtual void LateUpdate()
    {
        if (target != null && !isCollidedTarget)
        {
            var d = transform.position - target.transform.position;
            
            if (Mathf.Abs(d.sqrMagnitude) <= maxDistanceCollide)
            {
                // Runs before the damage step so a block can set isDeflect and retarget the owner
                // first; in that case no damage is dealt this frame and the shot turns back.
                OnCollideTarget();

                if (!isDeflect)
                {
                    isCollidedTarget = true;

                    ActionTargetInfo actInfo = new ActionTargetInfo();
                    actInfo.self = target;
                    actInfo.selfTargetedBy = owner;

                    BaseAction actToExes = null;

                    // Skill shots build a new ability HitInfo from TotalDamage and use the
                    // target's GetHitAction; normal attacks reuse normalHitInfo with
                    // GetNormalHitAction and deal nothing when normalHitInfo is null.
                    if (useFromSkill)
                    {
                        actToExes = target.GetComponent<Interactable>()
                            .onGetHit.Find(r => r is GetHitAction);

                        GameController.ExecuteActions(actToExes, actInfo,
                            new HitInfo
                            {
                                damage = TotalDamage,
                                isAbilityDmg = true,
                                isProjectileDmg = true,
                                rangeProjectile = range,
                                statusEffectOnHit = statusEffectOnHit
                            });
                    }
                    else
                    {
                        actToExes = target.GetComponent<Interactable>()
                            .onGetHit.Find(r => r is GetNormalHitAction);
                        if (normalHitInfo != null)
                        {
                            var hit = normalHitInfo;
                            hit.isProjectileDmg = true;
                            var ownerChar = owner.GetComponent<BaseCharacter>();
                            // For a character owner, rangeProjectile takes the owner's current
                            // attack range rather than the range field.
                            if (ownerChar)
                                hit.rangeProjectile = ownerChar.totalAttr.atkRange;
                            GameController.ExecuteActions(actToExes, actInfo, null, 0, hit);
                        }
                    }
                }
            }

            // Movement also runs on the contact frame, and stops once isCollidedTarget is set
            // because the whole block is gated on it.
            UpdateMovement();
        }
    }

    protected virtual void FixedUpdate()
    {
    }

    protected virtual void UpdateMovement()
    {
        // A deflected shot moves back along its original straight-line direction; it does not home
        // onto the owner.
        if (isDeflect == false)
        {
            if(targetDirection!=Vector3.zero)
                transform.position += targetDirection * speed * Time.deltaTime;
        }
        else
        {
            if (targetDirection != Vector3.zero)
                transform.position -= targetDirection * speed * Time.deltaTime;
        }
    }

    /// <summary>
    /// Chooses between a normal hit and a block from the target controller's IsDeflect at the
    /// moment of contact.
    /// </summary>
    protected virtual void OnCollideTarget()
    {
        if (!target.GetComponent<BaseController>().IsDeflect)
        {
            isDeflect = false;
            if (hitSoundClip != null)
                SfxController.Sound.PlayOneShotReplay(hitSoundClip);
            // The effect comes from the pool's "Blood" entry; collideFx only decides whether one
            // appears, and a dead target gets none.
            if (collideFx != null && !target.GetComponent<BaseController>().Character.IsDied)
            {
                var fx = ADPoolManager.instance.GetPooledObject("Blood");
                fx.transform.position = target.transform.position + new Vector3(0, 1, 0);
                fx.SetActive(true);
                ADPoolManager.instance.InactiveAfterFunc(fx, .5f);

            }
            DoDestroy();
        }
        else
        {
            target.GetComponent<BaseController>().AniCtrl.animator.SetTrigger("BlockGetHitTrigger");
            ManualSingletonMono<SGHUDTextManager>.Instance.AddText("       Blocked",
                target.transform, HUDTextType.Block, .7f);

            var targetT = owner.transform;
            var targetDir = targetT.position - target.transform.position;
            // Turns from the blocker's facing toward the shooter by at most 5 radians per second,
            // about 0.083 rad at 60 fps; this only sets orientation, since movement still uses
            // targetDirection.
            float step = 5f * Time.deltaTime;
            Vector3 newDir = Vector3.RotateTowards(target.transform.forward, targetDir, step, 0.0f);

            transform.rotation = Quaternion.LookRotation(newDir);

            isDeflect = true;
            if (normalHitInfo != null)
                normalHitInfo.damage = (int)((target.GetComponent<BaseController>().deflectDamageDeal / 100f)*normalHitInfo.damage);
            TotalDamage = (int)((target.GetComponent<BaseController>().deflectDamageDeal / 100f) * TotalDamage);
            target = owner;
        }
    }

    protected virtual void DoDestroy()
    {
        // The object is deactivated, not destroyed, so it still exists for a later Init.
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
    }
}
