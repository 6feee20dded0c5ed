/*
 * Sells levels of another attack stat for gm.rm.rp. The bonus comes from the rp_atk_2 column and
 * the cost from rp_atk_5_cost, scaled by the fixed factor increase_cost. Awake loads the level,
 * refreshes, and fills the locker text from the localized name at index 6 plus unlock_lv. Refresh
 * prices the current gm.ssm.lm batch and writes the menu texts. LvUp spends the cost Refresh last
 * stored, adds 1, 10 or 50 levels, saves them and refreshes.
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
public class Stat_Atk_8 : StatManager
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
        // Every table cost is multiplied by this constant in each buy mode, which is why costs are
        // kept as BigInteger.
        increase_cost = new BigInteger("1000000000000000000000000000000000000000000000000000000000");
        Load();
        Refresh();
        active_counter = true;
        gm.Language_Changer(gm.ep.ld_sword_stat_atk_name, 6, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
    }

    public override void Refresh() {
        // Unlock_Check gets this stat's own entry in gm.ssm.stat_atk, picked by stat_num.
        Unlock_Check(ref lv, ref gm.ssm.stat_atk[stat_num].unlock_lv, gm.ssm.stat_atk[stat_num]);
        total_amount = gm.ep.data_rp[lv].rp_atk_2;

        if (active_counter == true)
            gm.Count_Attack_Power();

        // Zeroed so a maxed stat reports no cost; LvUp still blocks on lv < max_lv.
        lvup_cost = new BigInteger("0");
        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_atk_5_cost) * increase_cost;
                    break;
                case lvup_mod.x10:
                    // x10 adds the ten scaled rows lv through lv + 9, so the cost is the factor
                    // times their sum.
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
    }

    public override void LvUp()
    {
        // Refuses a batch that would cross max_lv, for example x10 from lv 9991. After this guard
        // the inner lv + 10 <= max_lv test always passes.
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
