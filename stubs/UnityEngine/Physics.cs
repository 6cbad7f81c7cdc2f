// Stand-in for the Unity engine, not the engine: box colliders, rays and the camera. No real
// physics: a collider is a box around its object, and triggers are found by overlap each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A box around its object: its size times the object's scale, turned with the object.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal Vector3 HalfExtents()
        {
            Vector3 half = size.Scale(transform.lossyScale) * 0.5f;
            double radians = transform.WorldAngle * Math.PI / 180;
            float cos = (float)Math.Abs(Math.Cos(radians)), sin = (float)Math.Abs(Math.Sin(radians));
            return new Vector3(cos * half.x + sin * half.y, sin * half.x + cos * half.y, half.z);
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = HalfExtents(), b = other.HalfExtents(), d = transform.position - other.transform.position;
            return Enumerable.Range(0, 3).All(i => Math.Abs(d[i]) < a[i] + b[i]);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        private static HashSet<(Collider trigger, Collider other)> s_touching = new HashSet<(Collider, Collider)>();

        private static IEnumerable<Collider> Colliders() => Engine.Live().SelectMany(o => o.GetComponents<Collider>());

        /// <summary>
        /// The nearest collider of an active object that the ray passes through, however far.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider collider in Colliders())
            {
                Vector3 center = collider.transform.position, half = collider.HalfExtents();
                float enter = 0, exit = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float low = center[i] - half[i] - origin[i], high = center[i] + half[i] - origin[i];
                    if (direction[i] == 0)
                    {
                        exit = low <= 0 && high >= 0 ? exit : -1;
                        continue;
                    }
                    enter = Math.Max(enter, Math.Min(low / direction[i], high / direction[i]));
                    exit = Math.Min(exit, Math.Max(low / direction[i], high / direction[i]));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// Calls OnTriggerEnter or OnTriggerExit on a trigger object's behaviours when it begins or
        /// ends overlapping another collider.
        /// </summary>
        internal static void Triggers()
        {
            List<Collider> colliders = Colliders().ToList();
            var touching = new HashSet<(Collider trigger, Collider other)>(
                from trigger in colliders where trigger.isTrigger
                from other in colliders where other.gameObject != trigger.gameObject && trigger.Overlaps(other)
                select (trigger, other));
            foreach (var pair in touching.Except(s_touching))
            {
                Tell(pair.trigger, "OnTriggerEnter", pair.other);
            }
            foreach (var pair in s_touching.Except(touching).Where(p => p.trigger && p.other))
            {
                Tell(pair.trigger, "OnTriggerExit", pair.other);
            }
            s_touching = touching;
        }

        internal static void Forget()
        {
            s_touching.Clear();
        }

        private static void Tell(Collider trigger, string message, Collider other)
        {
            foreach (MonoBehaviour behaviour in trigger.GetComponents<MonoBehaviour>())
            {
                behaviour.Call(message, other);
            }
        }
    }

    /// <summary>
    /// Looks along +z. Screen point (x, y) lies at world (camera x + x, camera y + y), one screen
    /// unit to one world unit; a screen z is the distance in front of the camera.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main => Engine.Live().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
        public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position;

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), direction = new Vector3(0, 0, 1) };
        }
    }
}
