/*
 * Buys up to 20 attack-speed levels for a flat 120 gm.ruby each and writes the resulting interval
 * into gm.atk_speed. Awake sets the constants, the localized texts and the saved level. Refresh,
 * first run from Start, which Unity calls after Awake, recomputes the speed and the menu texts.
 * LvUp charges the price, saves the level and refreshes.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Purchasing;
using UnityEngine.Networking;
using Newtonsoft.Json.Linq;

[Serializable]
public class Stat_AtkSpeed : StatManager
{
    private float increase_amount;
    private int lvup_cost;
    public GameObject obj_wind_dragon_soul_locker;

    private void Awake()
    {
        gm = GameManager.instance;
        max_lv = 20;
        lvup_cost = 120;
        increase_amount = 0.5f;

        gm.Language_Changer(gm.ep.language_data_main_slave_training_name, 3, ref item_name);
        gm.Language_Changer(gm.ep.language_data_main_slave_training_info, 3, ref item_info);
        Load();
    }

    private void Start()
    {
        Refresh();
    }

    public override void Refresh() {
        gm.atk_speed_lv = lv;
        // Each level takes 0.5 off 10.2, so lv 20 gives 0.2; if helper 3 is owned with
        // global_skill 20, the result is then scaled by 0.9.
        gm.atk_speed = 10.2f - (lv * increase_amount);
        if (gm.melee_helper_mgr.helper[3].grade > 0)
            gm.atk_speed *= (1f - (gm.melee_helper_mgr.helper[3].global_skill * 0.005f));
        menu.txt_cost.text = string.Format("{0}", lvup_cost);
        menu.txt_head.text = "Lv " + lv + " " + item_name;
        menu.txt_info.text = string.Format("{0:N2}" + item_info, gm.atk_speed);
        if (lv >= max_lv)
        {
            menu.txt_cost.text = "MAX";
            // At max level two further locker objects are shown.
            obj_wind_dragon_soul_locker.SetActive(true);
            gm.cash_mgr.hero_legacy_locker.SetActive(true);
        }
    }

    public override void LvUp()
    {
        if (lv < max_lv && gm.ruby >= lvup_cost)
        {
            gm.ruby -= lvup_cost;
            lv++;
            PlayerPrefs.SetInt(savename, lv);
            Refresh();
            Buy_Sound();
        }
    }
}
