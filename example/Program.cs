/*
 * Drives the built scene from standard input, one command a line, turning each into input flags
 * and frames. The first argument seeds the random draws, so the same seed and input repeat a run;
 * without one the tick count is used. The first frame runs every Awake and Start before any
 * command. Pointer, click, key and wait commands end in one or more frames, while show only prints
 * the current state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads the scene, runs one frame to show it, then runs frames on typed
/// input, one event a line, until the input ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // int.Parse throws on an argument that isn't a whole number.
        Engine.BeginScene(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
        GameScene scene = GameScene.Build();
        Engine.Frame();

        GameController controller = UnityEngine.Object.FindObjectOfType<GameController>();
        UIManager ui = UnityEngine.Object.FindObjectOfType<UIManager>();
        // Each button does what its onClick does; a button on a hidden panel can't be pressed.
        var buttons = new Dictionary<string, (GameObject panel, Action onClick)>
        {
            // A null panel means the button can always be clicked; start needs the start panel
            // shown, and reset needs the game over panel shown.
            ["start"] = (scene.StartPanel, controller.StartGame),
            ["reset"] = (scene.GameOverPanel, controller.ResetGame),
            ["restart"] = (null, controller.ResetButton),
            ["fx"] = (null, UnityEngine.Object.FindObjectOfType<OptionManager>().FXState),
            ["stats"] = (null, ui.ActivateStatisticsPanel),
            ["privacy"] = (null, ui.ActivatePrivacyPolicyPanel),
            ["check"] = (null, UnityEngine.Object.FindObjectOfType<SaveManager>().CheckGame),
        };

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float x = 0, y = 0, seconds = 0;
            // Parsed for every line. It is true only for three words whose last two are numbers,
            // so "down 3 4.5" gives x 3 and y 4.5, and "down 3" alone falls through as unknown.
            bool point = words.Length == 3 && Number(words[1], out x) && Number(words[2], out y);

            if (words.Length == 0)
            {
                continue;
            }
            else if ((words[0] == "down" || words[0] == "move") && point)
            {
                Engine.Pointer(x, y);
                // move only places the pointer, while down also presses, and the press lasts just
                // the frame that follows, so a drag is a down, then moves, then an up.
                if (words[0] == "down")
                {
                    Engine.Press();
                }
                Engine.Frame();
            }
            else if (line.Trim() == "up")
            {
                Engine.Release();
                Engine.Frame();
            }
            else if (line.Trim() == "space")
            {
                Engine.PressSpace();
                Engine.Frame();
            }
            else if (words[0] == "wait" && words.Length == 2 && Number(words[1], out seconds))
            {
                // Runs whole frames until the waited time reaches the request, rounding up: wait
                // 0.2 runs 7 frames of 1/32 s, 0.21875 s in all, and wait 0 runs none.
                for (float waited = 0; waited < seconds; waited += Engine.Step)
                {
                    Engine.Frame();
                }
            }
            else if (words[0] == "click" && words.Length == 2 && buttons.TryGetValue(words[1], out var button))
            {
                // Checks only the panel's own flag, not its parents'.
                if (button.panel != null && !button.panel.activeSelf)
                {
                    Console.WriteLine("The " + words[1] + " button is not shown.");
                    // A refused click runs no frame.
                    continue;
                }
                button.onClick();
                Engine.Frame();
            }
            else if (line.Trim() == "show")
            {
                Show(scene);
            }
            else
            {
                Console.WriteLine("Unknown input, skipped: " + line);
            }
        }
        Engine.Quit();
    }

    private static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    private static void Show(GameScene scene)
    {
        GameObject[] panels = { scene.StartPanel, scene.GameOverPanel, scene.BonusPanel, scene.StatisticsPanel, scene.PrivacyPanel };
        Spawner spawner = UnityEngine.Object.FindObjectOfType<Spawner>();
        Board board = UnityEngine.Object.FindObjectOfType<Board>();

        Console.WriteLine("Score " + scene.Score.text + ", best score " + scene.BestScore.text);
        Console.WriteLine("Panels shown: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)));
        Console.WriteLine("Bonus text: " + scene.Bonus.text);
        Console.WriteLine("Statistics: " + string.Join(", ", scene.Statistics.Select(t => t.gameObject.name + " " + t.text)));
        Console.WriteLine("FX icon shown: " + string.Join(", ", new[] { scene.FxOn, scene.FxOff }.Where(i => i.activeSelf).Select(i => i.name)));
        Console.WriteLine("Turner: GameStart " + scene.Turner.GetBool("GameStart") + ", IsTrigger " + scene.Turner.GetBool("IsTrigger"));
        Console.WriteLine("Slots: " + string.Join(", ", spawner.m_instantiatedShape.Select(s => s != null ? s.gameObject.name : "none")));
        // Rows print from the top, y = size - 1, down to 0, so up on screen is up in the grid; #
        // marks a filled cell.
        for (int y = board.GetSize() - 1; y >= 0; y--)
        {
            Console.WriteLine(new string(Enumerable.Range(0, board.GetSize()).Select(x => board.GridStatus(x, y) ? '#' : '.').ToArray()));
        }
    }
}
