/*
 * Sells levels of a stage-point critical-damage bonus with costs 500 and 50. Awake localizes name
 * entry 2, loads the saved level, draws once, and enables active_counter. Refresh reads the
 * stg_crit_atk bonus for lv, labels it with gm.lm.crit_dmg, shows the next cost or MAX, recomputes
 * critical damage after startup, and calls CountTotalCost. LvUp enforces mode limits against
 * max_lv, spends stage points, raises lv, saves it, and redraws.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_CritAtk : StatManager  //CritAtk default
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

        base_cost = 500;
        increase_cost = 50;
        increase_lv = 10;

        // Only the name is localized; the info line uses gm.lm.crit_dmg as its label instead of
        // item_info.
        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 2, ref item_name);//item name localize

        Load(0);
        Refresh();
        // Enabled after the first Refresh, so Count_Critical_Damage is skipped at startup.
        active_counter = true;
    }
    public override void Refresh()
    {
        // Uses the stg_crit_atk column of the level-indexed table, which needs rows up to max_lv.
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_crit_atk);

        menu.txt_head.text = "Lv" + lv + " " + item_name;

        gm.nc.Changer(gm.lm.crit_dmg + " +", total_amount, menu.txt_info);
        menu.txt_info.text += "%";

        if (lv < max_lv)
        {
            gm.stage_point_mgr.Count_lvUp_Cost(ref lvup_cost, lv, max_lv, base_cost, increase_cost, increase_lv, menu.txt_cost);
        }
        else
        {
            menu.txt_cost.text = "MAX";
            // At max level the shared stat_critAtk counter is updated instead of computing a new
            // price.
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_critAtk);
        }
        if (active_counter)
        {
            // Passes the current Attack_power and writes player_crit_dmg and non_buffed_crit_dmg
            // back through ref.
            gm.Count_Critical_Damage(gm.Attack_power, ref gm.player_crit_dmg, ref gm.non_buffed_crit_dmg);
        }
        // Runs on every Refresh, including at max level, with the same cost inputs as the price
        // calculation.
        CountTotalCost(base_cost, increase_cost, lv, increase_lv);
    }

    public override void LvUp()
    {
        // With max_lv 500, x50 is refused above lv 450 and x10 above lv 490, before anything is
        // spent.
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
                // Charges the lvup_cost from the last Refresh, then adds the levels for the
                // current mode.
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
                // Saves lv first so the Refresh, sound and cloud save that follow reflect it.
                PlayerPrefs.SetInt(savename, lv);
                Refresh();
                Buy_Sound();
                gm.cloud.SaveData();
            }
        }
    }


}
