/*
 * Checks the game's rules through scenes that Play builds: which placements the board refuses, how
 * lines clear and score, how ScoreManager counts multipliers in the prefs file, and when the game
 * is judged over.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests
{
    [Fact]
    public void TakenCellsAreRefusedAndATurnedPieceIsJudgedOnItsTurnedCells()
    {
        using var play = new Play(only: "Line3");
        play.Start();
        play.Fill((4, 4));

        play.Drag(0, 4, 4);
        Assert.Equal(GameScene.Slots[0], play.Position(0));

        play.Lift(0);
        Engine.PressSpace();
        play.MoveTo(4, 0);
        play.Drop();
        Assert.Equal(GameScene.Slots[0], play.Position(0));

        // The turn made before the refused drop is kept, so the line stands along y: pivoted at
        // (2, 1), it covers (2, 0) to (2, 2) and leaves (1, 1) and (3, 1) empty.
        play.Drag(0, 2, 1);
        Assert.True(play.Taken((2, 0), (2, 1), (2, 2)));
        Assert.True(play.Empty((1, 1), (3, 1)));
    }

    [Fact]
    public void LinesClearAndScoreWithTheBonusForTwoAtOnce()
    {
        using var play = new Play(only: "Line3");
        play.Start();

        play.Drag(0, 1, 0);
        play.Drag(1, 4, 0);
        play.Drag(2, 7, 0);
        Assert.True(play.Empty(Play.Cells((x, y) => y == 0)));
        Assert.Equal("9", play.Scene.Score.text);
        Assert.False(play.Scene.BonusPanel.activeSelf);

        // Row 1 lacks (3, 1) to (5, 1), and column 4 lacks only (4, 1); (0, 8) lies on neither
        // line.
        play.Fill(Play.Cells((x, y) => (y == 1 && (x < 3 || x > 5)) || (x == 4 && y != 1) || (x == 0 && y == 8)));
        // Placed across (3, 1) to (5, 1), the line completes row 1 and column 4 together.
        play.Drag(0, 4, 1);
        Assert.True(play.Empty(Play.Cells((x, y) => y == 1 || x == 4)));
        Assert.True(play.Taken((0, 8)));
        // Two lines of 9 cells give 18 points, doubled for two at once to 36, plus the earlier 9,
        // for 45.
        Assert.Equal((9 + 2 * 9 * 2).ToString(), play.Scene.Score.text);
        Assert.Equal((true, "X 2"), (play.Scene.BonusPanel.activeSelf, play.Scene.Bonus.text));
        Assert.Equal(2, play.Count("Sound ClearRow at volume 1"));
        Assert.Equal(2, play.Count("Particles played on Clear Lines Effect"));

        play.Wait(1.5f);
        Assert.False(play.Scene.BonusPanel.activeSelf);
        Play.Find<ScoreManager>().UpdateGames();
        Play.Find<ScoreManager>().UpdateDataProgress();
        Assert.Contains("bonusX2=1", File.ReadAllLines(play.Prefs));
    }
}

public class ScoreManagerTests
{
    [Fact]
    public void MultipliersFromTwoToSixAreCounted()
    {
        using var play = new Play();
        ScoreManager score = Play.Find<ScoreManager>();

        score.UpdateGames();
        // The values 2 to 6 each score a multiple of 9, one line count per call.
        foreach (int lines in Enumerable.Range(2, 5))
        {
            score.UpdateActualScore(lines * 9);
        }
        score.UpdateDataProgress();

        // Each call scores its points times its line count: 9 × (4 + 9 + 16 + 25 + 36) = 810.
        Assert.Equal(Enumerable.Range(2, 5).Sum(lines => lines * 9 * lines), score.GetActualScore());
        Assert.Equal(new[] { "games=1", "bonusX2=1", "bonusX3=1", "bonusX4=1", "bonusX5=1", "bonusX6=1" }, File.ReadAllLines(play.Prefs));
    }

    [Fact]
    public void CountersReachTheSavedTotalsOnlyWhenAGameWasCounted()
    {
        using var play = new Play();
        ScoreManager score = Play.Find<ScoreManager>();

        score.UpdateActualScore(18);
        score.UpdateDataProgress();
        Assert.Contains("bonusX2=0", File.ReadAllLines(play.Prefs));

        score.UpdateGames();
        score.UpdateDataProgress();
        // The multiplier scored before UpdateGames is still not in the saved counts, even after a
        // game is counted.
        Assert.Contains("bonusX2=0", File.ReadAllLines(play.Prefs));
        Assert.Contains("games=1", File.ReadAllLines(play.Prefs));
    }
}

public class GameControllerTests
{
    [Fact]
    public void NoGameOverWhileAPieceStillFits()
    {
        using var play = new Play(only: "Dot");
        play.Start();

        // Every cell but (8, 8) is taken, since 8 + 8 = 16, which leaves room for one dot.
        play.Fill(Play.Cells((x, y) => x + y < 16));
        play.Wait(3);

        Assert.False(play.Scene.GameOverPanel.activeSelf);
        Assert.True(play.Spawner.GetGameState());
    }
}
