/*
 * Receives animation events on a child object and relays them to components on its parent, mostly
 * the cached CharacterAnimCtrl. AssignParentComponent must run before events fire, because most
 * handlers read that cached controller. Most relays are dropped while the controller's
 * usingIdleAlert flag is set. Foot, hit and shoot events are also dropped during replay playback.
 */
using UnityEngine;

public class AnimEventTrigger : MonoBehaviour
{
    private CharacterAnimCtrl charAnimCtrl;

    public AnimEventTrigger()
    {
    }

    /// <summary>
    /// Caches the parent's CharacterAnimCtrl; until this runs, any handler that reads charAnimCtrl
    /// throws a NullReferenceException.
    /// </summary>
    public void AssignParentComponent()
    {
        this.charAnimCtrl = base.transform.parent.GetComponent<CharacterAnimCtrl>();
    }

    public void FootR()
    {
        if (!this.charAnimCtrl.usingIdleAlert && !UltimateReplay.ReplayManager.IsReplaying)
        {
            this.charAnimCtrl.FootR();
        }
    }

    public void FootL()
    {
        if (!this.charAnimCtrl.usingIdleAlert && !UltimateReplay.ReplayManager.IsReplaying)
        {
            this.charAnimCtrl.FootL();
        }
    }

    /// <summary>
    /// Animation events pass an int rather than a bool, so 1 marks the last attack in a chain and
    /// any other value does not.
    /// </summary>
    public void Hit(int isLastAttackInChain)
    {
        if (!this.charAnimCtrl.usingIdleAlert && !UltimateReplay.ReplayManager.IsReplaying)
        {
            this.charAnimCtrl.Hit(isLastAttackInChain == 1);
        }
    }

    public void Shoot(int hand)
    {
        if (!this.charAnimCtrl.usingIdleAlert && !UltimateReplay.ReplayManager.IsReplaying)
        {
            this.charAnimCtrl.Shoot(hand);
        }
    }

    public void Land()
    {
        if (!this.charAnimCtrl.usingIdleAlert)
        {
            this.charAnimCtrl.Land();
        }
    }

    public void EmitTrail(int val)
    {
        if (!this.charAnimCtrl.usingIdleAlert)
        {
            this.charAnimCtrl.EmitTrail(val);
        }
    }

    public void WeaponSwitch()
    {
    }

    public void RagingBlast()
    {
        if (!this.charAnimCtrl.usingIdleAlert)
        {
            base.transform.parent.GetComponent<BaseController>().IsRagingBlast = true;
        }
    }

    public void Splash(int indx)
    {
        if (!this.charAnimCtrl.usingIdleAlert)
        {
            base.transform.parent.GetComponent<NormalHitFxCtrl>().ExcuteFxSplash(indx);
        }
    }

    /// <summary>
    /// Any nonzero index enables push-back on the parent's BaseController; 0 disables it.
    /// </summary>
    public void Pushback(int indx)
    {
        if (!this.charAnimCtrl.usingIdleAlert)
        {
            base.transform.parent.GetComponent<BaseController>().canPushBack = indx != 0;
        }
    }

    /// <summary>
    /// Skips the idle-alert check and never touches charAnimCtrl, so it does not depend on
    /// AssignParentComponent having run.
    /// </summary>
    public void ReadySkill()
    {
        base.transform.parent.GetComponent<BaseController>().ReadySkill = true;
    }

    public void FinishChain()
    {
        this.charAnimCtrl.OnEventFinishChain();
    }
}
