/*
 * Sets up Google Play Games as Unity's Social platform in Awake, then signs in on Start. The
 * achievement and leaderboard openers and the profile getters all depend on Social.localUser being
 * authenticated. When signed out, the openers only start a login and return, so the user has to
 * trigger them again after signing in.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GpgsManager : MonoBehaviour
{
    public static GpgsManager instance;

    public bool is_gpgs_login => Social.localUser.authenticated;

    static System.Action<bool> ast = null;

    private void Awake()
    {
        // Enable / disable logs on the PlayGamesPlatform
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration
            .Builder() // 구글 api 설정
            .EnableSavedGames() // 구글 api 저장하기 활성화
            .Build(); // 빌드
        
        // The configuration has to be in place before Activate below, because activation makes
        // this platform the one behind the Social calls.
        PlayGamesPlatform.InitializeInstance(config); // 초기화설정
        PlayGamesPlatform.DebugLogEnabled= false; 
            
        // Activate the Play Games platform. This will make it the default
        // implementation of Social.Active
        PlayGamesPlatform.Activate(); // 구현설정
    }

    private void Start()
    {
        Login();
    }

    public void Login()
    {
        // Only failure is handled here; on success nothing is stored, because later calls read
        // Social.localUser.authenticated directly.
        Social.localUser.Authenticate((bool success) => {
            if (!success) {
                Manager.Messaging(GameManager.instance.lm.google_play_game_login_failed);
                return;
            }
         });
    }

    public void ReLogin()
    {
        if (!is_gpgs_login)
        {
            Login();
            return;
        }
    }

    public void Open_Gpgs_Achievement()
    {
        if (!is_gpgs_login)
        {
            Login();
            return;
        }

        Social.ShowAchievementsUI(); // 업적창 열기
    }

    public void Open_Gpgs_Rank()
    {
        if (!is_gpgs_login)
        {
            Login();
            return;
        }

        Social.ShowLeaderboardUI(); // 리더보드(순위)창 열기
    }

    /// <summary>
    /// Returns null while signed out, as the name getter below also does, so callers must handle a
    /// missing avatar and name.
    /// </summary>
    public Texture2D GetImageGPGS()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.image;
        }
        else
        {
            return null;
        }
    }

    public string GetNameGPGS()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.userName;
        }
        else
        {
            return null;
        }
    }
}
