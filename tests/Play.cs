using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game as a player plays it: the example's scene on the engine stand-in, with its own
/// PlayerPrefs file and a seeded Random, keeping what it prints.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly GameScene Scene;
    public readonly string Prefs;
    private readonly TextWriter m_console = Console.Out;
    private readonly StringWriter m_output = new StringWriter();

    /// <param name="only">Every piece spawned is this prefab.</param>
    public Play(string only = null, string prefs = null)
    {
        Prefs = prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Prefs);
        Console.SetOut(m_output);
        Engine.BeginScene(7);
        Scene = GameScene.Build();
        if (only != null)
        {
            Spawner.m_shape = Enumerable.Repeat(Prefab(only), 12).ToArray();
        }
        Engine.Frame();
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    public Spawner Spawner => Find<Spawner>();
    public Board Board => Find<Board>();
    public GameController Controller => Find<GameController>();

    public int Count(string line) => m_output.ToString().Split(Environment.NewLine).Count(l => l == line);
    public bool Empty(params (int x, int y)[] cells) => cells.All(c => !Board.GridStatus(c.x, c.y));
    public bool Taken(params (int x, int y)[] cells) => cells.All(c => Board.GridStatus(c.x, c.y));
    public Vector3 Position(int slot) => Spawner.m_instantiatedShape[slot].position;

    public void Wait(float seconds)
    {
        for (float waited = 0; waited < seconds; waited += Engine.Step)
        {
            Engine.Frame();
        }
    }

    public void Start()
    {
        Controller.StartGame();
        Wait(.5f);
    }

    /// <summary>
    /// Presses the slot's centre: its piece rises 3 above the pointer.
    /// </summary>
    public void Lift(int slot)
    {
        Engine.Pointer(GameScene.Slots[slot].x, GameScene.Slots[slot].y);
        Engine.Press();
        Engine.Frame();
    }

    /// <summary>
    /// Moves a lifted piece's pivot block over (x, y).
    /// </summary>
    public void MoveTo(float x, float y)
    {
        Engine.Pointer(x, y - 3);
        Engine.Frame();
    }

    public void Drop()
    {
        Wait(.25f);
        Engine.Release();
        Wait(.1f);
    }

    public void Drag(int slot, float x, float y)
    {
        Lift(slot);
        MoveTo(x, y);
        Drop();
    }

    /// <summary>
    /// Stores a single block of the scene's own in each cell.
    /// </summary>
    public void Fill(params (int x, int y)[] cells)
    {
        foreach (var (x, y) in cells)
        {
            Transform dot = UnityEngine.Object.Instantiate(Prefab("Dot"), new Vector3(x, y, 0), Quaternion.identity);
            Board.StoreShapeInGrid(dot.GetComponent<Shape>());
        }
    }

    public static (int x, int y)[] Cells(Func<int, int, bool> pick)
    {
        return (from x in Enumerable.Range(0, 9) from y in Enumerable.Range(0, 9) where pick(x, y) select (x, y)).ToArray();
    }

    private Transform Prefab(string name) => Scene.Prefabs.First(p => p.gameObject.name == name);

    public void Dispose()
    {
        Console.SetOut(m_console);
    }
}
