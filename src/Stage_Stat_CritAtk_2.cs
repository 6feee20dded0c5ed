/*
 * Second critical-damage slot bought with stage points, costing 1000 base and 100 increase. Awake
 * caches the GameManager and the menu's Text components; Start then sets stat_num 2, localizes the
 * name, builds the save key, loads, and draws. Refresh shows the stg_crit_atk bonus and next
 * price, recomputes critical damage after startup, and calls CountTotalCost. LvUp checks the mode
 * limits, spends points, raises lv, saves it, and redraws.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_CritAtk_2 : StatManager  //CritAtk
{
    public BigInteger total_amount;//total amount

    int base_cost;
    int increase_cost;
    int increase_lv;
    public int lvup_cost;
    void Awake()
    {
        gm = GameManager.instance;
        max_lv = 500;

        increase_lv = 10;

        // Needs children Text_Head, Text_Info and Button_Buy/Text_Cost; a missing one makes
        // GetComponent throw on a null Transform.
        menu.txt_head = menu.obj_menu.transform.Find("Text_Head").GetComponent<Text>();
        menu.txt_info = menu.obj_menu.transform.Find("Text_Info").GetComponent<Text>();
        menu.txt_cost = menu.obj_menu.transform.Find("Button_Buy").transform.Find("Text_Cost").GetComponent<Text>();
    }
    /// <summary>
    /// Unity runs Awake before Start, so gm and the Text fields cached above are ready when Refresh
    /// runs here.
    /// </summary>
    void Start()
    {
        stat_num = 2;
        base_cost = 1000;
        increase_cost = 100;
        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 2, ref item_name);//item name localize
        // Yields stage_stat_crit_dmg_lv_2; set before Load and before LvUp writes PlayerPrefs
        // under it.
        savename = "stage_stat_crit_dmg_lv_" + stat_num;
        Load(0);
        Refresh();
        // Enabled after the first draw, so Count_Critical_Damage only runs on later refreshes.
        active_counter = true;
    }
    public override void Refresh()
    {
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_crit_atk);

        // Unlike the attack slots, lv is formatted without N0, e.g. Lv25 name 2.
        menu.txt_head.text = string.Format("Lv{0} {1} {2}", lv, item_name, stat_num);

        gm.nc.Changer(gm.lm.crit_dmg + " +", total_amount, menu.txt_info);
        menu.txt_info.text += "%";

        if (lv < max_lv)
        {
            gm.stage_point_mgr.Count_lvUp_Cost(ref lvup_cost, lv, max_lv, base_cost, increase_cost, increase_lv, menu.txt_cost);
        }
        else
        {
            menu.txt_cost.text = "MAX";
            // At the cap the cost shows MAX and the shared stat_critAtk counter is updated.
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_critAtk);
        }
        if (active_counter)
        {
            // Uses the current Attack_power and writes both critical damage values back by ref.
            gm.Count_Critical_Damage(gm.Attack_power, ref gm.player_crit_dmg, ref gm.non_buffed_crit_dmg);
        }
        // Called after every redraw with this slot's cost constants and current lv.
        CountTotalCost(base_cost, increase_cost, lv, increase_lv);
    }

    public override void LvUp()
    {
        // At max_lv 500, x50 is refused from lv 451 and x10 from lv 491 without spending points.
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
                // The amount taken is the lvup_cost set by Count_lvUp_Cost in the last Refresh.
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
                // Saved locally before the redraw and cloud save so both see the new level.
                PlayerPrefs.SetInt(savename, lv);
                Refresh();
                Buy_Sound();
                gm.cloud.SaveData();
            }
        }
    }


}
