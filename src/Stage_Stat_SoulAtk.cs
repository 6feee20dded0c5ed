/*
 * Soul attack damage stat bought with stage points, up to level 500, priced from 500 rising 50
 * every 10 levels. Awake sets the costs, loads the level and runs Refresh. Refresh reads the bonus
 * for lv from the stage point table, prices the next purchase through
 * StagePointManager.Count_lvUp_Cost and, at max level, has that manager re-pick the visible soul
 * attack menu. LvUp spends stage points, advances lv by the step mode, saves, refreshes and
 * triggers a cloud save.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stage_Stat_SoulAtk : StatManager
{
    public BigInteger total_amount;

    private int base_cost;

    private int increase_cost;

    private int increase_lv;

    public int lvup_cost;

    public Stage_Stat_SoulAtk()
    {
    }

    private void Awake()
    {
        gm = GameManager.instance;
        max_lv = 500;
        base_cost = 500;
        increase_cost = 50;
        increase_lv = 10;
        gm.Language_Changer(gm.ep.ld_stage_point_stat_name, 3, ref item_name);
        Load(0);
        Refresh();
        // Set only after the first Refresh, so loading does not call gm.Count_SoulAtk.
        active_counter = true;
    }

    public override void LvUp()
    {
        // A step that would pass max_lv is refused before anything is spent; in x10 mode lv 495
        // returns because 495 > 490.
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
        // lv indexes the table directly, so rows are needed for every level 0..500.
        total_amount = new BigInteger(gm.ep.data_stage_point[lv].stg_soul_atk);
        menu.txt_head.text = "Lv" + lv + " " + item_name;
        gm.nc.Changer(gm.lm.soulatk_dmg + " +", total_amount, menu.txt_info);
        menu.txt_info.text += "%";
        if (lv < max_lv)
        {
            gm.stage_point_mgr.Count_lvUp_Cost(ref lvup_cost, lv, max_lv, base_cost, increase_cost, increase_lv, menu.txt_cost);
        }

        else
        {
            menu.txt_cost.text = "MAX";
            gm.stage_point_mgr.Count_Stat_UI(ref gm.stage_point_mgr.stat_soulAtk);
        }
        if (active_counter)
        {
            gm.Count_SoulAtk();
        }
        this.CountTotalCost(base_cost, increase_cost, lv, increase_lv);
    }
}
