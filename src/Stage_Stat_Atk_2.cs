/*
 * Second attack slot sold for stage points, with the same flow as the first slot but costs doubled
 * to 600 base and 60 increase. Awake loads the saved level and draws once; Refresh reads the
 * stg_atk bonus for lv, fills the header, info and cost texts, and recomputes attack power after
 * startup; LvUp validates the level-up mode, spends points, saves, and redraws.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_Atk_2 : StatManager  //Atk default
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

        // Twice the first slot's values; Count_lvUp_Cost turns these and lv into lvup_cost.
        base_cost = 600;
        increase_cost = 60;
        increase_lv = 10;

        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 0, ref item_name);//item name localize
        gm.Language_Changer(gm.ep.ld_stage_point_stat_info, 0, ref item_info);//item info localize

        // Loaded before Refresh because the table lookup and header both use lv.
        Load(0);
        Refresh();
        // Enabled after the initial draw, so Count_Attack_Power runs only on refreshes after
        // startup.
        active_counter = true;
    }
    public override void Refresh()
    {
        // Reads the same stg_atk column as the first slot, so two slots at equal lv show the same
        // bonus.
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_atk);

        menu.txt_head.text = "Lv" + lv + " " + item_name;

        // Overwrites the header set just above; N0 formats lv as a whole number and the trailing 2
        // marks this slot.
        menu.txt_head.text = string.Format("Lv{0:N0} {1} 2", lv, item_name);

        gm.nc.Changer(item_info + " +", total_amount, menu.txt_info);
        menu.txt_info.text += "%";

        if (lv < max_lv)
        {
            gm.stage_point_mgr.Count_lvUp_Cost(ref lvup_cost, lv, max_lv, base_cost, increase_cost, increase_lv, menu.txt_cost);
        }
        else
        {
            menu.txt_cost.text = "MAX";
            // Max level hides the price and reports through the same stat_atk counter as the other
            // attack slots.
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_atk);
        }
        if (active_counter)
        {
            gm.Count_Attack_Power();//other stat bonus is related with atk.
        }
    }

    public override void LvUp()
    {
        // Guards run before the balance check: at max_lv 500, x50 needs lv at most 450 and x10 at
        // most 490, otherwise nothing is spent.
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
                // Deducts the price from the last Refresh, then the switch below raises lv by 1,
                // 10 or 50.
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
                // Saved locally first; Refresh then redraws with the new level and Buy_Sound and
                // the cloud save follow.
                PlayerPrefs.SetInt(savename, lv);
                Refresh();
                Buy_Sound();
                gm.cloud.SaveData();
            }
        }
    }


}
