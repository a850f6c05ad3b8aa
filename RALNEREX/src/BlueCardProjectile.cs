/*
 * Homing card that relies on the base LateUpdate for contact and damage, but on a normal hit stops
 * its particles, heals its owner by healHP through OnLifeSteal and destroys itself. A blocked card
 * turns around and homes back onto its owner with damage scaled by the blocker's deflect
 * percentage.
 */
using DG.Tweening;
using UnityEngine;

public class BlueCardProjectile : BaseProjectile
{
    public ParticleSystem[] particlesDisableOnCollide;
    [HideInInspector] public int healHP;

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
            // Rounded up, so atkDamage 12.3 gives 13.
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
            if (collideFx != null&& !target.GetComponent<BaseController>().Character.IsDied)
            {
                var fx = Instantiate(collideFx);
                fx.transform.position = target.transform.position + new Vector3(0, 1, 0);
                fx.SetActive(true);
                Destroy(fx, .5f);
            }
            // DoDestroy is empty here, so the card is removed by Destroy below; Destroy takes
            // effect at the end of the frame, so the base LateUpdate still runs its damage step
            // after this returns.
            DoDestroy();
            if (particlesDisableOnCollide != null)
            {
                for (int i = 0; i < particlesDisableOnCollide.Length; i++)
                {
                    particlesDisableOnCollide[i].Stop();
                }
            }
            // Heals by the flat healHP field, not by the damage dealt.
            owner.GetComponent<BaseController>().OnLifeSteal(healHP);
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
        // Homes on a point one unit above the target's pivot; MoveTowards never overshoots, so at
        // speed 10 and 60 fps it closes about 0.17 units per frame and follows the owner after a
        // block.
        transform.position = Vector3.MoveTowards(
            transform.position,
            target.transform.position + new Vector3(0, 1, 0), speed * Time.deltaTime);
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        
    }
}
