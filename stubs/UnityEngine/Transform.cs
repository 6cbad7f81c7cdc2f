// Stand-in for the Unity engine, not the engine: transforms and the little maths the scripts use.
// Only turns about z are used, so a rotation is one angle about z.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        internal Vector3 Scale(Vector3 s) => new Vector3(x * s.x, y * s.y, z * s.z);

        internal Vector3 TurnZ(float degrees)
        {
            double radians = degrees * Math.PI / 180;
            double cos = Math.Cos(radians), sin = Math.Sin(radians);
            return new Vector3((float)(x * cos - y * sin), (float)(x * sin + y * cos), z);
        }
    }

    /// <summary>
    /// A turn about z, in degrees.
    /// </summary>
    public struct Quaternion
    {
        internal float m_z;

        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public static float Round(float f) => MathF.Round(f);
    }

    /// <summary>
    /// Position, turn and scale, local to the parent. Enumerating a transform gives its children.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private Transform m_parent;
        private readonly List<Transform> m_children = new List<Transform>();
        internal float m_angle;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Setting it keeps the local position, turn and scale.
        /// </summary>
        public Transform parent
        {
            get => m_parent;
            set
            {
                m_parent?.m_children.Remove(this);
                m_parent = value;
                m_parent?.m_children.Add(this);
            }
        }

        public Vector3 position
        {
            get => m_parent == null ? localPosition : m_parent.ToWorld(localPosition);
            set => localPosition = m_parent == null ? value : m_parent.ToLocal(value);
        }

        public Quaternion rotation
        {
            get => new Quaternion { m_z = WorldAngle };
            set => m_angle = value.m_z - (m_parent == null ? 0 : m_parent.WorldAngle);
        }

        internal float WorldAngle => m_angle + (m_parent == null ? 0 : m_parent.WorldAngle);
        internal Vector3 lossyScale => m_parent == null ? localScale : localScale.Scale(m_parent.lossyScale);

        /// <summary>
        /// Only the turn about z is applied.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            m_angle += zAngle;
        }

        private Vector3 ToWorld(Vector3 local)
        {
            Vector3 inParent = local.Scale(localScale).TurnZ(m_angle) + localPosition;
            return m_parent == null ? inParent : m_parent.ToWorld(inParent);
        }

        private Vector3 ToLocal(Vector3 world)
        {
            Vector3 inParent = m_parent == null ? world : m_parent.ToLocal(world);
            Vector3 turned = (inParent - localPosition).TurnZ(-m_angle);
            return new Vector3(turned.x / localScale.x, turned.y / localScale.y, turned.z / localScale.z);
        }

        public IEnumerator GetEnumerator() => m_children.ToList().GetEnumerator();
    }
}
