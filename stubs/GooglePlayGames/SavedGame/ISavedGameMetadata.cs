// Stand-in for GooglePlayGames.BasicApi.SavedGame's ISavedGameMetadata.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Lacks the real IsOpen, Description and cover-image members.
    /// </summary>
    public interface ISavedGameMetadata
    {
        string Filename { get; }
        DateTime LastModifiedTimestamp { get; }
        TimeSpan TotalTimePlayed { get; }
    }
}
