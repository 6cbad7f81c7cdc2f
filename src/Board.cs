using System.Collections;
using UnityEngine;

/// <summary>
/// The square grid the pieces are dropped on: cells at whole-number x and y from 0 to m_size - 1,
/// each holding the Transform of the block stored there or null.
/// </summary>
public class Board : MonoBehaviour
{
    [SerializeField]
    private int m_size = 9; //Cells in a row and in a column

    private Transform[,] m_grid;

    private ScoreManager m_scoreManager; //Reference to the Score Manager
    private SoundManager m_soundManager; //Reference to the Sound Manager
    private ParticleSystem m_clearLinesEffect; //Reference to the clear lines effect

    void Awake()
    {
        m_grid = new Transform[m_size, m_size];
    }

    void Start()
    {
        m_scoreManager = FindObjectOfType<ScoreManager>();
        m_soundManager = FindObjectOfType<SoundManager>();
        m_clearLinesEffect = FindObjectOfType<ParticleSystem>();
    }

    public int GetSize()
    {
        return m_size;
    }

    /// <summary>
    /// True when every block, rounded to whole cells, lies inside the grid on an empty cell.
    /// </summary>
    public bool IsValidPosition(Shape shape)
    {
        foreach (Transform block in shape.transform)
        {
            int x = (int)Mathf.Round(block.position.x);
            int y = (int)Mathf.Round(block.position.y);

            if (x < 0 || x >= m_size || y < 0 || y >= m_size || m_grid[x, y] != null)
            {
                return false;
            }
        }
        return true;
    }

    public void StoreShapeInGrid(Shape shape) //Records each block in the cell under it
    {
        foreach (Transform block in shape.transform)
        {
            m_grid[(int)Mathf.Round(block.position.x), (int)Mathf.Round(block.position.y)] = block;
        }
    }

    /// <summary>
    /// Every full row and column is found before any is emptied, so a block on both is cleared once
    /// and both lines count. Started by name right after StoreShapeInGrid.
    /// </summary>
    IEnumerator ClearAll()
    {
        bool[,] clear = new bool[m_size, m_size];
        int lines = 0;

        for (int i = 0; i < m_size; i++)
        {
            bool rowFull = true;
            bool columnFull = true;
            for (int j = 0; j < m_size; j++)
            {
                rowFull &= m_grid[j, i] != null;
                columnFull &= m_grid[i, j] != null;
            }
            for (int j = 0; j < m_size; j++)
            {
                clear[j, i] |= rowFull;
                clear[i, j] |= columnFull;
            }
            lines += (rowFull ? 1 : 0) + (columnFull ? 1 : 0);
        }

        for (int x = 0; x < m_size; x++)
        {
            for (int y = 0; y < m_size; y++)
            {
                if (clear[x, y])
                {
                    Destroy(m_grid[x, y].gameObject);
                    m_grid[x, y] = null;
                }
            }
        }

        // The size per line, so two or more lines at once earn the score manager's multiplier.
        if (lines > 0)
        {
            m_scoreManager.UpdateActualScore(lines * m_size);
            m_soundManager.ClearLinesSound();
            m_clearLinesEffect.Play();
        }
        yield break;
    }

    public void ClearBoard() //Destroys every stored block and empties the grid
    {
        for (int x = 0; x < m_size; x++)
        {
            for (int y = 0; y < m_size; y++)
            {
                if (m_grid[x, y] != null)
                {
                    Destroy(m_grid[x, y].gameObject);
                }
                m_grid[x, y] = null;
            }
        }
    }

    public bool GridStatus(int x, int y) //True when the cell holds a block
    {
        return m_grid[x, y] != null;
    }
}
