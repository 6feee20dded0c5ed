/*
 * Soul-drop upgrade row that finds its neighbour through stat_num instead of a named field. It
 * reads gm.ssm.stat_drop_soul[stat_num] for the unlock check and uses language entry stat_num - 2
 * for the locker caption. Awake loads the level, calls Refresh, and builds the caption. Refresh
 * caches the cost for the current gm.ssm.lm mode. LvUp spends that cached amount from gm.rm.rp and
 * raises lv by the mode's step.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Stat_DropSoul_8 : StatManager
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

        // Multiplier for this row's table costs, given as a decimal string because it exceeds
        // fixed-width integer range.
        increase_cost = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");

        Load(0);
        Refresh();

        // Index comes from stat_num; with stat_num 10, entry 8 is used.
        gm.Language_Changer(gm.ep.ld_sword_stat_dropsoul_name, stat_num - 2, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
        active_counter = true;
    }

    public override void Refresh()
    {
        // The row is chosen by stat_num in gm.ssm.stat_drop_soul. Its unlock_lv goes by reference,
        // together with this row's lv.
        Unlock_Check(ref lv, ref gm.ssm.stat_drop_soul[stat_num].unlock_lv, gm.ssm.stat_drop_soul[stat_num]);
        amount_origin = gm.ep.data_rp[lv].rp_dropsoul_2;
        // Integer division by increase_amount (10) discards the remainder.
        amount = amount_origin / (ulong)increase_amount;

        lvup_cost = new BigInteger("0");
        if (lv < max_lv)
        {
            // Only the three listed modes set a cost; any other mode value leaves lvup_cost at
            // zero.
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_dropsoul_2_cost) * increase_cost;
                    break;
                case lvup_mod.x10:
                    for (int i = 0; i < 10; i++)
                    {
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
                    }
                    break;
                case lvup_mod.x50:
                    // Sums fifty rows, from data_rp[lv] to data_rp[lv+49].
                    for (int i = 0; i < 50; i++)
                    {
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
                    }
                    break;
            }
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", amount_origin);

        // The cap check runs after the label has been written, so "MAX" replaces any cost text.
        if (lv >= max_lv)
        {
            menu.txt_cost.text = "MAX";
        }
    }

    public override void LvUp()
    {
        LvUp_Cheat();
        // x50 needs at least fifty levels left; lv 9951 with max_lv 10000 returns here.
        if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50) return;
        if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10) return;

        if (lv < max_lv && gm.rm.rp >= lvup_cost)
        {
            // BigInteger subtraction; the check above guarantees the balance covers the cost.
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
            // PlayerPrefs keeps the new level under savename.
            PlayerPrefs.SetInt(savename, lv);

            Refresh();
            Buy_Sound();
        }
    }
}
