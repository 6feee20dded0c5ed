/*
 * Sixth attack slot bought with stage points; Start wires its Text fields, sets stat_num 6 with
 * costs 1800 and 180, and derives the save key. After loading the level it draws once and then
 * enables active_counter. Refresh shows the stg_atk bonus for lv, the next price or MAX, and
 * recomputes attack power after startup. LvUp refuses bulk modes that would pass max_lv, spends
 * stage points, raises lv, persists it and redraws.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_Atk_6 : StatManager  //Atk default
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

        // Requires children Text_Head, Text_Info and Button_Buy/Text_Cost under obj_menu; if one
        // is missing, Find returns null and GetComponent throws.
        menu.txt_head = menu.obj_menu.transform.Find("Text_Head").GetComponent<Text>();
        menu.txt_info = menu.obj_menu.transform.Find("Text_Info").GetComponent<Text>();
        menu.txt_cost = menu.obj_menu.transform.Find("Button_Buy").transform.Find("Text_Cost").GetComponent<Text>();


        // Drives the save key stage_stat_atk_lv_6 and the header suffix 6.
        stat_num = 6;
        base_cost = 1800;
        increase_cost = 180;
        // Must be assigned before Load and before LvUp writes PlayerPrefs under it.
        savename = "stage_stat_atk_lv_" + stat_num;

        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 0, ref item_name);//item name localize
        gm.Language_Changer(gm.ep.ld_stage_point_stat_info, 0, ref item_info);//item info localize

        Load(0);
        Refresh();
        // Enabled only after the startup Refresh, so Count_Attack_Power waits for later updates.
        active_counter = true;
    }
    public override void Refresh()
    {
        // Looks up row lv of the shared stage-point table; it needs entries through max_lv.
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_atk);

        // Header ends with stat_num, e.g. Lv8 name 6.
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
            // Max level shows MAX and passes the shared stat_atk counter to Count_Stat_UI.
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_atk);
        }
        if (active_counter)
        {
            gm.Count_Attack_Power();//other stat bonus is related with atk.
        }
    }

    public override void LvUp()
    {
        // At max_lv 500, x50 needs lv at most 450 and x10 at most 490; otherwise it returns before
        // charging.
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
                // Deducts the price from the most recent Refresh once per successful press.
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
                // Persists lv before Refresh, Buy_Sound and the cloud save so all see the new
                // level.
                PlayerPrefs.SetInt(savename, lv);
                Refresh();
                Buy_Sound();
                gm.cloud.SaveData();
            }
        }
    }


}
