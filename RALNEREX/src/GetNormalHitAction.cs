using UnityEngine;

/// <summary>
/// Weapon hit: the HitInfo comes as ExecuteActions' normalHitInfo and is applied to
/// actTargetInfo.self. GameController pays out pending life steal after the asset named
/// "NormalHitAction".
/// </summary>
[CreateAssetMenu(menuName = "Action/GetNormalHit", order = 2)]
public class GetNormalHitAction : BaseAction
{
    public override ReturnType Execute(ActionTargetInfo actTargetInfo, HitInfo normalHitInfo = null)
    {
        return GetHitAction.ApplyHit(actTargetInfo, normalHitInfo ?? (pars as HitInfo));
    }
}
