using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Something fighters can target and hit. The action lists run through GameController.ExecuteActions
/// when it is targeted, interacted with (attacked), untargeted, hit, or dies.
/// </summary>
public class Interactable : MonoBehaviour
{
    public bool canBeTargeted = true;

    public List<BaseAction> onTargetedActions = new List<BaseAction>();
    public List<BaseAction> onInteractActions = new List<BaseAction>();
    public List<BaseAction> onClearTargetActions = new List<BaseAction>();
    public List<BaseAction> onGetHit = new List<BaseAction>();
    public List<BaseAction> onDeath = new List<BaseAction>();

    protected virtual void Awake()
    {
        // Without wired assets the object still takes ability and weapon hits, and dies.
        if (onGetHit.Count == 0)
        {
            onGetHit.Add(ScriptableObject.CreateInstance<GetHitAction>());
            GetNormalHitAction normalHit = ScriptableObject.CreateInstance<GetNormalHitAction>();
            normalHit.name = "NormalHitAction";
            onGetHit.Add(normalHit);
        }
        if (onDeath.Count == 0)
        {
            onDeath.Add(ScriptableObject.CreateInstance<DieAction>());
        }
    }

    protected virtual void OnDestroy()
    {
    }
}
