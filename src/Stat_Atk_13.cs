/*
 * Runs one upgrade row for an attack stat. Awake builds the cost multiplier, loads the saved level
 * and draws the row. Refresh takes the level's bonus and price from gm.ep.data_rp. LvUp spends
 * gm.rm.rp to add 1, 10 or 50 levels, chosen by gm.ssm.lm. LvUp charges the lvup_cost from the
 * last Refresh, so Refresh must run after any level or mode change.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Keiwando.BigInteger;

public class Stat_Atk_13 : StatManager      // 추가 공격력 증가 레벨 별 증가량
{
    public ulong total_amount;       // 총 증가량
    public int increase_amount;      // 증가량

    BigInteger lvup_cost;           // 레벨업 비용
    BigInteger increase_cost;       // 고유 비용

    public string str_unlock;
    public Text txt_locker;

    void Awake()
    {
        gm = GameManager.instance;

        max_lv = 10000;

        increase_amount = 10;

        // Starts at 1 and is multiplied by ten 193 times, so increase_cost ends at 10^193.
        increase_cost = new BigInteger("1");
        for (int i = 0; i < 193; i++)
            increase_cost *= 10;

        // Load runs first so Refresh prices the saved level. active_counter is set afterwards, so
        // this Refresh skips Count_Attack_Power unless it was already true.
        Load(0);
        Refresh();
        active_counter = true;

        gm.Language_Changer(gm.ep.ld_sword_stat_atk_name, stat_num - 2, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
    }

    public override void Setting()
    {
        menu.txt_head = obj_ui.transform.GetChild(1).GetComponent<Text>();
        menu.txt_info = obj_ui.transform.GetChild(2).GetComponent<Text>();
        menu.txt_cost = obj_ui.transform.GetChild(3).transform.GetChild(1).GetComponent<Text>();

        obj_locker = obj_ui.transform.GetChild(4).gameObject;
        txt_locker = obj_ui.transform.GetChild(4).transform.GetChild(0).GetComponent<Text>();
    }

    public override void Refresh()
    {
        #region 해금확인 및 정보 업데이트

        Unlock_Check(ref lv, ref gm.ssm.stat_atk[stat_num].unlock_lv, gm.ssm.stat_atk[stat_num]);
        // Indexed by level, so data_rp needs a row for each level up to max_lv.
        total_amount = gm.ep.data_rp[lv].rp_atk_2;

        #endregion

        #region 능력치 반영 & 비용 계산

        if (active_counter)
        {
            gm.Count_Attack_Power();
        }

        lvup_cost = new BigInteger("0");

        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_atk_5_cost) * increase_cost;
                    break;

                // Sums rows lv to lv+9 times increase_cost; lv 100 reads rows 100 to 109. The x50
                // case reads through row lv+49.
                case lvup_mod.x10:
                    for (int i = 0; i < 10; i++)
                    {
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_atk_5_cost) * increase_cost;
                    }
                    break;

                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++)
                    {
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_atk_5_cost) * increase_cost;
                    }
                    break;
            }

            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", total_amount);

        // When capped, the cost stays 0 and its text shows MAX.
        if (lv >= max_lv) menu.txt_cost.text = "MAX";
        #endregion

        gm.nc.Changer(null, lvup_cost, gm.dev_mgr.txt_debug);
    }
    public override void LvUp()
    {
        #region 예외처리
        // An x50 buy returns for any lv above 9950, and an x10 buy for any lv above 9990. At lv
        // 9950 an x50 buy still lands exactly on 10000.
        if (gm.ssm.lm == lvup_mod.x50)
        {
            if (lv > max_lv - 50) return;
        }

        else if (gm.ssm.lm == lvup_mod.x10)
        {
            if (lv > max_lv - 10) return;
        }
        #endregion

        if (lv < max_lv)
        {
            // Compares against the price cached by the most recent Refresh.
            if (gm.rm.rp >= lvup_cost)
            {
                gm.rm.rp -= lvup_cost;

                switch (gm.ssm.lm)
                {
                    case lvup_mod.x1:
                        lv++;
                        break;
                    case lvup_mod.x10:
                        if (lv + 10 <= max_lv) lv += 10;
                        break;
                    case lvup_mod.x50:
                        if (lv + 50 <= max_lv) lv += 50;
                        break;
                }

                // Saves the level, then Refresh prices the next purchase from it.
                PlayerPrefs.SetInt(savename, lv);
                Refresh();

                Buy_Sound();
            }
        }
    }
}
