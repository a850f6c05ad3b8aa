/*
 * Frost projectile that bounces between nearby enemies: on its first hit it collects living
 * targets within range of the victim, then after each hit picks another at random until noOfHit
 * bounces are spent or too few targets remain. Damage is applied in its own LateUpdate after
 * OnCollideTarget, to the object just reached or, on a block, to the owner. Init resets the chain
 * state (listTarget search flag, currentCount, deflect flag), and DoDestroy ends the chain by
 * setting isCollidedTarget and destroying the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChainFrostProjectile : BaseProjectile
{
    [HideInInspector]
    public int noOfHit;
    /// <summary>
    /// Bounces counted so far; compared with noOfHit in OnCollideTarget.
    /// </summary>
    private int currentCount = 0;
    public List<GameObject> listTarget = new List<GameObject>();
    /// <summary>
    /// Lets the target search run only on the first hit after Init, so later bounces keep the same
    /// list.
    /// </summary>
    bool triggerFindTarget = true;

    public ParticleSystem[] particlesDisableOnCollide;

    public override void Init(ActionTargetInfo actTargetInfo)
    {
        speed = originalSpeed;
        owner = actTargetInfo.self;
        target = actTargetInfo.targeted;
        if (owner.GetComponent<BaseController>().IsSlowTime)
            speed -= owner.GetComponent<BaseController>().slowProjectile / 100f * speed;

        targetDirection = target
            ? (target.transform.position - actTargetInfo.self.transform.position).normalized
            : Vector3.zero;
        isCollidedTarget = false;
        triggerFindTarget = true;
        // TotalDamage is not recomputed from the owner here, so it keeps whatever value it already
        // holds.
        currentCount = 0;

        isDeflect = false;
    }

    protected override void LateUpdate()
    {
        if (target != null && !isCollidedTarget)
        {
            var d = transform.position - target.transform.position;

            // The !isDeflect term means that once a block sends the shot back, no further contact
            // is detected and it only keeps homing toward the owner.
            if (Mathf.Abs(d.sqrMagnitude) <= maxDistanceCollide && !isDeflect)
            {
                // Captured before OnCollideTarget because a bounce replaces target with the next
                // victim, while damage must go to the one just reached.
                var hitTarget = target;
                OnCollideTarget();
                // A blocked shot deals its reduced damage to the owner.
                if (isDeflect)
                    hitTarget = target;

                ActionTargetInfo actInfo = new ActionTargetInfo();
                actInfo.self = hitTarget;
                actInfo.selfTargetedBy = owner;

                BaseAction actToExes = null;

                // Same choice as the base: skill casts build an ability HitInfo from TotalDamage,
                // normal attacks reuse normalHitInfo and deal nothing when it is null.
                if (useFromSkill)
                {
                    actToExes = hitTarget.GetComponent<Interactable>()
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
                    actToExes = hitTarget.GetComponent<Interactable>()
                        .onGetHit.Find(r => r is GetNormalHitAction);
                    if (normalHitInfo != null)
                    {
                        var hit = normalHitInfo;
                        hit.isProjectileDmg = true;
                        var ownerChar = owner.GetComponent<BaseCharacter>();
                        if (ownerChar)
                            hit.rangeProjectile = ownerChar.totalAttr.atkRange;
                        GameController.ExecuteActions(actToExes, actInfo, null, 0, hit);
                    }
                }
            }

            // After a bounce this moves toward the new target; once DoDestroy sets
            // isCollidedTarget, the whole block stops running.
            UpdateMovement();
        }
    }

    protected override void OnCollideTarget()
    {
        if (!target.GetComponent<BaseController>().IsDeflect)
        {
            if (triggerFindTarget)
            {
                // Searched around the first victim, so that victim is itself in the list when it
                // qualifies.
                listTarget = FindTargetsAround(target.transform.position);
                triggerFindTarget = false;
            }
            isDeflect = false;
            if (hitSoundClip != null)
                SfxController.Sound.PlayOneShotReplay(hitSoundClip);
            if (collideFx != null && !target.GetComponent<BaseController>().Character.IsDied)
            {
                var fx = Instantiate(collideFx);
                fx.transform.position = target.transform.position + new Vector3(0, 1, 0);
                fx.SetActive(true);
                Destroy(fx, 1f);
            }
            // With no second candidate, the chain ends at the first hit.
            if (listTarget == null || listTarget.Count <= 1)
            {
                DoDestroy();
            }
            else
            {
                currentCount++;
                // Counting from the first hit, noOfHit 3 lets collisions 1 to 3 bounce and the
                // fourth end the chain, and LateUpdate still deals damage for that fourth contact.
                if (currentCount > noOfHit)
                {
                    DoDestroy();
                }
                else
                {
                    // Ends the chain when exactly one listed target is still alive; a new target
                    // is still drawn below in the same call.
                    if (CountNumberTargetAlive() == 1)
                    {
                        DoDestroy();
                    }
                    target = RandomExcept(target);
                    
                }
            }
        }
        else
        {
            target.GetComponent<BaseController>().AniCtrl.animator.SetTrigger("BlockGetHitTrigger");
            ManualSingletonMono<SGHUDTextManager>.Instance.AddText("       Blocked",
                target.transform, HUDTextType.Block, .7f);

            isDeflect = true;
            // Truncated percentage: deflectDamageDeal 40 on 12 damage gives (int)4.8 = 4.
            TotalDamage = (int)((target.GetComponent<BaseController>().deflectDamageDeal / 100f) * TotalDamage);
            target = owner;
        }
    }

    protected override void DoDestroy()
    {
        // Marks the chain as finished so LateUpdate no longer processes contacts or movement.
        isCollidedTarget = true;
        if (particlesDisableOnCollide != null)
        {
            for (int i = 0; i < particlesDisableOnCollide.Length; i++)
            {
                particlesDisableOnCollide[i].Stop();
            }
        }
        Destroy(gameObject);
    }

    protected override void UpdateMovement()
    {

        transform.position = Vector3.MoveTowards(
            transform.position,
            target.transform.position + new Vector3(0, 1, 0),
            speed * Time.deltaTime);
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    public List<GameObject> FindTargetsAround(Vector3 pos)
    {
        // Starts the cast 1000 units above and sweeps 2000 down with radius range, so anything
        // within range horizontally and up to about 1000 units above or below is found.
        pos.y += 1000f;
        RaycastHit[] col = Physics.SphereCastAll(pos, range, Vector3.down, 2000f);
        // Returns null when the cast hits nothing and an empty list when it hits only excluded
        // objects; OnCollideTarget treats both as no chain.
        if (col.Length > 0)
        {
            List<GameObject> listTarget = new List<GameObject>();
            for (int i = 0; i < col.Length; i++)
            {
                // Skeletons count only when their tagOwner differs from the owner's tag; any
                // accepted collider must also carry a BaseCharacter.
                if (col[i].collider.tag == "Player" || col[i].collider.tag == "Enemy" ||
                    (col[i].collider.tag == "Skeleton" && col[i].collider.GetComponent<BaseController>().tagOwner != owner.tag))
                {
                    if (col[i].collider.gameObject != owner && col[i].collider.tag != owner.tag)
                    {
                        var character = col[i].collider.GetComponent<BaseCharacter>();
                        // The Contains check keeps entries distinct, which RandomExcept depends
                        // on.
                        if (!listTarget.Contains(col[i].collider.gameObject) && character.canBeTargeted
                            && !character.IsRevive && !character.IsDied)
                        {
                            listTarget.Add(col[i].collider.gameObject);
                        }
                    }
                }

            }

            return listTarget;
        }
        return null;
    }
    public GameObject RandomExcept(GameObject currentTarget)
    {
        GameObject newTarget = null;
        do
        {
            // Integer Random.Range excludes the upper bound, so indices run from 0 to Count-1; the
            // loop ends because the caller only calls this when the list holds more than one
            // distinct object.
            newTarget = listTarget[Random.Range(0, listTarget.Count)];
        }
        while (newTarget == currentTarget);

        return newTarget;
    }

    public int CountNumberTargetAlive()
    {
        int values = 0;
        for (int i = 0; i < listTarget.Count; i++)
        {
            // Destroyed entries compare equal to null in Unity and are skipped.
            if (listTarget[i] != null)
            {
                if (!listTarget[i].GetComponent<BaseCharacter>().IsDied)
                {
                    values += 1;
                }
            }
        }

        return values;
    }
}
