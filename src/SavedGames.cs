/*
 * Keeps one persistent component that loads the player's profile from a Play Games saved game when
 * the user is signed in, and from PlayerPrefs otherwise. On the cloud path, the saved game named
 * by the profile key is opened and its metadata kept in currentGame. Its bytes are then read and
 * parsed as UTF-8 JSON, and any failure falls back to the local profile. Saving commits the
 * profile JSON to currentGame, so nothing reaches the cloud until a saved game has been opened.
 * Both load paths wait for the top bar to exist before showing gold and diamonds.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using System.Collections;
using System.Text;
using System;

public class SavedGames : MonoBehaviour
{
    public static SavedGames instance;

    ISavedGameMetadata currentGame;

    public UserProfile profile;
    /// <summary>
    /// Falls back to a scene search, so callers get a component even before its Start has run.
    /// </summary>
    public static SavedGames Instance { get { if (instance == null) instance = FindObjectOfType<SavedGames>(); return instance; } }

    private void Start()
    {
        // The first Start to run keeps itself across scene loads, and later copies destroy their
        // GameObject. Destroy takes effect at the end of the frame, so the rest of Start still
        // runs on a copy.
        if (instance == null || instance == this)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else Destroy(gameObject);
        if (Social.localUser.authenticated)
        {
            LoadFromCloud();
        }
        else
        {
            LoadProfile();
        }
    }

    private void OnApplicationQuit()
    {
        // With no saved game opened, currentGame is null and SaveGame returns without writing. The
        // PlayerPrefs copy written by UserProfile.Save is then the only one kept.
        SaveGame(currentGame, ToBytes());
    }

    public void LoadProfile()
    {
        StartCoroutine(UpdateProfileFromMemory());
    }

    public IEnumerator UpdateProfileFromMemory()
    {
        // When the key is absent, GetJsonFromMemory builds and stores a default profile first, so
        // this always has JSON to parse.
        profile = UserProfile.CreateFromJson(UserProfile.GetJsonFromMemory());
        if (Social.localUser.authenticated)
        {
            profile.UpdateUserName(Social.localUser.userName);
        }
        // Polls once per frame until the top bar exists, because UpdateDisplayProfile calls into
        // it directly.
        yield return new WaitUntil(() => TopBar.Instance != null);
        profile.UpdateDisplayProfile();
        // When reached after an empty cloud save, currentGame is already set, so the local profile
        // is written up to the cloud.
        SaveGame(currentGame, ToBytes());
    }

    #region Cloud
    void LoadFromCloud()
    {
        OpenSavedGame(JsonID.profileID);
    }

    void SaveToCloud()
    {
    }

    void SaveGame(ISavedGameMetadata game, byte[] savedData)
    {
        if (game == null)
        {
            return;
        }

        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
        builder = builder.WithUpdatedDescription("save at " + DateTime.Now);

        SavedGameMetadataUpdate updatedMetadata = builder.Build();

        savedGameClient.CommitUpdate(game, updatedMetadata, savedData, OnSavedGameWritten);
    }

    public void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
    }

    void OpenSavedGame(string filename)
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        // Reads from the cache when it can, and keeps the version with the longest recorded
        // playtime when versions conflict.
        savedGameClient.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork
            , ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGamesOpened);
    }

    public void OnSavedGamesOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            // handle reading or writing of saved game.
            LoadGameData(game);
        }
        else
        {
            // handle error
            LoadProfile();
        }
    }

    void LoadGameData(ISavedGameMetadata game)
    {
        // Stored before the read, so later saves target this game even if the read fails.
        currentGame = game;
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.ReadBinaryData(game, OnSavedGameDataRead);
    }

    public void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            // handle processing the byte array data
            profile = UserProfile.CreateFromJson(FromBytes(data));
            // A first, empty save gives no profile, so the local one is used (and committed back);
            // a cloud profile shows in the top bar as the local one does. Only the kept instance
            // shows it, not a copy built again with the menu scene.
            if (profile == null)
            {
                LoadProfile();
            }
            else if (instance == this)
            {
                StartCoroutine(DisplayProfile());
            }
        }
        else
        {
            // handle error
            LoadProfile();
        }
    }

    IEnumerator DisplayProfile()
    {
        yield return new WaitUntil(() => TopBar.Instance != null);
        profile.UpdateDisplayProfile();
    }

    byte[] ToBytes()
    {
        // FromBytes is the inverse, so a commit followed by a read gives back the same JSON text.
        return System.Text.Encoding.UTF8.GetBytes(profile.SaveToString());
    }

    string FromBytes(byte[] bytes)
    {
        return System.Text.Encoding.UTF8.GetString(bytes);
    }
    #endregion
}
