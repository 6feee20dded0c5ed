/*
 * Fourth attack slot bought with stage points; unlike slots 1 to 3 it wires its own text fields
 * and save key in Start. Start finds the header, info and cost Text components under
 * menu.obj_menu, sets stat_num 4 with costs 1200 and 120, builds savename from stat_num, loads,
 * and draws. Refresh shows the stg_atk bonus for lv and the next cost, and recomputes attack once
 * active_counter is set. LvUp checks the mode limits, pays with stage points, saves, and
 * refreshes.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_Atk_4 : StatManager  //Atk default
{
    public BigInteger total_amount;//total amount

    int base_cost;
    int increase_cost;
    int increase_lv;
    public int lvup_cost;
    void Start()
    {
        gm = GameManager.instance;
        max_lv = 500;

        increase_lv = 10;

        // The menu object must have children named Text_Head, Text_Info and Button_Buy/Text_Cost;
        // Transform.Find returns null otherwise, and GetComponent on it throws.
        menu.txt_head = menu.obj_menu.transform.Find("Text_Head").GetComponent<Text>();
        menu.txt_info = menu.obj_menu.transform.Find("Text_Info").GetComponent<Text>();
        menu.txt_cost = menu.obj_menu.transform.Find("Button_Buy").transform.Find("Text_Cost").GetComponent<Text>();


        // stat_num feeds both the save key and the header suffix, so changing it moves this slot's
        // saved level to a new PlayerPrefs key.
        stat_num = 4;
        base_cost = 1200;
        increase_cost = 120;

        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 0, ref item_name);//item name localize
        gm.Language_Changer(gm.ep.ld_stage_point_stat_info, 0, ref item_info);//item info localize
        // Built before Load and before any LvUp, which writes PlayerPrefs under this key; here it
        // becomes stage_stat_atk_lv_4.
        savename = "stage_stat_atk_lv_" + stat_num;
        Load(0);
        Refresh();
        // Enabled after the first draw, so Count_Attack_Power is skipped at startup.
        active_counter = true;
    }
    public override void Refresh()
    {
        // Indexed by lv into the shared stage-point table; entries must exist up to max_lv.
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_atk);

        // Suffix comes from stat_num rather than a literal, e.g. Lv12 name 4.
        menu.txt_head.text = string.Format("Lv{0:N0} {1} {2}", lv, item_name, stat_num);

        gm.nc.Changer(item_info + " +", total_amount, menu.txt_info);
        menu.txt_info.text += "%";

        if (lv < max_lv)
        {
            gm.stage_point_mgr.Count_lvUp_Cost(ref lvup_cost, lv, max_lv, base_cost, increase_cost, increase_lv, menu.txt_cost);
        }
        else
        {
            menu.txt_cost.text = "MAX";
            // At max level the cost shows MAX and the shared stat_atk counter is passed to
            // Count_Stat_UI.
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_atk);
        }
        if (active_counter)
        {
            gm.Count_Attack_Power();//other stat bonus is related with atk.
        }
    }

    public override void LvUp()
    {
        // With max_lv 500, x50 is refused above lv 450 and x10 above lv 490, before any points are
        // taken.
        if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50)
        {
            return;
        }
        if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10)
        {
            return;
        }

        if (lv < max_lv)
        {
            if (gm.stage_point_mgr.stage_point >= lvup_cost)//when has enough gold
            {
                // Charges the price from the last Refresh once, then adds 1, 10 or 50 levels
                // depending on mode.
                gm.stage_point_mgr.stage_point -= lvup_cost;//gold -= cost
                switch (gm.ssm.lm)
                {
                    case lvup_mod.x1:
                        lv++;
                        break;
                    case lvup_mod.x10:
                        if (lv + 10 <= max_lv)
                        {
                            lv += 10;
                        }
                        break;
                    case lvup_mod.x50:
                        if (lv + 50 <= max_lv)
                        {
                            lv += 50;
                        }
                        break;
                }
                // Saves lv under savename, then Refresh redraws and recomputes before the sound
                // and cloud save.
                PlayerPrefs.SetInt(savename, lv);
                Refresh();
                Buy_Sound();
                gm.cloud.SaveData();
            }
        }
    }


}
