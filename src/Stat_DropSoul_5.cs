/*
 * Drives one soul-drop upgrade row. Awake loads the saved level, runs Refresh for the cost and
 * texts, then fills the locker caption. LvUp spends gm.rm.rp and raises the level by 1, 10 or 50
 * depending on gm.ssm.lm. LvUp compares the balance against the lvup_cost that Refresh last
 * stored, so Refresh must run after any level or mode change. Each cost is a gm.ep.data_rp table
 * cost multiplied by increase_cost and held as a BigInteger.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Stat_DropSoul_5 : StatManager
{
    public ulong amount_origin;
    public ulong amount;
    public int increase_amount;
    BigInteger lvup_cost;
    BigInteger increase_cost;
    [HideInInspector]
    public string str_unlock;
    public Text txt_locker;

    void Awake()
    {
        gm = GameManager.instance;
        max_lv = 10000;
        increase_amount = 10;

        // A power of ten written as a string, because it is far beyond any built-in integer type;
        // it scales every table cost this row charges.
        increase_cost = new BigInteger("1000000000000000000000000000000000000000000000000000000");

        // The level must be loaded before Refresh, because Refresh indexes gm.ep.data_rp by lv.
        Load(0);
        Refresh();

        gm.Language_Changer(gm.ep.ld_sword_stat_dropsoul_name, 3, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
        active_counter = true;
    }

    public override void Refresh()
    {
        // Passed by reference, so Unlock_Check may rewrite this level and the st_drop_soul_6
        // unlock level.
        Unlock_Check(ref lv, ref gm.st_drop_soul_6.unlock_lv, gm.st_drop_soul_6);
        amount_origin = gm.ep.data_rp[lv].rp_dropsoul_2;
        // Integer division drops the remainder: an amount_origin of 57 gives 5.
        amount = amount_origin / (ulong)increase_amount;

        lvup_cost = new BigInteger("0");
        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_dropsoul_2_cost) * increase_cost;
                    break;
                case lvup_mod.x10:
                    // Batch cost is the sum of the next ten per-level costs, from data_rp[lv] to
                    // data_rp[lv+9].
                    for (int i = 0; i < 10; i++)
                    {
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv+i].rp_dropsoul_2_cost) * increase_cost;
                    }
                    break;
                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++)
                    {
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
                    }
                    break;
            }
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        // The shown bonus is amount_origin, not the divided amount.
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", amount_origin);

        if (lv >= max_lv)
        {
            menu.txt_cost.text = "MAX";
        }
    }

    public override void LvUp()
    {
        LvUp_Cheat();
        // Batch buys that would pass max_lv are refused before any currency is taken.
        if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50) return;
        if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10) return;

        if (lv < max_lv && gm.rm.rp >= lvup_cost)
        {
            gm.rm.rp -= lvup_cost;

            switch (gm.ssm.lm)
            {
                case lvup_mod.x1: lv++;
                    break;
                case lvup_mod.x10: if (lv + 10 <= max_lv) lv += 10;
                    break;
                case lvup_mod.x50: if (lv + 50 <= max_lv) lv += 50;
                    break;
            }
            // The level is saved under savename at once, so it survives a restart.
            PlayerPrefs.SetInt(savename, lv);

            Refresh();
            Buy_Sound();
        }
    }
}
