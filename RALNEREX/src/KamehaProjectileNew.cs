/*
 * Flies toward a point fixed at launch and resolves each first contact in OnTriggerEnter. Init
 * resets speed, damage and the hit list, and places a pooled glow effect. A struck controller that
 * is not deflecting takes damage through its GetHitAction, and the projectile deactivates 1.5 s
 * later. A deflecting controller blocks instead: the damage is scaled, owner and target swap, and
 * the projectile heads back toward the caster. Movement runs in LateUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

public class KamehaProjectileNew : BaseProjectile
{
    public ParticleSystem[] particlesDisableOnCollide;
    public GameObject performFx;
    GameObject fx;
    GameObject fxDeflect;
    private List<GameObject> listColider = new List<GameObject>();
    /// <summary>
    /// Position captured in Init and again on deflection; movement aims here, so the path does not
    /// follow a target that moves after launch.
    /// </summary>
    private Vector3 targetBackup;
    public override void Init(ActionTargetInfo actTargetInfo)
    {
        // Starting from originalSpeed keeps a slow-time cut from an earlier launch from being
        // applied twice.
        speed = originalSpeed;
        owner = actTargetInfo.self;
        target = actTargetInfo.targeted;
        targetBackup = target.transform.position;
        if (owner.GetComponent<BaseController>().IsSlowTime)
        {
            // slowProjectile is a percent cut: originalSpeed 20 at 25 gives 20 - 0.25 * 20 = 15.
            speed = speed - (((owner.GetComponent<BaseController>().slowProjectile) / 100f) * speed);
        }
        targetDirection = target ? (target.transform.position - actTargetInfo.self.transform.position).normalized : Vector3.zero;
        isCollidedTarget = false;
       
        if(owner.GetComponent<BaseCharacter>())
        {
            // atkDamage is rounded up, so 44.2 becomes 45; without a BaseCharacter, TotalDamage
            // keeps its previous value.
            TotalDamage = Mathf.CeilToInt(owner.GetComponent<BaseCharacter>().totalAttr.atkDamage);
        }

        if (performFx != null)
        {
            // performFx only gates spawning; the effect used is the pooled "Glow kameha" object,
            // placed at the projectile and deactivated after 0.3 s.
            fx = ADPoolManager.instance.GetPooledObject("Glow kameha");
            fx.transform.position = transform.position;
            fx.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(fx, 0.3f);
            
        }

        Transform rotateTarget = actTargetInfo.targeted.transform;
        Vector3 m_TargetDir = rotateTarget.position - actTargetInfo.self.transform.position;
        // The step size is equal to speed times frame time.
        float m_MyStep = 5 * Time.deltaTime;
        // The glow turns from the caster's forward toward the target by at most 5 * deltaTime
        // radians, so it points only partly at a target at a wider angle.
        Vector3 m_NewDir = Vector3.RotateTowards(actTargetInfo.self.transform.forward, m_TargetDir, m_MyStep, 0.0F);
        if (fx != null)
        {
            fx.transform.rotation = Quaternion.LookRotation(m_NewDir);
        }

        // A Skeleton target is replaced by the object tagged with its tagOwner; the hit effect's
        // check then uses that object.
        if (target.tag == "Skeleton")
        {
            target = GameObject.FindGameObjectWithTag(target.GetComponent<BaseController>().tagOwner);
        }
        listColider.Clear();
    }
    protected override void DoDestroy()
    {
    }
    protected override void UpdateMovement()
    {
        // Destination is targetBackup + (0, 1.5, 0) + 50 * targetDirection. For a target at (10,
        // 0, 0) hit from the origin, that is (60, 1.5, 0). MoveTowards caps each frame's step at
        // speed * deltaTime and stops on arrival.
        transform.position = Vector3.MoveTowards(transform.position, targetBackup + new Vector3(0, 1.5f, 0) + targetDirection * 50, speed * Time.deltaTime);
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();

    }
    protected override void LateUpdate()
    {
        UpdateMovement();
    }
    private void OnTriggerEnter(Collider other)
    {
        // Skeletons are judged by their controller's tagOwner and every other collider by its own
        // tag, each against the current owner's tag.
        if (other.tag == "Skeleton" && other.GetComponent<BaseController>().tagOwner != owner.tag || other.tag != owner.tag && other.tag != "Skeleton")
        {
            // Recording before resolving means an object resolves at most once per launch, even if
            // it re-enters the trigger.
            if (!listColider.Contains(other.gameObject) && other.gameObject != owner)
            {
                listColider.Add(other.gameObject);
                if (other != null && other.gameObject.GetComponent<BaseController>() != null)
                {

                    if (!other.gameObject.GetComponent<BaseController>().IsDeflect)
                    {
                        isDeflect = false;
                        if (collideFx != null && !target.GetComponent<BaseController>().Character.IsDied)
                        {
                            GameObject temp = ADPoolManager.instance.GetPooledObject("Kamehameha hit");
                            temp.transform.position = (other).transform.position + new Vector3(0f, 1f, 0f);
                            temp.SetActive(true);
                            ADPoolManager.instance.InactiveAfterFunc(temp, 2.5f);
                        }
                        // Damage runs through the struck object's first GetHitAction, with flags
                        // marking it as ability and projectile damage that carries this range.
                        BaseAction tempAct = other.GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);
                        ActionTargetInfo m_actTargetInfo = new ActionTargetInfo();
                        m_actTargetInfo.self = other.gameObject;
                        GameController.ExecuteActions(tempAct, m_actTargetInfo, new HitInfo { damage = _totalDamage, isAbilityDmg = true, isProjectileDmg = true, rangeProjectile = this.range });
                        
                        if (hitSoundClip != null)
                        {
                            SfxController.Sound.PlayOneShotReplay(hitSoundClip);
                        }
                        // Particles stop at once, but the object stays active for 1.5 s, keeps
                        // moving and can still trigger on new colliders.
                        if (particlesDisableOnCollide != null)
                        {
                            for (int i = 0; i < particlesDisableOnCollide.Length; i++)
                            {
                                particlesDisableOnCollide[i].Stop();
                            }
                        }
                        ADPoolManager.instance.InactiveAfterFunc(this.gameObject, 1.5f);
                    }
                    else
                    {
                        other.gameObject.GetComponent<BaseController>().AniCtrl.animator.SetTrigger("BlockGetHitTrigger");
                        ManualSingletonMono<SGHUDTextManager>.Instance.AddText("       Blocked", other.transform, HUDTextType.Block, .7f);
                        if (fx != null)
                        {
                            fx.SetActive(false);
                        }
                        
                        
                        Transform rotateTarget = owner.transform;
                        Vector3 m_TargetDir = rotateTarget.position - other.transform.position;
                        // The step size is equal to speed times frame time.
                        float m_MyStep = 5 * Time.deltaTime;
                        Vector3 m_NewDir = Vector3.RotateTowards(other.transform.forward, m_TargetDir, m_MyStep, 0.0F);
                        transform.rotation = Quaternion.LookRotation(m_NewDir);

                        isDeflect = true;
                        // Reflected damage is the deflector's deflectDamageDeal percent, truncated,
                        // e.g. 45 damage at 50 gives 22.
                        TotalDamage = (int)(((other.GetComponent<BaseController>().deflectDamageDeal)/100f) * (TotalDamage));
                        // The deflector becomes the owner and the caster the target, so the hit rule
                        // now accepts the original caster. The deflector stays in the list and
                        // cannot be hit by its own reflection.
                        target = owner;
                        owner = other.gameObject;
                        // Movement now aims at the caster's current position. Flipping
                        // targetDirection places the overshoot point 50 units past the caster on
                        // the return leg.
                        targetBackup = target.transform.position;
                        targetDirection *= -1;
                    }
                }
            }
        }
    }
}
