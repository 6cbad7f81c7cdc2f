using UnityEngine;

/// <summary>
/// This name hides UnityEngine.ParticleSystem in this project, so the array and GetComponents below
/// use this class.
/// </summary>
public class ParticleSystem : MonoBehaviour
{
    public ParticleSystem[] allParticles; //Array of all the particle stuff in Game

    // Start is called before the first frame update
    void Start()
    {
        allParticles = GetComponents<ParticleSystem>();
    }

    public void Play() //Plays the particle stuffs in Game
    {
        // Empty until Start fills it, so Play before Start plays nothing.
        foreach (ParticleSystem system in allParticles)
        {
            system.Play();
        }
    }

}
