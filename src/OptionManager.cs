using UnityEngine;

public class OptionManager : MonoBehaviour
{
    [SerializeField]
    private SoundManager m_soundManager; //Reference to the Sound Manager

    [SerializeField]
    private OptionPanel m_optionPanel;


    /// <summary>
    /// Flips FX sound and the icon together, so the icon always follows the sound state.
    /// </summary>
    public void FXState()
    {
        if (m_soundManager.IsFXOn()) //If SoundFX are on then turn them off
        {
            m_soundManager.FXOnOff(false); //Turn the sound off
            m_optionPanel.FXOnOff(); //Change the icon
        }
        else if (!m_soundManager.IsFXOn()) //if SoudnFX are off then turn them on
        {
            m_soundManager.FXOnOff(true); //Turn the sound on
            m_optionPanel.FXOnOff(); //chenge the icon
        }
    }
}
