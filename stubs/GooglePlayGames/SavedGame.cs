// Stand-in for the Google Play Games plugin's saved games (game server): saves kept by name in playgames.json
// in the data folder. Not Google's code; written for this project.
using System;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// This stub reports only these three statuses. The plugin's enum has more, such as timeout and
    /// internal errors.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        Success,
        AuthenticationError,
        BadInputError
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime
    }

    /// <summary>
    /// This stub keeps only a save's name and description. The plugin's metadata also carries
    /// whether the save is open, its play time, its cover image and when it was last changed.
    /// </summary>
    public interface ISavedGameMetadata
    {
        string Filename { get; }
        string Description { get; }
    }

    public class SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }

        /// <summary>
        /// Only the description can be updated here. The plugin's builder can also set the played
        /// time and a cover image.
        /// </summary>
        public class Builder
        {
            string description;

            public Builder WithUpdatedDescription(string description)
            {
                this.description = description;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate { UpdatedDescription = description };
            }
        }
    }

    public interface ISavedGameClient
    {
        /// <summary>
        /// source is the game's own GooglePlayGames.BasicApi.DataSource (defined in the game's code); one device has
        /// one copy of each save, so neither it nor the strategy changes what is opened.
        /// </summary>
        void OpenWithAutomaticConflictResolution(string filename, Enum source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }
}

namespace GooglePlayGames
{
    public class PlayGamesSavedGameMetadata : ISavedGameMetadata
    {
        public PlayGamesSavedGameMetadata(string filename, string description)
        {
            Filename = filename;
            Description = description;
        }

        public string Filename { get; private set; }
        public string Description { get; private set; }
    }

    /// <summary>
    /// Opening a name that has no save creates it empty, as the service does. Every call needs the player signed in.
    /// </summary>
    class PlayGamesSavedGameClient : ISavedGameClient
    {
        readonly ILocalUser user;

        public PlayGamesSavedGameClient(ILocalUser user)
        {
            this.user = user;
        }

        public void OpenWithAutomaticConflictResolution(string filename, Enum source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!user.authenticated)
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            if (string.IsNullOrEmpty(filename))
            {
                callback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            // Saves are kept in playgames.json on this device, not in the player's cloud storage
            // on the Play Games service.
            PlayGamesData data = PlayGamesData.Load();
            PlayGamesData.SavedGameEntry entry;
            if (!data.savedGames.TryGetValue(filename, out entry))
            {
                entry = new PlayGamesData.SavedGameEntry { description = string.Empty, data = new byte[0] };
                data.savedGames[filename] = entry;
                data.Save();
            }
            callback(SavedGameRequestStatus.Success, new PlayGamesSavedGameMetadata(filename, entry.description));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (!user.authenticated)
            {
                completedCallback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            PlayGamesData.SavedGameEntry entry;
            if (metadata == null || !PlayGamesData.Load().savedGames.TryGetValue(metadata.Filename, out entry))
            {
                completedCallback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            completedCallback(SavedGameRequestStatus.Success, entry.data ?? new byte[0]);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!user.authenticated)
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            if (metadata == null || updatedBinaryData == null)
            {
                callback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            PlayGamesData data = PlayGamesData.Load();
            PlayGamesData.SavedGameEntry entry = new PlayGamesData.SavedGameEntry { description = metadata.Description };
            if (updateForMetadata != null && updateForMetadata.UpdatedDescription != null)
            {
                entry.description = updateForMetadata.UpdatedDescription;
            }
            entry.data = (byte[])updatedBinaryData.Clone();
            data.savedGames[metadata.Filename] = entry;
            data.Save();
            callback(SavedGameRequestStatus.Success, new PlayGamesSavedGameMetadata(metadata.Filename, entry.description));
        }
    }
}
