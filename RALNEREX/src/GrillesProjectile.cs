/*
 * Snare projectile that homes on its target and, on a normal hit, plays its "Grilled" animation,
 * stops and clears all of the target's skills and hands itself to the pool manager for
 * deactivation. A pooled hit effect then follows the target in Update. A blocked snare just
 * retargets its owner without changing damage. Update also deactivates the snare when its target
 * is gone or reviving.
 */
using UnityEngine;
using DG.Tweening;

public class GrillesProjectile : BaseProjectile
{
    [SerializeField] private Animator grillAnim;
    /// <summary>
    /// Pooled effect kept after the hit so Update can move it with the target.
    /// </summary>
    private GameObject fx;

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
        // Turned on at every Init so a reused object is visible again.
        gameObject.GetComponent<MeshRenderer>().enabled = true;
    }

    protected override void OnCollideTarget()
    {
        if (!target.GetComponent<BaseController>().IsDeflect)
        {
            isDeflect = false;
            if (hitSoundClip != null)
                SfxController.Sound.PlayOneShotReplay(hitSoundClip);
            if (collideFx != null&& !target.GetComponent<BaseController>().Character.IsDied)
            {
                fx = ADPoolManager.instance.GetPooledObject("Ensnare hit");
                fx.transform.position = target.transform.position + new Vector3(0, 1, 0);
                fx.SetActive(true);
                // Handed back to the pool manager for deactivation after timeDestroy seconds.
                ADPoolManager.instance.InactiveAfterFunc(fx, timeDestroy);
            }

            grillAnim.Play("Grilled");
            target.GetComponent<BaseController>().StopAndClearAllSkill();
            // A delay of 0 hands the snare to the pool manager at once instead of destroying it.
            ADPoolManager.instance.InactiveAfterFunc(this.gameObject, 0);
        }
        else
        {
            target = owner;
            isDeflect = true;
        }
    }
    protected override void DoDestroy()
    {

    }

    protected override void UpdateMovement()
    {
        transform.position = Vector3.MoveTowards(
            transform.position,
            target.transform.position + new Vector3(0, 1, 0), speed * Time.deltaTime);
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    private void Update()
    {
        // The base LateUpdate sets isCollidedTarget after a non-deflected hit, so the effect
        // follows the target only after contact.
        if (isCollidedTarget)
        {
            if (target != null)
            {
                if(fx != null)
                {
                    fx.transform.position = target.transform.position + new Vector3(0, 1, 0);
                }                
            }
            else
            {
                fx.SetActive(false);
                gameObject.SetActive(false);
            }
        }
        if (target != null)
        {
            // A reviving target ends the snare whether or not it has hit yet.
            if (target.GetComponent<BaseController>().Character.IsRevive)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
