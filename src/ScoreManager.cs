/*
 * Keeps the running score, the best score and per-session bonus counters, and stores the best
 * score and lifetime statistics in PlayerPrefs. Start loads the stored values into a
 * PlayerProgress object, which every Get and Save method reads, so those calls need Start to have
 * run first. Each frame compares the running score with the best one and pushes any new record to
 * storage and to UIManager. Session counters build up in the serialized fields until
 * UpdateDataProgress adds them to the stored totals and clears them.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    /// <summary>
    /// Running total of the current game; only ResetScore sets it back to zero.
    /// </summary>
    private int m_actualScore;
    /// <summary>
    /// In-memory best, seeded from storage in Start and raised by UpdateBestScore.
    /// </summary>
    private int m_bestScore;
    private int m_bonusScore;
    /// <summary>
    /// Session counters, added to playerProgress and zeroed by UpdateDataProgress.
    /// </summary>
    [SerializeField] private int m_games;
    [SerializeField] private int m_bonusX2;
    [SerializeField] private int m_bonusX3;
    [SerializeField] private int m_bonusX4;
    [SerializeField] private int m_bonusX5;
    [SerializeField] private int m_bonusX6;
    private PlayerProgress playerProgress;
    [SerializeField] private UIManager m_uiManager;
    [SerializeField] private Board m_board;

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
        LoadBestScore();
        LoadData();
        m_bestScore = GetBestScore();
    }
    private void Update()
    {
        UpdateBestScore();
    }
    /// <summary>
    /// A score above the board size earns a multiplier of score / GetSize(), using integer
    /// division. With a size of 8, a score of 17 gives multiplier 2 and adds 34, while a score of 8
    /// adds 8 unchanged. GetSize must be nonzero whenever score is positive, since it is the
    /// divisor.
    /// </summary>
    public void UpdateActualScore(int score)
    {
        int newScore = 0;

        if (score > m_board.GetSize())
        {
            // Scores from size+1 up to 2*size-1 give a quotient of 1, so the score is not raised,
            // no counter matches, and the bonus panel is still asked to show "X 1".
            m_bonusScore = score / m_board.GetSize();
            UpdateBonusData();

            newScore = score * m_bonusScore;

            m_uiManager.ActivateBonusPanel(m_bonusScore);

            m_actualScore = m_actualScore + newScore;

            m_uiManager.UpdateActualScore(m_actualScore);
        }
        else
        {
            newScore = score;

            m_actualScore = m_actualScore + newScore;

            m_uiManager.UpdateActualScore(m_actualScore);
        }

        // Cleared after each call, so a multiplier never carries into the next scoring.
        m_bonusScore = 0;
    }
    /// <summary>
    /// Counts only multipliers 2 through 6; any other quotient, such as 1 or 7, leaves every
    /// counter unchanged.
    /// </summary>
    private void UpdateBonusData()
    {
        if (m_bonusScore == 2)
        {
            m_bonusX2++;
        }

        if (m_bonusScore == 3)
        {
            m_bonusX3++;
        }

        if (m_bonusScore == 4)
        {
            m_bonusX4++;
        }

        if (m_bonusScore == 5)
        {
            m_bonusX5++;
        }

        if (m_bonusScore == 6)
        {
            m_bonusX6++;
        }
    }   
    public void UpdateGames()
    {
        m_games++;
    }    
    /// <summary>
    /// Runs from Update every frame, so a new record is stored and displayed in the same frame the
    /// running score passes it.
    /// </summary>
    public void UpdateBestScore()
    {
        if (m_actualScore > m_bestScore)
        {
            m_bestScore = m_actualScore;
            SubmitBestScore();
            m_uiManager.UpdateBestScore(m_bestScore);
        }
    }
    /// <summary>
    /// The stored totals grow only when at least one game was counted, but SaveData runs and the
    /// counters are cleared either way, so bonus counts from a stretch with no UpdateGames call are
    /// dropped.
    /// </summary>
    public void UpdateDataProgress()
    {
        if (m_games > 0)
        {
            playerProgress.games = playerProgress.games + m_games;

            playerProgress.bonusX2 += m_bonusX2;

            playerProgress.bonusX3 += m_bonusX3;

            playerProgress.bonusX4 += m_bonusX4;

            playerProgress.bonusX5 += m_bonusX5;

            playerProgress.bonusX6 += m_bonusX6;
        }
        SaveData();

        m_games = 0;
        m_bonusX2 = 0;
        m_bonusX3 = 0;
        m_bonusX4 = 0;
        m_bonusX5 = 0;
        m_bonusX6 = 0;
    }
    public void ResetScore()
    {
        m_actualScore = 0;
        m_uiManager.UpdateActualScore(m_actualScore);
    }
    public int GetActualScore()
    {
        return m_actualScore;
    }   
    /// <summary>
    /// Reads the stored best from playerProgress rather than m_bestScore.
    /// </summary>
    public int GetBestScore()
    {
        return playerProgress.bestScore;
    }
    public int GetGames()
    {
        return playerProgress.games;
    }
    /// <summary>
    /// Stores only when the in-memory best exceeds the stored one, so equal or lower values leave
    /// storage untouched.
    /// </summary>
    public void SubmitBestScore()
    {
        if (m_bestScore > playerProgress.bestScore)
        {
            playerProgress.bestScore = m_bestScore;
            SaveBestScore();
        }
    }
    /// <summary>
    /// Creates the PlayerProgress object that every other storage method uses, so it must run
    /// before LoadData; a missing key leaves bestScore at its default.
    /// </summary>
    private void LoadBestScore()
    {
        playerProgress = new PlayerProgress();

        if (PlayerPrefs.HasKey("bestScore"))
        {
            playerProgress.bestScore = PlayerPrefs.GetInt("bestScore");
        }
    }
    private void SaveBestScore()
    {
        PlayerPrefs.SetInt("bestScore", playerProgress.bestScore);
    }
    /// <summary>
    /// Each key is read only if present, so a first run keeps the PlayerProgress defaults.
    /// </summary>
    private void LoadData()
    {
        if (PlayerPrefs.HasKey("games"))
        {
            playerProgress.games = PlayerPrefs.GetInt("games");
        }
        if (PlayerPrefs.HasKey("bonusX2"))
        {
            playerProgress.bonusX2 = PlayerPrefs.GetInt("bonusX2");
        }
        if (PlayerPrefs.HasKey("bonusX3"))
        {
            playerProgress.bonusX3 = PlayerPrefs.GetInt("bonusX3");
        }
        if (PlayerPrefs.HasKey("bonusX4"))
        {
            playerProgress.bonusX4 = PlayerPrefs.GetInt("bonusX4");
        }
        if (PlayerPrefs.HasKey("bonusX5"))
        {
            playerProgress.bonusX5 = PlayerPrefs.GetInt("bonusX5");
        }
        if (PlayerPrefs.HasKey("bonusX6"))
        {
            playerProgress.bonusX6 = PlayerPrefs.GetInt("bonusX6");
        }

        Debug.Log("Games loaded = " + playerProgress.games);

        Debug.Log("BonusX2 loaded = " + playerProgress.bonusX2);

        Debug.Log("BonusX3 loaded = " + playerProgress.bonusX3);

        Debug.Log("BonusX4 loaded = " + playerProgress.bonusX4);

        Debug.Log("BonusX5 loaded = " + playerProgress.bonusX5);

        Debug.Log("BonusX6 loaded = " + playerProgress.bonusX6);
    }
    /// <summary>
    /// Writes all six statistics and flushes them with PlayerPrefs.Save; UIManager's statistics
    /// panel reads these same keys.
    /// </summary>
    private void SaveData()
    {
        PlayerPrefs.SetInt("games", playerProgress.games);
        PlayerPrefs.SetInt("bonusX2", playerProgress.bonusX2);
        PlayerPrefs.SetInt("bonusX3", playerProgress.bonusX3);
        PlayerPrefs.SetInt("bonusX4", playerProgress.bonusX4);
        PlayerPrefs.SetInt("bonusX5", playerProgress.bonusX5);
        PlayerPrefs.SetInt("bonusX6", playerProgress.bonusX6);
        PlayerPrefs.Save();
    }
}
