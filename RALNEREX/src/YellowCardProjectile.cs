/*
 * A homing projectile that chases its target every frame and either hits it or, when the target is
 * deflecting, turns back toward its caster. Init sets speed, owner, target and damage from the
 * caster's attack stat, and slows the speed under slow time. On a hit, OnCollideTarget spawns its
 * own copy of collideFx and destroys the projectile. On a deflect it scales the damage and
 * retargets the caster.
 */
using UnityEngine;

public class YellowCardProjectile : BaseProjectile
{
    public ParticleSystem[] particlesDisableOnCollide;

    public override void Init(ActionTargetInfo actTargetInfo)
    {
        speed = originalSpeed;
        owner = actTargetInfo.self;
        target = actTargetInfo.targeted;

        if (owner.GetComponent<BaseController>().IsSlowTime)
        {
            // Speed falls by slowProjectile percent. For example, 20 with 25 becomes 15 when the
            // division is done in floating point.
            speed -= (owner.GetComponent<BaseController>().slowProjectile / 100) * speed;
        }

        targetDirection = target ? (target.transform.position - actTargetInfo.self.transform.position).normalized : Vector3.zero;

        isCollidedTarget = false;

        if (owner.GetComponent<BaseCharacter>())
        {
            TotalDamage = Mathf.CeilToInt(owner.GetComponent<BaseCharacter>().totalAttr.atkDamage);
        }
    }

    protected override void OnCollideTarget()
    {
        if (!target.GetComponent<BaseController>().IsDeflect)
        {
            isDeflect = false;
            if (hitSoundClip != null)
            {
                SfxController.Sound.PlayOneShotReplay(hitSoundClip);
            }

            if (collideFx != null && target.GetComponent<BaseController>().Character.IsDied == false)
            {
                // The effect is a fresh instance of collideFx, placed 0.7 units above the target's
                // pivot and destroyed after 2.5 seconds.
                GameObject fxHit = Instantiate(collideFx);
                fxHit.transform.position = target.transform.position + new Vector3(0, 0.7f, 0);
                fxHit.SetActive(true);
                Destroy(fxHit, 2.5f);
            }

            if (particlesDisableOnCollide != null)
            {
                for (int i = 0; i < particlesDisableOnCollide.Length; i++)
                {
                    particlesDisableOnCollide[i].Stop();
                }
            }

            // The projectile is destroyed here, so it cannot be deactivated and reused.
            Destroy(gameObject);
        }
        else
        {
            target.GetComponent<BaseController>().AniCtrl.animator.SetTrigger("BlockGetHitTrigger");
            ManualSingletonMono<SGHUDTextManager>.Instance.AddText("       Blocked",
                                                                        target.transform, HUDTextType.Block, 0.7f);

            isDeflect = true;

            // With deflectDamageDeal 50 and damage 40, a floating-point factor gives 20, and the
            // int cast drops any fraction.
            TotalDamage = (int)(target.GetComponent<BaseController>().deflectDamageDeal / 100 * TotalDamage);

            // Only target changes, so UpdateMovement now homes on the caster while owner is left
            // unchanged.
            target = owner;
        }
    }

    protected override void DoDestroy()
    {

    }

    protected override void UpdateMovement()
    {
        // Aims one unit above the target's pivot and follows it as it moves, covering at most
        // speed × deltaTime per frame.
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position + new Vector3(0f, 1f, 0f), speed * Time.deltaTime);
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
