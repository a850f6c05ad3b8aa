using UnityEngine;

/// <summary>
/// The fighter's death (the asset in an Interactable's onDeath list, which BaseController's
/// DeathAction and CheckFalling run): actTargetInfo.self's controller dies through OnDie.
/// </summary>
[CreateAssetMenu(menuName = "Action/Die", order = 3)]
public class DieAction : BaseAction
{
    public override ReturnType Execute(ActionTargetInfo actTargetInfo, HitInfo normalHitInfo = null)
    {
        BaseController controller = actTargetInfo.self != null ? actTargetInfo.self.GetComponent<BaseController>() : null;
        if (controller != null)
        {
            controller.OnDie();
        }
        return ReturnType.Done;
    }
}
