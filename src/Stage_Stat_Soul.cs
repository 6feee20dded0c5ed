/*
 * Sells levels of a stage-point soul-drop bonus, costing 300 base and 30 increase. Awake localizes
 * entry 1 of the stat name and info tables, loads the saved level, and draws once. Refresh shows
 * the stg_soul_drop bonus for lv and the next price or MAX; unlike the attack and crit slots it
 * triggers no recalculation. LvUp checks the level-up mode against max_lv, spends stage points,
 * raises lv, saves it locally and to the cloud, and redraws.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_Soul : StatManager  //Soul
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

        base_cost = 300;
        increase_cost = 30;
        increase_lv = 10;

        // Index 1 selects the soul entry, where the attack slots use 0 and crit slots 2.
        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 1, ref item_name);//item name localize
        gm.Language_Changer(gm.ep.ld_stage_point_stat_info, 1, ref item_info);//item info localize

        // Loaded before Refresh because lv indexes the table and fills the header.
        Load(0);
        Refresh();
        active_counter = true;
    }
    public override void Refresh()
    {
        // Row lv of the stg_soul_drop column; the table needs entries through max_lv.
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_soul_drop);

        // N0 prints lv as a whole number; there is no slot suffix on this first soul slot.
        menu.txt_head.text = string.Format("Lv{0:N0} {1}", lv, item_name);

        gm.nc.Changer(item_info + " +", total_amount, menu.txt_info);
        menu.txt_info.text += "%";

        if (lv < max_lv)
        {
            gm.stage_point_mgr.Count_lvUp_Cost(ref lvup_cost, lv, max_lv, base_cost, increase_cost, increase_lv, menu.txt_cost);
        }
        else
        {
            menu.txt_cost.text = "MAX";
            // At the cap the shared stat_soul counter is passed to Count_Stat_UI.
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_soul);
        }

    }

    public override void LvUp()
    {
        // With max_lv 500, x50 is refused above lv 450 and x10 above lv 490, before any cost is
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
                // Charges the price from the last Refresh, then adds 1, 10 or 50 levels by mode.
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
                // The new level is saved before Refresh, the sound and the cloud save.
                PlayerPrefs.SetInt(savename, lv);
                Refresh();
                Buy_Sound();
                gm.cloud.SaveData();
            }
        }
    }


}
