/*
 * Sells levels of an attack stat for gm.rm.rp and shows its bonus in the menu. Awake loads the
 * saved level and runs Refresh. Refresh reads the bonus and per-level costs from gm.ep.data_rp,
 * sums the cost for the current gm.ssm.lm mode and writes the menu texts. LvUp charges the cost
 * that the latest Refresh stored, raises lv by 1, 10 or 50, saves it under savename and refreshes
 * again. Refresh must therefore run after any mode change and before LvUp.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Purchasing;
using UnityEngine.Networking;
using Newtonsoft.Json.Linq;
using Keiwando.BigInteger;

[Serializable]
public class Stat_AtkMult : StatManager
{
    public ulong total_amount;
    public Int32 increase_amount;
    private BigInteger lvup_cost;
    public string str_unlock;
    public Text txt_locker;

    private void Awake()
    {
        gm = GameManager.instance;
        max_lv = 10000;
        increase_amount = 10;
        Load();
        Refresh();
        // Set only after the first Refresh, so the initial load does not trigger
        // gm.Count_Attack_Power.
        active_counter = true;
        gm.Language_Changer(gm.ep.ld_sword_stat_atk_name, 0, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
    }

    public override void Refresh() {
        Unlock_Check(ref lv, ref gm.st_atk_3.unlock_lv, gm.st_atk_3);
        total_amount = gm.ep.data_rp[lv].rp_atk_2;

        if (active_counter == true)
            gm.Count_Attack_Power();

        // Reset to zero so that at max_lv the stored cost is zero; LvUp still refuses, because it
        // checks lv < max_lv.
        lvup_cost = new BigInteger("0");
        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_atk_2_cost);
                    break;
                case lvup_mod.x10:
                    // Sums ten consecutive rows: at lv 100 the cost is the total of entries 100
                    // through 109.
                    for (int i = 0; i < 10; i++)
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_atk_2_cost);
                    break;
                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++)
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_atk_2_cost);
                    break;
            }
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", total_amount);
        if (lv >= max_lv)
            menu.txt_cost.text = "MAX";
    }

    public override void LvUp()
    {
        // Blocks batch buys that would pass max_lv. With max_lv 10000, x50 is refused from lv 9951
        // on, so the later lv + 50 <= max_lv check always holds.
        if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50)
            return;
        if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10)
            return;

        if (lv < max_lv && gm.rm.rp >= lvup_cost)
        {
            gm.rm.rp -= lvup_cost;
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lv++;
                    break;
                case lvup_mod.x10:
                    if (lv + 10 <= max_lv)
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
