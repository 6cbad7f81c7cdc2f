/*
 * Deals shapes in batches of three at the spawn points. m_freeShapes counts the empty slots.
 * Dealing a batch drops it from 3 to 0, and UpdateSpawnPoints raises it by one per call. Once it
 * is back at 3, the per-frame NewSpawn deals a fresh batch while the game is started, telling
 * GameController each slot index as its shape appears.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    /// <summary>
    /// Random.Range(0, 12) picks indexes 0 to 11, so this array needs at least twelve prefabs;
    /// m_spawnPoints and m_instantiatedShape need at least three entries.
    /// </summary>
    public Transform[] m_shape;
    public Transform[] m_spawnPoints;
    public Transform[] m_instantiatedShape;
    [SerializeField] private bool _freeSpace;
    [SerializeField] private bool m_gameStarted = false;
    [SerializeField] private int m_freeShapes = 3;
    [SerializeField] private Board m_board;
    [SerializeField] private GameController m_gameController;

    private void Start()
    {
    }

    private void Update()
    {
        NewSpawn();
    }

    /// <summary>
    /// Deals a batch like NewSpawn, but without checking the free-slot count or notifying
    /// GameController.
    /// </summary>
    public void StartGame()
    {
        if (m_gameStarted)
        {
            for (int i = 0; i < 3; i++)
            {
                int number = Random.Range(0, 12);
                m_instantiatedShape[i] = Instantiate(m_shape[number], m_spawnPoints[i].transform.position, Quaternion.identity);
                m_freeShapes--;
            }
        }
        else
        {
            return;
        }
    }
    public void GameState(bool state)
    {
        m_gameStarted = state;
    }
    /// <summary>
    /// Also stores the result in _freeSpace, which only mirrors it.
    /// </summary>
    public bool ReadyToSpawn()
    {
        if (m_freeShapes == 3)
        {
            return _freeSpace = true;
        }
        else
            return _freeSpace = false;
    }
    /// <summary>
    /// Runs every frame from Update; the free-slot check keeps a batch from being dealt more than
    /// once, since the loop takes the count to 0.
    /// </summary>
    public void NewSpawn()
    {
        if (ReadyToSpawn())
        {
            if (m_gameStarted)
            {
                for (int i = 0; i < 3; i++)
                {
                    int number = Random.Range(0, 12);
                    m_instantiatedShape[i] = Instantiate(m_shape[number], m_spawnPoints[i].transform.position, Quaternion.identity);
                    m_freeShapes--;
                    m_gameController.UpdatePosition(i);
                }
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Caps the count at 3, so extra calls once all slots are free do nothing.
    /// </summary>
    public void UpdateSpawnPoints()
    {
        if (m_freeShapes < 3)
        {
            m_freeShapes++;
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Stops spawning and destroys any live instances, and resets free slots to 3 only if at least
    /// one instance was present. NewSpawn then deals nothing until GameState(true) is called.
    /// </summary>
    public void ResetShapes()
    {
        m_gameStarted = false;
        for (int i = 0; i < 3; i++)
        {
            if (m_instantiatedShape[i] != null)
            {
                Destroy(m_instantiatedShape[i].gameObject);
                m_freeShapes = 3;
            }
            else
            {
                if (m_instantiatedShape == null)
                {
                    return;
                }
            }
        }
    }

    public int GetFreeSpaces()
    {
        return m_freeShapes;
    }
    /// <summary>
    /// The null test looks at the first prefab, not at the instance, so the returned slot can
    /// itself be null.
    /// </summary>
    public Transform GetShape1()
    {
        if (m_shape[0] != null)
        {
            return m_instantiatedShape[0];
        }
        else
        {
            return null;
        }
    }
    public Transform GetShape2()
    {
        if (m_shape[0] != null)
        {
            return m_instantiatedShape[1];
        }
        else
        {
            return null;
        }
    }
    public Transform GetShape3()
    {
        if (m_shape[0] != null)
        {
            return m_instantiatedShape[2];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Clears the slot and returns null in both branches; the instance itself is not destroyed
    /// here.
    /// </summary>
    public Transform SetShape1()
    {
        if (m_shape[0] != null)
        {
            return m_instantiatedShape[0] = null;
        }
        else
        {
            return null;
        }
    }
    public Transform SetShape2()
    {
        if (m_shape[1] != null)
        {
            return m_instantiatedShape[1] = null;
        }
        else
        {
            return null;
        }
    }
    public Transform SetShape3()
    {
        if (m_shape[2] != null)
        {
            return m_instantiatedShape[2] = null;
        }
        else
        {
            return null;
        }
    }
    public bool GetGameState()
    {
        return m_gameStarted;
    }
}
