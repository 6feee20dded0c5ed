/*
 * Fourth soul drop stat bought with stage points, up to level 500, priced from 1200 rising 120
 * every 10 levels. Start finds the Text fields by child name, then sets costs and a save key built
 * from num, loads the level and runs Refresh, which needs those fields. LvUp deducts stage points,
 * raises lv by the step mode, saves, refreshes and triggers a cloud save. Refresh shows
 * stg_soul_drop for lv as a percentage; at max level it lets StagePointManager re-pick the visible
 * entry in stat_soul.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_Soul_4 : StatManager
{
    public BigInteger total_amount;

    private int base_cost;

    private int increase_cost;

    private int increase_lv;

    public int lvup_cost;

    private int num;

    public Stage_Stat_Soul_4()
    {
    }

    private void Start()
    {
        gm = GameManager.instance;
        max_lv = 500;
        increase_lv = 10;
        // Transform.Find returns null for a missing child, and GetComponent on it then throws.
        menu.txt_head = menu.obj_menu.transform.Find("Text_Head").GetComponent<Text>();
        menu.txt_info = menu.obj_menu.transform.Find("Text_Info").GetComponent<Text>();
        menu.txt_cost = menu.obj_menu.transform.Find("Button_Buy").transform.Find("Text_Cost").GetComponent<Text>();
        num = 4;
        base_cost = 1200;
        increase_cost = 120;
        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 1, ref item_name);
        gm.Language_Changer(gm.ep.ld_stage_point_stat_info, 1, ref item_info);
        // Built from num, so num must be set first; Load(0) then reads the level under it.
        savename = "stage_stat_soul_lv_" + num;
        Load(0);
        Refresh();
        active_counter = true;
    }

    public override void LvUp()
    {
        // A step past max_lv is refused before payment; in x10 mode lv 490 still passes, since 490
        // > 490 is false.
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
        // Reads stg_soul_drop at index lv; lv must stay within 0..max_lv so the table lookup stays
        // in range.
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_soul_drop);
        menu.txt_head.text = string.Format("Lv{0:N0} {1} {2}", lv, item_name, num);
        gm.nc.Changer(item_info + " +", total_amount, menu.txt_info);
        menu.txt_info.text += "%";
        if (lv < max_lv)
        {
            // At lv 25, x1 costs 1200 + 2*120 = 1440; x10 sums levels 25..34 to 12000 + 5*240 +
            // 5*360 = 15000.
            gm.stage_point_mgr.Count_lvUp_Cost(ref lvup_cost, lv, max_lv, base_cost, increase_cost, increase_lv, menu.txt_cost);
        }

        else
        {
            menu.txt_cost.text = "MAX";
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_soul);
        }
    }
}
