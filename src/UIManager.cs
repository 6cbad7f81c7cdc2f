/*
 * Updates the score texts and shows or hides the game-over, start, bonus, statistics and privacy
 * panels. ScoreManager pushes the running and best scores in, and they are cached here for
 * ActualScore and BestScore. The statistics panel instead reads PlayerPrefs directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    private int m_actualScore;
    private int m_bestScore;
    [SerializeField] private GameObject m_gameOverPanel;
    [SerializeField] private GameObject m_startGamePanel;
    [SerializeField] private Text m_actualScoreText;
    [SerializeField] private Text m_bestScoreText;
    [SerializeField] private Spawner m_spawner;
    [SerializeField] private Board m_gameBoard;
    [SerializeField] private SoundManager m_soundManager;
    [SerializeField] private GameObject m_bonusPanel;
    [SerializeField] private GameObject m_statisticPanel;
    [SerializeField] private GameObject m_privacyPolicyPanel;
    [SerializeField] private Text m_gamesNrText;
    [SerializeField] private Text m_gamesBonusX2Text;
    [SerializeField] private Text m_gamesBonusX3Text;
    [SerializeField] private Text m_gamesBonusX4Text;
    [SerializeField] private Text m_gamesBonusX5Text;
    [SerializeField] private Text m_gamesBonusX6Text;

    /// <summary>
    /// The null check lets scenes without a game-over panel skip hiding it.
    /// </summary>
    private void Start()
    {
        if (m_gameOverPanel)
        {
            GameOverPanelOff();
        }
    }

    private void Update()
    {
       
    }

    public void GameOverPanelOn()
    {
        m_gameOverPanel.SetActive(true);
    }   
    public void StartGamePanelOff()
    {
        m_startGamePanel.SetActive(false);
    }

    public void GameOverPanelOff()
    {
        m_gameOverPanel.SetActive(false);
    }

    public void UpdateActualScore(int score)
    {
        m_actualScore = score;
        m_actualScoreText.text = m_actualScore.ToString();
    }    
    public void UpdateBestScore(int score)
    {
        m_bestScore = score;
        m_bestScoreText.text = m_bestScore.ToString();
    }
    public int ActualScore()
    {
        return m_actualScore;
    }    
    public int BestScore()
    {
        return m_bestScore;
    }

    /// <summary>
    /// Shows the panel only when it is hidden and has an Animator, so a bonus arriving during the
    /// 1.5-second display is not shown. The first Text on the panel or its children gets the label,
    /// for example "X 3" for a multiplier of 3.
    /// </summary>
    public void ActivateBonusPanel(int score)
    {
        if (m_bonusPanel.activeSelf == false)
        {
            Animator anim = m_bonusPanel.GetComponent<Animator>();
            Text text = m_bonusPanel.GetComponentInChildren<Text>();

            if (anim != null)
            {
                m_bonusPanel.SetActive(true);
                text.text = "X " + score;
                anim.SetBool("Active", true);
                StartCoroutine(BonusPanelAnim());
            }
        }
    }
    /// <summary>
    /// Hides the panel after 1.5 seconds; the Active animator flag is left true.
    /// </summary>
    IEnumerator BonusPanelAnim()
    {
        yield return new WaitForSeconds(1.5f);
        m_bonusPanel.SetActive(false);
    }

    /// <summary>
    /// GetInt returns 0 for keys never saved. The shown values are only those ScoreManager.SaveData
    /// wrote, so session counts not yet passed through UpdateDataProgress are missing. Texts are
    /// refreshed on both opening and closing.
    /// </summary>
    public void ActivateStatisticsPanel()
    {

        m_gamesNrText.text = PlayerPrefs.GetInt("games").ToString();
        m_gamesBonusX2Text.text = PlayerPrefs.GetInt("bonusX2").ToString();
        m_gamesBonusX3Text.text = PlayerPrefs.GetInt("bonusX3").ToString();
        m_gamesBonusX4Text.text = PlayerPrefs.GetInt("bonusX4").ToString();
        m_gamesBonusX5Text.text = PlayerPrefs.GetInt("bonusX5").ToString();
        m_gamesBonusX6Text.text = PlayerPrefs.GetInt("bonusX6").ToString();

        if (m_statisticPanel.activeSelf == false)
        {
            m_statisticPanel.SetActive(true);
        }
        else
        {
            m_statisticPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Each call flips the panel between shown and hidden.
    /// </summary>
    public void ActivatePrivacyPolicyPanel()
    {
        if (m_privacyPolicyPanel.activeSelf == false)
        {
            m_privacyPolicyPanel.SetActive(true);
        }
        else
        {
            m_privacyPolicyPanel.SetActive(false);
        }
    }
}
