// Stand-in for UnityEngine.AI (NavMeshAgent): no navigation mesh; a destination is reached at once, in a straight line.
namespace UnityEngine.AI
{
    /// <summary>An enabled, not stopped agent moves its transform to the destination as soon as it is set; it then has no path left.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }
        public Vector3 velocity { get; set; }
        public bool pathPending { get { return false; } }
        public bool hasPath { get; private set; }
        public bool isOnNavMesh { get { return enabled && gameObject.activeInHierarchy; } }
        public Vector3 nextPosition { get { return transform.position; } set { transform.position = value; } }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }
        public Vector3 destination { get { return m_Destination; } set { SetDestination(value); } }

        public bool SetDestination(Vector3 target)
        {
            if (!enabled || !gameObject.activeInHierarchy) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
            m_Destination = target;
            isStopped = false;
            if (speed > 0f)
            {
                Vector3 d = target - transform.position;
                if (updateRotation && new Vector3(d.x, 0f, d.z).sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(new Vector3(d.x, 0f, d.z));
                transform.position = target;
            }
            hasPath = speed <= 0f;
            return true;
        }
        public void ResetPath() { hasPath = false; m_Destination = transform.position; }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; ResetPath(); return true; }
    }
}
