/*
 * Sells levels of an attack stat located through stat_num. It pays gm.rm.rp at rp_atk_5_cost times
 * a fixed large factor and shows the rp_atk_2 bonus. Setting binds the menu texts and the locker
 * to children of obj_ui by index, and the locker label takes the localized name at stat_num - 2.
 * Refresh prices the batch chosen by gm.ssm.lm, updates the menu and also mirrors the cost to
 * gm.dev_mgr.txt_debug. LvUp spends the stored cost, adds levels, saves under savename and
 * refreshes.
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
public class Stat_Atk_9 : StatManager
{
    public ulong total_amount;
    public Int32 increase_amount;
    private BigInteger lvup_cost;
    private BigInteger increase_cost;
    public string str_unlock;
    public Text txt_locker;

    private void Awake()
    {
        gm = GameManager.instance;
        max_lv = 10000;
        increase_amount = 10;
        increase_cost = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000");
        Load();
        // Runs before active_counter is set, so the first pass does not call
        // gm.Count_Attack_Power.
        Refresh();
        active_counter = true;
        gm.Language_Changer(gm.ep.ld_sword_stat_atk_name, stat_num - 2, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
    }

    public override void Setting()
    {
        // Relies on obj_ui's child layout: child 1 is the head, child 2 the info, child 3's child
        // 1 the cost, and child 4 the locker with its label as child 0.
        menu.txt_head = obj_ui.transform.GetChild(1).GetComponent<Text>();
        menu.txt_info = obj_ui.transform.GetChild(2).GetComponent<Text>();
        menu.txt_cost = obj_ui.transform.GetChild(3).transform.GetChild(1).GetComponent<Text>();
        obj_locker = obj_ui.transform.GetChild(4).gameObject;
        txt_locker = obj_ui.transform.GetChild(4).transform.GetChild(0).GetComponent<Text>();
    }

    public override void Refresh() {
        Unlock_Check(ref lv, ref gm.ssm.stat_atk[stat_num].unlock_lv, gm.ssm.stat_atk[stat_num]);
        total_amount = gm.ep.data_rp[lv].rp_atk_2;

        if (active_counter == true)
            gm.Count_Attack_Power();

        // Reset on every call so a maxed stat reports a zero cost instead of the previous one.
        lvup_cost = new BigInteger("0");
        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_atk_5_cost) * increase_cost;
                    break;
                case lvup_mod.x10:
                    // Sums the scaled costs of rows lv to lv + 9; the x50 loop does the same for
                    // 50 rows.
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

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", total_amount);
        if (lv >= max_lv)
            menu.txt_cost.text = "MAX";

        // Runs on every Refresh, including at max_lv, where it shows zero.
        gm.nc.Changer(null, lvup_cost, gm.dev_mgr.txt_debug);
    }

    public override void LvUp()
    {
        // With max_lv 10000 an x50 buy is refused from lv 9951, so lv + 50 stays within max_lv
        // below.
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
