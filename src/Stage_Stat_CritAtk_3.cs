/*
 * Third critical-damage slot bought with stage points, costing 1500 base and 150 increase. Awake
 * caches gm and the menu's Text components; Start sets stat_num 3, localizes the name, builds the
 * save key, loads, draws, and enables active_counter. Refresh shows the stg_crit_atk bonus with
 * the crit label, the next price or MAX, recomputes critical damage after startup, and calls
 * CountTotalCost. LvUp applies the mode limits, pays with stage points, raises and saves lv, and
 * redraws.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_CritAtk_3 : StatManager  //CritAtk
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

        // Requires children Text_Head, Text_Info and Button_Buy/Text_Cost; Find returns null for a
        // missing child and GetComponent then throws.
        menu.txt_head = menu.obj_menu.transform.Find("Text_Head").GetComponent<Text>();
        menu.txt_info = menu.obj_menu.transform.Find("Text_Info").GetComponent<Text>();
        menu.txt_cost = menu.obj_menu.transform.Find("Button_Buy").transform.Find("Text_Cost").GetComponent<Text>();
    }
    /// <summary>
    /// Runs after every Awake, so gm and the Text references are set before this first Refresh.
    /// </summary>
    void Start()
    {
        stat_num = 3;
        base_cost = 1500;
        increase_cost = 150;
        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 2, ref item_name);//item name localize
        // Becomes stage_stat_crit_dmg_lv_3; it must exist before Load and any LvUp save.
        savename = "stage_stat_crit_dmg_lv_" + stat_num;
        Load(0);
        Refresh();
        // Set after the first draw, so critical damage is recomputed only on later refreshes.
        active_counter = true;
    }
    public override void Refresh()
    {
        // Reads row lv of the stg_crit_atk column, the same entry the other crit slots use at that
        // level.
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_crit_atk);

        // lv is printed without digit grouping, e.g. Lv40 name 3.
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
            // At max level only MAX and the shared stat_critAtk counter are updated.
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_critAtk);
        }
        if (active_counter)
        {
            // Feeds the current Attack_power in and writes player_crit_dmg and non_buffed_crit_dmg
            // through ref.
            gm.Count_Critical_Damage(gm.Attack_power, ref gm.player_crit_dmg, ref gm.non_buffed_crit_dmg);
        }
        // Runs every Refresh, including at max level.
        CountTotalCost(base_cost, increase_cost, lv, increase_lv);
    }

    public override void LvUp()
    {
        // With max_lv 500, a bulk press that would pass the cap returns before spending, e.g. x50
        // at lv 451.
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
                // Deducts the price from the last Refresh once, whichever mode is active.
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
                // lv is stored before Refresh, the purchase sound and the cloud save.
                PlayerPrefs.SetInt(savename, lv);
                Refresh();
                Buy_Sound();
                gm.cloud.SaveData();
            }
        }
    }


}
