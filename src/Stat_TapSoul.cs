/*
 * Tap soul upgrade paid for in gm.rm.rp. Each level's price comes from the data_rp table, and
 * levels are bought one, ten or fifty at a time according to gm.ssm.lm. On load, any saved level
 * is refunded and reset to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Stat_TapSoul : StatManager
{
    int increase_amount;
    BigInteger lvup_cost;

    void Awake()
    {
        gm = GameManager.instance;

        max_lv = 500;
        increase_amount = 20;

        Load(0);
        Refresh();

        active_counter = true;

        // For example, a saved level of 3 returns the costs of rows 0, 1 and 2 to rp, and then
        // level 0 is saved.
        if (lv > 0)
        {
            BigInteger totalCost = new BigInteger("0");
            for (int i = 0; i < lv; i++)
            {
                totalCost += new BigInteger(gm.ep.data_rp[i].rp_tapsoul_cost);
            }
            gm.rm.rp += totalCost;

            lv = 0;
            PlayerPrefs.SetInt(savename, lv);
            Refresh();
        }
    }

    public override void Refresh()
    {
        gm.tap_soul_lv = lv;

        lvup_cost = new BigInteger("0");

        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_tapsoul_cost);
                    break;

                // Sums rows lv through lv+9. At lv 495 this reads rows up to 504, so the table
                // needs rows past max_lv for the sum to succeed.
                case lvup_mod.x10:

                    for (int i = 0; i < 10; i++)
                    {
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_tapsoul_cost);
                    }
                    break;

                case lvup_mod.x50:

                    for (int i = 0; i < 50; i++)
                    {
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_tapsoul_cost);
                    }
                    break;
            }

            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        // Each level adds increase_amount percent, so level 3 shows +60%.
        menu.txt_info.text = item_info + " +" + increase_amount * lv + "%";

        if (lv >= max_lv)
        {
            menu.txt_cost.text = "MAX";
        }
    }

    public override void LvUp()
    {
        if(gm.ssm.lm == lvup_mod.x50) //강화 50
        {            
            // Bulk steps are refused unless they fit under the cap: x50 needs lv of at most 450
            // and x10 at most 490, so 490 plus 10 lands exactly on 500.
            if(lv > max_lv - 50)
            {
                return;
            }
        }

        if (gm.ssm.lm == lvup_mod.x10) //강화 10
        {
            if (lv > max_lv - 10)
            {
                return;
            }
        }

        if (lv < max_lv && gm.rm.rp >= lvup_cost)
        {
            // Charges the lvup_cost stored by the last Refresh, so the price matches the current
            // mode only if Refresh ran after the mode last changed.
            gm.rm.rp -= lvup_cost;

            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lv++;
                    break;
                case lvup_mod.x10:
                    if(lv + 10 <= max_lv)
                        lv += 10;
                    break;
                case lvup_mod.x50:
                    if (lv + 50 <= max_lv)
                        lv += 50;
                    break;
            }

            PlayerPrefs.SetInt(savename, lv);

            Refresh();
            Buy_Sound();
        }
    }
}
