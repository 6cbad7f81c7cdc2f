/*
 * Plays one-shot effect clips at the main camera's position using the shared m_fxVolume, which
 * FXOnOff sets to full or zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip m_clearRowSound, m_moveSound, m_dropSound, m_gameOverSound, m_errorSound, m_holdSound;

    [SerializeField] private AudioSource m_musicSource;

    /// <summary>
    /// Only DropSound reads this flag before playing.
    /// </summary>
    public bool m_fxEnabled = true;
    [Range(0f, 1f)]
    public float m_fxVolume = 1f;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

  /// <summary>
  /// Sets the volume and the flag together. MoveSound, ClearLinesSound and GameOverSound do not check
  /// the flag and rely on the zero volume to stay silent.
  /// </summary>
  public void FXOnOff(bool state)
  {
        if (state == true)
        {
            m_fxVolume = 1f;
            m_fxEnabled = true;
        }
        else if (state == false)
        {
            m_fxVolume = 0f;
            m_fxEnabled = false;
        }
    }
  public bool IsFXOn()
  {
        return m_fxEnabled;
  }

    /// <summary>
    /// The coroutine is started by its method name, so renaming GameOverSound means changing this
    /// string too.
    /// </summary>
    public void PlayGameOver()
    {
        StartCoroutine("GameOverSound");
    }
    IEnumerator GameOverSound()
    {
        // Camera.main needs a camera tagged MainCamera in the scene before its transform can be
        // read.
        AudioSource.PlayClipAtPoint(m_gameOverSound, Camera.main.transform.position, m_fxVolume);
        yield return new WaitForSeconds(.3f);
    }

    public void DropSound()
    {
        if (m_fxEnabled)
        {
            AudioSource.PlayClipAtPoint(m_dropSound, Camera.main.transform.position, m_fxVolume);
        }
    }
    public void MoveSound()
    {
        AudioSource.PlayClipAtPoint(m_moveSound, Camera.main.transform.position, m_fxVolume);
    }
    public void ClearLinesSound()
    {
        AudioSource.PlayClipAtPoint(m_clearRowSound, Camera.main.transform.position, m_fxVolume);
    }
}
