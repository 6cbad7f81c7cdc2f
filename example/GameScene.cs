/*
 * Creates every object of the game scene in code and wires the references between them, then hands
 * back a GameScene holding the objects that Program reads and clicks. Build makes each component
 * with AddComponent, fills private serialized fields through Wire by field name, and builds the
 * twelve piece prefabs from the Pieces table through Piece. Only objects and fields are set here
 * and no script method runs, so each Awake and Start happens later, on the first frame. A
 * component must exist before any Wire call that names it, and that fixes the order of the steps.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as the engine would load it: the objects, their components and
/// the serialized fields that the scene wires. Art is blank, so no object has a mesh.
/// </summary>
public class GameScene
{
    /// <summary>
    /// The three slots under the board, where the pieces spawn.
    /// </summary>
    public static readonly Vector3[] Slots = { new Vector3(0, -4, 0), new Vector3(4, -4, 0), new Vector3(8, -4, 0) };
    public static readonly Vector3 TurnerPosition = new Vector3(13, 4, 0);

    /// <summary>
    /// Name, whether a quarter turn changes it, and the blocks' x and y about the pivot block.
    /// </summary>
    private static readonly (string name, bool canRotate, int[] blocks)[] Pieces =
    {
        ("Dot", false, new[] { 0, 0 }),
        ("Line2", true, new[] { 0, 0, 1, 0 }),
        ("Line3", true, new[] { -1, 0, 0, 0, 1, 0 }),
        ("Line4", true, new[] { -1, 0, 0, 0, 1, 0, 2, 0 }),
        ("Line5", true, new[] { -2, 0, -1, 0, 0, 0, 1, 0, 2, 0 }),
        ("Square2", false, new[] { 0, 0, 1, 0, 0, 1, 1, 1 }),
        ("Square3", false, new[] { -1, -1, 0, -1, 1, -1, -1, 0, 0, 0, 1, 0, -1, 1, 0, 1, 1, 1 }),
        ("Corner3", true, new[] { 0, 0, 1, 0, 0, 1 }),
        ("Corner5", true, new[] { 0, 0, 1, 0, 2, 0, 0, 1, 0, 2 }),
        ("L4", true, new[] { 0, 0, 1, 0, 0, 1, 0, 2 }),
        ("T4", true, new[] { -1, 0, 0, 0, 1, 0, 0, 1 }),
        ("S4", true, new[] { -1, 0, 0, 0, 0, 1, 1, 1 }),
    };

    /// <summary>
    /// One inactive prefab per Pieces entry, in the table's order, so index 0 is Dot and index 11
    /// is S4; the spawner gets this same array as its shapes.
    /// </summary>
    public Transform[] Prefabs;
    public GameObject StartPanel, GameOverPanel, BonusPanel, StatisticsPanel, PrivacyPanel, FxOn, FxOff;
    public Text Score, BestScore, Bonus;
    /// <summary>
    /// Label order is Games, X2, X3, X4, X5, X6, and the UIManager wiring below hands them out by
    /// index in that order.
    /// </summary>
    public Text[] Statistics;
    public Animator Turner;

    public static GameScene Build()
    {
        GameScene scene = new GameScene();

        // The camera sits at z -10, off the z 0 plane where the slots, pieces and turner are
        // placed.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);

        Board board = new GameObject("Board").AddComponent<Board>();
        GameController controller = new GameObject("Game Controller").AddComponent<GameController>();

        // Board takes the first live particle system it finds as its clear-lines effect, so any
        // other live particle system found first would be played instead.
        GameObject effect = new GameObject("Clear Lines Effect");
        effect.AddComponent<ParticleSystem>();
        effect.AddComponent<UnityEngine.ParticleSystem>();

        SoundManager sound = new GameObject("Sound Manager").AddComponent<SoundManager>();
        // Each clip carries only a name, since Clip builds it without audio data.
        sound.m_clearRowSound = Clip("ClearRow");
        sound.m_moveSound = Clip("Move");
        sound.m_dropSound = Clip("Drop");
        sound.m_gameOverSound = Clip("GameOver");
        sound.m_errorSound = Clip("Error");
        sound.m_holdSound = Clip("Hold");

        Spawner spawner = new GameObject("Spawner").AddComponent<Spawner>();
        scene.Prefabs = Array.ConvertAll(Pieces, piece => Piece(piece.name, piece.canRotate, piece.blocks));
        spawner.m_shape = scene.Prefabs;
        // Both arrays have one entry per slot; the instantiated entries start null, and Program
        // prints a null one as none.
        spawner.m_spawnPoints = new Transform[3];
        spawner.m_instantiatedShape = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            // Points are tagged Spawner1 to Spawner3, from i + 1.
            GameObject point = new GameObject("Spawn Point " + (i + 1)) { tag = "Spawner" + (i + 1) };
            point.AddComponent<SpawnPoint>();
            point.AddComponent<Collider>().size = new Vector3(4, 3, 4);
            point.transform.position = Slots[i];
            spawner.m_spawnPoints[i] = point.transform;
        }
        Wire(spawner, "m_board", board, "m_gameController", controller);

        GameObject canvas = new GameObject("Canvas");
        // Only the start panel begins shown, and the game over, bonus, statistics and privacy
        // panels start hidden, so of Program's panel-bound buttons only start can be clicked at
        // first.
        scene.StartPanel = Panel("Start Game Panel", canvas, true);
        scene.GameOverPanel = Panel("Game Over Panel", canvas, false);
        scene.BonusPanel = Panel("Bonus Panel", canvas, false);
        scene.BonusPanel.AddComponent<Animator>();
        // Starts empty and appears only while the bonus panel is shown.
        scene.Bonus = Label("Bonus Text", scene.BonusPanel, "");
        scene.StatisticsPanel = Panel("Statistic Panel", canvas, false);
        scene.PrivacyPanel = Panel("Privacy Policy Panel", canvas, false);
        scene.Score = Label("Score Text", canvas, "0");
        scene.BestScore = Label("Best Score Text", canvas, "0");
        // The names passed become the label objects' names, which Show prints next to each count;
        // every count starts at 0.
        scene.Statistics = Array.ConvertAll(new[] { "Games", "X2", "X3", "X4", "X5", "X6" }, name => Label(name, scene.StatisticsPanel, "0"));

        UIManager ui = canvas.AddComponent<UIManager>();
        // Each name must match a field of UIManager exactly, since Wire looks fields up by name;
        // the six statistics labels go to the games count and the X2 to X6 bonus counts in array
        // order.
        Wire(ui, "m_gameOverPanel", scene.GameOverPanel, "m_startGamePanel", scene.StartPanel,
            "m_actualScoreText", scene.Score, "m_bestScoreText", scene.BestScore,
            "m_spawner", spawner, "m_gameBoard", board, "m_soundManager", sound,
            "m_bonusPanel", scene.BonusPanel, "m_statisticPanel", scene.StatisticsPanel, "m_privacyPolicyPanel", scene.PrivacyPanel,
            "m_gamesNrText", scene.Statistics[0], "m_gamesBonusX2Text", scene.Statistics[1], "m_gamesBonusX3Text", scene.Statistics[2],
            "m_gamesBonusX4Text", scene.Statistics[3], "m_gamesBonusX5Text", scene.Statistics[4], "m_gamesBonusX6Text", scene.Statistics[5]);
        Wire(controller, "m_startGamePanel", scene.StartPanel);

        ScoreManager score = new GameObject("Score Manager").AddComponent<ScoreManager>();
        Wire(score, "m_uiManager", ui, "m_board", board);

        // The option panel starts shown, with the on icon shown and the off icon hidden; Program's
        // fx button goes through OptionManager, which holds this panel.
        OptionPanel options = Panel("Option Panel", canvas, true).AddComponent<OptionPanel>();
        scene.FxOn = Panel("FX On Icon", options.gameObject, true);
        scene.FxOff = Panel("FX Off Icon", options.gameObject, false);
        Wire(options, "m_fxStateOn", scene.FxOn, "m_fxStateOff", scene.FxOff);
        Wire(new GameObject("Option Manager").AddComponent<OptionManager>(), "m_soundManager", sound, "m_optionPanel", options);

        GameObject turner = new GameObject("Turner");
        turner.AddComponent<Turner>();
        // Show reads this animator's GameStart and IsTrigger bools.
        scene.Turner = turner.AddComponent<Animator>();
        Collider turnerZone = turner.AddComponent<Collider>();
        // 9 high, the same as the board's nine rows, and placed at y 4, the middle of rows 0 to 8.
        turnerZone.size = new Vector3(3, 9, 20);
        turnerZone.isTrigger = true;
        turner.transform.position = TurnerPosition;

        // Wired last, as it needs the board, the UI manager and the spawner, all made above.
        Wire(new GameObject("Save Manager").AddComponent<SaveManager>(), "m_board", board, "m_uiManager", ui, "m_spawner", spawner);
        return scene;
    }

    /// <summary>
    /// An inactive prefab at half size: a root tagged Shape with a collider around it and one child
    /// per block.
    /// </summary>
    private static Transform Piece(string name, bool canRotate, int[] blocks)
    {
        // The root is the pivot: block offsets become local positions under it, so a quarter turn
        // of the root turns every block about the block at offset (0, 0).
        GameObject root = new GameObject(name) { tag = "Shape" };
        root.AddComponent<Shape>().m_canRotate = canRotate;
        int reach = 0;
        // The flat array holds x then y for each block, so the loop steps by 2 and an odd length
        // would read past the end.
        for (int i = 0; i < blocks.Length; i += 2)
        {
            GameObject block = new GameObject("Block");
            block.transform.parent = root.transform;
            block.transform.localPosition = new Vector3(blocks[i], blocks[i + 1], 0);
            // reach is the largest distance along x or y from the pivot to any block: Line5 gives
            // 2, Square2 gives 1, Dot gives 0.
            reach = Math.Max(reach, Math.Max(Math.Abs(blocks[i]), Math.Abs(blocks[i + 1])));
        }
        // A square of side 2 * reach + 1 around the pivot holds every block in any quarter turn:
        // reach 2 gives 5 by 5, even for Corner5, whose blocks only run from 0 to 2.
        root.AddComponent<Collider>().size = new Vector3(2 * reach + 1, 2 * reach + 1, 1);
        root.transform.localScale = new Vector3(.5f, .5f, .5f);
        // Inactive, the prefab is skipped by frames and by FindObjectOfType, so it never runs its
        // Shape itself.
        root.SetActive(false);
        return root.transform;
    }

    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    private static GameObject Panel(string name, GameObject parent, bool shown)
    {
        GameObject panel = new GameObject(name);
        // Only the panel's own flag is set; a hidden parent also hides every child, such as a
        // label under it.
        panel.transform.parent = parent.transform;
        panel.SetActive(shown);
        return panel;
    }

    private static Text Label(string name, GameObject parent, string text)
    {
        // A label is always shown itself, so whether it can be seen follows its parent panel.
        Text label = Panel(name, parent, true).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Sets serialized fields by name, in pairs of name and value, as the scene file would.
    /// </summary>
    private static void Wire(Component target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Names sit at even indices and each value at the odd index after its name. GetField
            // searches the target's runtime type for public or private instance fields, but not
            // private fields declared in a base class. A name that isn't found gives null, and
            // SetValue then throws NullReferenceException.
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, fields[i + 1]);
        }
    }
}
