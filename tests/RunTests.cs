using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Steps of a run shared by the run and ads tests.
/// </summary>
public abstract class RunWorld : World
{
    // Taps Go on the menu, waits for scene 1, shortens each wave to the given obstacles and lets the player glide in.
    protected static Game Go(int obstaclesPerWave = 1)
    {
        Tap("btnGo", 0);
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<Game>() != null, 2));
        foreach (var wave in WavesManager.Instance.m_Datalist)
            wave.m_Total = obstaclesPerWave;
        EngineHost.Run(3);
        return Game.Instance;
    }

    // Steers into the obstacle lane (x -2) until hit, then runs the frame that wires the continue dialogue.
    protected static void Die(Game game)
    {
        EngineHost.Drag((-2 - game.m_Player.transform.position.x) * 64);
        Assert.True(EngineHost.RunUntil(() => game.isDead, 8));
        EngineHost.Frame();
    }

    protected static void WaitGameOver()
    {
        Assert.True(EngineHost.RunUntil(() => Dialogue(DialogueString.gameOverDlg), 7));
        EngineHost.Run(3);
    }

    protected static int GameOverText(string name)
    {
        return int.Parse(Controls.Find<Text>(DialogueString.gameOverDlg + "/" + name).text);
    }
}

public class RunTests : RunWorld
{
    [Fact] // Go, steer, fish, wave gold, death, countdown, game-over tally, credit, back to the menu; no pause once dead.
    public void ARunFromGoEndsWithItsTotalCredited()
    {
        Launch();
        var game = Go();
        EngineHost.Drag(128);
        Assert.InRange(game.m_Player.transform.position.x, 1.5f, 2.5f);
        Assert.True(EngineHost.RunUntil(() => GamePlay.Instance.food > 0 && GamePlay.Instance.gold == 5, 6));
        Assert.Equal(GamePlay.Instance.food.ToString(), Controls.Find<Text>("m_TxtFishItems").text);
        Die(game);
        Assert.Contains("penguineExplosion", EngineHost.Played);
        Assert.Contains("dead", EngineHost.Played);
        Assert.True(Dialogue(DialogueString.continuePlay));
        Tap("btnPause", 0);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(1);
        Assert.False(Dialogue(DialogueString.pauseGame));
        WaitGameOver();
        Assert.False(Dialogue(DialogueString.continuePlay));
        int points = GamePlay.Instance.food, total = GameOverText("m_TxtTotal");
        Assert.Equal((GamePlay.Instance.gold, points), (GameOverText("m_TxtGold"), GameOverText("m_TxtFToG")));
        Assert.Equal(GameOverText("m_TxtGold") + GameOverText("m_TxtFToG"), total);
        Tap("DialogueGameOver/btnContinue", 3);
        Assert.Equal(Screens.main, Screen);
        Assert.Null(Object.FindObjectOfType<Game>());
        Assert.Equal((1000 + total).ToString(), Controls.Find<Text>("TopBar/m_TxtGold").text);
        var saved = Saved;
        Assert.Equal((1000 + total, 1, points), (saved.user_Gold, saved.gamePlayed, saved.highestPoint));
    }

    [Fact] // The pause button and Escape stop the run; Cancel resumes it; OK returns to the menu.
    public void PauseStopsTheRunUntilResumedOrLeft()
    {
        Launch();
        var game = Go();
        Tap("btnPause");
        Assert.True(Dialogue(DialogueString.pauseGame));
        Assert.Equal(0, game.GetSpeed());
        var obstacle = Controls.Active<Obstacle>().First().transform;
        float y = obstacle.position.y;
        EngineHost.Run(1);
        Assert.Equal(y, obstacle.position.y);
        Tap("DialoguePause/btnCancel");
        Assert.False(Dialogue(DialogueString.pauseGame));
        Assert.True(obstacle.position.y < y);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(1.5f);
        Assert.True(Dialogue(DialogueString.pauseGame));
        Assert.Equal(0, game.GetSpeed());
        Tap("DialoguePause/btnOk", 3);
        Assert.Equal(Screens.main, Screen);
        Assert.Null(Object.FindObjectOfType<Game>());
        Assert.NotNull(Controls.Find<Text>("TopBar/m_TxtGold"));
    }

    [Fact] // The last wave ends the waves without an error: nine wave bonuses, then no more obstacles.
    public void TheLastWaveEndsTheWaves()
    {
        Launch();
        var game = Go();
        EngineHost.Drag(128);
        EngineHost.Run(30);
        Assert.Equal(Wave.wave_10, WavesManager.Instance.m_Wave);
        Assert.Equal(45, GamePlay.Instance.gold);
        Assert.Empty(Controls.Active<Obstacle>());
        Assert.False(game.isDead);
    }
}
