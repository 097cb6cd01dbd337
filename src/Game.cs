using UnityEngine;

/// <summary>
/// Runs one game in scene 1: starts the waves, obstacles, fish and in-game music, pauses and
/// resumes, and handles the player's death, the revival by rewarded video and the game over.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game m_Instance;

    public bool isDead, viewVideoRevival, viewVideoX2Gold;
    public Player m_Player;

    // Spawn delay in seconds per unit of a wave's speed: a wave speed of 5 gives 1 second.
    public float m_SpawnTimeRate = 0.2f;

    private bool isPaused;
    private bool isGameOver;

    public static Game Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<Game>();
            }
            return m_Instance;
        }
    }

    void Awake()
    {
        m_Instance = this;
    }

    void Start()
    {
        WavesManager.Instance.StartFirstWave();
        ObstaclesManager.Instance.Spawn();
        FoodsManager.Instance.Spawn();
        SoundManager.Instance.SoundInGame();
    }

    /// <summary>
    /// 0 means stopped (paused or dead); otherwise the current wave's speed.
    /// </summary>
    public float GetSpeed()
    {
        if (isPaused || isDead)
            return 0;
        return WavesManager.Instance.GetSpeed();
    }

    /// <summary>
    /// Spawn delay in seconds for a wave's data (null: the current wave), so a slower sea (a
    /// larger speed value) spaces the spawns further apart.
    /// </summary>
    public float GetSpawnTime(ObstacleData data)
    {
        float speed = data != null ? data.m_Speed : WavesManager.Instance.GetSpeed();
        return speed * m_SpawnTimeRate;
    }

    public void Pause()
    {
        isPaused = true;
    }

    public void Resume()
    {
        isPaused = false;
    }

    /// <summary>
    /// Called by the player when an obstacle hits it; a second hit of the same death is ignored.
    /// </summary>
    public void PlayerDead()
    {
        if (isDead)
            return;
        isDead = true;
        m_Player.PlayerDieEffectNSound();
        SoundManager.Instance.SoundDead();
        DialogueManager.Instance.DisplayDialogue(DialogueString.continuePlay, 1);
    }

    /// <summary>
    /// Brings the player back with the shield, clears the field and starts one obstacle spawner
    /// and one fish spawner again, after stopping the old ones. The ad wrapper closes the
    /// continue dialogue.
    /// </summary>
    public void Revival()
    {
        isDead = false;
        m_Player.PlayerRevival();
        WavesManager.Instance.StopAllCoroutines();
        ObstaclesManager.Instance.RefreshAll();
        // RefreshAll stops the fish spawner before clearing the fish.
        FoodsManager.Instance.RefreshAll();
        ObstaclesManager.Instance.Spawn();
        FoodsManager.Instance.Spawn();
    }

    /// <summary>
    /// Ends the run once per death: the points are the fish counter GamePlay shows.
    /// </summary>
    public void GameOver()
    {
        if (!isDead || isGameOver)
            return;
        isGameOver = true;
        DialogueManager.Instance.DisplayDialogue(DialogueString.continuePlay, 0);
        SoundManager.Instance.StopBGMusicInGame();

        int points = GamePlay.Instance.food;
        UserProfile profile = SavedGames.Instance.profile;
        profile.UpdateGamePlayed();
        profile.UpdateHighestPoint(points);
        Social.ReportScore(points, GPGSIds.leaderboard_ranking, success => { });

        DialogueManager.Instance.DisplayDialogue(DialogueString.gameOverDlg, 1);
    }
}
