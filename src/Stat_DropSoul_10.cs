/*
 * Sells levels of a soul-drop stat chosen by stat_num. It pays gm.rm.rp at rp_dropsoul_2_cost
 * times a fixed large factor and shows the rp_dropsoul_2 bonus. Setting binds the menu texts and
 * the locker to children of obj_ui by index. Awake labels the locker with the localized name at
 * stat_num - 2 plus unlock_lv. Refresh prices the gm.ssm.lm batch and fills the menu. LvUp calls
 * LvUp_Cheat, spends the stored cost, adds levels, saves under savename and refreshes.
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
public class Stat_DropSoul_10 : StatManager
{
    public ulong amount_origin;
    public ulong amount;
    public Int32 increase_amount;

    BigInteger lvup_cost;
    BigInteger increase_cost;

    /// <summary>
    /// Filled at runtime by Language_Changer in Awake and hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public string str_unlock;
    public Text txt_locker;

    private void Awake()
    {
        gm = GameManager.instance;
        max_lv = 10000;
        increase_amount = 10;
        // Every table cost is multiplied by this constant in each buy mode.
        increase_cost = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
        Load();
        Refresh();
        gm.Language_Changer(gm.ep.ld_sword_stat_dropsoul_name, stat_num - 2, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
        active_counter = true;
    }

    public override void Setting()
    {
        // Assumes obj_ui's child order: child 1 is the head, child 2 the info, child 3's child 1
        // the cost, and child 4 the locker with its label at child 0.
        menu.txt_head = obj_ui.transform.GetChild(1).GetComponent<Text>();
        menu.txt_info = obj_ui.transform.GetChild(2).GetComponent<Text>();
        menu.txt_cost = obj_ui.transform.GetChild(3).transform.GetChild(1).GetComponent<Text>();
        obj_locker = obj_ui.transform.GetChild(4).gameObject;
        txt_locker = obj_ui.transform.GetChild(4).transform.GetChild(0).GetComponent<Text>();
    }

    public override void Refresh() {
        // Checks this stat's own entry in gm.ssm.stat_drop_soul, chosen by stat_num.
        Unlock_Check(ref lv, ref gm.ssm.stat_drop_soul[stat_num].unlock_lv, gm.ssm.stat_drop_soul[stat_num]);
        amount_origin = gm.ep.data_rp[lv].rp_dropsoul_2;
        // An integer tenth of the table value; the info text shows amount_origin itself.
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
                    // x10 sums rows lv to lv + 9, each scaled by increase_cost.
                    for (int i = 0; i < 10; i++)
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
                    break;
                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++)
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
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
        LvUp_Cheat();
        // With max_lv 10000, x50 is refused from lv 9951 and x10 from lv 9991, so the inner range
        // checks always pass.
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
