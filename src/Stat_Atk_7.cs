/*
 * Runs an attack stat with a 10000-level cap whose rp_atk_5_cost entries are scaled by a large
 * power-of-ten literal. Refresh reads the bonus from rp_atk_2, checks the unlock against
 * gm.st_atk_8, and totals the scaled costs for the x1, x10 or x50 mode. LvUp spends that total
 * from gm.rm.rp, then advances, saves and refreshes the level.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stat_Atk_7 : StatManager
{
    public ulong        total_amount;
    public int          increase_amount;

    BigInteger          lvup_cost;
    BigInteger          increase_cost;
    public string         str_unlock;
    public Text         txt_locker;


    // Use this for initialization
    void Awake()
    {
        gm = GameManager.instance;

        max_lv = 10000;
        increase_amount = 10;

        // This literal, a one followed by zeros, scales every table cost.
        increase_cost = new BigInteger("100000000000000000000000000000000000");

        // Load must come before Refresh. The recount flag turns on only after the first Refresh.
        Load();

        Refresh();

        active_counter = true;

        // Index 5 picks the locker name, which is shown above unlock_lv with grouped digits.
        gm.Language_Changer(gm.ep.ld_sword_stat_atk_name, 5, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
    }

    /// <summary>
    /// 정보 갱신
    /// </summary>
    public override void Refresh()
    {
        // Passes lv and gm.st_atk_8's unlock_lv by reference, so either one may be updated.
        Unlock_Check(ref lv, ref gm.st_atk_8.unlock_lv, gm.st_atk_8);

        // 수치 입력
        total_amount = gm.ep.data_rp[lv].rp_atk_2;

        if (active_counter) { gm.Count_Attack_Power(); }

        // 비용 계산
        lvup_cost = new BigInteger("0");
        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_atk_5_cost) * increase_cost;
                    break;

                case lvup_mod.x10:
                    for (int i = 0; i < 10; i++) { lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_atk_5_cost) * increase_cost; }
                    break;

                case lvup_mod.x50:
                    // Adds fifty scaled rows, lv through lv+49. At lv 50 these are rows 50 through
                    // 99.
                    for (int i = 0; i < 50; i++) { lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_atk_5_cost) * increase_cost; }
                    break;
            }

            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", total_amount);

        if (lv >= max_lv)
        {
            menu.txt_cost.text = "MAX";
        }
    }

    /// <summary>
    /// 레벨업
    /// </summary>
    public override void LvUp()
    {
        // Refuses a bulk step that would pass the cap. For example, x10 at lv 9995 is refused
        // because 9995 > 9990.
        if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50) { return; }
        else if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10) { return; }

        // Checked against the lvup_cost from the last Refresh, so Refresh has to follow a mode
        // switch.
        if (lv < max_lv && gm.rm.rp >= lvup_cost)
        {
            gm.rm.rp -= lvup_cost;

            switch (gm.ssm.lm)
            {
                case lvup_mod.x1: lv++; break;
                case lvup_mod.x10: if (lv + 10 <= max_lv) { lv += 10; } break;
                case lvup_mod.x50: if (lv + 50 <= max_lv) { lv += 50; } break;
            }

            // Stores the level under savename before Refresh reprices it.
            PlayerPrefs.SetInt(savename, lv);

            Refresh();

            Buy_Sound();
        }
    }
}
