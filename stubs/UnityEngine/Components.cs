// Stand-in for the Unity engine, not the engine: sound, animation, particles and UI text have no
// output here but a printed line or a stored value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// The stand-in for sound: playing a clip prints its name and volume.
    /// </summary>
    public class AudioSource : Component
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            Console.WriteLine("Sound " + clip.name + " at volume " + volume);
        }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

        public bool GetBool(string name) => m_bools.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value)
        {
            m_bools[name] = value;
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Console.WriteLine("Particles played on " + gameObject.name);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }
}
