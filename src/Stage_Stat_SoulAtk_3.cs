/*
 * Third soul attack damage stat bought with stage points, up to level 500, priced from 1500 rising
 * 150 every 10 levels. Awake resolves the head, info and cost Text fields by child name. Start
 * sets the costs and the save key from stat_num, loads the level and runs Refresh, which needs
 * those fields. LvUp deducts stage points, raises lv by the step mode, saves, refreshes and
 * triggers a cloud save. At max level Refresh hands visibility of the soul attack menus to
 * StagePointManager.Count_Stat_UI.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_SoulAtk_3 : StatManager
{
    public BigInteger total_amount;

    private int base_cost;

    private int increase_cost;

    private int increase_lv;

    public int lvup_cost;

    public Stage_Stat_SoulAtk_3()
    {
    }

    private void Awake()
    {
        gm = GameManager.instance;
        max_lv = 500;
        increase_lv = 10;
        // Transform.Find returns null for a missing child, so GetComponent on it throws.
        menu.txt_head = menu.obj_menu.transform.Find("Text_Head").GetComponent<Text>();
        menu.txt_info = menu.obj_menu.transform.Find("Text_Info").GetComponent<Text>();
        menu.txt_cost = menu.obj_menu.transform.Find("Button_Buy").transform.Find("Text_Cost").GetComponent<Text>();
    }

    private void Start()
    {
        stat_num = 3;
        base_cost = 1500;
        increase_cost = 150;
        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 3, ref item_name);
        // The key must exist before Load(0) reads the saved level.
        savename = "stage_stat_soulatk_dmg_lv_" + stat_num;
        Load(0);
        Refresh();
        active_counter = true;
    }

    public override void LvUp()
    {
        // A step past max_lv is refused before payment; in x50 mode lv 451 returns because 451 >
        // 450.
        if (gm.ssm.lm == lvup_mod.x50 && this.lv > this.max_lv - 50)
        {
            return;
        }
        if (gm.ssm.lm == lvup_mod.x10 && this.lv > this.max_lv - 10)
        {
            return;
        }
        if (this.lv < this.max_lv && gm.stage_point_mgr.stage_point >= this.lvup_cost)
        {
            gm.stage_point_mgr.stage_point -= this.lvup_cost;
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    {
                        this.lv++;
                        break;
                    }
                case lvup_mod.x10:
                    {
                        if (lv + 10 <= max_lv)
                        {
                            this.lv += 10;
                        }
                        break;
                    }
                case lvup_mod.x50:
                    {
                        if (lv + 50 <= max_lv)
                        {
                            this.lv += 50;
                        }
                        break;
                    }
            }
            PlayerPrefs.SetInt(this.savename, this.lv);
            this.Refresh();
            this.Buy_Sound();
            gm.cloud.SaveData();
        }
    }

    public override void Refresh()
    {
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_soul_atk);
        menu.txt_head.text = string.Format("Lv{0} {1} {2}", lv, item_name, stat_num);
        gm.nc.Changer(gm.lm.soulatk_dmg + " +", total_amount, menu.txt_info);
        menu.txt_info.text += "%";
        if (lv < max_lv)
        {
            // At lv 25, x1 costs 1500 + 2*150 = 1800; x10 sums levels 25..34 to 15000 + 5*300 +
            // 5*450 = 18750.
            gm.stage_point_mgr.Count_lvUp_Cost(ref lvup_cost, lv, max_lv, base_cost, increase_cost, increase_lv, menu.txt_cost);
        }

        else
        {
            menu.txt_cost.text = "MAX";
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_soulAtk);
        }
        if (active_counter)
        {
            // Skipped during the load-time Refresh because active_counter is set only afterwards.
            gm.Count_SoulAtk();
        }
        this.CountTotalCost(base_cost, increase_cost, lv, increase_lv);
    }
}
