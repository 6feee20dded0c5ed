/*
 * Keeps one component that sets up Google Play Games with saved games enabled and moves a single
 * UTF-8 string to and from the cloud save named game_save_data. A load runs as a coroutine that
 * sets isProcessing, then waits one frame at a time until the open or read callback clears it, and
 * finally hands loadedData to the caller. A save parks the string in dataToCommit, opens the same
 * file and commits it from the open callback, then clears isProcessing and hides the save icon.
 * Both paths keep the conflicting version with the longest playtime and require an authenticated
 * local user.
 */
using GooglePlayGames;

using GooglePlayGames.BasicApi;

using GooglePlayGames.BasicApi.SavedGame;

using UnityEngine;

using UnityEngine.SocialPlatforms;

using System;

using System.Text;

using System.Collections;



public class PlayCloudDataManager : MonoBehaviour {

    /// <summary>
    /// Backing field for Instance, set on first access. It takes a component already in the scene,
    /// or else one added to a new GameObject, whose Awake then initialises Play Games.
    /// </summary>
    private static PlayCloudDataManager instance;

    public static PlayCloudDataManager Instance {

        get {

            if(instance == null) {

                instance = FindObjectOfType<PlayCloudDataManager>();

                if(instance == null) {

                    instance = new GameObject("PlayGameCloudData").AddComponent<PlayCloudDataManager>();
                }

            }

            return instance;

        }

    }

    private const string m_saveFileName = "game_save_data";



    /// <summary>
    /// Shared busy flag. LoadFromCloudRoutin and SaveToCloud set it, and whichever callback ends
    /// the operation clears it; LoadFromCloud refuses to start while it is true.
    /// </summary>
    public bool isProcessing { get; private set; }



    /// <summary>
    /// Last string read from the cloud or handed to SaveToCloud.
    /// </summary>
    public string loadedData { get; private set; }

    private string dataToCommit;



    public bool isAuthenticated {

        get {

            return Social.localUser.authenticated;

        }

    }



    private void InitiatePlayGames()

    {

        PlayGamesClientConfiguration configuartion = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();



        PlayGamesPlatform.InitializeInstance(configuartion);

        PlayGamesPlatform.DebugLogEnabled = false;



        // Makes Play Games the Social.Active platform, which the casts in the load and save paths
        // depend on.
        PlayGamesPlatform.Activate();

    }



    private void Awake()

    {

        InitiatePlayGames();

    }



    public void Login()
    {
        // Only failure is handled here; after a successful login isAuthenticated reads true.
        Social.localUser.Authenticate((bool success) =>
        {
            if (!success)
            {
                Debug.Log("Fail Login");
                GameManager.instance.mm.Pop_Message("구글 로그인에 실패했습니다.인터넷 연결상태와 구글 플레이 앱을 확인해주세요.");
            }
        });
    }
    private void ProcessCloudData(byte[] cloudData)
    {
        // A null read leaves loadedData untouched, so the load callback still receives whatever
        // was last loaded or saved.
        if (cloudData == null)
        {
            Debug.Log("No Data saved to the cloud");
            return;
        }
        Debug.Log("saved byte array : " + cloudData.Length);

        string progress = BytesToString(cloudData);
        Debug.Log("saved : " + progress);

        loadedData = progress;

    }

    public void LoadFromCloud(Action<string> afterLoadAction) {
      Debug.Log(" 77ss" + isAuthenticated + isProcessing);
        // SaveToCloud checks only authentication, but a load is blocked while any load or save is
        // running.
        if(isAuthenticated && !isProcessing) {

            StartCoroutine(LoadFromCloudRoutin(afterLoadAction));
            // StartCoroutine runs the routine up to its first yield, so isProcessing is already
            // true when the load window is shown.
            if (GameManager.instance.cloud.id_data_load)
            {
                GameManager.instance.cloud.obj_load_window.SetActive(true);
            }
        }
        else {
                Manager.Messaging(GameManager.instance.lm.gpgs_check);
        }
    }

    /// <summary>
    /// The coroutine waits on isProcessing, which OnGameLoad or a failed open in OnFileOpenToLoad clears.
    /// </summary>
    private IEnumerator LoadFromCloudRoutin(Action<string> loadAction) {

        isProcessing = true;

        Debug.Log("Loading game progress from the cloud.");

        PlayGamesPlatform playgames = ((PlayGamesPlatform)Social.Active);

        // ReadCacheOrNetwork may serve a cached copy; UseLongestPlaytime picks the conflicting
        // version with the most time played.
        playgames.SavedGame.OpenWithAutomaticConflictResolution(m_saveFileName, DataSource.ReadCacheOrNetwork,GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime, OnFileOpenToLoad);



        // If the open fails, OnFileOpenToLoad clears isProcessing, so this loop ends and
        // loadAction is still called.
        while (isProcessing) {
            yield return null;
        }

        loadAction(loadedData);
    }


    /// <summary>
    /// The string is parked in dataToCommit because the open callback takes no payload; a load
    /// finishing later only changes loadedData.
    /// </summary>
    public void SaveToCloud(string dataToSave) {
        if(isAuthenticated) {
            loadedData = dataToSave;
            dataToCommit = dataToSave;
            isProcessing = true;
            PlayGamesPlatform playgames = ((PlayGamesPlatform)Social.Active);


            playgames.SavedGame.OpenWithAutomaticConflictResolution(m_saveFileName,DataSource.ReadCacheOrNetwork,GooglePlayGames.BasicApi.SavedGame.ConflictResolutionStrategy.UseLongestPlaytime, OnFileOpenToSave);
        }

    }

    private void OnFileOpenToSave(SavedGameRequestStatus status, ISavedGameMetadata metaData)
    {
        if(status == SavedGameRequestStatus.Success) {
            byte[] dataByteToSave = StringToBytes(dataToCommit);

            SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

            // No fields are set on the builder, so the update requests no metadata changes
            // alongside the new bytes.
            SavedGameMetadataUpdate updatedMeta = builder.Build();

          PlayGamesPlatform playgames = ((PlayGamesPlatform)Social.Active);

            playgames.SavedGame.CommitUpdate(metaData, updatedMeta, dataByteToSave, OnGameSave);

        }
        else {
            Debug.LogWarning("Error opening Saved Game" + status);
            isProcessing = false;
            GameManager.instance.cloud.obj_save_icon.SetActive(false);
        }
    }

    private void OnFileOpenToLoad(SavedGameRequestStatus status, ISavedGameMetadata metaData)
    {
        if(status == SavedGameRequestStatus.Success) {

            Debug.Log(metaData.LastModifiedTimestamp.ToString() + " 에 저장한 데이터를 받아오는 중 ");
            Debug.Log(metaData.TotalTimePlayed.ToString() + "의 플레이시간을 받아오는 중");


            PlayGamesPlatform playgames = ((PlayGamesPlatform)Social.Active);

            // isProcessing stays true until OnGameLoad runs.
            playgames.SavedGame.ReadBinaryData(metaData, OnGameLoad);

        }

        else {
            isProcessing = false;

            Debug.LogWarning("Error opening Saved Game" + status); 

        }

    }



    private void OnGameLoad(SavedGameRequestStatus status, byte[] bytes)
    {
        if (status != SavedGameRequestStatus.Success)
        {
            Debug.LogWarning("Error Saving" + status);
        }
        else
        {
            ProcessCloudData(bytes);
        }



        // Cleared on success and on failure alike, which releases the wait loop in
        // LoadFromCloudRoutin.
        isProcessing = false;

    }



    private void OnGameSave(SavedGameRequestStatus status, ISavedGameMetadata metaData)
    {

        OnSavedGameWritten(status, metaData);
        Debug.Log(metaData.LastModifiedTimestamp.ToString() + " 이고, 저장하는 중 ");
        Debug.Log(metaData.TotalTimePlayed.ToString() + " 플레이시간을 저장하는 중");



        // Reached only after a commit callback; a failed open clears isProcessing and the
        // save icon in OnFileOpenToSave.
        isProcessing = false;
        GameManager.instance.cloud.obj_save_icon.SetActive(false);

    }



    private byte[] StringToBytes(string stringToConvert)
    {

        // UTF-8 is used on both sides, so a string comes back unchanged through BytesToString.
        return Encoding.UTF8.GetBytes(stringToConvert);

    }



    private string BytesToString(byte[] bytes)
    {

        return Encoding.UTF8.GetString(bytes);

    }



    static void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
    }


}
