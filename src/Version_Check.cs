using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;

public class Version_Check : MonoBehaviour
{
    /// <summary>
    /// receive => {"version" : "2.0.6"}
    /// </summary>
    public GameObject win_version;
    /// <summary>
    /// Versions are read as floats, so only a value like 2.0 parses. A three-part value such as
    /// 2.0.6 makes float.Parse throw.
    /// </summary>
    float current_ver;
    float local_ver;

    GameManager gm;

    public static Version_Check instance;

    void Start()
    {
        gm = GameManager.instance;
        instance = this;
        
        if (gm.sm.gt == SpawnManager.game_type.field)
            StartCoroutine(Cor_Get_Version());
    }

    public void CheckVersion()
    {
        if(gm.sm.gt == SpawnManager.game_type.field)
        StartCoroutine(Cor_Get_Version());
    }

    IEnumerator Cor_Get_Version()
    {
        string uri = "https://ego-sword.example/api/current_version?";
        
        // Platforms other than Android and iOS, including the editor, query the Android version.
        if(Application.platform == RuntimePlatform.Android)
        {
            uri += "agent=android";
        }else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            uri += "agent=ios";
        }else
        {
            uri += "agent=android";
        }
        UnityWebRequest www = UnityWebRequest.Get(uri);
        // Yields until the request finishes, then checks for errors.
        yield return www.Send();

        if (!www.isNetworkError && !www.isHttpError)
        {

            string logMessage = www.downloadHandler.text;
            Debug.Log(logMessage);
            JsonData data = JsonMapper.ToObject(logMessage);
            current_ver = float.Parse(data["version"].ToString());
            Debug.Log(current_ver);
            local_ver = float.Parse(Application.version);

            // Stops play and freezes time until the user goes to the store or quits. A failed
            // request leaves play running.
            if (local_ver < current_ver)
            {
                Player.instace.ps = player_state.stop;
                Time.timeScale = 0f;
                win_version.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Checks once an hour in real time, so it still runs while timeScale is 0.
    /// </summary>
    IEnumerator CorGetVersionLoop()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(3600f * 1f);
            CheckVersion();
        }
    }

    /// <summary>
    /// The app quits right after opening the store page.
    /// </summary>
    public void GoToAppStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.valsalin.egosword");
        NativeUtility.instance.QuitApp();
    }

    public void Exit()
    {
        NativeUtility.instance.QuitApp();
    }
}
