/*
 * Base component for one perk tree. It keeps the tree's level and experience, saves both to
 * PlayerPrefs under per-instance key names, and keeps the list icon, level text and experience
 * gauges in step with them. Subclasses override Equip_Perk, Off_Perk and Count_Amount_2 to apply
 * their own effects. Assigning exp clamps it and immediately recomputes exp_max and the gauges
 * through Refresh_List_Exp. That way Check_LvUp compares against the requirement for the current
 * level. A level-up then saves, zeroes experience and asks perkSuperMgr to redraw its windows.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerkManager : MonoBehaviour {

    public EPerkType type;
    public Perk[] perk;

    public int lv;
    public int lv_max;
    public int exp_max;
    public int perk_point;

    public PerkSuperManager perkSuperMgr;

    public Image img_icon;
    public Image img_exp_gauge;
    public Text txt_lv;

    public GameObject obj_locker;

    public string lv_savename;
    public string exp_savename;
    public int _exp;
    public int exp
    {
        get
        {
            return _exp;
        }
        set
        {
            // Clamping keeps exp non-negative and within a fixed ceiling. Every write, including
            // the reset in LvUp_Behaviour, also redraws the gauges.
            _exp = Mathf.Clamp(value, 0, 83723560);
            Refresh_List_Exp();
        }
    }



    public virtual void Equip_Perk()
    {
    }

    public virtual void Off_Perk()
    {
    }
    
    public virtual void Count_Amount_2()
    {

    }

    public void Refresh_List_Info()
    {
        // Global and Awake trees are skipped, so their icon, locker and level text are not updated
        // by this method.
        if (type != EPerkType.Global && type!= EPerkType.Awake)
        {
            if(lv > 0)
            {
                img_icon.color = Color.white;
                obj_locker.SetActive(false);
            }
            else
            {
                img_icon.color = new Color(0.3f, 0.3f, 0.3f);
                obj_locker.SetActive(true);
            }

            txt_lv.text = string.Format("Lv {0}",  lv);
        }
    }

    public void Refresh_List_Exp()
    {
        switch (type)
        {
            default:
                // Below the cap, exp_max is the requirement indexed by the current level, so lv 2
                // reads entry 2. At the cap it reuses the previous level's entry and the list
                // gauge is shown empty.
                if (lv < lv_max)
                {
                    exp_max = perkSuperMgr.data_perk_exp_require[lv];
                }
                else
                {
                    exp_max = perkSuperMgr.data_perk_exp_require[lv-1];
                }

                if (perkSuperMgr.current_perk_mgr == this)
                {
                    perkSuperMgr.img_current_perk_mgr_exp_gauge.fillAmount = ((float)exp / (float)exp_max);
                }

                img_exp_gauge.fillAmount = ((float)exp / (float)exp_max);

                if (lv >= lv_max)
                {
                    img_exp_gauge.fillAmount = 0;
                }
                break;

            case EPerkType.Global:
                if (lv < lv_max)
                {
                    exp_max = perkSuperMgr.data_global_perk_exp_require[lv];
                }
                else
                {
                    exp_max = perkSuperMgr.data_global_perk_exp_require[lv-1];
                }
                perkSuperMgr.img_global_perk_mgr_exp_gauge.fillAmount = ((float)exp / (float)exp_max);
                if (lv >= lv_max)
                {
                    perkSuperMgr.img_global_perk_mgr_exp_gauge.fillAmount = 0;
                }
                break;

            case EPerkType.None:
                break;
        }
    }

    public void Check_LvUp()
    {
        // Only one level is gained per call. exp_max must already match the current level, which
        // the exp setter ensures.
        if (lv < lv_max)
        {
            if (exp >= exp_max)
            {
                LvUp_Behaviour();
            }
        }
    }

    void LvUp_Behaviour()
    {
        lv++;
        PlayerPrefs.SetInt(lv_savename, lv);
        // Setting exp runs Refresh_List_Exp after lv++, so exp_max now holds the next level's
        // requirement.
        exp = 0;

        PlayerPrefs.SetInt(exp_savename, exp);

        perkSuperMgr.Refresh_Info_Window_Exp();
        perkSuperMgr.Refresh_Current_Perk_List();
        Refresh_List_Info();
        if (perkSuperMgr.win_perk.activeSelf)
        {
            perkSuperMgr.Refresh_Perk_Info_Window();
        }
    }

    public void SaveExp()
    {
        PlayerPrefs.SetInt(exp_savename, exp);
    }
}
