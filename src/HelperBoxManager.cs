/*
 * Runs the helper summon tab. It localizes the box names, hides the tab behind a level requirement
 * and plays a first-visit dialog once. It also explains each box's odds and plays the unlock
 * sequence for a newly obtained helper. The unlock coroutine blocks the close button and the
 * escape key until its effects and dialog have started. Close_Unlock restores the audio and the
 * looping music that the sequence replaced.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HelperBoxManager : MonoBehaviour
{
    public Button btn_re_buy;
    public Text txt_re_buy_cost;
    public Image img_re_buy_cost_type;
    public Image img_re_buy_box;
    public GameObject obj_re_buy;

    public GameObject obj_tab_helper;
    public GameObject obj_helper_base;
    public GameObject obj_lv_require_cover;



    public string helper_tutorial_savename;

    // 뽑기 설명 UI
    public GameObject win_box_tutorial;
    public Image img_box; // 0~4번 설명하기 때문에 해당 번호를 가진 상자 이미지를 띄우도록 한다.
    public HelperBox[] box;
    public Text[] txt_box_percent;
    public Text[] txt_box_reward;

    GameManager gm;

    string dialog_path;
    public GameObject win_unlock;
    public GameObject eff_unlock;
    public GameObject eff_gather;
    public Image img_unlocked_helper;
    public Button btn_close;
    public float wait_time;
    public List<Dialog_Character> current_dialog = new List<Dialog_Character>();

    private void Awake()
    {
        gm = GameManager.instance;

        // Creates the tutorial flag as 0, so Check_Lv_reuqire treats the first-visit dialog as not
        // yet shown.
        if (!PlayerPrefs.HasKey(helper_tutorial_savename))
        {
            PlayerPrefs.SetInt(helper_tutorial_savename, 0);
        }

        for(int i=0; i<box.Length; i++)
        {
            // Box names come from ld_helper rows starting at 19, one row per box index.
            gm.Language_Changer(gm.ep.ld_helper, 19 + i, ref box[i].box_name);
            box[i].txt_name.text = box[i].box_name;
        }
    }

    public void Check_Lv_reuqire()
    {
        // Only acts while the helper tab is open and needs highest_lv of at least 1500. The first
        // such pass shows Dialog_Summon and sets the flag to 1, so the dialog does not repeat.
        if(obj_tab_helper.activeSelf == true)
        {
            if(gm.sm.highest_lv >= 1500)
            {
                obj_lv_require_cover.SetActive(false);
                obj_helper_base.SetActive(true);

                if(PlayerPrefs.GetInt(helper_tutorial_savename) == 0)
                {
                    gm.ep.Load_Dialog(ref current_dialog, "Dialog_Summon");
                    gm.dm.Start_Event(current_dialog, null);
                    PlayerPrefs.SetInt(helper_tutorial_savename, 1);
                }
            }
            else
            {
                obj_lv_require_cover.SetActive(true);
                obj_helper_base.SetActive(false);
            }
        }
    }

    public void Do_Unlock_Helper(HelperManager current_helper_mgr)
    {
        StartCoroutine(Cor_Unlock_Helper(current_helper_mgr));
    }

    IEnumerator Cor_Unlock_Helper(HelperManager current_helper_mgr)
    {
        // Closing stays blocked through the wait and the effect swap, and is enabled again at the
        // end once the dialog has started.
        btn_close.enabled = false;
        EscapeKeyHandler.instance.isOn = false;

        // When music is on, mutes every source in all_audio and then unmutes the music source, so
        // only the box-open clip is heard.
        if (gm.as_bgm.mute == false)
        {
            for (int i = 0; i < gm.om.all_audio.Length; i++)
            {
                gm.om.all_audio[i].mute = true;
            }
            gm.as_bgm.mute = false;
        }
        gm.as_bgm.clip = Resources.Load<AudioClip>("Sounds/box_open_2");
        gm.as_bgm.loop = false;
        gm.as_bgm.Play();

        // Registers the escape handler only when the window is not already open, so repeated
        // unlocks do not stack handlers.
        if (!win_unlock.activeSelf)
        {
            OnEsc isOn = new OnEsc();
            isOn.AddListener(()=>
            {
                win_unlock.SetActive(false);
            });
            EscapeKeyHandler.instance.AddEscDelgate(isOn);
        }
        
        win_unlock.SetActive(true);
        img_unlocked_helper.gameObject.SetActive(false);
        yield return new WaitForSeconds(wait_time);
        eff_gather.SetActive(false);
        eff_unlock.SetActive(true);

        switch (current_helper_mgr.helper_type)
        {
            case Helper_Type.melee:
                // The sprite and dialog names use the selected helper number: melee helper 3 gives
                // helper/melee_3 and Dialog_m3_0. If the type matches neither case, dialog_path
                // keeps its previous value.
                img_unlocked_helper.sprite = Resources.Load<Sprite>("helper/melee_" + gm.melee_helper_mgr.select_helper_num);
                dialog_path = "Dialog_m" + gm.melee_helper_mgr.select_helper_num + "_0";
                break;
            case Helper_Type.range:
                img_unlocked_helper.sprite = Resources.Load<Sprite>("helper/range_" + gm.range_helper_mgr.select_helper_num);
                dialog_path = "Dialog_r" + gm.range_helper_mgr.select_helper_num + "_0";
                break;
        }
        img_unlocked_helper.gameObject.SetActive(true);

        gm.ep.Load_Dialog(ref current_dialog, dialog_path);
        gm.dm.Start_Event(current_dialog, null);
        btn_close.enabled = true;
        EscapeKeyHandler.instance.isOn = true;
    }

    public void Close_Unlock()
    {
        // Mirrors the muting in the unlock coroutine, then switches back to the looping BGM clip.
        if (gm.as_bgm.mute == false)
        {
            for (int i = 0; i < gm.om.all_audio.Length; i++)
            {
                gm.om.all_audio[i].mute = false;
            }
        }
        gm.as_bgm.clip = Resources.Load<AudioClip>("Sounds/BGM");
        gm.as_bgm.loop = true;
        gm.as_bgm.Play();
    }

    public void Box_Tutorial(int num)
    {
        if (!win_box_tutorial.activeSelf)
        {
            OnEsc select = new OnEsc();
            select.AddListener(() =>
            {
                win_box_tutorial.SetActive(false);
            });
            EscapeKeyHandler.instance.AddEscDelgate(select);
        }

        win_box_tutorial.SetActive(true);
        img_box.sprite = Resources.Load<Sprite>("Icon/piece_box_" + num);

        for (int i = 0; i < txt_box_percent.Length; i++)
        {
            // num indexes box, and row i reads data_ea_chance[i] and data_ea[i]. Both data arrays
            // and txt_box_reward need at least as many entries as txt_box_percent.
            txt_box_percent[i].text = $"{box[num].data_ea_chance[i]}%";
            txt_box_reward[i].text = $"x{box[num].data_ea[i]:N0}";
        }
    }
}
