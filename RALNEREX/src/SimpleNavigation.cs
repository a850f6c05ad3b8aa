/*
 * Carries out movement requests on the inherited agent and reports its motion. Every method does
 * nothing or reports zero while the agent is disabled.
 */
using UnityEngine;

public class SimpleNavigation : BaseNaviCharacter
{
    public override void LookAt(Vector3 targetPosition)
    {
    }

    public override void MoveTo(Vector3 targetPosition, float moveSpeed, float turnSpeed)
    {
        if (agent.enabled)
        {
            base.MoveTo(targetPosition, moveSpeed, turnSpeed);
            agent.speed = moveSpeed;
            agent.angularSpeed = turnSpeed;

            agent.destination = targetPosition;
            // Acceleration scales with speed, so 3.5 gives 35 and the agent reaches full speed in
            // about a tenth of a second.
            agent.acceleration = moveSpeed * 10;
            agent.SetDestination(targetPosition);
        }
    }

    public override void Stop()
    {
        if (agent.enabled)
        {
            agent.isStopped = true;
            agent.velocity = Vector3.zero;
            agent.ResetPath();
            // Stop leaves zero speed and no path. Resume only sets the speed back, so a MoveTo is
            // needed to move again.
            agent.speed = 0;
        }
    }

    public override void Resume(float moveSpeed)
    {
        if (agent.enabled)
        {
            agent.speed = moveSpeed;
        }
    }

    public override Vector3 CurrentVelocity()
    {
        if (agent.enabled)
        {
            // remainingDistance isn't meaningful while a path is still being computed, so the
            // arrival check is skipped then and the raw velocity is returned.
            if (!agent.pathPending)
            {
                if (agent.remainingDistance <= agent.stoppingDistance)
                    return Vector3.zero;
            }
            return agent.velocity;
        }

        return Vector3.zero;
    }

    public override float CurrentSpeed()
    {
        if (agent.enabled)
        {
            if (!agent.pathPending)
            {
                if (agent.remainingDistance <= agent.stoppingDistance)
                    return 0;
            }
            return agent.velocity.magnitude;
        }

        return 0;
    }

    public override bool IsMovingOrPathing()
    {
        return agent.enabled && (agent.pathPending || agent.remainingDistance > agent.stoppingDistance);
    }
}
