using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchTests : World
{
    public LaunchTests()
    {
        System.Environment.SetEnvironmentVariable(GooglePlayGames.PlayGamesLocalUser.SignInSetting, "off");
    }

    static string TopBarText(string name) => Controls.Find<Text>("TopBar/" + name).text;

    [Fact] // Splash first, then the menu with the top bar and version; the default profile is saved.
    public void FirstLaunchShowsTheMenuAndSavesTheDefaultProfile()
    {
        SceneBuilder.Launch(Data);
        // Read before their Start runs, as another script may; each keeps its object.
        var early = new Object[] { ObjectHolder.Instance, SavedGames.Instance, UIsManager.Instance, SoundManager.Instance };
        EngineHost.Run(1);
        Assert.All(early, o => Assert.True(o));
        Assert.Equal(Screens.splash, Screen);
        Assert.True(EngineHost.RunUntil(() => Screen == Screens.main, 5));
        EngineHost.Run(1.5f);
        Assert.Equal(("1000", "100"), (TopBarText("m_TxtGold"), TopBarText("m_TxtDiamond")));
        Assert.Equal("Version: " + Application.version, Controls.Find<Text>("txtInfo").text);
        var saved = Saved;
        Assert.Equal(("Penguin", 1000, 100, "surf_default"), (saved.user_Name, saved.user_Gold, saved.user_Diamond, saved.surfID));
    }

    [Fact] // A second launch on the same data loads the saved profile, not a new default one.
    public void SecondLaunchLoadsTheSavedProfile()
    {
        Launch();
        Tap("btnShop");
        Tap("surf_gold_6/btnBuy");
        Tap("DialogueBuy/btnYes");
        Assert.Equal(500, Saved.user_Gold);
        EngineHost.Quit();
        Launch();
        Assert.Equal(("500", "100"), (TopBarText("m_TxtGold"), TopBarText("m_TxtDiamond")));
        Assert.Contains("surf_gold_6", Profile.itemsInBag);
        Assert.Equal(500, Saved.user_Gold);
    }
}
