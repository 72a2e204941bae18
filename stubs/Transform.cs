// Stand-in for the Unity engine, not the engine: positions and rotations under a parent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Position and rotation combine only parents' positions and rotations; this stub has no scale,
    /// whereas Unity also applies each parent's scale.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        /// <summary>
        /// Matches only a direct child whose name equals the argument; Unity's Transform.Find also
        /// accepts a slash-separated path to a deeper descendant.
        /// </summary>
        public Transform Find(string childName)
        {
            return children.Find(child => child.name == childName);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        /// <summary>
        /// Turns forward toward the point, keeping the world's up: yaw and pitch, no roll.
        /// </summary>
        public void LookAt(Vector3 point)
        {
            Vector3 direction = point - position;
            if (direction.magnitude > 1e-6f)
            {
                float yaw = MathF.Atan2(direction.x, direction.z) * 180 / MathF.PI;
                float pitch = -MathF.Asin(direction.y / direction.magnitude) * 180 / MathF.PI;
                rotation = Quaternion.Euler(pitch, yaw, 0);
            }
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }
}
