// Stand-in for the A* Pathfinding Project's AIPath and AIDestinationSetter: straight-line movement
// toward the target, with no obstacles. Written for this project; it is not that project's code.
using UnityEngine;

namespace Pathfinding
{
    public class AIPath : MonoBehaviour
    {
        public float maxSpeed = 5f;
        public Vector3 destination = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);

        /// <summary>The velocity of this frame's move, zero on arrival or with no destination.</summary>
        public Vector3 desiredVelocity { get; private set; }

        private void Update()
        {
            Vector3 toDestination = float.IsInfinity(destination.x) ? Vector3.zero : destination - transform.position;
            float step = maxSpeed * Time.deltaTime;
            desiredVelocity = toDestination.magnitude > step ? toDestination.normalized * maxSpeed : Vector3.zero;
            transform.position = toDestination.magnitude > step ? transform.position + desiredVelocity * Time.deltaTime : transform.position + toDestination;
        }
    }

    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;
        private AIPath ai;

        private void Awake() => ai = GetComponent<AIPath>();

        private void Update()
        {
            if (target != null) ai.destination = target.position;
        }
    }
}
