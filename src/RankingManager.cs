/*
 * Rank holds the three text fields of one ranking row. Open_Stage_Ranker shows the loading panel
 * and starts a web request carrying the player's highest stage and a platform tag. On success the
 * parsed JSON fills the player's own row and stage_rankers, then Refresh_Stage_Ranker copies them
 * into the rows and dresses three avatars for the top places. A failed request leaves the loading
 * panel shown. Close_Window stops any running request coroutine.
 */
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Rank : MonoBehaviour
{
    public Text txt_rank_num;
    public Text txt_name;
    public Text txt_info;
}
public class RankingManager : MonoBehaviour
{
    public GameObject win_stage_ranker;
    public GameObject win_loading;
    public GameObject win_select;
    public GameObject win_rank;
    public GameObject win_select_base;

    public Rank my_stage_rank;
    public Rank[] stage_rank;

    /// <summary>
    /// Data for the rows; needs at least as many entries as stage_rank and as topRank in the
    /// response.
    /// </summary>
    public Ranker[] stage_rankers;

    public string str_stage_rank;
    public Text txt_stage_rank;

    public RectTransform[] AvatarRootRects;

    public Avatar[] avatarsForRanking;

    private GameManager gm;

    public string first_ranker_costume;

    private void Awake()
    {
        gm = GameManager.instance;

        // Runs in Awake so rows show rank numbers and placeholder names before any data arrives.
        Setting();
    }


    public void ResetRankingMenu()
    {
        win_select_base.SetActive(true);

        win_select.SetActive(true);
        win_loading.SetActive(false);
        win_stage_ranker.SetActive(false);
    }

    public void Close_Window()
    {
        // Stops a pending request so it cannot reopen the ranker panel after the window closes.
        StopAllCoroutines();
        win_rank.SetActive(false);
    }

    public void Setting()
    {
        for (int i = 0; i < stage_rank.Length; i++)
        {
            // Rank numbers are 1-based, while placeholder names start at 0.
            stage_rank[i].txt_rank_num.text = $"{i + 1}";
            stage_rank[i].txt_name.text = $"user {i}";
        }        
        // Fills str_stage_rank by ref with the localized title at index 0 of gm.ep.ld_ranking.
        gm.Language_Changer(gm.ep.ld_ranking, 0, ref str_stage_rank);
        txt_stage_rank.text = str_stage_rank;
    }

    public void Refresh_Stage_Ranker()
    {
        win_select_base.SetActive(false);
        win_stage_ranker.SetActive(true);
        for (int i = 0; i < stage_rank.Length; i++)
        {
            stage_rank[i].txt_name.text = stage_rankers[i].ranker_name;
            stage_rank[i].txt_info.text = stage_rankers[i].rank_score + " 스테이지";
        }

        // Avatars are built once, on the first refresh, and reused afterwards with only their
        // costume and layout changed.
        if (avatarsForRanking == null)
        {
            avatarsForRanking = new Avatar[3]
            {
                new Avatar(AvatarRootRects[0]),
                new Avatar(AvatarRootRects[1]),
                new Avatar(AvatarRootRects[2])
            };
        }

        // Only the first three rankers get avatars, matching the three root rects.
        for (int i = 0; i < 3; i++)
        {
            avatarsForRanking[i].ChangeCostume(stage_rankers[i].rankger_costume);
            avatarsForRanking[i].FitRectransform(AvatarRootRects[i]);
            AvatarRootRects[i].GetComponentInChildren<Text>().text = stage_rankers[i].ranker_name;
        }
    }

    public void Open_Stage_Ranker()
    {
        StartCoroutine(cor_Get_Intergated_Rank());
        win_select.SetActive(false);
        win_loading.SetActive(true);        
    }

    private IEnumerator cor_Get_Intergated_Rank()
    {
        string uri = "https://game-ranking.example/api/v1/ranks/total/stage?score=" + gm.sm.highest_lv;

        // The macOS editor is tagged as android too, so editor runs query like an Android device;
        // other platforms add no agent.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor) // android
        {
            uri += "&agent=android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) // ios
        {
            uri += "&agent=ios";
        }

        UnityWebRequest www = UnityWebRequest.Get(uri);

        // Suspends the coroutine until the request finishes.
        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {            
        }
        else
        {
            Debug.Log(www.downloadHandler.text);
            // Expects an object with myRank and a topRank array whose items carry rank, nick_name,
            // score and costume.
            JsonData jsonData = JsonMapper.ToObject(www.downloadHandler.text);

            my_stage_rank.txt_name.text = Social.localUser.userName;
            my_stage_rank.txt_info.text = gm.sm.highest_lv + " 스테이지";
            my_stage_rank.txt_rank_num.text = $"{(int)jsonData["myRank"]}";

            // Writes one stage_rankers slot per returned item, in the order the service sends
            // them.
            for (int i = 0; i < jsonData["topRank"].Count; i++)
            {
                stage_rankers[i].rank_num = (int)jsonData["topRank"][i]["rank"];
                stage_rankers[i].ranker_name = jsonData["topRank"][i]["nick_name"].ToString();
                stage_rankers[i].rank_score = (int)jsonData["topRank"][i]["score"];
                stage_rankers[i].rankger_costume = (string)jsonData["topRank"][i]["costume"];
            }            
            Refresh_Stage_Ranker();
        }        
    }

    /// <summary>
    /// Fetches only the top list, read as a bare array; every platform other than iOS is tagged
    /// android.
    /// </summary>
    private IEnumerator Cor_Get_Stage_Rankers()
    {
        string uri = "https://game-ranking.example/api/v1/ranks/top/stage?";

        if (Application.platform == RuntimePlatform.Android) // android
        {
            uri += "agent=android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) // ios
        {
            uri += "agent=ios";
        }
        else
        {
            uri += "agent=android";
        }

        Debug.Log(uri);
        UnityWebRequest www = UnityWebRequest.Get(uri);

        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {            
        }
        else
        {
            Debug.Log(www.downloadHandler.text);

            JsonData jsonData = JsonMapper.ToObject(www.downloadHandler.text);

            Debug.Log(jsonData.Count);

            for (int i = 0; i < jsonData.Count; i++)
            {
                stage_rankers[i].rank_num = (int)jsonData[i]["rank"];
                stage_rankers[i].ranker_name = jsonData[i]["nick_name"].ToString();
                stage_rankers[i].rank_score = (int)jsonData[i]["score"];
                stage_rankers[i].rankger_costume = (string)jsonData[i]["costume"];
            }

            Refresh_Stage_Ranker();
        }
    }

    /// <summary>
    /// Fetches only the player's own rank, read from a rank field, without touching the top list.
    /// </summary>
    private IEnumerator Cor_Get_My_Stage_Rank()
    {
        string uri = "https://game-ranking.example/api/v1/ranks/user/stage?score=" + gm.sm.highest_lv;

        if (Application.platform == RuntimePlatform.Android) // android
        {
            uri += "&agent=android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) // ios
        {
            uri += "&agent=ios";
        }

        UnityWebRequest www = UnityWebRequest.Get(uri);

        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {            
        }
        else
        {
            Debug.Log(www.downloadHandler.text);
            JsonData jsonData = JsonMapper.ToObject(www.downloadHandler.text);

            my_stage_rank.txt_name.text = Social.localUser.userName;
            my_stage_rank.txt_info.text = gm.sm.highest_lv + " 스테이지";
            Debug.Log(jsonData.Count);
            my_stage_rank.txt_rank_num.text = $"{(int)jsonData["rank"]}";
        }
    }
}
