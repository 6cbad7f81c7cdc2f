// Stand-in for the Unity engine, not the engine: objects, components and behaviours, with only the
// members that the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene. A destroyed object equals null and is false.
    /// </summary>
    public class Object
    {
        internal bool m_destroyed;

        public string name { get; set; }

        static bool Alive(Object o) => (object)o != null && !o.m_destroyed;

        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform source = Owner(original).transform;
            return Instantiate(original, source.position, source.rotation);
        }

        /// <summary>
        /// Clones the original's GameObject with its components (fields copied) and children. The
        /// clone is active even when the original is an inactive prefab.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = Owner(original);
            GameObject clone = source.Clone(null);
            // Unity gives an inactive clone of an inactive original.
            clone.SetActive(true);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (original is GameObject)
            {
                return (T)(Object)clone;
            }
            return (T)(Object)clone.m_components[source.m_components.IndexOf((Component)(Object)original)];
        }

        private static GameObject Owner(Object original) => original is GameObject g ? g : ((Component)original).gameObject;

        /// <summary>
        /// Takes effect at the end of the frame; until then the object stays usable.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.s_destroyed.Add(obj);
        }

        /// <summary>
        /// There is one scene, so nothing is ever unloaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(o => o.m_components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        private bool m_active = true;

        public string tag { get; set; } = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            m_components.Add(new Transform { m_gameObject = this });
            Engine.s_objects.Add(this);
        }

        public Transform transform => (Transform)m_components[0];
        public GameObject gameObject => this;
        public bool activeSelf => m_active;
        internal bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
            // behaviours.
            m_active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { m_gameObject = this };
            m_components.Add(component);
            return component;
        }

        public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => m_components.OfType<T>().ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>
        /// Inactive children are searched too, unlike Unity, which by default skips them.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, m_active = m_active };
            clone.transform.parent = parent;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            clone.transform.m_angle = transform.m_angle;
            foreach (Component component in m_components.Skip(1))
            {
                clone.m_components.Add(component.CloneTo(clone));
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;
        public Transform transform => m_gameObject.transform;
        public string tag => m_gameObject.tag;

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
        public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();
        public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();

        internal virtual Component CloneTo(GameObject owner)
        {
            Component clone = (Component)MemberwiseClone();
            clone.m_gameObject = owner;
            return clone;
        }
    }

    /// <summary>
    /// Awake and Start run once, then Update each frame, while the object is active. Coroutines
    /// resume after Update.
    /// </summary>
    public class MonoBehaviour : Component
    {
        private class Routine
        {
            public IEnumerator Body;
            public string Name;
            public float ResumeAt;
            public int Frame;
        }

        internal bool m_awoken;
        internal bool m_started;
        private List<Routine> m_routines = new List<Routine>();

        public void StartCoroutine(IEnumerator routine)
        {
            Step(new Routine { Body = routine });
        }

        public void StartCoroutine(string methodName)
        {
            // A name with no matching method throws here, where Unity logs an error instead.
            Step(new Routine { Body = (IEnumerator)Call(methodName), Name = methodName });
        }

        /// <summary>
        /// Stops only the coroutines started under this name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            m_routines.RemoveAll(r => r.Name == methodName);
        }

        internal object Call(string method, params object[] args)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return info?.Invoke(this, args);
        }

        internal void Resume()
        {
            foreach (Routine routine in m_routines.ToList())
            {
                if (m_routines.Contains(routine) && routine.Frame < Engine.s_frame && Time.time >= routine.ResumeAt)
                {
                    m_routines.Remove(routine);
                    Step(routine);
                }
            }
        }

        private void Step(Routine routine)
        {
            if (routine.Body.MoveNext())
            {
                routine.ResumeAt = Time.time + (routine.Body.Current is WaitForSeconds wait ? wait.m_seconds : 0);
                routine.Frame = Engine.s_frame;
                m_routines.Add(routine);
            }
        }

        internal override Component CloneTo(GameObject owner)
        {
            MonoBehaviour clone = (MonoBehaviour)base.CloneTo(owner);
            clone.m_awoken = clone.m_started = false;
            clone.m_routines = new List<Routine>();
            return clone;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }
}
