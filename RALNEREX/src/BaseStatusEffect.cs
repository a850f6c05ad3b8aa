/*
 * Defines a status-effect template asset and the per-target runtime copy made from it.
 * CreateInstance copies the template's settings into a fresh object, spawns the action prefab
 * under the owner and hands the new copy to that prefab's StatusEffectAction. UpdateEffect is then
 * called repeatedly by the owner. It drives two countdowns held on the copy: one that fires the
 * action once or on a repeating interval, and one that ends the effect after duration. Each
 * runtime copy keeps its own timers, so one template asset can serve many targets.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/NewStatusEffect", order = 1)]
public class BaseStatusEffect : ScriptableObject
{
    public enum RunTime
    {
        RunOnce,
        RunInterval,
    }

    public int id;    
    public string displayName = string.Empty;
    public string description = string.Empty;
    public Texture2D icon;

    public float duration = 1.0f;
    public float value = 1.0f;
    
    [Tooltip("0 = Infinite")]
    public int maxStack;    

    public RunTime runTime;
    public float timeInterval;

    public GameObject actionEffectPrefab;
    
    public float slowAttackSpeed = 1.0f;
    public float slowMoveSpeed = 1.0f;
    public float slowProjectile = 1.0f;

    /// <summary>
    /// Set only when an action prefab was spawned; while it is null, UpdateEffect does nothing and
    /// returns false.
    /// </summary>
    public StatusEffectAction actionInstance;
    /// <summary>
    /// Starts at 0, so the first UpdateEffect call fires the action at once rather than after one
    /// interval.
    /// </summary>
    float curTimeout = 0;
    /// <summary>
    /// Copied from duration only when the prefab is spawned, and counted down in UpdateEffect.
    /// </summary>
    float curAutoRemove = 0;
    /// <summary>
    /// Cleared after the first run in RunOnce mode, so later countdowns no longer fire the action.
    /// </summary>
    private bool contExecute = true;

    static public BaseStatusEffect CreateInstance(BaseStatusEffect state, BaseController ownerCtrl)
    {
        BaseStatusEffect newEffect = ScriptableObject.CreateInstance<BaseStatusEffect>();

        newEffect.displayName   = state.displayName;
        newEffect.id            = state.id;

        newEffect.runTime       = state.runTime;
        newEffect.timeInterval  = state.timeInterval;

        newEffect.duration      = state.duration;
        newEffect.value         = state.value;
        newEffect.icon          = state.icon;

        newEffect.actionEffectPrefab = state.actionEffectPrefab;

        newEffect.slowAttackSpeed = state.slowAttackSpeed;
        newEffect.slowMoveSpeed = state.slowMoveSpeed;
        newEffect.slowProjectile = state.slowProjectile;
        
        // With no prefab, actionInstance stays null and curAutoRemove stays 0, so the copy never
        // executes and never reports itself finished.
        if (newEffect.actionEffectPrefab != null)
        {
            GameObject effectObject = GameObject.Instantiate(newEffect.actionEffectPrefab);
            if (effectObject)
            {
                effectObject.transform.SetParent(ownerCtrl.transform);
                newEffect.curTimeout    = 0;
                newEffect.curAutoRemove = newEffect.duration;
                newEffect.actionInstance = effectObject.GetComponent<StatusEffectAction>();
                newEffect.actionInstance.Init(newEffect, ownerCtrl);
            }
        }


        return newEffect;
    }
    
    void OnDestroy()
    {
        if (actionInstance)
        {
            Destroy(actionInstance);
        }
    }

    /// <summary>
    /// Returns true on the frame the duration runs out, after StopEffect has been called, which
    /// signals the caller to drop the effect. Example with RunInterval, timeInterval 0.5 and
    /// duration 2: the action fires at about 0, 0.5, 1.0 and 1.5 seconds, and the call returns true
    /// at about 2 seconds.
    /// </summary>
    public bool UpdateEffect(GameObject owner)
    {
        if (actionInstance)
        {
            curTimeout -= Time.deltaTime;
            if (curTimeout <= 0 && contExecute)
            {
                if (runTime == BaseStatusEffect.RunTime.RunInterval)
                {
                    // The interval is reset before the action executes. In RunOnce mode the timer
                    // is not reset and the action is blocked instead by contExecute.
                    curTimeout = timeInterval;
                }
                
                actionInstance.ExecuteEffect();
                if(runTime == BaseStatusEffect.RunTime.RunOnce)
                {
                    contExecute = false;
                }
            }

            // A duration of zero or less means the effect is never auto-removed, and this method
            // then always returns false.
            if (duration > 0)
            {
                curAutoRemove -= Time.deltaTime;
                if (curAutoRemove <= 0)
                {
                    actionInstance.StopEffect();
                    return true;
                }
            }
        }

        return false;
    }
}
