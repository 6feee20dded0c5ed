// Stand-in for GooglePlayGames' PlayGamesPlatform: once activated it is Social.Active; sign-in is
// the one local player, saved games are files in Application.persistentDataPath.
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration(false);
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        static PlayGamesPlatform Instance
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

        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
            configuration = config;
        }

        /// <summary>Makes this platform Social.Active.</summary>
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>The saved-game client, or null unless the configuration enabled saved games.</summary>
        public ISavedGameClient SavedGame
        {
            get { return configuration.EnableSavedGames ? new FileSavedGameClient() : null; }
        }

        /// <summary>
        /// Shares Local.player with Local, so one sign-in counts for both.
        /// </summary>
        public ILocalUser localUser { get { return Local.player; } }

        /// <summary>
        /// Sends nothing; the callback just reports whether the player signed in.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (DebugLogEnabled)
            {
                Debug.Log("PlayGames: score " + score + " reported to " + board);
            }
            if (callback != null)
            {
                callback(localUser.authenticated);
            }
        }

        /// <summary>
        /// Only logs, like ShowLeaderboardUI; the real one opens a screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Debug.Log("PlayGames: achievements UI");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("PlayGames: leaderboard UI");
        }
    }
}
