using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

/// <summary>
/// Play Games: signs in, reports achievements, loads them into Quest and Ranking, signs out.
/// Persistent; the copy built when the menu scene loads again destroys itself.
/// </summary>
public class KG_GS : MonoBehaviour
{
    public static KG_GS instance;
    public static KG_GS Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<KG_GS>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Signs in here, in Awake, so SavedGames.Start already sees the player signed in.
    /// </summary>
    void Awake()
    {
        if (instance == null || instance == this)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("Play Games sign-in: " + (success ? Social.localUser.userName : "failed"));
        });
    }

    public void CompleteAchievement(string id)
    {
        Social.ReportProgress(id, 100.0, (bool success) =>
        {
            Debug.Log("Achievement " + id + (success ? " reported" : " not reported"));
        });
    }

    public void ShowAchievement()
    {
        Social.LoadAchievements((IAchievement[] achievements) =>
        {
            if (Quest.Instance != null)
            {
                Quest.Instance.UpdateList(achievements);
            }
        });
    }

    public void ShowLeaderboardManual()
    {
        Social.LoadScores(GPGSIds.leaderboard_ranking, (IScore[] scores) =>
        {
            if (Ranking.Instance == null)
            {
                return;
            }
            foreach (IScore score in scores)
            {
                Ranking.Instance.UpdateRank(score.rank, score.userName, score.value);
            }
        });
    }

    public void RequestLogout()
    {
        PlayGamesPlatform.Instance.SignOut();
    }
}
