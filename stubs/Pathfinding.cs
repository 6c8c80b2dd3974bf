// Stand-in for the A* Pathfinding Project: no graph and no path search. While it can move, AIPath
// walks its object in a straight line toward the AIDestinationSetter's target at maxSpeed.
// Only the members the game's scripts use.
using UnityEngine;

namespace Pathfinding
{
    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;
    }

    public class AIPath : MonoBehaviour
    {
        private const float endReachedDistance = 0.2f;
        public float maxSpeed = 1;
        public bool canMove = true;

        private Transform target => GetComponent<AIDestinationSetter>().target;

        public bool reachedDestination => target != null && Vector2.Distance(transform.position, target.position) <= endReachedDistance;

        void Update()
        {
            if (!canMove || target == null)
                return;
            Vector2 toTarget = target.position - transform.position;
            float step = System.Math.Min(maxSpeed * Time.deltaTime, toTarget.magnitude);
            transform.position += (Vector3)(toTarget.normalized * step);
        }
    }
}
