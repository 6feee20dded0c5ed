/*
 * Soul-drop upgrade row whose cost multiplier is one step above Stat_DropSoul_6. It passes
 * st_drop_soul_8 to the unlock check and uses language entry 5 for the locker caption. Awake loads
 * the level, runs Refresh, then sets active_counter. LvUp reads the lvup_cost that Refresh cached
 * for the current gm.ssm.lm. After a purchase it saves the level, refreshes and plays the buy
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Stat_DropSoul_7 : StatManager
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

        // BigInteger multiplier built from its decimal digit string; it is too large for any
        // fixed-width integer.
        increase_cost = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");

        // Refresh indexes data_rp[lv], so the level must be loaded before it runs.
        Load(0);
        Refresh();

        gm.Language_Changer(gm.ep.ld_sword_stat_dropsoul_name, 5, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
        active_counter = true;
    }

    public override void Refresh()
    {
        // Both levels are passed by reference, so this row's level and st_drop_soul_8's unlock
        // level can change here.
        Unlock_Check(ref lv, ref gm.st_drop_soul_8.unlock_lv, gm.st_drop_soul_8);
        amount_origin = gm.ep.data_rp[lv].rp_dropsoul_2;
        // integer division, e.g. 123 / 10 = 12.
        amount = amount_origin / (ulong)increase_amount;

        lvup_cost = new BigInteger("0");
        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    // Single step: the cost of the current level alone, times increase_cost.
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_dropsoul_2_cost) * increase_cost;
                    break;
                case lvup_mod.x10:
                    for (int i = 0; i < 10; i++)
                    {
                        // Sums ten consecutive table rows starting at the current level.
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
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
        // The info line shows amount_origin with thousand separators and a percent sign.
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", amount_origin);

        if (lv >= max_lv)
        {
            menu.txt_cost.text = "MAX";
        }
    }

    public override void LvUp()
    {
        LvUp_Cheat();
        if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50) return;
        // Rejects an x10 buy when fewer than ten levels remain.
        if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10) return;

        // Compares against the cached lvup_cost, which is the batch total when x10 or x50 is
        // active.
        if (lv < max_lv && gm.rm.rp >= lvup_cost)
        {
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
            // Saving happens before Refresh, so the stored level and the displayed level match.
            PlayerPrefs.SetInt(savename, lv);

            Refresh();
            Buy_Sound();
        }
    }
}
