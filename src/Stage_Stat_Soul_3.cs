/*
 * Third soul drop stat bought with stage points, up to level 500, priced from 900 rising 90 every
 * 10 levels. Awake does all setup: it finds the Text fields by child name, sets costs and the save
 * key, loads the level and runs Refresh, which writes those fields. LvUp deducts stage points,
 * raises lv by the step mode, saves, refreshes and triggers a cloud save. Refresh shows
 * stg_soul_drop for lv as a percentage and prices the next purchase; at max level it lets
 * StagePointManager re-pick the visible entry in stat_soul.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_Soul_3 : StatManager
{
    public BigInteger total_amount;

    private int base_cost;

    private int increase_cost;

    private int increase_lv;

    public int lvup_cost;

    public Stage_Stat_Soul_3()
    {
    }

    private void Awake()
    {
        gm = GameManager.instance;
        max_lv = 500;
        increase_lv = 10;
        // A missing child makes Find return null and GetComponent then throws.
        menu.txt_head = menu.obj_menu.transform.Find("Text_Head").GetComponent<Text>();
        menu.txt_info = menu.obj_menu.transform.Find("Text_Info").GetComponent<Text>();
        menu.txt_cost = menu.obj_menu.transform.Find("Button_Buy").transform.Find("Text_Cost").GetComponent<Text>();
        base_cost = 900;
        increase_cost = 90;
        // Set before Load(0), which reads the saved level under this key.
        savename = "stage_stat_soul_lv_3";
        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 1, ref item_name);
        gm.Language_Changer(gm.ep.ld_stage_point_stat_info, 1, ref item_info);
        Load(0);
        Refresh();
        active_counter = true;
    }

    public override void LvUp()
    {
        // A step past max_lv is refused before payment; in x10 mode lv 491 returns.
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
        // The bonus is read from the stg_soul_drop column of the stage point table at index lv, so
        // that table needs at least max_lv + 1 rows (501).
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_soul_drop);
        // The suffix is the literal 3 rather than a field.
        menu.txt_head.text = string.Format("Lv{0:N0} {1} 3", lv, item_name);
        gm.nc.Changer(item_info + " +", total_amount, menu.txt_info);
        menu.txt_info.text += "%";
        if (lv < max_lv)
        {
            // At lv 25, x1 costs 900 + 2*90 = 1080; x50 from lv 0 sums levels 0..49 to 45000 +
            // 10*(90+180+270+360) = 54000.
            gm.stage_point_mgr.Count_lvUp_Cost(ref lvup_cost, lv, max_lv, base_cost, increase_cost, increase_lv, menu.txt_cost);
        }

        else
        {
            menu.txt_cost.text = "MAX";
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_soul);
        }
    }
}
