using UnityEngine;

public class OptionPanel : MonoBehaviour
{

    [SerializeField]
    private GameObject m_fxStateOn;
    [SerializeField]
    private GameObject m_fxStateOff;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Swaps which of the two icons is active, based only on the current state of the On icon.
    /// </summary>
    public void FXOnOff() //Sound for the fx icon
    {
        if (m_fxStateOn.activeSelf)
        {
            m_fxStateOn.SetActive(false);
            m_fxStateOff.SetActive(true);
        }
        else
        {
            m_fxStateOn.SetActive(true);
            m_fxStateOff.SetActive(false);
        }
    }
}
