/*
 * Runs one attack stat with a 10000-level cap and a 10^410 cost multiplier. Refresh takes the
 * bonus and per-level costs from gm.ep.data_rp for the current level and mode, and shows either
 * the summed cost or "MAX". LvUp deducts the cost the last Refresh stored from gm.rm.rp, raises
 * and saves the level, and refreshes again.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stat_Atk_20 : StatManager
{
    public ulong        total_amount;
    public int          increase_amount;

    public BigInteger          lvup_cost;
    public BigInteger          increase_cost;
    public string       str_unlock;
    public Text         txt_locker;

    // Use this for initialization
    void Awake()
    {
        gm = GameManager.instance;

        max_lv = 10000;
        increase_amount = 10;

        increase_cost = new BigInteger("1");
        // Ten is multiplied in 410 times, so increase_cost ends at 10^410.
        for(int i = 0; i < 410; i++)
        {
            increase_cost *= 10;
        }
        // Load comes before Refresh so the saved level is priced, and the recount flag is enabled
        // only after that first Refresh.
        Load();

        Refresh();

        active_counter = true;

        // Sets str_unlock by reference from index stat_num - 2, then shows it above unlock_lv with
        // grouped digits.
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
        // When lastStat is true, the unlock check is skipped entirely.
        if (!lastStat)
        {
            Unlock_Check(ref lv, ref gm.ssm.stat_atk[stat_num].unlock_lv, gm.ssm.stat_atk[stat_num]);
        }

        // 수치 입력
        total_amount = gm.ep.data_rp[lv].rp_atk_2;
        // Integer division: a bonus of 42 becomes a stat of 4.
        stat = total_amount / 10;

        if (active_counter) { gm.Count_Attack_Power(); }

        // 비용 계산
        if (lv < max_lv)
        {
            // The cost is reset only below the cap. At max level the else branch shows "MAX" and
            // leaves lvup_cost untouched.
            lvup_cost = new BigInteger("0");
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_atk_5_cost) * increase_cost;
                    break;

                case lvup_mod.x10:
                    // Ten rows, lv through lv+9, are summed. At lv 20 these are rows 20 through
                    // 29, each times 10^410.
                    for (int i = 0; i < 10; i++) { lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_atk_5_cost) * increase_cost; }
                    break;

                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++) { lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_atk_5_cost) * increase_cost; }
                    break;
            }
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }

        else
        {
            menu.txt_cost.text = "MAX";
        }

        menu.txt_head.text = string.Format("Lv {0} {1}", lv, item_name);
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", total_amount);
    }

    /// <summary>
    /// 레벨업
    /// </summary>
    public override void LvUp()
    {
        // Rejects a bulk buy that would pass 10000. For example, x10 at lv 9991 returns because
        // 9991 > 9990.
        if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50) { return; }
        else if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10) { return; }

        // Checked against the lvup_cost from the previous Refresh, so Refresh must follow a mode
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

            // Persists the level under savename. Refresh then prices the next purchase.
            PlayerPrefs.SetInt(savename, lv);

            Refresh();

            Buy_Sound();
        }
    }
}
