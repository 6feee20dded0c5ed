/*
 * Sells levels of a stage-point attack bonus, bought with the stage_point_mgr balance. Awake sets
 * the cost constants, localizes entry 0 of the stat name and info tables, loads the saved level
 * and draws the menu once. Refresh looks up the bonus for the current level, writes the header,
 * info and cost texts, and recomputes attack power once active_counter is on. LvUp checks the
 * level-up mode against max_lv, spends the cost Refresh last computed, raises lv, saves it, and
 * calls Refresh again.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_Atk : StatManager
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

        // Cost inputs passed to Count_lvUp_Cost on every Refresh; the numbered attack slots scale
        // these by slot number (300/30 here, 600/60 in slot 2, and so on).
        base_cost = 300;
        increase_cost = 30;
        increase_lv = 10;

        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 0, ref item_name);//item name localize
        gm.Language_Changer(gm.ep.ld_stage_point_stat_info, 0, ref item_info);//item info localize

        // Refresh uses lv as a table index, so the saved level is loaded before the first draw.
        Load(0);
        Refresh();
        // Set only after the startup Refresh, so that first draw skips Count_Attack_Power and only
        // later refreshes recompute attack.
        active_counter = true;
    }
    public override void Refresh()
    {
        // data_stage_point is indexed directly by lv, so it needs an entry for every level from 0
        // to max_lv (500).
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_atk);

        menu.txt_head.text = "Lv" + lv + " " + item_name;
        gm.nc.Changer(item_info + " +", total_amount, menu.txt_info);
        // Appended after Changer has filled txt_info, so the percent sign follows the shown value.
        menu.txt_info.text += "%";

        if (lv < max_lv)
        {
            gm.stage_point_mgr.Count_lvUp_Cost(ref lvup_cost, lv, max_lv, base_cost, increase_cost, increase_lv, menu.txt_cost);
        }
        else
        {
            menu.txt_cost.text = "MAX";
            // At the cap, cost text shows MAX and the shared stat_atk counter is passed by ref to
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
        // Bulk modes stop near the cap before any points are spent: with max_lv 500, x50 is
        // refused from lv 451 and x10 from lv 491, so 450+50 and 490+10 land exactly on 500.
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
                // lvup_cost is whatever Count_lvUp_Cost wrote during the last Refresh; it is
                // deducted once per press in every mode.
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
                // The level is written to PlayerPrefs under savename, then Refresh recomputes cost
                // and attack, and the cloud save runs last.
                PlayerPrefs.SetInt(savename, lv);
                Refresh();
                Buy_Sound();
                gm.cloud.SaveData();
            }
        }
    }



}
