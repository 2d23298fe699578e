// Stand-in for the Unity engine (not Unity's code): navigation agents walking straight on the ground plane.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete }
    public class NavMeshObstacle : Behaviour { }
    public class NavMeshSurface : Behaviour { }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        Vector3 target;
        bool hasPath, stopped;

        public Vector3 destination { set => SetDestination(value); }
        public bool SetDestination(Vector3 p) { target = p; hasPath = true; return true; }
        /// <summary>
        /// Always PathComplete in this stub; Unity reports PathPartial or PathInvalid when the
        /// destination cannot be fully reached.
        /// </summary>
        public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
        public float remainingDistance => hasPath ? Flat(target - transform.position).magnitude : Mathf.Infinity;
        public void Stop() => stopped = true;
        public bool Warp(Vector3 p) { transform.position = p; hasPath = false; return true; }
        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

        internal override void OnEnabledChanged() { if (!enabled) hasPath = stopped = false; }

        internal void Tick(float dt)
        {
            if (!hasPath || stopped) return;
            Vector3 d = Flat(target - transform.position);
            float left = d.magnitude - stoppingDistance;
            if (left < 1e-4f) return;
            transform.rotation = Quaternion.LookRotation(d);
            transform.position += d.normalized * Mathf.Min(speed * dt, left);
        }
    }
}
