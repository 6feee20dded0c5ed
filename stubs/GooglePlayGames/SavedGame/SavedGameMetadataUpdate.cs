// Stand-in for GooglePlayGames.BasicApi.SavedGame's SavedGameMetadataUpdate (src/ changes nothing
// in it, so it holds nothing).
namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate
    {
        public struct Builder
        {
            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate();
            }
        }
    }
}
