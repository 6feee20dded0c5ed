/*
 * Sets up the sword upgrade lists when the scene wakes, then handles the level-up step button,
 * cost refreshes, tab switching and an option that hides fully levelled entries. Awake gives each
 * attack and drop-soul entry localized text, a number and a level cap before calling its Setting.
 * Start then applies the hide option saved in PlayerPrefs, which SwitchHideMaxLvStat toggles
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwordStatManager : MonoBehaviour
{
    public readonly string HIDE_MAXLV_STAT_SAVENAME = "hide_maxlv_status";
    private readonly int MaxLv = 10000;
    public readonly int COUNT_AMOUNT = 10;

    public bool HideMaxLvStat;
    public lvup_mod lm;
    /// <summary>
    /// Levels added per purchase step, kept in step with lm by Change_LvUp_Times: 1, 10 or 50.
    /// </summary>
    public int lvup_times;

    public Text txt_lvup_times;
    public StatManager[] stat;
    public StatManager[] stat_atk;
    public StatManager[] stat_drop_soul;
    public StatManager[] stat_etc;

    GameManager gm;
    public GameObject[] tab_ability;

    private void Awake()
    {
        // GameManager.instance must already be set when this Awake runs, since every loop below
        // uses gm for localized text.
        gm = GameManager.instance;
        lvup_times = 1;

        for (int i = 0; i < stat_atk.Length; i++)
        {
            // Only the final attack entry gets lastStat set.
            if(i == stat_atk.Length - 1)
            {
                stat_atk[i].lastStat = true;
            }

            // Name and description are picked by the zero-based index i and written straight into
            // the entry's fields through ref.
            gm.Language_Changer(gm.ep.ld_sword_stat_atk_name, i, ref stat_atk[i].item_name);
            gm.Language_Changer(gm.ep.ld_sword_stat_atk_info, i, ref stat_atk[i].item_info);
            // stat_num is 1-based, so the first entry gets 1.
            stat_atk[i].stat_num = i + 1;
            stat_atk[i].max_lv = MaxLv;
            stat_atk[i].Setting();
        }

        // Entries from index 20 onward get an extra Refresh and an active counter; with 20 or
        // fewer attack entries this loop does nothing.
        for(int i = 20; i < stat_atk.Length; i++)
        {
            stat_atk[i].Refresh();
            stat_atk[i].active_counter = true;
        }

        for (int i = 0; i < stat_drop_soul.Length; i++)
        {
            if(i == stat_drop_soul.Length - 1)
            {
                stat_drop_soul[i].lastStat = true;
            }

            gm.Language_Changer(gm.ep.ld_sword_stat_dropsoul_name, i, ref stat_drop_soul[i].item_name);
            gm.Language_Changer(gm.ep.ld_sword_stat_dropsoul_info, i, ref stat_drop_soul[i].item_info);
            stat_drop_soul[i].stat_num = i + 1;
            stat_drop_soul[i].max_lv = MaxLv;
            stat_drop_soul[i].Setting();
        }

        // Same pattern for drop-soul entries from index 15 onward, without the counter flag.
        for(int i = 15; i < stat_drop_soul.Length; i++)
        {
            stat_drop_soul[i].Refresh();
        }

        // These entries only receive localized text; their number, cap and Setting are not touched
        // here.
        for (int i = 0; i < stat_etc.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_sword_stat_etc_name, i, ref stat_etc[i].item_name);
            gm.Language_Changer(gm.ep.ld_sword_stat_etc_info, i, ref stat_etc[i].item_info);
        }
    }

    private void Start()
    {
        LoadMaxLvHide();
    }

    public void Change_LvUp_Times()
    {
        gm.Play_SoundEff("select");

        // Cycles x1 → x10 → x50 → x1, changing amount, mode, label text and label color together;
        // any other lm value changes nothing but still refreshes costs below.
        switch (lm)
        {
            case lvup_mod.x1:
                lvup_times = 10;
                lm = lvup_mod.x10;
                txt_lvup_times.text = "LV + 10";
                txt_lvup_times.color = gm.clr_egoYellow;
                break;

            case lvup_mod.x10:
                lvup_times = 50;
                lm = lvup_mod.x50;
                txt_lvup_times.text = "LV + 50";
                txt_lvup_times.color = Color.red;
                break;

            case lvup_mod.x50:
                lvup_times = 1;
                lm = lvup_mod.x1;
                txt_lvup_times.text = "LV + 1";
                txt_lvup_times.color = Color.white;
                break;

            default: break;
        }
        // Shown prices depend on the step, so every cost is recalculated after the change.
        Refresh_All_Stat_Cost();
    }

    public void Refresh_All_Stat_Cost()
    {
        for (int i = 0; i < stat.Length; i++)
        {
            // Entries at the cap are skipped, and an entry with a locker object is refreshed only
            // while that locker is inactive.
            if (stat[i].lv < stat[i].max_lv)
            {
                if (stat[i].obj_locker != null)
                {
                    if (stat[i].obj_locker.activeSelf == false)
                    {
                        stat[i].Refresh();
                    }
                }
                else
                {
                    stat[i].Refresh();
                }
            }
        }
    }

    public int select_tab
    {
        get;
        set;
    }

    public void Open_Tab()
    {
        for (int i = 0; i < tab_ability.Length; i++)
        {
            tab_ability[i].SetActive(false);
        }

        // select_tab must be a valid index into tab_ability, otherwise this throws after every tab
        // has already been hidden.
        tab_ability[select_tab].SetActive(true);
    }

    private void LoadMaxLvHide()
    {
        // Only a saved 1 hides entries; with nothing saved the default 0 leaves all shown.
        if (gm.Load_Int_v3(HIDE_MAXLV_STAT_SAVENAME, 0) == 1)
        {
            OnMaxLvHide();
        }
    }

    public void SwitchHideMaxLvStat()
    {
        const bool on = true;
        const bool off = false;
        
        switch (HideMaxLvStat)
        {
            case off:
                OnMaxLvHide();
                break;

            case on:
                OffMaxLvHide();
                break;
        }
    }
    
    private void OnMaxLvHide()
    {
        // Only entries at or above the cap right now are hidden; an entry that reaches the cap
        // later stays visible until this runs again.
        for (int i = 0; i < stat_atk.Length; i++)
        {
            if (stat_atk[i].lv >= stat_atk[i].max_lv)
            {
                stat_atk[i].obj_ui.SetActive(false);
            }
        }

        for (int i = 0; i < stat_drop_soul.Length; i++)
        {
            if (stat_drop_soul[i].lv >= stat_drop_soul[i].max_lv)
            {
                stat_drop_soul[i].obj_ui.SetActive(false);
            }
        }

        // The notice appears only while the sword window is open, so applying the option at Start
        // is silent when that window is closed.
        if (gm.mm.win_sword.activeSelf)
        {
            Manager.Messaging(gm.LanguageChanger_v2(gm.ep.ld_global_info, 149));
        }

        HideMaxLvStat = true;
        PlayerPrefs.SetInt(HIDE_MAXLV_STAT_SAVENAME, 1);
    }

    private void OffMaxLvHide()
    {
        // Every attack and drop-soul entry is shown again, whatever its level.
        for (int i = 0; i < stat_atk.Length; i++)
        {
            stat_atk[i].obj_ui.SetActive(true);
        }

        for (int i = 0; i < stat_drop_soul.Length; i++)
        {
            stat_drop_soul[i].obj_ui.SetActive(true);
        }

        if (gm.mm.win_sword.activeSelf)
        {
            Manager.Messaging(gm.LanguageChanger_v2(gm.ep.ld_global_info, 150));
        }

        HideMaxLvStat = false;
        PlayerPrefs.SetInt(HIDE_MAXLV_STAT_SAVENAME, 0);
    }
}
