// Stand-in for the Unity engine, not the engine: box colliders, the ray test and the camera's ray.
// There is no physics simulation: bodies keep the forces added, and the host sends the contacts.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    /// <summary>
    /// A box of the given size, centred on its transform and lined up with the world's axes.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// How far along the ray it enters the box; -1 when it misses or starts inside.
        /// </summary>
        internal float Enter(Ray ray)
        {
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] centre = { transform.position.x, transform.position.y, transform.position.z };
            float[] half = { size.x / 2, size.y / 2, size.z / 2 };
            float enter = float.NegativeInfinity;
            float leave = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float near = (centre[axis] - half[axis] - origin[axis]) / direction[axis];
                float far = (centre[axis] + half[axis] - origin[axis]) / direction[axis];
                enter = Math.Max(enter, Math.Min(near, far));
                leave = Math.Min(leave, Math.Max(near, far));
            }
            return enter >= 0 && enter <= leave ? enter : -1;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest collider of an active object that the ray enters.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            foreach (GameObject go in GameObject.all)
            {
                Collider collider = go.GetComponent<Collider>();
                if (collider && go.activeInHierarchy)
                {
                    float distance = collider.Enter(ray);
                    if (distance >= 0 && distance < hit.distance)
                    {
                        hit.collider = collider;
                        hit.distance = distance;
                    }
                }
            }
            return hit.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// The ray from the camera through a point of its view, (0, 0) bottom left to (1, 1) top
        /// right, for a square view.
        /// </summary>
        public Ray ViewportPointToRay(Vector3 point)
        {
            float spread = 2 * MathF.Tan(fieldOfView * MathF.PI / 360);
            Vector3 local = new Vector3((point.x - 0.5f) * spread, (point.y - 0.5f) * spread, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class Collision
    {
        public GameObject gameObject;

        public Collision(GameObject other)
        {
            gameObject = other;
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 force;

        public void AddForce(Vector3 added)
        {
            force += added;
        }
    }
}
