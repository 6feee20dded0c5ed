// Stand-in for GooglePlayGames.BasicApi.SavedGame's SavedGameRequestStatus and
// ConflictResolutionStrategy.
namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// No timeout or internal errors here.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        Success = 1,
        AuthenticationError = -3,
        BadInputError = -4
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime
    }
}
