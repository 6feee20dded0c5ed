/*
 * Third attack slot bought with stage points, using 900 base and 90 increase costs. Awake fixes
 * the constants, localizes the name and info, loads the level, draws, then turns on
 * active_counter. Refresh takes the stg_atk bonus at lv, writes the header with suffix 3, the
 * percent info and the cost or MAX, and asks the GameManager to recompute attack. LvUp enforces
 * the mode limits against max_lv, spends points, increments lv, and persists it.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_Atk_3 : StatManager  //Atk default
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

        // Three times the first slot's costs; used only as inputs to Count_lvUp_Cost.
        base_cost = 900;
        increase_cost = 90;
        increase_lv = 10;

        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 0, ref item_name);//item name localize
        gm.Language_Changer(gm.ep.ld_stage_point_stat_info, 0, ref item_info);//item info localize

        // lv must be loaded before Refresh indexes the stage-point table with it.
        Load(0);
        Refresh();
        // Turned on after the first Refresh, so the startup draw does not call Count_Attack_Power.
        active_counter = true;
    }
    public override void Refresh()
    {
        // Same stg_atk entry as the other attack slots for a given lv; the table needs rows 0
        // through 500.
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_atk);

        menu.txt_head.text = "Lv" + lv + " " + item_name;

        // Replaces the header from the previous line, adding the literal suffix 3 after the item
        // name.
        menu.txt_head.text = string.Format("Lv{0:N0} {1} 3", lv, item_name);

        gm.nc.Changer(item_info + " +", total_amount, menu.txt_info);
        menu.txt_info.text += "%";

        if (lv < max_lv)
        {
            gm.stage_point_mgr.Count_lvUp_Cost(ref lvup_cost, lv, max_lv, base_cost, increase_cost, increase_lv, menu.txt_cost);
        }
        else
        {
            menu.txt_cost.text = "MAX";
            // At max level only the MAX text and the shared stat_atk counter are updated; no new
            // cost is computed.
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_atk);
        }
        if (active_counter)
        {
            gm.Count_Attack_Power();//other stat bonus is related with atk.
        }
    }

    public override void LvUp()
    {
        // A bulk press near the cap returns before charging: with max_lv 500, x50 at lv 460 is
        // refused because 460 > 450.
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
                // The cost charged is the value set in the most recent Refresh, regardless of how
                // many levels the mode adds.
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
                // PlayerPrefs gets the new lv before Refresh and the cloud save, so both reflect
                // the purchase.
                PlayerPrefs.SetInt(savename, lv);
                Refresh();
                Buy_Sound();
                gm.cloud.SaveData();
            }
        }
    }


}
