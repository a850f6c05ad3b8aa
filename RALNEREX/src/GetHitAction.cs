using UnityEngine;

/// <summary>
/// Ability hit: the HitInfo comes as the chain parameter and is applied to actTargetInfo.self,
/// the object that was hit; selfTargetedBy is the attacker.
/// </summary>
[CreateAssetMenu(menuName = "Action/GetHit", order = 1)]
public class GetHitAction : BaseAction
{
    public override ReturnType Execute(ActionTargetInfo actTargetInfo, HitInfo normalHitInfo = null)
    {
        return ApplyHit(actTargetInfo, (pars as HitInfo) ?? normalHitInfo);
    }

    public static ReturnType ApplyHit(ActionTargetInfo actTargetInfo, HitInfo hitInfo)
    {
        if (actTargetInfo == null || actTargetInfo.self == null || hitInfo == null)
        {
            return ReturnType.Exit;
        }
        BaseController target = actTargetInfo.self.GetComponent<BaseController>();
        if (target == null)
        {
            return ReturnType.Exit;
        }
        if (hitInfo.selfCtrl == null && actTargetInfo.selfTargetedBy != null)
        {
            hitInfo.selfCtrl = actTargetInfo.selfTargetedBy.GetComponent<BaseController>();
        }
        target.GetHit(hitInfo);
        return ReturnType.Done;
    }
}
