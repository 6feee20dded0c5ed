/*
 * Ruby-priced upgrade, capped at 100, whose bonus per level comes from the gm.arti_rpmult level.
 * Refresh works out that bonus, stores it in repeat_time and publishes lv as gm.rp_mult_lv. LvUp
 * spends rubies, saves the level, refreshes, then calls gm.Count_Attack_Power so the recount uses
 * the new level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Stat_RpMult : StatManager
{
    public int increase_amount;
    public int base_amount;
    public int repeat_time;
    int lvup_cost;

    void Awake()
    {
        gm = GameManager.instance;
        max_lv = 100;
        increase_amount = 20;
        base_amount = 10;

        gm.Language_Changer(gm.ep.language_data_main_slave_training_name, 2, ref item_name);
        gm.Language_Changer(gm.ep.language_data_main_slave_training_info, 2, ref item_info);

        Load(0);
        // The artifact is refreshed first, because Refresh reads gm.arti_rpmult.lv.
        gm.arti_rpmult.Refresh();
        Refresh();
    }

    public override void Refresh()
    {
        increase_amount = 20 + gm.arti_rpmult.lv * 10;
        // With artifact lv 2 and lv 5: increase_amount is 40, and repeat_time is 40 * 5 / 10 = 20,
        // using integer division.
        repeat_time = increase_amount * lv / base_amount;

        gm.rp_mult_lv = lv;

        // lv 3 costs 200 + 3 * 50 = 350 rubies.
        lvup_cost = 200 + lv * 50;
        menu.txt_cost.text = string.Format("{0}", lvup_cost);

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        // The shown bonus is increase_amount * lv: 40 * 5 shows +200%.
        menu.txt_info.text = string.Format(item_info + "+{0:N0}%", increase_amount*lv);

        if (lv >= max_lv)
        {
            menu.txt_cost.text = "MAX";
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
            // Runs after Refresh has updated gm.rp_mult_lv.
            gm.Count_Attack_Power();
            Buy_Sound();
        }
    }
}
