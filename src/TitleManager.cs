/*
 * Runs the title screen. On Start it detects and saves a language when none is stored, applies the
 * saved orientation, sound and device id, may quit the app for specific ids, and starts a
 * per-frame back-key loop that toggles the exit window. GoToMain sends first-time players to the
 * opening scene and returning ones to the main scene, marking them as returning in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security;
using UnityEngine;
using UnityEngine.UI;
using System;

public class TitleManager : MonoBehaviour
{
    public Text txt_id;
    public AudioSource as_bgm;
    public GameObject btn_main;
    public GameObject win_language_select;
    public Image img_title;
    public Sprite img_title_kor;
    public Sprite img_title_eng;

    private string id;
    private Coroutine LoopCorotuinePerFrame;
    public int current_language
    {
        get;
        set;
    }
    
    public void GoToMain()
    {
        // The return_user key is written by the first GoToMain, so the opening scene plays only
        // until that key exists.
        if (PlayerPrefs.HasKey("return_user"))
        {
            btn_main.SetActive(true);
            LoadingSceneManager.LoadScene("main");
        }
        else
        {
            btn_main.SetActive(true);
            PlayerPrefs.SetInt("return_user", 1);
            LoadingSceneManager.LoadScene("opening");
        }
    }

    public void Change_Language()
    {
        // Saves the chosen index and reads it back, so current_language matches the stored value.
        PlayerPrefs.SetInt("current_language", current_language);
        current_language = PlayerPrefs.GetInt("current_language");
    }

    void SetDebugOption()
    {
        Debug.unityLogger.logEnabled = false;
    }

    void Start()
    {
        // Detection runs only when no language is saved, so a saved choice is kept.
        if (PlayerPrefs.HasKey("current_language") == false)
        {
            AutoSettingLanguage();
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The title image follows the device language directly, not the saved language index.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            img_title.sprite = img_title_kor;
        }
        else
        {
            img_title.sprite = img_title_eng;
        }

        SetDebugOption();

        // ID 세팅
        if(PlayerPrefs.HasKey("id") == false)
        {
            // The device identifier is stored once and reused on later launches.
            PlayerPrefs.SetString("id", SystemInfo.deviceUniqueIdentifier);
        }

        // Ban reads id, so this load must come before the Ban call below.
        id = PlayerPrefs.GetString("id");

        if(PlayerPrefs.HasKey("current_landscape") == true)
        {
            // Only a saved 1 changes orientation; any other value keeps the default.
            int land = PlayerPrefs.GetInt("current_landscape");

            if(land == 1)
            {
                Screen.orientation = UnityEngine.ScreenOrientation.LandscapeRight;
            }
        }

        if (PlayerPrefs.HasKey("sound_state") == true)
        {
            // Mutes only when sound_state is saved as 0; a missing key leaves the volume
            // unchanged.
            if(PlayerPrefs.GetInt("sound_state") == 0)
            {
                as_bgm.volume = 0;
            }
        }
        Ban();

        btn_main.SetActive(true);

        TempTransrate();

        // The back-key loop runs only on Android and in the editors.
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.OSXEditor || 
            Application.platform == RuntimePlatform.WindowsEditor)
        {
            LoopCorotuinePerFrame = StartCoroutine(BackKeyCheckLoop());
        }
    }

    private void Ban()
    {
        // Quits the app when the stored id equals one fixed value or contains a fixed fragment.
        if (id == "01dc31751413441fe6bf15841a56d5fc" || 
            id.Contains("f5a90b69b048c") == true)
        {
            Debug.Log("KICKED OUT");
            NativeUtility.instance.QuitApp();
        }
    }

    public void AutoSettingLanguage()
    {
        // Maps the device language to a language index; index 5 is never produced here, and any
        // unlisted language falls back to 0, the same as English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
                current_language = 0;
                break;

            case SystemLanguage.Korean:
                current_language = 1;
                break;

            case SystemLanguage.Portuguese:
                current_language = 2;
                break;

            case SystemLanguage.French:
                current_language = 3;
                break;

            case SystemLanguage.German:
                current_language = 4;
                break;

            case SystemLanguage.ChineseTraditional:
                current_language = 6;
                break;

            case SystemLanguage.Japanese:
                current_language = 7;
                break;

            case SystemLanguage.Russian:
                current_language = 8;
                break;

            case SystemLanguage.Spanish:
                current_language = 9;
                break;

            case SystemLanguage.Italian:
                current_language = 10;
                break;

            case SystemLanguage.Danish:
                current_language = 11;
                break;

            case SystemLanguage.Dutch:
                current_language = 12;
                break;

            case SystemLanguage.Norwegian:
                current_language = 13;
                break;

            case SystemLanguage.Swedish:
                current_language = 14;
                break;

            case SystemLanguage.Turkish:
                current_language = 15;
                break;

            default:
                current_language = 0;
                break;
        }

        // Saves the detected index right away.
        Change_Language();
    }

    private IEnumerator BackKeyCheckLoop()
    {
        while (true)
        {
            // Androeid 뒤로가기키 체크

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Each Escape press flips the exit window between shown and hidden.
                if (win_Exit.activeSelf== false)
                {
                    win_Exit.SetActive(true);
                }
                else
                {
                    win_Exit.SetActive(false);
                }
            }

            // Yielding null checks the key once per frame.
            yield return null;    
        }
    }

    public void ExitGame()
    {
        Debug.Log("Active Quit Game");
        NativeUtility.instance.QuitApp();
    }

    void TempTransrate ()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                // Only Korean replaces the exit window text; other languages keep whatever the
                // labels already hold.
                txt_ExitInfo.text = "게임을 종료 할까요?";
                txt_ExitYes.text = "예";
                txt_ExitNo.text = "아니요";
                break;
            default:
                break;
        }
    }

    public GameObject win_Exit;
    public Text txt_ExitInfo;
    public Text txt_ExitYes;
    public Text txt_ExitNo;
}
