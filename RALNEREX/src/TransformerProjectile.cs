/*
 * A homing projectile that follows its target every frame and, on contact, either lands a hit or
 * is turned back by a deflecting target. Init sets speed, owner, target and damage from the
 * caster's attack stat, and cuts speed under slow time. OnCollideTarget plays the hit sound and a
 * pooled effect and deactivates the object. On a deflect it shows the block, scales the damage and
 * makes the caster the new target.
 */
using UnityEngine;

public class TransformerProjectile : BaseProjectile
{
    public ParticleSystem[] particlesDisableOnCollide;
    
    public override void Init(ActionTargetInfo actTargetInfo)
    {
        speed = originalSpeed;
        owner = actTargetInfo.self;
        target = actTargetInfo.targeted;

        if (owner.GetComponent<BaseController>().IsSlowTime)
        {
            // Speed falls by slowProjectile percent. For example, 30 with 10 becomes 27 when the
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
                GameObject fxHit = ADPoolManager.instance.GetPooledObject("Transformer hit");
                fxHit.transform.position = target.transform.position + new Vector3(0, 1f, 0);
                fxHit.SetActive(true);
                ADPoolManager.instance.InactiveAfterFunc(fxHit, 2.5f);
            }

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
            target.GetComponent<BaseController>().AniCtrl.animator.SetTrigger("BlockGetHitTrigger");
            ManualSingletonMono<SGHUDTextManager>.Instance.AddText("       Blocked",
                                                                        target.transform, HUDTextType.Block, 0.7f);

            isDeflect = true;

            // With deflectDamageDeal 50 and damage 40, a floating-point factor gives 20, and the
            // int cast drops any fraction.
            TotalDamage = (int)(target.GetComponent<BaseController>().deflectDamageDeal/100 * TotalDamage);

            // Only target changes, so the next UpdateMovement homes on the caster while owner is
            // left as the caster.
            target = owner;
        }
    }

    protected override void DoDestroy()
    {

    }

    protected override void UpdateMovement()
    {
        // Aims one unit above the target's pivot and re-reads its position every frame, moving at
        // most speed × deltaTime.
        transform.position = Vector3.MoveTowards(transform.position, target.transform.position + new Vector3(0f, 1f, 0f), speed * Time.deltaTime);
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
