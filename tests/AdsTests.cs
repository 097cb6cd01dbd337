/*
 * Plays the ad paths through a run. A video ad revives the player from the continue dialogue, and
 * a video ad doubles the game-over total before it is credited. An interstitial appears only on
 * the third finished game. Each test launches, starts a run with Go, kills the player with Die and
 * taps dialogue buttons by path. It then checks the video and interstitial shown counts against
 * the game state and the saved profile.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests : RunWorld
{
    [Fact] // Continue plays the video; the player comes back shielded and the run goes on, one spawner each.
    public void ContinueByVideoRevivesWithOneSpawnerEach()
    {
        Launch();
        var game = Go(3);
        Die(game);
        Tap("DialogueContinuePlay/btnContinue", 0.1f);
        Assert.Equal(1, RewardBasedVideoAd.ShownCount);
        Assert.False(game.isDead);
        Assert.True(game.m_Player.m_Shield.activeSelf);
        EngineHost.Drag(256);
        int food = GamePlay.Instance.food;
        var obstacles = new HashSet<Obstacle>();
        // The lambda collects every obstacle active on any frame and returns false, so the whole
        // span of 10 runs and none is missed.
        EngineHost.RunUntil(() => { obstacles.UnionWith(Controls.Active<Obstacle>()); return false; }, 10);
        Assert.False(game.m_Player.m_Shield.activeSelf);
        Assert.False(game.isDead);
        Assert.False(Dialogue(DialogueString.continuePlay) || Dialogue(DialogueString.gameOverDlg));
        // These ranges bound what one obstacle spawner and one food spawner make over that span. A
        // spawner left over from the first life would push the counts above them.
        Assert.InRange(obstacles.Count, 3, 5);
        Assert.InRange(GamePlay.Instance.food - food, 2, 4);
    }

    [Fact] // Double plays the video once, doubles the total, and Continue credits it.
    public void DoubleGoldCreditsTwiceTheTotal()
    {
        Launch();
        var game = Go();
        EngineHost.Drag(128);
        Assert.True(EngineHost.RunUntil(() => GamePlay.Instance.food > 0, 6));
        Die(game);
        WaitGameOver();
        int total = GameOverText("m_TxtTotal");
        Tap("DialogueGameOver/btnDouble");
        Assert.Equal(1, RewardBasedVideoAd.ShownCount);
        Assert.NotNull(Controls.Tap("DialogueGameOver/btnDouble"));
        Assert.Equal(2 * total, GameOverText("m_TxtTotal"));
        Tap("DialogueGameOver/btnContinue", 3);
        // 1000 is the default starting gold. A total of 7 doubled to 14 leaves 1014 saved.
        Assert.Equal(1000 + 2 * total, Saved.user_Gold);
    }

    [Fact] // The third game played shows an interstitial, not the first two.
    public void TheThirdGameShowsAnInterstitial()
    {
        Launch();
        for (int i = 0; i < 3; i++)
        {
            // Checked before each game, so the interstitial must not appear after the first or the
            // second game, only after the third.
            Assert.Equal(0, InterstitialAd.ShownCount);
            Die(Go());
            WaitGameOver();
            Tap("DialogueGameOver/btnContinue", 3);
        }
        Assert.Equal(1, InterstitialAd.ShownCount);
        Assert.Equal(3, Saved.gamePlayed);
    }
}
