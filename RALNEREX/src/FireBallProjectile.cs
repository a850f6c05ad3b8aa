/*
 * Homing fireball that uses the base LateUpdate for contact and damage, and on a normal hit spawns
 * a collision effect, stops its particles and destroys itself. A blocked fireball retargets its
 * owner with damage scaled by the blocker's deflect percentage.
 */
using UnityEngine;

public class FireBallProjectile : BaseProjectile
{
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
        if (owner.GetComponent<BaseCharacter>())
        {
            // Rounded up, so atkDamage 7.2 gives 8.
            TotalDamage = Mathf.CeilToInt(owner.GetComponent<BaseCharacter>().totalAttr.atkDamage);
        }
    }

    protected override void OnCollideTarget()
    {
        if (!target.GetComponent<BaseController>().IsDeflect)
        {
            isDeflect = false;
            if (hitSoundClip != null)
                SfxController.Sound.PlayOneShotReplay(hitSoundClip);
            if (collideFx != null && !target.GetComponent<BaseController>().Character.IsDied)
            {
                var fx = Instantiate(collideFx);
                fx.transform.position = target.transform.position + new Vector3(0, 1, 0);
                fx.SetActive(true);
                Destroy(fx, 2.5f);
            }
            if (particlesDisableOnCollide != null)
            {
                for (int i = 0; i < particlesDisableOnCollide.Length; i++)
                {
                    particlesDisableOnCollide[i].Stop();
                }
            }
            // Destroy is deferred to the end of the frame, so the base LateUpdate still runs its
            // damage step after this call.
            Destroy(gameObject);
            

        }
        else
        {
            target.GetComponent<BaseController>().AniCtrl.animator.SetTrigger("BlockGetHitTrigger");
            ManualSingletonMono<SGHUDTextManager>.Instance.AddText("       Blocked",
                target.transform, HUDTextType.Block, .7f);

            isDeflect = true;
            // Only TotalDamage is scaled here; normalHitInfo keeps its damage.
            TotalDamage = (int)((target.GetComponent<BaseController>().deflectDamageDeal / 100f) * TotalDamage);
            target = owner;
        }
    }

    protected override void DoDestroy()
    {
    }

    protected override void UpdateMovement()
    {
        // Homes each frame on one unit above the target's pivot, so after a block it follows the
        // owner wherever the owner moves.
        transform.position = Vector3.MoveTowards( 
            transform.position, 
            target.transform.position + new Vector3(0,1,0), speed * Time.deltaTime);
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
