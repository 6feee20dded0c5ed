// Stand-in for UnityEngine.SocialPlatforms' Local platform: the one local player of this machine
// (named after the OS user); sign-in always succeeds, scores and UIs only go to the log.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class Local : ISocialPlatform
    {
        /// <summary>The one local player, shared by every platform.</summary>
        public static readonly LocalUser player = new LocalUser();

        public ILocalUser localUser { get { return player; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: score " + score + " reported to " + board);
            if (callback != null)
            {
                callback(true);
            }
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Social: achievements UI");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboard UI");
        }
    }

    public class LocalUser : ILocalUser
    {
        Texture2D picture;

        public bool authenticated { get; private set; }
        public string userName { get { return Environment.UserName; } }
        public string id { get { return Environment.UserName; } }

        public Texture2D image
        {
            get
            {
                if (picture == null)
                {
                    picture = new Texture2D(1, 1);
                }
                return picture;
            }
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            if (callback != null)
            {
                callback(true);
            }
        }
    }
}
