// Stand-in for the Unity engine's 2D physics (UnityEngine): colliders are boxes about their object's
// position, the ray cast is real, and bodies and joints only hold what the code sets. No physics is
// simulated: the host places bodies. Not Unity's code; see README.md.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
        public bool isTrigger;

        internal bool Overlaps(Vector2 center, Vector2 otherSize)
        {
            Vector2 offset = center - (Vector2)transform.position;
            return Math.Abs(offset.x) * 2 < size.x + otherSize.x && Math.Abs(offset.y) * 2 < size.y + otherSize.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;

        // Unit inertia over one step, since nothing is simulated.
        public void AddTorque(float torque) => angularVelocity += torque;
    }

    public class AnchoredJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 connectedAnchor;
    }

    public class HingeJoint2D : AnchoredJoint2D
    {
    }

    public class FixedJoint2D : AnchoredJoint2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The nearest collider on the mask's layers whose box the ray crosses within distance.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            direction = direction / direction.magnitude;
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                Vector2 min = (Vector2)collider.transform.position - collider.size / 2, max = min + collider.size;
                float near = 0, far = distance;
                if ((layerMask & 1 << collider.gameObject.layer) != 0
                    && Slab(origin.x, direction.x, min.x, max.x, ref near, ref far)
                    && Slab(origin.y, direction.y, min.y, max.y, ref near, ref far))
                {
                    distance = near;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0)
                return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
