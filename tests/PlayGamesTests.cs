/*
 * Drives the game through its menus with xUnit and checks what reaches Play Games and the ads:
 * quest rewards, the leaderboard, sign-out, cloud saves and achievements. Each test calls Launch
 * from World, taps controls by path, then reads the live profile (Profile), the PlayerPrefs copy
 * (Saved) and the saved game in playgames.json under the test's data folder (Cloud). Commit writes
 * a profile into that saved game so that a later Launch loads it. PlayGames.Achievements reads
 * back which achievements Social has recorded as completed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using GoogleMobileAds.Api;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public static class PlayGames
{
    /// <summary>The completed achievements the Play Games stand-in has recorded.</summary>
    public static string[] Achievements()
    {
        // ids is set only if LoadAchievements runs its callback before returning; otherwise this
        // returns null.
        string[] ids = null;
        Social.LoadAchievements(list => ids = list.Where(a => a.completed).Select(a => a.id).ToArray());
        return ids;
    }
}

public class PlayGamesTests : World
{
    static string Text(string path) => Controls.Find<Text>(path).text;

    UserProfile Cloud()
    {
        using var file = JsonDocument.Parse(File.ReadAllText(Path.Combine(Data, "playgames.json")));
        // The saved game's data is base64 of the profile's UTF-8 JSON under the profile id, so
        // this shows what has reached the cloud, not what is only in memory.
        var data = file.RootElement.GetProperty("savedGames").GetProperty(JsonID.profileID).GetProperty("data").GetBytesFromBase64();
        return UserProfile.CreateFromJson(Encoding.UTF8.GetString(data));
    }

    static void Commit(UserProfile profile)
    {
        var client = PlayGamesPlatform.Instance.SavedGame;
        // Status and commit results are ignored; the bytes written are the same JSON that Cloud
        // decodes.
        client.OpenWithAutomaticConflictResolution(JsonID.profileID, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime,
            (status, game) => client.CommitUpdate(game, new SavedGameMetadataUpdate.Builder().Build(),
                Encoding.UTF8.GetBytes(profile.SaveToString()), (s, g) => { }));
    }

    [Fact] // A milestone reached makes its row ready; claiming credits the reward once, shows it received and counts it
    public void QuestClaimsRewardOnce()
    {
        Launch();
        // Three games reach the MATCH_3 milestone but not MATCH_10.
        for (int i = 0; i < 3; i++)
            Profile.UpdateGamePlayed();
        Tap("btnQuest", 2.5f);
        Assert.True(Controls.Find<Button>("ACHIEVEMENT_ID_MATCH_3/rewardButton").IsInteractable());
        Assert.False(Controls.Find<Button>("ACHIEVEMENT_ID_MATCH_10/rewardButton").IsInteractable());
        Assert.Equal("1", Text("txMissionCounter"));
        Tap("ACHIEVEMENT_ID_MATCH_3/rewardButton");
        // Gold starts at 1000, so 1100 means the MATCH_3 reward is 100 gold.
        Assert.Equal(1100, Saved.user_Gold);
        Assert.Equal("1100", Text("m_TxtGold"));
        // World.Tap asserts that Controls.Tap returns null, so a non-null result means this second
        // claim was refused.
        Assert.NotNull(Controls.Tap("ACHIEVEMENT_ID_MATCH_3/rewardButton"));
        Tap("backBtton");
        // Reopening the quest screen checks that the claimed state and the gold outlast a rebuild
        // of the rows.
        Tap("btnQuest", 2.5f);
        var row = Controls.Find<Mission>("ACHIEVEMENT_ID_MATCH_3");
        Assert.True(row.textRecieve.activeSelf && !row.rewardButton.interactable);
        Assert.Equal("1", Text("txMissionCounter"));
        Assert.Equal(1100, Saved.user_Gold);
    }

    [Fact] // The reported best score shows in row 1 with the player's name; the other rows stay empty
    public void RankingShowsBestScore()
    {
        Launch();
        Social.ReportScore(42, GPGSIds.leaderboard_ranking, null);
        Tap("btnRank", 2.5f);
        var rows = Controls.Active<RankInfo>().OrderBy(r => r.uRank).ToList();
        // Exactly ten rows, ranked 1 to 10; only row 1 has a reported score.
        Assert.Equal(Enumerable.Range(1, 10), rows.Select(r => r.uRank));
        Assert.Equal(("1", "Player", "42"), (rows[0].txtRank.text, rows[0].txtName.text, rows[0].txtScore.text));
        Assert.Equal(("", "0"), (rows[1].txtName.text, rows[1].txtScore.text));
    }

    [Fact] // Settings' sign-out button signs out of Play Games and is off from then on
    public void SettingsSignsOut()
    {
        Launch();
        Tap("btnSettings");
        Assert.True(Dialogue(DialogueString.settingDlg));
        Tap("DialogueSetting/btnConnectGS");
        Assert.False(Social.localUser.authenticated);
        // A non-null result means the sign-out button no longer accepts a tap.
        Assert.NotNull(Controls.Tap("DialogueSetting/btnConnectGS"));
        Tap("DialogueSetting/backBtton");
        Assert.False(Dialogue(DialogueString.settingDlg));
        Tap("btnSettings");
        Assert.NotNull(Controls.Tap("DialogueSetting/btnConnectGS"));
    }

    [Fact] // Signed in, an empty first save falls back to the local profile; later the saved game's profile loads and is committed on quit
    public void ProfileFromSavedGame()
    {
        Launch();
        Assert.Equal(("Player", 1000), (Profile.user_Name, Profile.user_Gold));
        // After the first launch the saved game holds the local profile's 1000 gold.
        Assert.Equal(1000, Cloud().user_Gold);
        var cloud = Cloud();
        cloud.user_Gold = 4321;
        Commit(cloud);

        Launch();
        Assert.Equal(4321, Profile.user_Gold);
        Assert.Equal("4321", Text("m_TxtGold"));
        Profile.GetReward(ItemType.Diamond, 5);
        // The reward is only in memory: the cloud keeps 100 diamonds until Quit commits 105.
        Assert.Equal(100, Cloud().user_Diamond);
        EngineHost.Quit();
        Assert.Equal((4321, 105), (Cloud().user_Gold, Cloud().user_Diamond));
    }

    [Fact] // Signed out, the local profile is used and nothing is saved to the cloud
    public void SignedOutUsesLocalProfile()
    {
        Launch();
        Profile.GetReward(ItemType.Gold, 5);
        // Turns sign-in off for the next Launch; World's constructor clears it again before each
        // test.
        System.Environment.SetEnvironmentVariable(PlayGamesLocalUser.SignInSetting, "off");
        Launch();
        Assert.False(Social.localUser.authenticated);
        Assert.Equal(1005, Profile.user_Gold);
        Assert.Equal("1005", Text("m_TxtGold"));
        Profile.GetReward(ItemType.Gold, 10);
        EngineHost.Quit();
        // The cloud keeps 1000 while PlayerPrefs holds 1000 + 5 + 10 = 1015.
        Assert.Equal(1000, Cloud().user_Gold);
        Assert.Equal(1015, Saved.user_Gold);
    }

    [Fact] // Each achievement is reported when its milestone is passed, not before; an interstitial every third game
    public void AchievementsAtMilestones()
    {
        Launch();
        var profile = Profile;
        var first = new Dictionary<string, string>();
        void Note(string when)
        {
            foreach (var id in PlayGames.Achievements())
                first.TryAdd(id, when);
        }
        for (int i = 1; i <= 50; i++)
        {
            profile.UpdateGamePlayed();
            Note("games " + i);
        }
        // 400 after 620 lowers nothing; the 500 milestone is first passed at 620 and 1000 at 1250.
        foreach (var best in new[] { 300, 620, 400, 1250 })
        {
            profile.UpdateHighestPoint(best);
            Note("best " + best);
        }
        // The repeated surf_gold_1 and the hat do not count, so BUY_SURF_2 first appears at
        // surf_gold_2.
        foreach (var id in new[] { "surf_gold_1", "hat_1", "surf_gold_1", "surf_gold_2", "surf_gold_3", "surf_gold_4", "surf_gold_5" })
        {
            profile.AddItem(id);
            Note("bag " + id);
        }
        Assert.Equal(new Dictionary<string, string>
        {
            ["ACHIEVEMENT_ID_MATCH_3"] = "games 3",
            ["ACHIEVEMENT_ID_MATCH_10"] = "games 10",
            ["ACHIEVEMENT_ID_MATCH_50"] = "games 50",
            ["ACHIEVEMENT_ID_HIGHEST_POINT_500"] = "best 620",
            ["ACHIEVEMENT_ID_HIGHEST_POINT_1000"] = "best 1250",
            ["ACHIEVEMENT_ID_BUY_SURF_2"] = "bag surf_gold_2",
            ["ACHIEVEMENT_ID_BUY_SURF_5"] = "bag surf_gold_5",
        }, first);
        // One interstitial every third game over 50 games gives 16, at games 3, 6, … 48.
        Assert.Equal(16, InterstitialAd.ShownCount);
    }
}
