using UnityEngine;

/// <summary>
/// The visible part of a running status effect, on the effect prefab BaseStatusEffect spawns under
/// the affected fighter: ExecuteEffect shows it on each run, StopEffect removes it when the effect ends.
/// </summary>
public class StatusEffectAction : MonoBehaviour
{
    protected BaseStatusEffect effect;
    protected BaseController owner;

    public virtual void Init(BaseStatusEffect effect, BaseController owner)
    {
        this.effect = effect;
        this.owner = owner;
        transform.localPosition = Vector3.zero;
    }

    public virtual void ExecuteEffect()
    {
        gameObject.SetActive(true);
    }

    public virtual void StopEffect()
    {
        if (owner != null)
        {
            owner.OnStatusStop(this);
        }
        Destroy(gameObject);
    }
}
