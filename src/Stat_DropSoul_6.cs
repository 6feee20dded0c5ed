/*
 * Same upgrade row as the other soul-drop stats, but with a larger increase_cost. Its Refresh
 * checks unlock against st_drop_soul_7. Awake loads the level, calls Refresh, and writes the
 * locker caption using language entry 4. LvUp depends on the lvup_cost that the latest Refresh
 * computed for the current gm.ssm.lm mode. It deducts from gm.rm.rp, then saves and refreshes.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Stat_DropSoul_6 : StatManager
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

        // A ten-power multiplier stored as a BigInteger string. Every per-level cost of this row
        // is multiplied by it.
        increase_cost = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000");

        // Loading comes first, since Refresh reads data_rp[lv].
        Load(0);
        Refresh();

        gm.Language_Changer(gm.ep.ld_sword_stat_dropsoul_name, 4, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
        active_counter = true;
    }

    public override void Refresh()
    {
        // By reference, so Unlock_Check can update this row's level and the next row's unlock_lv.
        Unlock_Check(ref lv, ref gm.st_drop_soul_7.unlock_lv, gm.st_drop_soul_7);
        amount_origin = gm.ep.data_rp[lv].rp_dropsoul_2;
        amount = amount_origin / (ulong)increase_amount;

        // Reset to zero each time, so the x10 and x50 branches start their sums from nothing.
        lvup_cost = new BigInteger("0");
        if (lv < max_lv)
        {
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
                    for (int i = 0; i < 50; i++)
                    {
                        // With lv at 100, this adds data_rp[100] through data_rp[149], each times
                        // increase_cost.
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
                    }
                    break;
            }
            // gm.nc.Changer writes the BigInteger cost into the cost label.
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", amount_origin);

        if (lv >= max_lv)
        {
            // At the cap, "MAX" overwrites the cost label that was written above.
            menu.txt_cost.text = "MAX";
        }
    }

    public override void LvUp()
    {
        LvUp_Cheat();
        // At lv 9960 with max_lv 10000, the x50 check returns here: 9960 is greater than 9950.
        if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50) return;
        if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10) return;

        if (lv < max_lv && gm.rm.rp >= lvup_cost)
        {
            // The cost is taken before the level changes, and the switch below then advances the
            // level by the mode's step.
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
            PlayerPrefs.SetInt(savename, lv);

            Refresh();
            Buy_Sound();
        }
    }
}
