/*
 * Gives each hook node its own event listener, through which callers raise take-back and
 * contact-point notifications. RemoveMe deactivates the node's GameObject instead of destroying
 * it.
 */
using UnityEngine;

public class HookEventListener
{
    public delegate void OnHookTakeBackEvent();
    public event OnHookTakeBackEvent StartTakeBackHook;
    /// <summary>
    /// Invoking an event with no subscribers throws NullReferenceException, so subscribe first.
    /// </summary>
    public void NotifyTakeBack()
    {
        StartTakeBackHook();
    }

    public delegate void OnHookSomethingEvent(Vector3 hookContactPoint);
    public event OnHookSomethingEvent HookSomething;
    public void NotifyHookSomething(Vector3 hookContactPoint)
    {
        HookSomething(hookContactPoint);
    }
}

public class HookNode : MonoBehaviour
{
    [HideInInspector]
    public bool wasCollided = false;

    public HookEventListener hookEventListener = new HookEventListener();

    private void Awake()
    {

    }

    public void RemoveMe()
    {
        gameObject.SetActive(false);
    }

    void OnCollisionEnter(Collision collision)
    {
    }
}
