// Stand-in for GooglePlayGames' saved-game client: each saved game is a file under
// Application.persistentDataPath/SavedGames; callbacks are called at once.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    internal class FileSavedGameClient : ISavedGameClient
    {
        class Metadata : ISavedGameMetadata
        {
            public string Filename { get; set; }
            public DateTime LastModifiedTimestamp { get; set; }
            // Only a metadata update changes the play time, and src/ sends none.
            public TimeSpan TotalTimePlayed { get { return TimeSpan.Zero; } }
        }

        static string PathOf(string filename)
        {
            return Path.Combine(Application.persistentDataPath, "SavedGames", filename);
        }

        static Metadata MetadataOf(string filename)
        {
            string path = PathOf(filename);
            return new Metadata
            {
                Filename = filename,
                LastModifiedTimestamp = File.Exists(path) ? File.GetLastWriteTime(path) : DateTime.MinValue
            };
        }

        static bool ValidName(string filename)
        {
            return !string.IsNullOrEmpty(filename) && filename.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Ignores source and resolutionStrategy; the metadata needs no open state, so
        /// ReadBinaryData and CommitUpdate accept any valid name.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
            ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
        {
            // One copy of each file, so there is never a conflict to resolve.
            if (!Social.localUser.authenticated)
            {
                completedCallback(SavedGameRequestStatus.AuthenticationError, null);
            }
            else if (!ValidName(filename))
            {
                completedCallback(SavedGameRequestStatus.BadInputError, null);
            }
            else
            {
                completedCallback(SavedGameRequestStatus.Success, MetadataOf(filename));
            }
        }

        /// <summary>The saved bytes; a game never committed reads as empty, as on the service.</summary>
        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (metadata == null || !ValidName(metadata.Filename))
            {
                completedCallback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            string path = PathOf(metadata.Filename);
            completedCallback(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
        }

        /// <summary>
        /// updateForMetadata is ignored, and the game stays readable after a commit, unlike the
        /// real client, which closes the metadata and needs it reopened.
        /// </summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (metadata == null || !ValidName(metadata.Filename) || updatedBinaryData == null)
            {
                callback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            string path = PathOf(metadata.Filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, updatedBinaryData);
            callback(SavedGameRequestStatus.Success, MetadataOf(metadata.Filename));
        }
    }
}
