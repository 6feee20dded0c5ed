/*
 * Runs one attack stat, bought with gm.rm.rp and capped at level 10000. Awake loads the saved
 * level and builds a cost multiplier. Refresh reads the stat's bonus and per-level costs from the
 * gm.ep.data_rp rows for the current level and the x1, x10 or x50 mode. LvUp pays the lvup_cost
 * that the last Refresh stored, advances and saves the level, then refreshes.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stat_Atk_17 : StatManager
{
    public ulong        total_amount;
    public int          increase_amount;

    BigInteger          lvup_cost;
    BigInteger          increase_cost;
    public string       str_unlock;
    public Text         txt_locker;

    // Use this for initialization
    void Awake()
    {
        gm = GameManager.instance;

        max_lv = 10000;
        increase_amount = 10;

        increase_cost = new BigInteger("1");
        // The loop multiplies by ten 317 times, so increase_cost ends as 10^317, and every table
        // cost is scaled by it.
        for(int i = 0; i < 317; i++)
        {
            increase_cost *= 10;
        }

        // Load has to run first so that Refresh prices the saved level. active_counter turns on
        // only afterwards, so this first Refresh skips the attack-power recount.
        Load();

        Refresh();

        active_counter = true;

        // Fills str_unlock by reference with the name at index stat_num - 2. The locker then shows
        // that name above unlock_lv with digit grouping, for example 1500 as 1,500.
        gm.Language_Changer(gm.ep.ld_sword_stat_atk_name, stat_num - 2, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
    }

    /// <summary>
    /// ui 오브젝트에서 제어할 오브젝트를 찾는다
    /// </summary>
    public override void Setting()
    {
        menu.txt_head = obj_ui.transform.GetChild(1).GetComponent<Text>();
        menu.txt_info = obj_ui.transform.GetChild(2).GetComponent<Text>();
        menu.txt_cost = obj_ui.transform.GetChild(3).transform.GetChild(1).GetComponent<Text>();
        obj_locker = obj_ui.transform.GetChild(4).gameObject;
        txt_locker = obj_ui.transform.GetChild(4).transform.GetChild(0).GetComponent<Text>();
    }

    /// <summary>
    /// 정보 갱신
    /// </summary>
    public override void Refresh()
    {
        Unlock_Check(ref lv, ref gm.ssm.stat_atk[stat_num].unlock_lv, gm.ssm.stat_atk[stat_num]);

        // 수치 입력
        total_amount = gm.ep.data_rp[lv].rp_atk_2;
        // This is integer division, so a bonus of 25 gives a stat of 2.
        stat = total_amount / 10;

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
                    // Sums the rows from lv to lv+9. At lv 5 it adds the costs of rows 5 through
                    // 14, each times 10^317.
                    for (int i = 0; i < 10; i++) { lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_atk_5_cost) * increase_cost; }
                    break;

                case lvup_mod.x50:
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

        // Also mirrors the cost to the debug text. At max level this shows the zero set above.
        gm.nc.Changer(null, lvup_cost, gm.dev_mgr.txt_debug);
    }

    /// <summary>
    /// 레벨업
    /// </summary>
    public override void LvUp()
    {
        // Refuses a bulk buy that would pass the cap. For example, x50 at lv 9960 is refused
        // because 9960 > 9950.
        if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50) { return; }
        else if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10) { return; }

        // Uses the lvup_cost from the last Refresh, so Refresh must run after a mode change and
        // before a purchase.
        if (lv < max_lv && gm.rm.rp >= lvup_cost)
        {
            gm.rm.rp -= lvup_cost;

            switch (gm.ssm.lm)
            {
                case lvup_mod.x1: lv++; break;
                case lvup_mod.x10: if (lv + 10 <= max_lv) { lv += 10; } break;
                case lvup_mod.x50: if (lv + 50 <= max_lv) { lv += 50; } break;
            }

            PlayerPrefs.SetInt(savename, lv);

            Refresh();

            Buy_Sound();
        }
    }
}
