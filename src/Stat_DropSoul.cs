/*
 * Sells soul-drop levels for gm.rm.rp and publishes lv as gm.drop_soul_lv. Refresh reads the bonus
 * from the rp_dropsoul column, derives amount from it, prices the current gm.ssm.lm batch from
 * rp_dropsoul_cost rows and fills the menu. LvUp calls LvUp_Cheat, then charges the stored cost,
 * adds 1, 10 or 50 levels, saves under savename and refreshes.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Purchasing;
using UnityEngine.Networking;
using Newtonsoft.Json.Linq;
using Keiwando.BigInteger;

[Serializable]
public class Stat_DropSoul : StatManager
{
    public ulong amount_origin;
    public ulong amount;
    public Int32 increase_amount;
    private BigInteger lvup_cost;

    private void Awake()
    {
        gm = GameManager.instance;
        max_lv = 10000;
        increase_amount = 10;
        Load();
        Refresh();
        // Set after the first Refresh; this class's Refresh does not read it.
        active_counter = true;
    }

    public override void Refresh() {
        // Passes lv and the st_drop_soul_2 stat's unlock level to Unlock_Check.
        Unlock_Check(ref lv, ref gm.st_drop_soul_2.unlock_lv, gm.st_drop_soul_2);
        gm.drop_soul_lv = lv;
        amount_origin = gm.ep.data_rp[lv].rp_dropsoul;
        // amount is a tenth of the table value by integer division, so 125 gives 12; the info text
        // shows the undivided amount_origin.
        amount = amount_origin / (ulong)increase_amount;

        // Zeroed so a maxed stat reports no cost.
        lvup_cost = new BigInteger("0");
        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_dropsoul_cost);
                    break;
                case lvup_mod.x10:
                    for (int i = 0; i < 10; i++)
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_cost);
                    break;
                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++)
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_cost);
                    break;
            }
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", amount_origin);
        if (lv >= max_lv)
            menu.txt_cost.text = "MAX";
    }

    public override void LvUp()
    {
        // Runs on every call, before the batch and cost checks.
        LvUp_Cheat();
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
