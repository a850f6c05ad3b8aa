using UnityEngine;

/// <summary>
/// One step of an action chain (an asset in an Interactable's lists). GameController.ExecuteActions
/// calls Init with the chain's parameter, then Execute until it stops returning CallAgain.
/// </summary>
public abstract class BaseAction : ScriptableObject
{
    public enum ReturnType
    {
        Done,
        CallAgain,
        SkipNext,
        Exit
    }

    /// <summary>Whose objects ActionTargetInfo fills: self, the target, or both sides.</summary>
    public enum TargetType
    {
        Self,
        Target,
        Both
    }

    protected object pars;

    public virtual void Init(object pars)
    {
        this.pars = pars;
    }

    public abstract ReturnType Execute(ActionTargetInfo actTargetInfo, HitInfo normalHitInfo = null);
}
