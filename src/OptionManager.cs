/*
 * Drives the options screen. Awake restores each saved setting from PlayerPrefs, fills in the
 * version, term and patch-note texts, and applies sound, screen orientation, button layout and
 * background wallpaper at once. Each toggle option pairs a Load method with a Change method. Load
 * writes a default when the key is missing and sets the toggle from the stored 0 or 1, while
 * Change reads the toggle and stores 1 for on and 0 for off. A stored value other than 0 or 1
 * matches no case and leaves the toggle as it was. GameManager.instance must already be set when
 * Awake runs, because the gm property reads it on every access.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionManager : MonoBehaviour
{
    public Text txtPatchNoteTitle;
    public Text txtPatchNote;

    public GameObject btn_event;

    public Text txt_sound;
    public Text txt_id;
    public Text txt_term;

    public AudioSource[] all_audio;

    public string sound_savename;
    public string language_savename;
    public string str_term;

    public bool isSoundOn;
    /// <summary>
    /// Sound_Load reads this value from PlayerPrefs, and Sound_On and Sound_Off set it to 1 and 0;
    /// Sound_Control then persists the result.
    /// </summary>
    int sound_state;
    // 0 == OFF, 1 == ON

    public Image img_icon_sound;
    public string str_sound_state;

    /// <summary>
    /// 0 means LandscapeLeft and 1 means LandscapeRight, as in Change_Landscape. Without a saved
    /// key it stays 0, and Awake leaves the current orientation untouched.
    /// </summary>
    int current_landscape;

    public Toggle tgl_dmg_info;
    public string dmg_info_savename;

    public Toggle tgl_camera_shake;
    public string camera_shake_savename;

    public Toggle tgl_crit_bubble;
    public string crit_bubble_savename;

    public Toggle tgl_btn_reflect;
    public string btn_reflect_savename;

    public GameObject btn_bag;
    public GameObject btn_skill;
    public GameObject win_bag;
    public GameObject btn_gm_reward;
    public GameObject btn_quest;

    public Toggle tgl_bg_wall;
    public string bg_wall_savename;

    public Toggle tglSkillBubble;
    public string skillBubbleSavename;

    private void Awake()
    {
        // Runs first, so mute state and the sound label are set before the other options load.
        Sound_Load();

        // 화면 회전 세팅
        if(PlayerPrefs.HasKey("current_landscape"))
        {
            current_landscape = PlayerPrefs.GetInt("current_landscape");

            if (current_landscape == 1)
            {
                Screen.orientation = ScreenOrientation.LandscapeRight;
            }
        }

        txt_id.text = string.Format("Ver.{0}", Application.version);

        // Language_Changer writes the localized text for index 0 into str_term through the ref
        // argument, and the label then copies that text.
        GameManager.instance.Language_Changer(GameManager.instance.ep.ld_option_term, 0, ref str_term);
        txt_term.text = str_term;

        // 데미지 정보 토글 세팅
        Load_Dmg_Info();

        // 카메라 쉐이크 토글 세팅
        Load_Camera_Shake();

        // 치명타 말풍선 세팅
        Load_Crit_Bubble();

        // 버튼 좌우반전 세팅
        Load_Btn_Reflect();

        // 배경화면 세팅
        Load_Bg_Wall();

        LoadSkillBubble();

        txtPatchNoteTitle.text = string.Format("{0}ver Patch Note", Application.version);
        txtPatchNote.text = gm.LanguageChanger_v2(gm.ep.ld_patch_note,0);
        // Width stays fixed at 450 while height becomes the text's preferred height, so the rect
        // grows to fit however long the localized patch note is.
        txtPatchNote.rectTransform.sizeDelta = new Vector2(450f, txtPatchNote.preferredHeight);
    }


    #region sound
    private void Sound_Load()
    {
        if (PlayerPrefs.HasKey(sound_savename))
        {
            sound_state = PlayerPrefs.GetInt(sound_savename);
        }
        else
        {
            // On a first launch the value 1 is stored, so sound starts on.
            sound_state = 1;
            PlayerPrefs.SetInt(sound_savename, sound_state);
        }

        switch (sound_state)
        {
            case 0:
                Sound_Off();
                break;

            case 1:
                Sound_On();
                break;
        }
    }

    public void Sound_Control()
    {
        // Flips between 0 and 1 and then saves the result. A stored value outside that range
        // matches neither case and is saved back unchanged.
        switch (sound_state)
        {
            case 0:
                Sound_On();
                break;
            case 1:
                Sound_Off();
                break;
        }

        PlayerPrefs.SetInt(sound_savename, sound_state);
    }

    private void Sound_On()
    {
        for (int i = 0; i < all_audio.Length; i++)
        {
            all_audio[i].mute = false;
        }

        sound_state = 1;
        isSoundOn = true;
        // Index 0 selects the wording for sound on, and Sound_Off uses index 1. The icon is
        // reloaded from Resources on every call.
        GameManager.instance.Language_Changer(GameManager.instance.ep.ld_option_sound, 0, ref str_sound_state);
        txt_sound.text = str_sound_state;
        img_icon_sound.sprite = Resources.Load<Sprite>("Icon/sound_on");
    }

    public void Sound_Off()
    {
        for (int i = 0; i < all_audio.Length; i++)
        {
            all_audio[i].mute = true;
        }

        sound_state = 0;
        isSoundOn = false;
        gm.Language_Changer(gm.ep.ld_option_sound, 1, ref str_sound_state);
        txt_sound.text = str_sound_state;
        img_icon_sound.sprite = Resources.Load<Sprite>("Icon/sound_off");
    }
    #endregion

    // 게임 종료 여부 확인
    public void AskQuitGame()
    {
        gm.mm.win_ExitGame.SetActive(true);
        // AddListener runs on every call, so each opening of the dialog adds one more callback
        // that hides it. The event is then pushed onto the escape handler.
        EscapeKeyHandler.instance.OnEscWhenDefaultPanelOpend.AddListener(() =>
        {
            gm.mm.win_ExitGame.SetActive(false);
        });
        EscapeKeyHandler.instance.AddEscDelgate(EscapeKeyHandler.instance.OnEscWhenDefaultPanelOpend);
    }

    // 게임 종료
    public void QuitGame()
    {
        // 리뷰 요청 기록 없을 시 별점평가 요청을 한다.
        if (!PlayerPrefs.HasKey(gm.mm.review_savename))
        {
            // When no review record exists, this branch requests a review and does not quit here.
            gm.mm.Request_Review();
        }
        else
        {
            NativeUtility.instance.QuitApp();
        }
    }

    #region screen reverse
    public void Change_Landscape()
    {
        // Alternates between the two landscape sides and saves the new value at once. A stored
        // value other than 0 or 1 matches neither case, and nothing changes.
        switch (current_landscape)
        {
            case 0:
                Screen.orientation = ScreenOrientation.LandscapeRight;
                current_landscape = 1;
                PlayerPrefs.SetInt("current_landscape", current_landscape);
                break;

            case 1:
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                current_landscape = 0;
                PlayerPrefs.SetInt("current_landscape", current_landscape);
                break;
        }
    }
    #endregion


    // 카페 바로가기
    public void Open_Cafe()
    {
        Application.OpenURL("http://community.example/cafe");
    }

    #region 데미지 정보 표시

    public void Change_Dmg_Info()
    {
        // true_state is always true, so the two branches reduce to storing 0 when the toggle is
        // off and 1 when it is on. The other Change methods follow the same pattern.
        bool true_state = true;
        bool toggle_get = tgl_dmg_info.isOn;

        if (toggle_get == !true_state)
        {
            PlayerPrefs.SetInt(dmg_info_savename, 0);
        }
        else if (toggle_get == true_state)
        {
            PlayerPrefs.SetInt(dmg_info_savename, 1);
        }
    }

    public void Load_Dmg_Info()
    {
        // A missing key defaults to 1, shown as on. Camera shake, crit bubble, background wall and
        // skill bubble default the same way, while button reflect defaults to 0.
        if (!PlayerPrefs.HasKey(dmg_info_savename))
        {
            PlayerPrefs.SetInt(dmg_info_savename, 1);
        }

        switch (PlayerPrefs.GetInt(dmg_info_savename))
        {
            case 0:
                // Assigning isOn fires the toggle's onValueChanged when the value actually
                // changes, so any listener attached to it also runs during loading.
                tgl_dmg_info.isOn = false;
                break;

            case 1:
                tgl_dmg_info.isOn = true;
                break;
        }
    }
    #endregion

    #region 카메라 쉐이크

    public void Change_Camera_Shake()
    {
        bool true_state = true;
        bool toggle_get = tgl_camera_shake.isOn;

        if (toggle_get == !true_state)
        {
            PlayerPrefs.SetInt(camera_shake_savename, 0);
        }
        else if (toggle_get == true_state)
        {
            PlayerPrefs.SetInt(camera_shake_savename, 1);
        }
    }

    public void Load_Camera_Shake()
    {
        if (!PlayerPrefs.HasKey(camera_shake_savename))
        {
            PlayerPrefs.SetInt(camera_shake_savename, 1);
        }

        switch (PlayerPrefs.GetInt(camera_shake_savename))
        {
            case 0:
                tgl_camera_shake.isOn = false;
                break;

            case 1:
                tgl_camera_shake.isOn = true;
                break;
        }
    }
    #endregion

    #region 치명타 말풍선 표시

    public void Change_Crit_Bubble()
    {
        bool true_state = true;
        bool toggle_get = tgl_crit_bubble.isOn;

        if (toggle_get == !true_state)
        {
            PlayerPrefs.SetInt(crit_bubble_savename, 0);
        }
        else if (toggle_get == true_state)
        {
            PlayerPrefs.SetInt(crit_bubble_savename, 1);
        }
    }

    public void Load_Crit_Bubble()
    {
        if (!PlayerPrefs.HasKey(crit_bubble_savename))
        {
            PlayerPrefs.SetInt(crit_bubble_savename, 1);
        }

        switch (PlayerPrefs.GetInt(crit_bubble_savename))
        {
            case 0:
                tgl_crit_bubble.isOn = false;
                break;

            case 1:
                tgl_crit_bubble.isOn = true;
                break;
        }
    }
    #endregion

    #region 버튼 좌우반전

    public void Change_Btn_Reflect()
    {
        bool true_state = true;

        // 위치 초기화
        btn_quest.transform.localPosition = new Vector3(-350, -80, 0);

        bool toggle_get = tgl_btn_reflect.isOn;

        if (toggle_get == !true_state)
        {
            PlayerPrefs.SetInt(btn_reflect_savename, 0);

            // iPhone positions sit 25 units to the right of the others: skill -290 versus -315,
            // bag -333 versus -358, bag window -195 versus -220, and the quest button -325 versus
            // its -350 reset.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                btn_skill.transform.localPosition = new Vector3(-290, 0, 0);
                btn_bag.transform.localPosition = new Vector3(-333, -30, 0);
                win_bag.transform.localPosition = new Vector3(-195, -30, 0);
                btn_quest.transform.localPosition = new Vector3(-325, -80, 0);
            }
            else
            {
                btn_skill.transform.localPosition = new Vector3(-315, 0, 0);
                btn_bag.transform.localPosition = new Vector3(-358, -30, 0);
                win_bag.transform.localPosition = new Vector3(-220, -30, 0);
            }
        }
        else if (toggle_get == true_state)
        {
            PlayerPrefs.SetInt(btn_reflect_savename, 1);

            // The reflected layout uses positive x on every platform, and the quest button keeps
            // its -350 reset position.
            btn_skill.transform.localPosition = new Vector3(395, 0, 0);
            btn_bag.transform.localPosition = new Vector3(358, -30, 0);
            win_bag.transform.localPosition = new Vector3(220, -30, 0);
        }
    }

    public void Load_Btn_Reflect()
    {
        if (!PlayerPrefs.HasKey(btn_reflect_savename))
        {
            PlayerPrefs.SetInt(btn_reflect_savename, 0);
        }

        switch (PlayerPrefs.GetInt(btn_reflect_savename))
        {
            case 0:
                tgl_btn_reflect.isOn = false;
                break;

            case 1:
                tgl_btn_reflect.isOn = true;
                break;
        }

        // Applies the loaded layout at once, which also writes the same value back to PlayerPrefs.
        Change_Btn_Reflect();
    }

    #endregion

    #region 배경화면
    public void Change_Bg_Wall()
    {
        bool true_state = true;
        bool toggle_get = tgl_bg_wall.isOn;

        if (toggle_get == !true_state)
        {
            PlayerPrefs.SetInt(bg_wall_savename, 0);
        }
        else if (toggle_get == true_state)
        {
            PlayerPrefs.SetInt(bg_wall_savename, 1);
        }

        // Saves first and then applies, so the stored value and the wallpaper state change
        // together.
        Refresh_Bg_Wall();
    }

    public void Load_Bg_Wall()
    {
        if (!PlayerPrefs.HasKey(bg_wall_savename))
        {
            PlayerPrefs.SetInt(bg_wall_savename, 1);
        }

        switch (PlayerPrefs.GetInt(bg_wall_savename))
        {
            case 0:
                tgl_bg_wall.isOn = false;
                break;

            case 1:
                tgl_bg_wall.isOn = true;
                break;
        }

        Refresh_Bg_Wall();
    }

    public void Refresh_Bg_Wall()
    {
        // Reads only the toggle, not PlayerPrefs, so calling it after setting isOn applies that
        // state even before the value is saved.
        bool true_state = true;
        bool toggle_get = tgl_bg_wall.isOn;

        if (toggle_get == !true_state)
        {
            GameManager.instance.bm.Disable_Bg_Wall();
        }
        else if (toggle_get == true_state)
        {
            GameManager.instance.bm.Enable_Bg_Wall();
        }
    }
    #endregion

    #region 스킬 말풍선

    public void ChangeSkillBubble()
    {
        bool true_state = true;
        bool toggle_get = tglSkillBubble.isOn;

        if (toggle_get == !true_state)
        {
            PlayerPrefs.SetInt(skillBubbleSavename, 0);
        }
        else if (toggle_get == true_state)
        {
            PlayerPrefs.SetInt(skillBubbleSavename, 1);
        }
    }

    public void LoadSkillBubble()
    {
        if (!PlayerPrefs.HasKey(skillBubbleSavename))
        {
            PlayerPrefs.SetInt(skillBubbleSavename, 1);
        }

        switch (PlayerPrefs.GetInt(skillBubbleSavename))
        {
            case 0:
                tglSkillBubble.isOn = false;
                break;

            case 1:
                tglSkillBubble.isOn = true;
                break;
        }
    }
    #endregion

    /// <summary>
    /// Evaluated on every access rather than cached, so it always reflects the current
    /// GameManager.instance and is null whenever that is null.
    /// </summary>
    GameManager gm { get { return GameManager.instance; } }
}
