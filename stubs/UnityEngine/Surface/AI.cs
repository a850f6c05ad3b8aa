// Stand-in for UnityEngine.AI (NavMeshAgent): no navigation mesh; a destination is reached at once, in a straight line.
namespace UnityEngine.AI
{
    /// <summary>An enabled agent with a speed moves its transform to the destination as soon as it is set; it then has no path left.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;
        bool m_HasPath;
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public Vector3 velocity { get; set; }
        public bool pathPending { get { return false; } }
        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }
        public Vector3 destination { get { return m_Destination; } set { SetDestination(value); } }

        public bool SetDestination(Vector3 target)
        {
            if (!enabled || !gameObject.activeInHierarchy) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
            m_Destination = target;
            isStopped = false;
            m_HasPath = speed <= 0f;
            if (m_HasPath) return true;
            Vector3 d = new Vector3(target.x - transform.position.x, 0f, target.z - transform.position.z);
            if (d.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(d);
            transform.position = target;
            return true;
        }
        public void ResetPath() { m_HasPath = false; m_Destination = transform.position; }
    }
}
