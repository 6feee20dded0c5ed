/*
 * Sells levels of an attack stat configured per instance. stat_num picks the save key, the
 * gm.ssm.stat_atk entry and the localized name, and increaseCostLength sets the cost factor.
 * Setting must run before Refresh, because it builds savename and increase_cost, loads lv and
 * binds the menu texts. Refresh sets the bonus and stat, prices the gm.ssm.lm batch and fills the
 * menu. LvUp spends the stored cost, adds levels, saves and refreshes.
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
public class Stat_Blade : StatManager
{
    public ulong total_amount;
    private BigInteger lvup_cost;
    private BigInteger increase_cost;
    public Int32 increaseCostLength;
    public string str_unlock;
    public Text txt_locker;

    /// <summary>
    /// Reads GameManager.instance on every access, so Setting can use it without an earlier Awake
    /// assignment.
    /// </summary>
    GameManager gm
    {
        get
        {
            return GameManager.instance;
        }
    }

    public override void Setting()
    {
        // For example, stat_num 12 gives the key stat_atk_12_lv.
        savename = string.Format("stat_atk_{0}_lv", stat_num);
        // Builds a power of ten: increaseCostLength 3 gives 1 followed by three zeros, which is
        // 1000.
        increase_cost = new BigInteger(string.Format("1{0}",new string('0', increaseCostLength)));
        lv = gm.Load_Int_v3(savename, 0);
        if (obj_ui != null)
        {
            menu.txt_head = obj_ui.transform.GetChild(1).GetComponent<Text>();
            menu.txt_info = obj_ui.transform.GetChild(2).GetComponent<Text>();
            menu.txt_cost = obj_ui.transform.GetChild(3).transform.GetChild(1).GetComponent<Text>();

            obj_locker = obj_ui.transform.GetChild(4).gameObject;
            txt_locker = obj_ui.transform.GetChild(4).transform.GetChild(0).GetComponent<Text>();
        }
        // txt_locker is used here even when obj_ui is null, so in that case it must already be
        // set.
        gm.Language_Changer(gm.ep.ld_sword_stat_atk_name, stat_num - 2, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
    }

    public override void Refresh()
    {
        // A stat flagged lastStat skips Unlock_Check.
        if(!lastStat)
            Unlock_Check(ref lv, ref gm.ssm.stat_atk[stat_num].unlock_lv, gm.ssm.stat_atk[stat_num]);
        total_amount = gm.ep.data_rp[lv].rp_atk_2;
        // Uses integer division: a total_amount of 255 gives a stat of 25.
        stat = total_amount / 10;

        if (active_counter == true)
            gm.Count_Attack_Power();

        // At max_lv, lvup_cost keeps its previous value, but LvUp blocks on lv < max_lv anyway.
        if (lv < max_lv)
        {
            lvup_cost = new BigInteger("0");
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_atk_5_cost) * increase_cost;
                    break;
                case lvup_mod.x10:
                    for (int i = 0; i < 10; i++)
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_atk_5_cost) * increase_cost;
                    break;
                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++)
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_atk_5_cost) * increase_cost;
                    break;
            }
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }
        else
            menu.txt_cost.text = "MAX";

        menu.txt_head.text = string.Format("Lv {0} {1}", lv, item_name);
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", total_amount);
    }

    public override void LvUp()
    {
        // Refuses batches that would cross max_lv, so the inner range checks below always pass.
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
