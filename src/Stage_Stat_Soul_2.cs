/*
 * Second soul-drop slot bought with stage points, with costs doubled to 600 base and 60 increase.
 * Awake localizes the soul name and info, loads the saved level, and draws once. Refresh reads the
 * stg_soul_drop bonus at lv, shows it with a percent sign, and writes the next price or MAX; no
 * stat recalculation is triggered. LvUp refuses bulk modes that would pass max_lv, spends stage
 * points, raises lv, persists it, and redraws.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_Soul_2 : StatManager  //Soul default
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

        // Twice the first soul slot's values; Count_lvUp_Cost derives lvup_cost from them and lv.
        base_cost = 600;
        increase_cost = 60;
        increase_lv = 10;

        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 1, ref item_name);//item name localize
        gm.Language_Changer(gm.ep.ld_stage_point_stat_info, 1, ref item_info);//item info localize

        // Refresh depends on lv, so the saved level is loaded first.
        Load(0);
        Refresh();
        active_counter = true;
    }
    public override void Refresh()
    {
        // Same stg_soul_drop row as the first soul slot, so equal levels show equal bonuses.
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_soul_drop);

        // The literal 2 at the end marks this as the second soul slot.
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
            // Max level shows MAX and updates the shared stat_soul counter.
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_soul);
        }
    }

    public override void LvUp()
    {
        // At max_lv 500, x50 needs lv at most 450 and x10 at most 490; otherwise it returns
        // without charging.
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
                // lvup_cost here is the value from the most recent Refresh.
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
                // Persisted before Refresh and the cloud save so both use the new level.
                PlayerPrefs.SetInt(savename, lv);
                Refresh();
                Buy_Sound();
                gm.cloud.SaveData();
            }
        }
    }


}
