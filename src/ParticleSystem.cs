using UnityEngine;

/// <summary>
/// This name hides UnityEngine.ParticleSystem in this project, so the array and GetComponents below
/// name the engine's emitters on the same object in full.
/// </summary>
public class ParticleSystem : MonoBehaviour
{
    public UnityEngine.ParticleSystem[] allParticles; //Array of all the particle stuff in Game

    // Start is called before the first frame update
    void Start()
    {
        allParticles = GetComponents<UnityEngine.ParticleSystem>();
    }

    public void Play() //Plays the particle stuffs in Game
    {
        // Empty until Start fills it, so Play before Start plays nothing.
        foreach (UnityEngine.ParticleSystem system in allParticles)
        {
            system.Play();
        }
    }

}
