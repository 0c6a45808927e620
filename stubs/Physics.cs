// A stand-in for the Unity engine, not the engine: colliders as axis-aligned boxes for ray casts,
// a character controller and an agent that move in straight lines. No physics or navigation is
// simulated.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual Vector3 Offset => Vector3.zero;
        internal virtual Vector3 Extents => new Vector3(0.5f, 0.5f, 0.5f);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 Offset => center;
        internal override Vector3 Extents => size / 2;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        public Vector3 center;

        internal override Vector3 Offset => center;
        internal override Vector3 Extents => new Vector3(radius, Mathf.Clamp(height / 2, radius, Mathf.Infinity), radius);
    }

    /// <summary>Taken as a unit cube.</summary>
    public class MeshCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        public Vector3 center;

        internal override Vector3 Offset => center;
        internal override Vector3 Extents => new Vector3(radius, Mathf.Clamp(height / 2, radius, Mathf.Infinity), radius);

        /// <summary>No floors or gravity are simulated, so the controller is always grounded.</summary>
        public bool isGrounded => true;

        public bool SimpleMove(Vector3 speed)
        {
            transform.position += speed * Time.deltaTime;
            return isGrounded;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 angularVelocity;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled collider of an active object in the mask, skipping any box that
        /// holds the ray's origin. A ray along a box's face gives NaN, which counts as a miss.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (Collider collider in GameObject.scene.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
            {
                Vector3 center = collider.transform.position + collider.Offset, extents = collider.Extents;
                float near = 0, far = Mathf.Infinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float low = (center[axis] - extents[axis] - ray.origin[axis]) / ray.direction[axis];
                    float high = (center[axis] + extents[axis] - ray.origin[axis]) / ray.direction[axis];
                    near = System.Math.Max(near, System.Math.Min(low, high));
                    far = System.Math.Min(far, System.Math.Max(low, high));
                }
                if (near > 0 && near <= far && near <= hitInfo.distance)
                {
                    hitInfo = new RaycastHit { transform = collider.transform, collider = collider, point = ray.origin + ray.direction * near, distance = near };
                }
            }
            return hitInfo.collider != null;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves straight toward its destination at its speed; there is no navigation mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        bool hasPath;
        public Vector3 destination;
        public float speed = 3.5f;
        public bool isStopped;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath() => hasPath = false;

        internal void Move(float deltaTime)
        {
            Vector3 toGo = destination - transform.position;
            if (hasPath && !isStopped)
            {
                transform.position += toGo.magnitude <= speed * deltaTime ? toGo : toGo.normalized * speed * deltaTime;
            }
        }
    }
}
