/*
 * Gives a navigation-driven character a cached NavMeshAgent and a LookAt that turns on the spot.
 * The movement and speed queries are empty virtuals that return zero or false until a subclass
 * overrides them.
 */
using UltimateReplay;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class BaseNaviCharacter : MonoBehaviour
{
    [System.NonSerialized]
    public NavMeshAgent agent;

    protected virtual void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    public virtual void LookAt(Vector3 targetPosition)
    {
        // Matching the target's height to the character's keeps the rotation to yaw only, so the
        // character never tilts up or down.
        targetPosition.y = transform.position.y;
        transform.LookAt(targetPosition);
    }

    public virtual void MoveTo(Vector3 targetPosition, float moveSpeed, float turnSpeed)
    { }

    public virtual void Stop()
    { }

    public virtual void Resume(float moveSpeed)
    { }

    public virtual Vector3 CurrentVelocity()
    { return Vector3.zero; }

    public virtual float CurrentSpeed()
    { return 0; }

    public virtual bool IsMovingOrPathing()
    { return false; }
}
