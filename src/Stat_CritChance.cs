/*
 * Sells up to 50 critical-chance levels for gm.rm.rp, publishes lv as gm.crit_chance_lv and
 * recalculates the critical chance through gm. Refresh prices the current gm.ssm.lm batch from
 * rp_crit_cost rows and fills the menu. LvUp charges the stored cost, adds 1, 10 or 50 levels,
 * saves under savename and refreshes.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Purchasing;
using UnityEngine.Networking;
using Newtonsoft.Json.Linq;
using Keiwando.BigInteger;

[Serializable]
public class Stat_CritChance : StatManager
{
    public float crit_lv_amount;
    private string lvup_cost_name;
    private BigInteger lvup_cost;

    private void Awake()
    {
        gm = GameManager.instance;
        crit_lv_amount = 0.5f;
        max_lv = 50;
        Load();
        Refresh();
        // Set after the first Refresh, so the initial load does not call gm.Count_Critical_Chance.
        active_counter = true;
    }

    public override void Refresh() {
        gm.crit_chance_lv = lv;
        if (active_counter == true)
            gm.Count_Critical_Chance();

        // Zeroed so a maxed stat shows no cost.
        lvup_cost = new BigInteger("0");
        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_crit_cost);
                    break;
                case lvup_mod.x10:
                    for (int i = 0; i < 10; i++)
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_crit_cost);
                    break;
                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++)
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_crit_cost);
                    break;
            }
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        // Shows 0.5% per level; for example, lv 50 gives +25%.
        menu.txt_info.text = item_info + " +" + crit_lv_amount * lv + "%";
        if (lv >= max_lv)
            menu.txt_cost.text = "MAX";
    }

    public override void LvUp()
    {
        // With max_lv 50, x50 works only from lv 0 and x10 only up to lv 40. Beyond that the buy
        // is refused rather than capped.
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
