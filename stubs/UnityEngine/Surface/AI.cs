// Stand-in for UnityEngine.AI (NavMeshAgent): no navigation mesh; the agent walks to its destination in a straight line at its speed.
namespace UnityEngine.AI
{
    /// <summary>An enabled agent walks its transform toward the destination at its speed each frame (turned to face it); at the destination it has no path left.</summary>
    public class NavMeshAgent : Behaviour, IEngineTick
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
            m_HasPath = true;
            return true;
        }
        public void ResetPath() { m_HasPath = false; m_Destination = transform.position; velocity = Vector3.zero; }

        void IEngineTick.Tick(float dt)
        {
            if (!m_HasPath || isStopped || speed <= 0f) { velocity = Vector3.zero; return; }
            Vector3 p = transform.position, d = new Vector3(m_Destination.x - p.x, 0f, m_Destination.z - p.z);
            float left = d.magnitude, step = speed * dt;
            if (left <= Mathf.Max(stoppingDistance, 1e-4f)) { m_HasPath = false; velocity = Vector3.zero; return; }
            transform.rotation = Quaternion.LookRotation(d);
            velocity = d / left * speed;
            transform.position = step >= left ? new Vector3(m_Destination.x, p.y, m_Destination.z) : p + d / left * step;
        }
    }
}
