/*
 * Soul-attack upgrade, capped at 10000 and paid in gm.rm.rp. Refresh starts repeat_count at the
 * level and scales it by a bounty badge stat and a helper skill. It calls gm.Count_SoulAtk once
 * active_counter is set, caches the batch cost and redraws. Costs come straight from
 * data_rp[].rp_soulatk_cost with no extra multiplier. Refresh borrows gm.nc.txt_nc_result as a
 * scratch label to format the bonus.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Stat_SoulAtkMult : StatManager
{
    public BigInteger repeat_count;
    public int total_amount;
    public int increase_amount;
    BigInteger lvup_cost;

    void Awake()
    {
        gm = GameManager.instance;
        max_lv = 10000;
        increase_amount = 10;
        repeat_count = new BigInteger("0");

        // Refresh reads data_rp[lv], so the load must come first.
        Load(0);
        Refresh();
        // Set after the first Refresh, so that call skips gm.Count_SoulAtk.
        active_counter = true;
    }

    public override void Refresh()
    {
        repeat_count = new BigInteger("0");
        repeat_count = lv;

        if (gm.bhm.store.badge[2].badge_lv > 0)
        {
            // With lv 30 and a badge stat of 2, repeat_count becomes 60.
            repeat_count *= gm.ep.data_bounty[gm.bhm.store.badge[2].badge_lv].bounty_badge_stat_2;
        }

        if (gm.range_helper_mgr.helper[2].grade > 0)
        {
            // BigInteger integer division: 60 * (100 + 25) / 100 gives 75.
            repeat_count = repeat_count * (100 + gm.range_helper_mgr.helper[2].global_skill) / 100;
        }

        if (active_counter) gm.Count_SoulAtk();

        lvup_cost = new BigInteger("0");

        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_soulatk_cost);
                    break;
                case lvup_mod.x10:
                    for (int i = 0; i < 10; i++)
                    {
                        // Ten-level batch: the raw costs of levels lv to lv+9.
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_soulatk_cost);
                    }
                    break;
                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++)
                    {
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_soulatk_cost);
                    }
                    break;
            }
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }
        menu.txt_head.text = "Lv " + lv + " " + item_name;
        // Formats increase_amount * repeat_count into the shared result label: 10 * 75 shows 750.
        gm.nc.Changer(null, increase_amount * repeat_count, gm.nc.txt_nc_result);
        // Copies the formatted text from the shared label into the info line.
        menu.txt_info.text = string.Format(item_info + " +{0}%", gm.nc.txt_nc_result.text);

        if (lv >= max_lv)
        {
            menu.txt_cost.text = "MAX";
        }
    }

    public override void LvUp()
    {
        // Batch buys that would pass max_lv return before anything is spent.
        if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50) return;
        if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10) return;

        if (lv < max_lv && gm.rm.rp >= lvup_cost)
        {
            // The deduction uses the cost Refresh cached for the current mode.
            gm.rm.rp -= lvup_cost;

            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lv++;
                    break;
                case lvup_mod.x10:
                    if (lv + 10 <= max_lv) lv += 10;
                    break;
                case lvup_mod.x50:
                    if (lv + 50 <= max_lv) lv += 50;
                    break;
            }
            // The level is saved before Refresh recounts and redraws.
            PlayerPrefs.SetInt(savename, lv);

            Refresh();
            Buy_Sound();
        }
    }

}
