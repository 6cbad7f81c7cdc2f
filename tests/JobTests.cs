/*
 * Plays whole games through the scene that Play builds, each with a fresh scene, its own prefs
 * file and a seeded Random. Each test then checks the board, the panels and texts, the prefs file
 * and the lines printed to the console. Lift, MoveTo and Drop put a held piece's pivot block over
 * the cell given to MoveTo. Cells run from (0, 0) to (8, 8), as Play.Cells enumerates them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played through the scene as a player would.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartSpawnsThreePiecesAndShowsTheBestScore()
    {
        // The prefs file is written before Play is built, so the best score is already in the file
        // when the game reads it.
        string prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, "bestScore=42");
        using var play = new Play(prefs: prefs);

        play.Start();

        Assert.All(Enumerable.Range(0, 3), slot => Assert.Equal(GameScene.Slots[slot], play.Position(slot)));
        Assert.False(play.Scene.StartPanel.activeSelf);
        // The text comes from the bestScore=42 line, not from anything played.
        Assert.Equal("42", play.Scene.BestScore.text);
        Assert.True(play.Scene.Turner.GetBool("GameStart"));
    }

    [Fact]
    public void DraggedPieceLandsOnWholeCellsAndIsLocked()
    {
        using var play = new Play(only: "Line3");
        play.Start();
        Shape piece = play.Spawner.m_instantiatedShape[0].GetComponent<Shape>();

        play.Lift(0);
        // The pivot is dropped off-grid on purpose: 4.3 and 3.8 both round to 4, so the piece
        // snaps to (4, 4).
        play.MoveTo(4.3f, 3.8f);
        play.Drop();

        Assert.Equal((4f, 4f), (piece.transform.position.x, piece.transform.position.y));
        // A Line3 with its pivot at (4, 4) covers one cell either side along x.
        Assert.True(play.Taken((3, 4), (4, 4), (5, 4)));
        Assert.False(piece.m_canMove || piece.m_canRotate);
        // Once placed, the piece no longer belongs to slot 0, so the slot reads as null.
        Assert.True(play.Spawner.m_instantiatedShape[0] == null);
        Assert.Equal(1, play.Count("Sound Drop at volume 1"));
    }

    [Fact]
    public void DropOffTheBoardOrTapReturnsThePieceAndEmptySlotLiftsNothing()
    {
        using var play = new Play(only: "Line3");
        play.Start();
        Transform piece = play.Spawner.m_instantiatedShape[0];

        // With its pivot at (0, 4), the line would need (-1, 4), which is off the board, so the
        // piece goes back to the slot at half scale.
        play.Drag(0, 0, 4);
        Assert.Equal((GameScene.Slots[0], .5f), (piece.position, piece.localScale.x));

        // Pressing and releasing without moving is a tap: the piece comes back and nothing is
        // stored.
        play.Lift(0);
        Engine.Release();
        Engine.Frame();
        Assert.Equal((GameScene.Slots[0], .5f), (piece.position, piece.localScale.x));
        Assert.True(play.Empty(Play.Cells((x, y) => true)));

        play.Drag(0, 4, 4);
        int moves = play.Count("Sound Move at volume 1");
        // Slot 0 is empty after the drop above, so this drag picks nothing up: no Move sound is
        // added and the placed piece stays at (4, 4).
        play.Drag(0, 6, 6);
        Assert.Equal(moves, play.Count("Sound Move at volume 1"));
        Assert.Equal((4f, 4f), (piece.position.x, piece.position.y));
    }

    [Fact]
    public void SpaceTurnsAHeldPieceOnlyWhenItCanTurn()
    {
        using (var play = new Play(only: "Line3"))
        {
            play.Start();
            play.Lift(0);
            Engine.PressSpace();
            play.MoveTo(4, 4);
            play.Drop();
            // Once turned, the line stands along y, so it covers (4, 3) to (4, 5) instead of (3,
            // 4) to (5, 4).
            Assert.True(play.Taken((4, 3), (4, 4), (4, 5)));
        }
        using (var play = new Play(only: "Square2"))
        {
            play.Start();
            play.Lift(0);
            Engine.PressSpace();
            play.MoveTo(4, 4);
            play.Drop();
            // The square covers the same four cells after a space press, so it is the same as an
            // unturned square.
            Assert.True(play.Taken((4, 4), (5, 4), (4, 5), (5, 5)));
        }
    }

    [Fact]
    public void BestScoreIsBeatenShownAndReadBackAfterARestart()
    {
        string prefs;
        using (var play = new Play(only: "Line3"))
        {
            play.Start();
            // Cells (3, 0) to (8, 0) are filled; a line pivoted at (1, 0) adds (0, 0) to (2, 0)
            // and completes the row, scoring 9 for one line of 9 cells.
            play.Fill(Play.Cells((x, y) => y == 0 && x > 2));
            play.Drag(0, 1, 0);
            Assert.Equal("9", play.Scene.BestScore.text);
            Engine.Quit();
            // The second Play reuses this prefs file, so the 9 it shows can only come from what
            // the first game left in the file.
            prefs = play.Prefs;
        }
        using (var play = new Play(prefs: prefs))
        {
            play.Start();
            Assert.Equal("9", play.Scene.BestScore.text);
        }
    }

    [Fact]
    public void NewSetSpawnsOnlyAfterTheThirdPieceIsPlaced()
    {
        using var play = new Play(only: "Dot");
        play.Start();
        Transform third = play.Spawner.m_instantiatedShape[2];

        play.Drag(0, 0, 0);
        play.Drag(1, 1, 0);
        Assert.True(play.Spawner.m_instantiatedShape[0] == null && play.Spawner.m_instantiatedShape[1] == null);
        // The third piece is untouched until it is placed itself.
        Assert.True(play.Spawner.m_instantiatedShape[2] == third);

        play.Drag(2, 2, 0);
        Assert.All(Enumerable.Range(0, 3), slot => Assert.Equal(GameScene.Slots[slot], play.Position(slot)));
        // The slot now holds a new piece.
        Assert.True(play.Spawner.m_instantiatedShape[2] != third);
    }

    [Fact]
    public void GameEndsOnceWhenNoPieceFits()
    {
        using var play = new Play();
        play.Start();

        // With all 81 cells taken, no piece fits anywhere.
        play.Fill(Play.Cells((x, y) => true));
        play.Wait(3);

        Assert.True(play.Scene.GameOverPanel.activeSelf);
        Assert.False(play.Spawner.GetGameState());
        Assert.Contains("games=1", File.ReadAllLines(play.Prefs));
        Assert.Contains("bonusX2=0", File.ReadAllLines(play.Prefs));
        // Waiting three more seconds adds no second GameOver sound, so the end is handled once.
        play.Wait(3);
        Assert.Equal(1, play.Count("Sound GameOver at volume 1"));
    }

    [Fact]
    public void ResetClearsBoardAndScoreAndSpawnsAgain()
    {
        using var play = new Play(only: "Dot");
        play.Start();
        play.Fill(Play.Cells((x, y) => true));
        play.Wait(3);

        // After game over, ResetButton leaves the full board in place, as (0, 0) shows; the board
        // is only cleared by ResetGame.
        play.Controller.ResetButton();
        play.Wait(.5f);
        Assert.True(play.Taken((0, 0)));

        play.Controller.ResetGame();
        play.Wait(.5f);
        Assert.True(play.Empty(Play.Cells((x, y) => true)));
        Assert.False(play.Scene.GameOverPanel.activeSelf);
        Assert.All(Enumerable.Range(0, 3), slot => Assert.Equal(GameScene.Slots[slot], play.Position(slot)));

        // Row 0 from (1, 0) to (8, 0) plus (5, 5) is filled, so the dot at (0, 0) completes the
        // row for a score of 9, while (5, 5) stays as a taken cell that only a reset clears.
        play.Fill(Play.Cells((x, y) => y == 0 && x > 0).Append((5, 5)).ToArray());
        play.Drag(0, 0, 0);
        Assert.Equal("9", play.Scene.Score.text);
        Transform remaining = play.Spawner.m_instantiatedShape[1];
        play.Controller.ResetButton();
        play.Wait(.5f);
        Assert.Equal("0", play.Scene.Score.text);
        Assert.True(play.Empty((5, 5)));
        // The unplaced piece is gone after the reset, and all three slots hold new pieces.
        Assert.True(remaining == null);
        Assert.All(Enumerable.Range(0, 3), slot => Assert.Equal(GameScene.Slots[slot], play.Position(slot)));
    }

    [Fact]
    public void FxToggleSilencesTheDropSoundAndSwapsTheIcons()
    {
        using var play = new Play(only: "Dot");
        play.Start();
        OptionManager options = Play.Find<OptionManager>();

        options.FXState();
        play.Drag(0, 0, 0);
        Assert.Equal((false, true), (play.Scene.FxOn.activeSelf, play.Scene.FxOff.activeSelf));
        // Neither volume is printed, so a silenced sound is not played at all.
        Assert.Equal(0, play.Count("Sound Drop at volume 1") + play.Count("Sound Drop at volume 0"));

        options.FXState();
        play.Drag(1, 1, 0);
        Assert.Equal((true, false), (play.Scene.FxOn.activeSelf, play.Scene.FxOff.activeSelf));
        Assert.Equal(1, play.Count("Sound Drop at volume 1"));
    }

    [Fact]
    public void StatisticsShowSavedCountsAndPanelsToggle()
    {
        string prefs = Path.GetTempFileName();
        File.WriteAllLines(prefs, new[] { "games=3", "bonusX2=2", "bonusX6=1" });
        using var play = new Play(prefs: prefs);
        UIManager ui = Play.Find<UIManager>();

        ui.ActivateStatisticsPanel();
        Assert.True(play.Scene.StatisticsPanel.activeSelf);
        // The keys bonusX3 to bonusX5 are missing from the file and read as 0.
        Assert.Equal(new[] { "3", "2", "0", "0", "0", "1" }, play.Scene.Statistics.Select(t => t.text));
        ui.ActivateStatisticsPanel();
        Assert.False(play.Scene.StatisticsPanel.activeSelf);

        ui.ActivatePrivacyPolicyPanel();
        Assert.True(play.Scene.PrivacyPanel.activeSelf);
        ui.ActivatePrivacyPolicyPanel();
        Assert.False(play.Scene.PrivacyPanel.activeSelf);
    }

    [Fact]
    public void TurnerFlagsATurnablePieceOverIt()
    {
        using (var play = new Play(only: "Line3"))
        {
            play.Start();
            play.Lift(0);
            play.MoveTo(GameScene.TurnerPosition.x, GameScene.TurnerPosition.y);
            Engine.Frame();
            Assert.True(play.Scene.Turner.GetBool("IsTrigger"));
            play.MoveTo(4, 4);
            Engine.Frame();
            Assert.False(play.Scene.Turner.GetBool("IsTrigger"));
        }
        using (var play = new Play(only: "Square2"))
        {
            play.Start();
            play.Lift(0);
            play.MoveTo(GameScene.TurnerPosition.x, GameScene.TurnerPosition.y);
            Engine.Frame();
            // A square is not flagged, even when it is held over the turner.
            Assert.False(play.Scene.Turner.GetBool("IsTrigger"));
        }
    }

    [Fact]
    public void BoardCheckLogsEveryCell()
    {
        using var play = new Play();
        play.Start();
        play.Fill((2, 3));

        Play.Find<SaveManager>().CheckGame();

        // The board is 9 by 9, so every one of the 81 cells is checked once.
        Assert.Equal(81, Play.Cells((x, y) => true).Count(c => play.Count("Checking Position " + c.x + " " + c.y) == 1));
        Assert.Equal(1, play.Count("Position 2 3 is Occupied!"));
        // 80 cells are free, all but the one at (2, 3).
        Assert.Equal(80, Play.Cells((x, y) => true).Count(c => play.Count("Position " + c.x + " " + c.y + " is Free!") == 1));
    }
}
