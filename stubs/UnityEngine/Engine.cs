// Stand-in for the Unity engine, not the engine: the host's part that runs the scene's frames, and
// the time, input, randomness and log that the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// What the player does around the scripts: begins the one scene, feeds input and runs frames.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// A frame's step in seconds. No whole number of frames makes exactly 0.2 s.
        /// </summary>
        public const float Step = 1f / 32;

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Object> s_destroyed = new List<Object>();
        internal static int s_frame;

        internal static IEnumerable<GameObject> Live() => s_objects.Where(o => o.activeInHierarchy).ToList();

        /// <summary>
        /// An empty scene at time 0, with Random seeded and PlayerPrefs read again from their file.
        /// </summary>
        public static void BeginScene(int seed)
        {
            s_objects.Clear();
            s_destroyed.Clear();
            Physics.Forget();
            Time.time = 0;
            Random.s_random = new System.Random(seed);
            Input.mousePosition = new Vector3();
            Input.s_down = Input.s_up = Input.s_space = false;
            PlayerPrefs.s_values = null;
        }

        public static void Pointer(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
        }

        /// <summary>
        /// The button goes down in the next frame only.
        /// </summary>
        public static void Press()
        {
            Input.s_down = true;
        }

        public static void Release()
        {
            Input.s_up = true;
        }

        public static void PressSpace()
        {
            Input.s_space = true;
        }

        /// <summary>
        /// Advances time by a step, then runs triggers, Awake, Start, Update and coroutines on active
        /// objects, then destroys what was destroyed in the frame.
        /// </summary>
        public static void Frame()
        {
            s_frame++;
            Time.time += Step;
            Physics.Triggers();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.m_awoken))
            {
                behaviour.m_awoken = true;
                behaviour.Call("Awake");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.m_started))
            {
                behaviour.m_started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.m_started))
            {
                behaviour.Call("Update");
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                behaviour.Resume();
            }
            foreach (Object dead in s_destroyed.ToList())
            {
                Remove(dead);
            }
            s_destroyed.Clear();
            Input.s_down = Input.s_up = Input.s_space = false;
        }

        /// <summary>
        /// PlayerPrefs are written out when the player quits.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
        }

        private static List<MonoBehaviour> Behaviours() => Live().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        private static void Remove(Object dead)
        {
            dead.m_destroyed = true;
            if (dead is GameObject gameObject)
            {
                s_objects.Remove(gameObject);
                gameObject.m_components.ForEach(component => component.m_destroyed = true);
                foreach (Transform child in gameObject.transform)
                {
                    Remove(child.gameObject);
                }
                gameObject.transform.parent = null;
            }
            else if (dead is Component component)
            {
                component.gameObject.m_components.Remove(component);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Space = 32
    }

    public static class Input
    {
        internal static bool s_down, s_up, s_space;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && s_down;
        public static bool GetMouseButtonUp(int button) => button == 0 && s_up;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Space && s_space;
    }

    public static class Random
    {
        internal static System.Random s_random = new System.Random();

        /// <summary>
        /// The upper bound is exclusive.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => s_random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
