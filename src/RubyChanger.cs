/*
 * Fetches a per-account gem adjustment from the game server and applies it. Start_Check runs the
 * lookup only when an id key is saved and the game is in the field. A positive amount shows a
 * claim button, and a negative one the player can cover is collected at once. Claiming calls a
 * second request and applies the amount it returns.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;
using LitJson;

public class RubyChanger : MonoBehaviour
{
    GameManager gm;
    public int ruby;
    public GameObject btn_get_ruby;
    public GameObject win_get_ruby;
    public Text txt_ruby;
    public string str_get_ruby;

    void Awake()
    {
        gm = GameManager.instance;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Start_Check()
    {
        // The check runs only for a known account and only in the field.
        if (PlayerPrefs.HasKey("id") && gm.sm.gt == SpawnManager.game_type.field)
        {
            StartCoroutine(Check_Ruby_Change());
        }
    }

    public void Open_Window()
    {
        win_get_ruby.SetActive(true);
        gm.Play_SoundEff("click");
    }

    /// <summary>
    /// The saved account id is appended to the request path. On any network or HTTP error the claim
    /// button is hidden. The reply must hold an integer field named ruby_change.
    /// </summary>
    IEnumerator Check_Ruby_Change()
    {
        //Get information from the DB
        UnityWebRequest www = UnityWebRequest.Get("https://game-server.example/api/ruby/" + PlayerPrefs.GetString("id"));

        yield return www.Send();

        //When the system recieves an error message 
        if (www.isNetworkError || www.isHttpError)
        {
            btn_get_ruby.SetActive(false);
        }
        //When the DB has succefully returned the imform.
        else
        {
            var Info = JsonMapper.ToObject(www.downloadHandler.text);
            ruby = (int)Info["ruby_change"];

            if (ruby > 0)
            {
                btn_get_ruby.SetActive(true);
                txt_ruby.text = string.Format("{0:N0}", ruby);

            }
            // A negative amount is collected only if the player holds at least its size: for -50,
            // a balance of 80 proceeds and 30 does nothing.
            if (ruby < 0 && gm.ruby >= (-1 * ruby))
            {
                StartCoroutine(Cor_Get_Ruby_Change());
            }
        }

    }

    /// <summary>
    /// Hides the window and button and shows the loading icon, which the coroutine turns off after
    /// the reply.
    /// </summary>
    public void Get_Ruby_Change()
    {
        win_get_ruby.SetActive(false);
        btn_get_ruby.SetActive(false);
        gm.daily_check.icon_loading.SetActive(true);
        StartCoroutine(Cor_Get_Ruby_Change());

    }

    IEnumerator Cor_Get_Ruby_Change()
    {
        //Get information from the DB
        UnityWebRequest www = UnityWebRequest.Get("https://game-server.example/api/ruby_change/" + PlayerPrefs.GetString("id"));

        yield return www.Send();
        // Turned off as soon as the reply arrives, whatever its outcome.
        gm.daily_check.icon_loading.SetActive(false);
        //When the system recieves an error message 
        if (www.isNetworkError || www.isHttpError)
        {
            gm.mm.Pop_Message(gm.lm.server_connect_fail);
        }
        //When the DB has succefully returned the information.
        else
        {
            var Info = JsonMapper.ToObject(www.downloadHandler.text);
            ruby = (int)Info["ruby_change"];

            if (ruby > 0)
            {
                // ruby_check is held false during the update, and last_ruby and gap_ruby are set
                // to match the new total before it is set true again.
                gm.ruby_check = false;
                gm.ruby += ruby;
                gm.last_ruby = gm.ruby;
                gm.gap_ruby = 0;
                gm.ruby_check = true;
                
                gm.mm.Get_Message(0f,"Icon/ruby", "+ "+ ruby);
                gm.Play_SoundEff("Cash");
            }
            else if (ruby == 0)
            {
                gm.mm.Get_Message(0f, "Icon/loading_arrow", gm.lm.already_receieved);
            }
            else if(ruby < 0)
            {
                // ruby is negative here, so adding it lowers the player's gems by its size.
                gm.ruby += ruby;
                gm.mm.Pop_Message((-1 * ruby)+ " 루비를 회수했습니다");
            }
        }
    }
}
