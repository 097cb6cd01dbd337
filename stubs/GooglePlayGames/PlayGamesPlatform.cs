// Stand-in for the Google Play Games plugin (sign-in service and game server): the platform behind
// UnityEngine.Social, with a local player, achievements and leaderboards kept in playgames.json in the
// data folder. Not Google's code; written for this project.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        static PlayGamesPlatform()
        {
            // A fresh world is a fresh launch: nobody is signed in yet.
            EngineHost.OnReset += () => instance = null;
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        /// <summary>
        /// Makes Play Games the platform behind UnityEngine.Social.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        readonly ISavedGameClient savedGame;

        PlayGamesPlatform()
        {
            savedGame = new PlayGamesSavedGameClient(user);
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public ISavedGameClient SavedGame
        {
            get { return savedGame; }
        }

        public void SignOut()
        {
            user.SignOut();
        }

        /// <summary>
        /// Progress is a percentage; it never goes down, and 100 completes the achievement.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool done = false;
            // Progress is kept in playgames.json on this device, capped at 100 and never lowered.
            // The plugin sends it to the Play Games service instead.
            if (user.authenticated && !string.IsNullOrEmpty(achievementID))
            {
                PlayGamesData data = PlayGamesData.Load();
                double old;
                data.achievements.TryGetValue(achievementID, out old);
                data.achievements[achievementID] = Math.Max(old, Math.Min(progress, 100.0));
                data.Save();
                done = true;
            }
            if (callback != null)
            {
                callback(done);
            }
        }

        /// <summary>
        /// Every achievement reported so far, with its progress; none while signed out.
        /// </summary>
        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            List<IAchievement> list = new List<IAchievement>();
            if (user.authenticated)
            {
                foreach (KeyValuePair<string, double> pair in PlayGamesData.Load().achievements)
                {
                    list.Add(new PlayGamesAchievement(pair.Key, pair.Value));
                }
            }
            if (callback != null)
            {
                callback(list.ToArray());
            }
        }

        /// <summary>
        /// The leaderboard keeps each player's best score.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool done = false;
            if (user.authenticated && !string.IsNullOrEmpty(board))
            {
                // The score is stored in playgames.json under this device's one player. The plugin
                // submits it to the Play Games service instead.
                PlayGamesData data = PlayGamesData.Load();
                List<PlayGamesData.ScoreEntry> entries;
                if (!data.leaderboards.TryGetValue(board, out entries))
                {
                    entries = new List<PlayGamesData.ScoreEntry>();
                    data.leaderboards[board] = entries;
                }
                PlayGamesData.ScoreEntry entry = entries.Find(x => x.userID == user.id);
                if (entry == null)
                {
                    entry = new PlayGamesData.ScoreEntry { userID = user.id, value = score };
                    entries.Add(entry);
                }
                entry.userName = user.userName;
                entry.value = Math.Max(entry.value, score);
                data.Save();
                done = true;
            }
            if (callback != null)
            {
                callback(done);
            }
        }

        /// <summary>
        /// The leaderboard's scores from the best down, ranked from 1; none while signed out.
        /// </summary>
        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            List<IScore> list = new List<IScore>();
            List<PlayGamesData.ScoreEntry> entries;
            if (user.authenticated && leaderboardID != null
                && PlayGamesData.Load().leaderboards.TryGetValue(leaderboardID, out entries))
            {
                entries.Sort((a, b) => b.value.CompareTo(a.value));
                for (int i = 0; i < entries.Count; i++)
                {
                    list.Add(new PlayGamesScore(entries[i].value, i + 1, entries[i].userName));
                }
            }
            if (callback != null)
            {
                callback(list.ToArray());
            }
        }
    }

    /// <summary>
    /// The one player of this device. Authenticate signs in unless the environment variable
    /// PLAY_GAMES_SIGN_IN is "off" (read at each call).
    /// </summary>
    public class PlayGamesLocalUser : ILocalUser
    {
        public const string SignInSetting = "PLAY_GAMES_SIGN_IN";
        /// <summary>
        /// Whoever signs in gets a fixed ID and name here. In the plugin, these are the signed-in
        /// player's own Play Games ID and display name.
        /// </summary>
        const string PlayerId = "local_player";
        const string PlayerName = "Player";

        bool signedIn;

        public bool authenticated
        {
            get { return signedIn; }
        }

        public string userName
        {
            get { return signedIn ? PlayerName : string.Empty; }
        }

        public string id
        {
            get { return signedIn ? PlayerId : string.Empty; }
        }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in here shows nothing and reaches no service; only the environment variable
            // decides it. The plugin runs Google's sign-in instead.
            string setting = System.Environment.GetEnvironmentVariable(SignInSetting);
            signedIn = !string.Equals(setting, "off", StringComparison.OrdinalIgnoreCase);
            if (callback != null)
            {
                callback(signedIn);
            }
        }

        public void SignOut()
        {
            signedIn = false;
        }
    }

    public class PlayGamesAchievement : IAchievement
    {
        public PlayGamesAchievement(string id, double percentCompleted)
        {
            this.id = id;
            this.percentCompleted = percentCompleted;
        }

        public string id { get; private set; }
        public double percentCompleted { get; private set; }

        public bool completed
        {
            get { return percentCompleted >= 100.0; }
        }
    }

    public class PlayGamesScore : IScore
    {
        public PlayGamesScore(long value, int rank, string userName)
        {
            this.value = value;
            this.rank = rank;
            this.userName = userName;
        }

        public long value { get; private set; }
        public int rank { get; private set; }
        public string userName { get; private set; }
    }

    /// <summary>
    /// What the service keeps: the file playgames.json in EngineHost.DataFolder, read and written at each call.
    /// </summary>
    class PlayGamesData
    {
        public const string FileName = "playgames.json";

        public class ScoreEntry
        {
            public string userID;
            public string userName;
            public long value;
        }

        public class SavedGameEntry
        {
            public string description;
            public byte[] data;
        }

        public Dictionary<string, double> achievements = new Dictionary<string, double>();
        public Dictionary<string, List<ScoreEntry>> leaderboards = new Dictionary<string, List<ScoreEntry>>();
        public Dictionary<string, SavedGameEntry> savedGames = new Dictionary<string, SavedGameEntry>();

        static readonly System.Text.Json.JsonSerializerOptions options =
            new System.Text.Json.JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        static string FilePath
        {
            get { return System.IO.Path.Combine(EngineHost.DataFolder, FileName); }
        }

        public static PlayGamesData Load()
        {
            if (!System.IO.File.Exists(FilePath))
            {
                return new PlayGamesData();
            }
            return System.Text.Json.JsonSerializer.Deserialize<PlayGamesData>(System.IO.File.ReadAllText(FilePath), options);
        }

        public void Save()
        {
            System.IO.Directory.CreateDirectory(EngineHost.DataFolder);
            System.IO.File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(this, options));
        }
    }
}
