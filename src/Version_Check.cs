/*
 * Asks a version endpoint for the latest app version, choosing the agent from the platform. When
 * the server's version is newer than Application.version, it stops the player, freezes time and
 * shows the update window. Checks run from Start and from CheckVersion, and only in the field game
 * type. GoToAppStore and Exit both end by quitting the app.
 */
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
    /// Versions are compared part by part as integers, so a three-part value such as
    /// 2.0.6 is handled.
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
        
        if(Application.platform == RuntimePlatform.Android)
        {
            uri += "agent=android";
        }else if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            uri += "agent=ios";
        }else
        {
            // Any other platform, such as the editor, queries as android.
            uri += "agent=android";
        }
        UnityWebRequest www = UnityWebRequest.Get(uri);
        // Send yields until the request finishes; network or HTTP errors skip the check without
        // any message.
        yield return www.Send();

        if (!www.isNetworkError && !www.isHttpError)
        {

            string logMessage = www.downloadHandler.text;
            Debug.Log(logMessage);
            JsonData data = JsonMapper.ToObject(logMessage);
            string server_ver = data["version"].ToString();
            Debug.Log(server_ver);

            // A negative result means the installed version is lower: 2.0.6 against 2.1.0 differs
            // at the second part, where 0 < 1.
            if (CompareVersions(Application.version, server_ver) < 0)
            {
                Player.instace.ps = player_state.stop;
                // A timeScale of 0 pauses scaled time, and WaitForSecondsRealtime still runs while
                // it is paused.
                Time.timeScale = 0f;
                win_version.SetActive(true);
            }
        }
    }

    IEnumerator CorGetVersionLoop()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(3600f * 1f);
            CheckVersion();
        }
    }

    public void GoToAppStore()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.valsalin.egosword");
        NativeUtility.instance.QuitApp();
    }

    public void Exit()
    {
        NativeUtility.instance.QuitApp();
    }

    /// <summary>
    /// Missing or non-numeric parts count as 0, so 2.0 equals 2.0.0 and 2.0.beta equals 2.0.0.
    /// </summary>
    private static int CompareVersions(string a, string b)
    {
        string[] pa = a.Split('.');
        string[] pb = b.Split('.');
        int n = Mathf.Max(pa.Length, pb.Length);
        for (int i = 0; i < n; i++)
        {
            int va = 0, vb = 0;
            if (i < pa.Length) int.TryParse(pa[i], out va);
            if (i < pb.Length) int.TryParse(pb[i], out vb);
            if (va != vb) return va.CompareTo(vb);
        }
        return 0;
    }
}
