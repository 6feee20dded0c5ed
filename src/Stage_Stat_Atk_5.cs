/*
 * Fifth attack slot purchased with stage points, set up in Start with stat_num 5 and costs 1500
 * and 120-step scaling of 150. Start looks up the menu's Text components, derives the save key
 * from stat_num, localizes, loads and draws. Refresh displays the stg_atk bonus and next price and
 * triggers Count_Attack_Power after startup. LvUp applies the level-up mode limits, spends stage
 * points, raises and saves lv, refreshes, and triggers a cloud save.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_Atk_5 : StatManager  //Atk default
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

        // These lookups assume children named Text_Head, Text_Info and Button_Buy/Text_Cost; a
        // missing one makes GetComponent throw on a null Transform.
        menu.txt_head = menu.obj_menu.transform.Find("Text_Head").GetComponent<Text>();
        menu.txt_info = menu.obj_menu.transform.Find("Text_Info").GetComponent<Text>();
        menu.txt_cost = menu.obj_menu.transform.Find("Button_Buy").transform.Find("Text_Cost").GetComponent<Text>();


        // stat_num selects the PlayerPrefs key and the header suffix for this slot.
        stat_num = 5;
        base_cost = 1500;
        increase_cost = 150;
        // Yields stage_stat_atk_lv_5; it must be set before Load and before LvUp saves.
        savename = "stage_stat_atk_lv_" + stat_num;

        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 0, ref item_name);//item name localize
        gm.Language_Changer(gm.ep.ld_stage_point_stat_info, 0, ref item_info);//item info localize

        Load(0);
        Refresh();
        // Enabled after the first draw, so later refreshes recompute attack but startup does not.
        active_counter = true;
    }
    public override void Refresh()
    {
        // The table is indexed by lv, so rows are needed for every level up to 500.
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_atk);

        // Header reads like Lv37 name 5, with the suffix from stat_num.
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
            // At the cap the cost field shows MAX and the shared stat_atk counter is updated.
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_atk);
        }
        if (active_counter)
        {
            gm.Count_Attack_Power();//other stat bonus is related with atk.
        }
    }

    public override void LvUp()
    {
        // Near the cap a bulk press returns without charging: at max_lv 500, x10 from lv 495 is
        // refused since 495 > 490.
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
                // The deducted amount is the lvup_cost computed in the last Refresh.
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
                // The new lv is saved before Refresh, Buy_Sound and the cloud save, so the redraw
                // and remote save see it.
                PlayerPrefs.SetInt(savename, lv);
                Refresh();
                Buy_Sound();
                gm.cloud.SaveData();
            }
        }
    }


}
