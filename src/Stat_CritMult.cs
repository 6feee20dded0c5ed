/*
 * Sells critical-multiplier levels for gm.rm.rp and turns the level into gm.crit_mult_lv, then
 * recalculates critical damage for normal and dash attacks. Refresh scales the level by an owned
 * bounty badge and a ranged helper's skill, prices the current gm.ssm.lm batch from
 * rp_critmult_cost rows and fills the menu. LvUp charges the stored cost, adds levels, saves and
 * refreshes.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Purchasing;
using UnityEngine.Networking;
using Newtonsoft.Json.Linq;
using Keiwando.BigInteger;

[Serializable]
public class Stat_CritMult : StatManager
{
    private int increase_amount;
    private BigInteger lvup_cost;

    private void Awake()
    {
        gm = GameManager.instance;
        max_lv = 10000;
        increase_amount = 10;
        // Zeroed before Load, so gm.crit_mult_lv holds a defined value until the first Refresh.
        gm.crit_mult_lv = new BigInteger("0");
        Load();
        Refresh();
        active_counter = true;
    }

    public override void Refresh() {
        gm.crit_mult_lv = new BigInteger("0");
        gm.crit_mult_lv = (BigInteger)lv;
        // Badge and helper apply in sequence. Lv 200 with a badge stat of 3 gives 600;
        // global_skill 15 then gives 600 * 115 / 100 = 690, truncated by integer division.
        if (gm.bhm.store.badge[1].badge_lv > 0)
            gm.crit_mult_lv *= (BigInteger)gm.ep.data_bounty[gm.bhm.store.badge[1].badge_lv].bounty_badge_stat_1;

        if (gm.range_helper_mgr.helper[3].grade > 0)
            gm.crit_mult_lv = gm.crit_mult_lv * (100 + gm.range_helper_mgr.helper[3].global_skill) / 100;

        if (active_counter == true)
        {
            // Rebuilds both the normal and the dash critical damage, buffed and unbuffed, from the
            // new multiplier.
            gm.Count_Critical_Damage(gm.Attack_power, ref gm.player_crit_dmg, ref gm.non_buffed_crit_dmg);
            gm.Count_Critical_Damage(gm.dash_attack_power, ref gm.dash_crit_dmg, ref gm.non_buffed_dash_crit_dmg);
        }

        lvup_cost = new BigInteger("0");
        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_critmult_cost);
                    break;
                case lvup_mod.x10:
                    for (int i = 0; i < 10; i++)
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_critmult_cost);
                    break;
                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++)
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_critmult_cost);
                    break;
            }
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        // Uses gm.nc.txt_nc_result as scratch text to format ten times the multiplier, so 690
        // becomes 6900, then copies that text into the info line.
        gm.nc.Changer(null, (BigInteger)increase_amount * gm.crit_mult_lv, gm.nc.txt_nc_result);
        menu.txt_info.text = string.Format(item_info + " +{0}%",gm.nc.txt_nc_result.text);

        if (lv >= max_lv)
            menu.txt_cost.text = "MAX";
    }

    public override void LvUp()
    {
        // Refuses batches that would pass max_lv instead of capping them.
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
