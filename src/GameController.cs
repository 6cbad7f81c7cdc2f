using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives drag-and-drop of spawner pieces onto the board, placement, and the periodic game over
/// scan. Needs a Board, Spawner, SoundManager, ScoreManager, UIManager and Turner in the scene or
/// Update does nothing.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set by ReturnClickedObject1 on mouse down and cleared to null after a rejected or too-short
    /// drop.
    /// </summary>
    private GameObject getTarget = null; //The object getting touched
    private bool isMouseDragging;
    private Vector3 offsetValue;
    private Vector3 positionOfScreen;
    /// <summary>
    /// Captured before the piece is lifted and scaled, so a rejected drop puts it back where it sat
    /// in its slot.
    /// </summary>
    private Vector3 startPosition; //The position of getTarget

    private bool m_isGameOver = false; //Game Over Or Game On
    private float startTime;
    private float lastingTime;
    private float endTime;

    [SerializeField]
    private int m_instantiatedShapes;
    [SerializeField]
    private bool m_checkGameOver = true; //Check if The Game is Over

    private Board m_gameBoard; //Reference to the Game Board
    private Spawner m_spawner; //Refernce to the Game Spawner
    private SoundManager m_soundManager; //Reference to the Sound Manager
    private ScoreManager m_scoreManager; //Reference to the Score Manager
    private UIManager m_uiManager; //Reference to the UI Manager
    private Shape m_activeShape;
    private Turner m_turner;

    private int m_spawnerSpace;
    private int m_size;

    private bool m_hasPlayedGameOverSound = false; //Checks to see if the game over sound is playing, so sound can be played once.

    [SerializeField]
    private GameObject m_startGamePanel;

    [Range(0.01f, 1.00f)]
    public float m_keyRepeatRateRotate = .25f; //Used for the rotation repeat dela

    [SerializeField]
    private int[] m_ghostValidPositions = new int[3]; //Creates an array of ints passed from the boolean "TestGameOver"

    /// <summary>
    /// Copied from m_ghostValidPositions when CheckPositions finishes, so it lags one scan behind
    /// the count being built.
    /// </summary>
    [SerializeField]
    private int[] m_startValidPositions = new int[3];

    void Awake()
    {
        // Only one pointer is tracked, so a second finger would otherwise move the drag point.
        Input.multiTouchEnabled = false;
    }

    void Start()
    {
        //Create reference to the game board
        m_gameBoard = FindObjectOfType<Board>();

        //Create reference to the game spawner
        m_spawner = FindObjectOfType<Spawner>();

        //Creates a reference for the sound manager
        m_soundManager = FindObjectOfType<SoundManager>();

        //Creates a reference to the score manager
        m_scoreManager = FindObjectOfType<ScoreManager>();

        //Createsa reference to the UI manager
        m_uiManager = FindObjectOfType<UIManager>();

        //Creates a reference to the turning script;
        m_turner = FindObjectOfType<Turner>();

        // Runs before the null checks below, so a missing Board throws here rather than logging
        // the warning.
        m_size = m_gameBoard.GetSize();

        if (!m_gameBoard)
        {
            Debug.Log("WARNING! Board not defined!");
        }

        if (!m_spawner)
        {
            Debug.Log("WARNING! Spawner not defined!");
        }

        if (!m_soundManager) //If there is not sound Manager displays warning in the debugger
        {
            Debug.Log("WARNING! Sound Manager not defined!");
        }

        if (!m_scoreManager) //If there is not a score manager displays warning in the debugger
        {
            Debug.Log("WARNING! Score manager not defined!");
        }

        if (!m_uiManager)
        {
            Debug.Log("WARNING! UI manager not defined!");
        }
    }

    void Update()
    {
        //If Reference to the game board is null then dont do anything else
        if (!m_gameBoard || !m_spawner || !m_soundManager || !m_scoreManager || !m_uiManager || !m_turner)
        {
            return;
        }

        // Move and Rotate the object
        PlayerInput();

        m_instantiatedShapes = m_spawner.GetFreeSpaces();

        if (m_checkGameOver == true)
        {
            CheckValidPosition();
        }
    }

    private void PlayerInput() //Detects when player is trying to interact with the game
    {
        //Rotate when the space button is down
        if (Input.GetKeyDown(KeyCode.Space) && getTarget != null)
        {
            // Rotation applies only to the held piece and only while its Shape allows rotating.
            if (getTarget.GetComponent<Shape>().m_canRotate == true)
            {
                getTarget.GetComponent<Shape>().RotateRight();
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Only a spawner slot tag returns a piece; clicks elsewhere leave getTarget null and
            // end input handling for this frame.
            getTarget = ReturnClickedObject1(out RaycastHit hit); //Check if an object has been clicked then set it on the getTarget

            // Press time, compared on release to tell a drag from a tap.
            startTime = Time.time;
        
            if (getTarget != null)
            {
                isMouseDragging = true;
                //Creates the gameObject's original startPosition
                positionOfScreen = Camera.main.WorldToScreenPoint(getTarget.transform.position);
                //Convert world position to screen position
                offsetValue = getTarget.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, positionOfScreen.z));
            }
            else return;
        }

        // Returning here when nothing is held also skips the mouse-up handling below.
        if (isMouseDragging && getTarget != null)
        {
           
            //Tracking mouse position
            Vector3 currentScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, positionOfScreen.z);

            //Converting screen positoin to the world position with the computation of the offset
            Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenSpace) + offsetValue;
            getTarget.transform.position = currentPosition;

            // The piece whose cells the board checks on release.
            m_activeShape = getTarget.GetComponentInParent<Shape>();
           
        }
        else return;

        if (Input.GetMouseButtonUp(0))
        {
            endTime = Time.time;
            
            lastingTime = endTime - startTime;

            // Holds shorter than 0.2 seconds count as taps and are sent back to the slot.
            if (getTarget != null && lastingTime > 0.2f)
            {
                //If the object is touching spaces that are open
                if (m_gameBoard.IsValidPosition(m_activeShape))
                {
                    m_soundManager.DropSound();
                    // Locks the placed piece so it can no longer be picked up or turned.
                    getTarget.GetComponentInParent<Shape>().CannotMove();
                    getTarget.GetComponentInParent<Shape>().CannotRotate();

                    // Rounds to whole cells so the piece lines up with grid coordinates; z is
                    // pushed back by 2.
                    getTarget.transform.position = new Vector3
                        (Mathf.Round(m_activeShape.transform.position.x),
                        Mathf.Round(m_activeShape.transform.position.y),
                        Mathf.Round(m_activeShape.transform.position.z) + 2);

                    isMouseDragging = false;
                    // Order matters: the slot is cleared before the shape is stored and rows
                    // cleared, then free spaces are rescanned.
                    m_spawner.UpdateSpawnPoints();
                    SpawnerCleaner();
                    LandShape();
                    CheckValidPosition();
                }
                //If the object is not in a valid position then return it back to its original location
                else if (!m_gameBoard.IsValidPosition(m_activeShape))
                {
                    isMouseDragging = false;
                    getTarget.transform.position = startPosition;

                    //Returns objects to its original size
                    getTarget.transform.localScale = new Vector3(getTarget.transform.localScale.x - .5f, getTarget.transform.localScale.y -.5f, getTarget.transform.localScale.z - .5f);
                    getTarget.transform.GetComponentInParent<Shape>().CanMove();

                    //Set object back to null
                    getTarget = null;
                }
            }
            else if (getTarget != null && lastingTime < 0.2f) //Return object back to its original place, if no action is taken
            {
                isMouseDragging = false;
                getTarget.transform.position = startPosition;

                //Returns objects to its original size
                getTarget.transform.localScale = new Vector3(getTarget.transform.localScale.x - .5f, getTarget.transform.localScale.y - .5f, getTarget.transform.localScale.z - .5f);
                getTarget.transform.GetComponentInParent<Shape>().CanMove();

                //Set object back to null
                getTarget = null;
            }
            else
            {
                getTarget.transform.position = startPosition;
                return;
            }            
        }
    }

    /// <summary>
    /// Picks a piece by raycast on its own collider; the input path uses ReturnClickedObject1
    /// instead.
    /// </summary>
    public GameObject ReturnClickedObject(out RaycastHit hit) //Check when we hit objects so we know where are the objects, is forwarded to "hit" for use later
    {
        GameObject target = null;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition); //Makes the origin of the ray the camera
        // GetComponentInParent is not null-checked, so a hit on an object with no Shape above it
        // throws.
        if (Physics.Raycast(ray.origin, ray.direction * 10, out hit) && hit.transform.GetComponentInParent<Shape>().m_canMove == true && hit.transform.GetComponentInParent<Shape>().m_canMove == true && !m_isGameOver)
        {
            target = hit.collider.transform.parent.gameObject;

            //Return objects to original position
            startPosition = target.transform.position;

            //Lift objects up a little, scale them up
            target.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 3f, target.transform.position.z -1.3f);

            // Grows the piece only if it is still below 1 on x and y, so repeated picks do not
            // keep growing it.
            if (target.transform.localScale.x < 1 && target.transform.localScale.y < 1)
            {
                target.transform.localScale = new Vector3(target.transform.localScale.x + .5f, target.transform.localScale.y + .5f, target.transform.localScale.z + .5f);
                m_soundManager.MoveSound();
            }

            return target;
        }
        return target;
    }

    /// <summary>
    /// Maps a hit on a Spawner1, Spawner2 or Spawner3 tag to that slot's piece and remembers the
    /// slot (1 to 3) for SpawnerCleaner.
    /// </summary>
    public GameObject ReturnClickedObject1(out RaycastHit hit) //Detects where the touched object is located
    {
        GameObject target = null;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray.origin, ray.direction * 10, out hit))
        {
            if (hit.transform.tag == "Spawner1" || hit.transform.tag == "Spawner2" || hit.transform.tag == "Spawner3")
            {
                // An empty slot or a finished game returns null so nothing is lifted.
                if (hit.transform.tag == "Spawner1" && !m_isGameOver && m_spawner.GetShape1() != null)
                {
                    target = m_spawner.GetShape1().gameObject;
                    m_spawnerSpace = 1;
                }
                else if(hit.transform.tag == "Spawner2" && !m_isGameOver && m_spawner.GetShape2() != null)
                {
                    target = m_spawner.GetShape2().gameObject;
                    m_spawnerSpace = 2;
                }
                else if(hit.transform.tag == "Spawner3" && !m_isGameOver && m_spawner.GetShape3() != null)
                {
                    target = m_spawner.GetShape3().gameObject;
                    m_spawnerSpace = 3;
                }
                else
                {
                    return null;
                }

                //Return object back to the original position
                startPosition = target.transform.position;

                //Raises the object a little so player can see it and makes them a little bigger
                target.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 3f, target.transform.position.z - 1.3f);

                //Scales the objects up a bit
                if (target.transform.localScale.x < 1 && target.transform.localScale.y < 1)
                {
                    target.transform.localScale = new Vector3(target.transform.localScale.x + .5f, target.transform.localScale.y + .5f, target.transform.localScale.z + .5f);
                    m_soundManager.MoveSound();
                }

                return target;
            }            
        }
        return target;
    }

    /// <summary>
    /// Stores the active shape in the grid, then starts the board's ClearAll coroutine by name.
    /// </summary>
    private void LandShape() //Places the shape into the game, when you drop it on the board and is used with ClearAll
    {
        if (m_activeShape)
        {
            m_gameBoard.StoreShapeInGrid(m_activeShape);
            m_gameBoard.StartCoroutine("ClearAll");
        }
    }

    //UI Game Start
    public void StartGame()
    {
        m_uiManager.StartGamePanelOff();
        m_spawner.GameState(true);
        m_isGameOver = false;
        // This call's result is unused; the same call below feeds the UI.
        m_scoreManager.GetBestScore(); //Method called when the game either starts or reaches a game over
        m_scoreManager.UpdateGames();
        m_turner.SetGameStatus(true);

        //Update the score manager stuffs
        m_uiManager.UpdateBestScore(m_scoreManager.GetBestScore());

        Debug.Log("Best score saved = " + m_scoreManager.GetBestScore());

        //Enable CheckGameOver again
        m_checkGameOver = true;
    }

    //UI Resetgame button
    public void ResetGame()
    {

        //Reset the game score
        m_scoreManager.ResetScore();

        //Invokes the GameOverPanelOff method from UIManager
        m_uiManager.GameOverPanelOff();

        //Saves the best Score
        m_scoreManager.UpdateBestScore();
        // Best score is saved before the board and spawner are reset, while the current score
        // still exists.
        m_scoreManager.SubmitBestScore();
        m_scoreManager.UpdateGames();
        m_turner.SetGameStatus(true);

        //Clears Board after reset
        m_gameBoard.ClearBoard();

        //Resets Spawn
        m_spawner.ResetShapes();

        //Start the spawner again
        m_spawner.GameState(true);

        // Cleared along with the sound flag so the next game over plays its sound and shows its
        // panel again.
        m_isGameOver = false;

        //Has played game over sound is set to false
        m_hasPlayedGameOverSound = false;

        //Enable CheckGameOver again
        m_checkGameOver = true;
    }

    /// <summary>
    /// Resets only while the spawner reports the game running; after game over ResetGame is used
    /// instead.
    /// </summary>
    public void ResetButton()
    {
        if (m_spawner.GetGameState() == true)
        {
            //Saves the best Score
            m_scoreManager.UpdateBestScore();
            m_scoreManager.SubmitBestScore();

            //Reset the game score
            m_scoreManager.ResetScore();

            //Turns the turn mechanic on
            m_turner.SetGameStatus(true);

            //Clears Board after reset
            m_gameBoard.ClearBoard();

            //Resets Spawn
            m_spawner.ResetShapes();

            m_spawner.GameState(true);

            //Has played game over sound is set to false
            m_hasPlayedGameOverSound = false;

            //Enable CheckGameOver again
            m_checkGameOver = true;
        }
        else return;
    }

    /// <summary>
    /// Counts how many board positions fit a copy of slot 0's piece and leaves the total in
    /// m_ghostValidPositions[0]. Movable pieces only; a missing or placed piece counts 0.
    /// </summary>
    private void TestGameOver0() //Check if the current list of active block shapes has a valid position on the board
    {
        if (m_spawner.m_instantiatedShape[0] != null && m_spawner.m_instantiatedShape[0].GetComponent<Shape>().m_canMove == true)
        {
            m_ghostValidPositions[0] = 0;

            // Works on a copy so trying positions never moves the real piece.
            GameObject fakeBlockShape = Instantiate(m_spawner.m_instantiatedShape[0].gameObject);
            // The copy gets the same +0.5 scale as a lifted piece, so it is tested at drop size.
            fakeBlockShape.transform.localScale = new Vector3(fakeBlockShape.transform.localScale.x +.5f, fakeBlockShape.transform.localScale.y +.5f, fakeBlockShape.transform.localScale.z + .5f);

            if (fakeBlockShape != null && m_spawner.m_instantiatedShape[0].GetComponent<Shape>().m_canMove == true)
            {
                // Four quarter turns cover every orientation; a piece that cannot rotate runs the
                // same scan four times, so its count is four times larger. Only zero or non-zero
                // is read.
                for (int tryToRotate = 0; tryToRotate < 4; tryToRotate++)
                {
                    if (m_spawner.m_instantiatedShape[0].GetComponent<Shape>().m_canRotate == true)
                    {
                        fakeBlockShape.transform.Rotate(0, 0, -90);

                        for (int x = 0; x < m_size; x++)
                        {
                            for (int y = 0; y < m_size; y++)
                            {
                                // z of -1 puts the copy on the board plane for the cell test, with
                                // the piece origin at every cell from (0,0) to (m_size-1,
                                // m_size-1).
                                fakeBlockShape.transform.position = new Vector3(x, y, -1);

                                if (m_gameBoard.IsValidPosition(fakeBlockShape.GetComponent<Shape>()))
                                {
                                    m_ghostValidPositions[0] += 1;
                                }
                                // Destroy is deferred to end of frame, so the copy stays usable
                                // for the rest of this loop.
                                Destroy(fakeBlockShape.gameObject);
                            }
                        }

                    }
                    else if (m_spawner.m_instantiatedShape[0].GetComponent<Shape>().m_canRotate == false) //If it cant rotate just loop through the same process
                    {
                        for (int x = 0; x < m_size; x++)
                        {
                            for (int y = 0; y < m_size; y++)
                            {
                                fakeBlockShape.transform.position = new Vector3(x, y, -1);

                                if (m_gameBoard.IsValidPosition(fakeBlockShape.GetComponent<Shape>()))
                                {
                                    m_ghostValidPositions[0] += 1;
                                }
                                //Remove the previous object as a temp
                                Destroy(fakeBlockShape.gameObject);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            m_ghostValidPositions[0] = 0;
            return;
        }
    }

    /// <summary>
    /// Same as TestGameOver0 for slot 1.
    /// </summary>
    private void TestGameOver1()
    {
        if (m_spawner.m_instantiatedShape[1] != null && m_spawner.m_instantiatedShape[1].GetComponent<Shape>().m_canMove == true)
        {
            m_ghostValidPositions[1] = 0;

            GameObject fakeBlockShape = Instantiate(m_spawner.m_instantiatedShape[1].gameObject);
            fakeBlockShape.transform.localScale = new Vector3(fakeBlockShape.transform.localScale.x + .5f, fakeBlockShape.transform.localScale.y + .5f, fakeBlockShape.transform.localScale.z + .5f);

            if (fakeBlockShape != null && m_spawner.m_instantiatedShape[1].GetComponent<Shape>().m_canMove == true)
            {
                for (int tryToRotate = 0; tryToRotate < 4; tryToRotate++)
                {
                    if (m_spawner.m_instantiatedShape[1].GetComponent<Shape>().m_canRotate == true)
                    {
                        fakeBlockShape.transform.Rotate(0, 0, -90);

                        for (int x = 0; x < m_size; x++)
                        {
                            for (int y = 0; y < m_size; y++)
                            {
                                fakeBlockShape.transform.position = new Vector3(x, y, -1);

                                if (m_gameBoard.IsValidPosition(fakeBlockShape.GetComponent<Shape>()))
                                {
                                    m_ghostValidPositions[1] += 1;
                                }
                                Destroy(fakeBlockShape.gameObject);
                            }
                        }

                    }
                    else if (m_spawner.m_instantiatedShape[1].GetComponent<Shape>().m_canRotate == false) //If it cant rotate just loop through the same process
                    {
                        for (int x = 0; x < m_size; x++)
                        {
                            for (int y = 0; y < m_size; y++)
                            {
                                fakeBlockShape.transform.position = new Vector3(x, y, -1);

                                if (m_gameBoard.IsValidPosition(fakeBlockShape.GetComponent<Shape>()))
                                {
                                    m_ghostValidPositions[1] += 1;
                                }
                                //Remove the previous object as a temp
                                Destroy(fakeBlockShape.gameObject);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            m_ghostValidPositions[1] = 0;
            return;
        }
    }

    /// <summary>
    /// Same as TestGameOver0 for slot 2.
    /// </summary>
    private void TestGameOver2()
    {
        if (m_spawner.m_instantiatedShape[2] != null && m_spawner.m_instantiatedShape[2].GetComponent<Shape>().m_canMove == true)
        {
            m_ghostValidPositions[2] = 0;

            GameObject fakeBlockShape = Instantiate(m_spawner.m_instantiatedShape[2].gameObject);
            fakeBlockShape.transform.localScale = new Vector3(fakeBlockShape.transform.localScale.x + .5f, fakeBlockShape.transform.localScale.y + .5f, fakeBlockShape.transform.localScale.z + .5f);

            if (fakeBlockShape != null && m_spawner.m_instantiatedShape[2].GetComponent<Shape>().m_canMove == true)
            {
                for (int tryToRotate = 0; tryToRotate < 4; tryToRotate++)
                {
                    if (m_spawner.m_instantiatedShape[2].GetComponent<Shape>().m_canRotate == true)
                    {
                        fakeBlockShape.transform.Rotate(0, 0, -90);

                        for (int x = 0; x < m_size; x++)
                        {
                            for (int y = 0; y < m_size; y++)
                            {
                                fakeBlockShape.transform.position = new Vector3(x, y, -1);

                                if (m_gameBoard.IsValidPosition(fakeBlockShape.GetComponent<Shape>()))
                                {
                                    m_ghostValidPositions[2] += 1;
                                }
                                Destroy(fakeBlockShape.gameObject);
                            }
                        }

                    }
                    else if (m_spawner.m_instantiatedShape[2].GetComponent<Shape>().m_canRotate == false) //If it cant rotate just loop through the same process
                    {
                        for (int x = 0; x < m_size; x++)
                        {
                            for (int y = 0; y < m_size; y++)
                            {
                                fakeBlockShape.transform.position = new Vector3(x, y, -1);

                                if (m_gameBoard.IsValidPosition(fakeBlockShape.GetComponent<Shape>()))
                                {
                                    m_ghostValidPositions[2] += 1;
                                }
                                //Remove the previous object as a temp
                                Destroy(fakeBlockShape.gameObject);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            m_ghostValidPositions[2] = 0;
            return;
        }
    }

    /// <summary>
    /// Runs only once the start panel is hidden, no piece is held, and fewer than three spawner
    /// spaces are free.
    /// </summary>
    private void CheckValidPosition() //Checks for available block spaces for the blocks the spawner spits out
    {
        if (!m_startGamePanel.activeSelf)
        {

            if (!isMouseDragging && m_instantiatedShapes != 3)
            {
                // The coroutine waits 0.3 seconds, so the check just below reads counts from an
                // earlier scan.
                StartCoroutine("CheckPositions");
                // All three counts at zero while any movable piece remains means nothing fits;
                // then a confirming check runs after a delay.
                if (m_startValidPositions[0] == 0 && m_startValidPositions[1] == 0 && m_startValidPositions[2] == 0)
                {                                                                          
                    
                    //Check to see if any of the spawned blocks are again moveable, if not then return false
                    if ((m_spawner.m_instantiatedShape[0] != null && m_spawner.m_instantiatedShape[0].GetComponent<Shape>().m_canMove == true)
                        || (m_spawner.m_instantiatedShape[1] != null && m_spawner.m_instantiatedShape[1].GetComponent<Shape>().m_canMove == true)
                        || (m_spawner.m_instantiatedShape[2] != null && m_spawner.m_instantiatedShape[2].GetComponent<Shape>().m_canMove == true))
                    {
                        // Stops Update starting new checks while the delayed confirmation is
                        // pending.
                        m_checkGameOver = false;
                        if(m_instantiatedShapes == 3)
                        {
                            return;
                        }
                        else
                        {                            
                            StartCoroutine(CheckGameOver());                            
                        }
                    }
                }
            } 
        }
    }

    /// <summary>
    /// Confirms game over a second later; a scan finding a fit resets m_checkGameOver so checking
    /// resumes.
    /// </summary>
    private IEnumerator CheckGameOver() //Waits 1 second before stopping the game
    {
        yield return new WaitForSeconds(1);

        StartCoroutine("CheckPositions");
        if (m_startValidPositions[0] == 0 && m_startValidPositions[1] == 0 && m_startValidPositions[2] == 0)
        {
            //Check to see if any of the spawned blocks are again moveable, if not then return false
            if ((m_spawner.m_instantiatedShape[0] != null && m_spawner.m_instantiatedShape[0].GetComponent<Shape>().m_canMove == true)
                || (m_spawner.m_instantiatedShape[1] != null && m_spawner.m_instantiatedShape[1].GetComponent<Shape>().m_canMove == true)
                || (m_spawner.m_instantiatedShape[2] != null && m_spawner.m_instantiatedShape[2].GetComponent<Shape>().m_canMove == true))
            {
                m_checkGameOver = false;
                GameOver();
            }
        }
        else
        {
            // Stops any running coroutine started under this name. It does not match the instance
            // started with the IEnumerator overload.
            StopCoroutine("CheckGameOver");
            m_checkGameOver = true;
        }
    }
     
    /// <summary>
    /// Ends the game only if every count is still zero, fewer than three spaces are free, and at
    /// least one movable piece is left.
    /// </summary>
    private void GameOver()
    {
        StartCoroutine("CheckPositions");
        if (m_instantiatedShapes == 2)
        {
            StartCoroutine("CheckPositions");
            if (m_ghostValidPositions[0] == 0 && m_ghostValidPositions[1] == 0 && m_ghostValidPositions[2] == 0 && m_instantiatedShapes != 3)
            {
                //Check to see if any of the spawned blocks are again moveable, if not then return false
                if ((m_spawner.m_instantiatedShape[0] != null && m_spawner.m_instantiatedShape[0].GetComponent<Shape>().m_canMove == true)
                    || (m_spawner.m_instantiatedShape[1] != null && m_spawner.m_instantiatedShape[1].GetComponent<Shape>().m_canMove == true)
                    || (m_spawner.m_instantiatedShape[2] != null && m_spawner.m_instantiatedShape[2].GetComponent<Shape>().m_canMove == true))
                {
                    // Order matters: the flag is set before GameOverSound, which plays only when
                    // it is true.
                    m_isGameOver = true;
                    //Save Player Progress
                    m_scoreManager.UpdateDataProgress();
                    m_scoreManager.SubmitBestScore();
                    m_uiManager.GameOverPanelOn();
                    m_turner.SetGameStatus(false);
                    m_spawner.GameState(false);
                    GameOverSound();
                    // Off until StartGame, ResetGame or ResetButton turns it on again, so the game
                    // over is not checked, saved and shown again every second.
                    m_checkGameOver = false;
                }
            }
            else
            {
                m_checkGameOver = true;
            }
        }
        else
        {
            if (m_ghostValidPositions[0] == 0 && m_ghostValidPositions[1] == 0 && m_ghostValidPositions[2] == 0 && m_instantiatedShapes != 3)
            {                
                //Check to see if any of the spawned blocks are again moveable, if not then return false
                if ((m_spawner.m_instantiatedShape[0] != null && m_spawner.m_instantiatedShape[0].GetComponent<Shape>().m_canMove == true)
                    || (m_spawner.m_instantiatedShape[1] != null && m_spawner.m_instantiatedShape[1].GetComponent<Shape>().m_canMove == true)
                    || (m_spawner.m_instantiatedShape[2] != null && m_spawner.m_instantiatedShape[2].GetComponent<Shape>().m_canMove == true))
                {
                    m_isGameOver = true;
                    //Save Player Progress
                    m_scoreManager.UpdateDataProgress();
                    m_scoreManager.SubmitBestScore();
                    m_uiManager.GameOverPanelOn();
                    m_turner.SetGameStatus(false);
                    m_spawner.GameState(false);
                    GameOverSound();
                    m_checkGameOver = false;
                }
            }
            else
            {
                m_checkGameOver = true;
            }
        }         
    }   

    /// <summary>
    /// The 0.3 second wait lets a dropped shape settle and rows clear before positions are counted.
    /// </summary>
    private IEnumerator CheckPositions() //Create a delay to recreate the next shape after drop and a delay on how fast to check for next position when you touch a game space
    {
        yield return new WaitForSeconds(.3f);

        //Test for game over
        TestGameOver0();
        TestGameOver1();
        TestGameOver2();

        // Published only after all three slots are counted, so readers never see a half-built set.
        m_startValidPositions[0] = m_ghostValidPositions[0];
        m_startValidPositions[1] = m_ghostValidPositions[1];
        m_startValidPositions[2] = m_ghostValidPositions[2];
    }

    private void GameOverSound() //Check if game is over, if it is turns on game over sound
    {
        if (m_isGameOver && !m_hasPlayedGameOverSound)
        {
            m_soundManager.PlayGameOver();
            // Stays true until a reset, so one game over gives one sound.
            m_hasPlayedGameOverSound = true;
        }
        else return;
    }

    /// <summary>
    /// Index 0 to 2 matches m_ghostValidPositions; other values do nothing.
    /// </summary>
    public void UpdatePosition(int i) //Updates the valid position after a block has been placed by the player
    {
        if (i == 0)
        {
            TestGameOver0();
        }
        else if (i == 1)
        {
            TestGameOver1();
        }
        else if (i == 2)
        {
            TestGameOver2();
        }

    }

    /// <summary>
    /// Empties the slot the piece was taken from and resets m_spawnerSpace to 0; with 0 no slot is
    /// cleared.
    /// </summary>
    private void SpawnerCleaner() //Cleans out the blocks that are placed onto the board
    {
        if (m_spawnerSpace == 1)
        {
            m_spawner.SetShape1();
        }
        else if (m_spawnerSpace == 2)
        {
            m_spawner.SetShape2();
        }
        else if (m_spawnerSpace == 3)
        {
            m_spawner.SetShape3();
        }
        m_spawnerSpace = 0;
    }
}
