using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A launch of the game on the scenes the start builds, over a temporary data folder; a test fails on any logged error.
/// </summary>
public abstract class World : IDisposable
{
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "surf-test-" + Guid.NewGuid().ToString("N"));

    protected World()
    {
        System.Environment.SetEnvironmentVariable(GooglePlayGames.PlayGamesLocalUser.SignInSetting, null);
    }

    protected void Launch()
    {
        SceneBuilder.Launch(Data);
        // UIsManager.Instance is read only once its Start has run, as in the game.
        EngineHost.Run(1f);
        Assert.True(EngineHost.RunUntil(() => Screen == Screens.main, 10f));
        EngineHost.Run(1.5f);
    }

    protected static string Screen
    {
        get { return UIsManager.Instance && UIsManager.Instance.targetScreen ? UIsManager.Instance.targetScreen.name : null; }
    }

    protected static UserProfile Profile
    {
        get { return SavedGames.Instance.profile; }
    }

    protected static UserProfile Saved
    {
        get { return UserProfile.CreateFromJson(PlayerPrefs.GetString(JsonID.profileID)); }
    }

    protected static void Tap(string path, float seconds = 1.5f)
    {
        Assert.Null(Controls.Tap(path));
        EngineHost.Run(seconds);
    }

    protected static bool Dialogue(string name)
    {
        return DialogueManager.Instance.CheckEnableDialogue(name);
    }

    public void Dispose()
    {
        var errors = string.Join("\n", EngineHost.Errors);
        Directory.Delete(Data, true);
        Assert.Equal("", errors);
    }
}
