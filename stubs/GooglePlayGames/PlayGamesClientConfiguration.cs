// Stand-in for GooglePlayGames.BasicApi's PlayGamesClientConfiguration and its Builder.
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public bool EnableSavedGames { get; private set; }

        internal PlayGamesClientConfiguration(bool savedGames)
        {
            EnableSavedGames = savedGames;
        }

        /// <summary>
        /// Unlike the real Builder, this one keeps only the saved-games option.
        /// </summary>
        public class Builder
        {
            bool savedGames;

            public Builder EnableSavedGames()
            {
                savedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(savedGames);
            }
        }
    }
}
