/*
 * Walks each cell of the board's grid and logs whether Board.GridStatus reports it occupied or
 * free, but only while gamePaused is false.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour
{
    [SerializeField]
    Board m_board;
    [SerializeField]
    UIManager m_uiManager;
    [SerializeField]
    Spawner m_spawner;

    Board[] m_savedBoard;
    Shape[] m_savedShapes;

    int m_savedActualScore;
    bool gamePaused = false;
    bool gameSaved = false;

    PlayerPrefs gamePlayerProgress;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CheckGame()
    {
        if (gamePaused == false)
        {
            // The inclusive bounds give h and w nine values each, 0 to 8, so 81 cells are checked
            // and each logs two lines.
            for(int h =0; h <= 8; h++)
            {
                for(int w = 0; w <= 8; w++)
                {
                    Debug.Log("Checking Position " + h + " " + w);
                    // A true result from GridStatus(h, w) is logged as occupied, false as free.
                    if (m_board.GridStatus(h,w))
                    {
                        Debug.Log("Position " + h + " " + w + " is Occupied!");
                    }
                    else
                    {
                        Debug.Log("Position " + h + " " + w + " is Free!");
                    }
                }
            }
        }
    }
    
}
