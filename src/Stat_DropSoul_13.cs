/*
 * Runs one soul-drop upgrade row. Awake loads and draws it, and Setting binds its UI texts by
 * child position. Refresh checks the next gm.ssm.stat_drop_soul entry unless lastStat is set,
 * stores the bonus and its tenth, and sums the scaled cost for the current batch mode. LvUp checks
 * the batch limits and spends gm.rm.rp against that cached cost. It then saves the level and
 * refreshes.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Stat_DropSoul_13 : StatManager
{
    public ulong amount_origin;
    public ulong amount;
    public int increase_amount; // 증가량 설정 (10만 -> 10 )
    BigInteger lvup_cost;
    /// <summary>
    /// This BigInteger multiplier turns each cost entry in the table into the price that is shown
    /// and charged.
    /// </summary>
    BigInteger increase_cost;

    [HideInInspector]public string str_unlock;
    public Text txt_locker;

    void Awake()
    {
        gm = GameManager.instance;
        max_lv = 10000;
        // Setting this in Awake replaces whatever the Inspector held.
        increase_amount = 10;
        
        // Parsed from decimal text into a BigInteger before Load and Refresh, since Refresh
        // multiplies by it.
        increase_cost = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
        Load(0);
        Refresh();
        // stat_num - 2 selects the localized locker name, so stat_num 13 uses index 11.
        gm.Language_Changer(gm.ep.ld_sword_stat_dropsoul_name, stat_num-2, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}",str_unlock,unlock_lv);
        active_counter = true;
    }

    public override void Setting()
    {        
        // Each text is looked up by its child position under obj_ui, so the prefab's child order
        // must stay fixed.
        menu.txt_head = obj_ui.transform.GetChild(1).GetComponent<Text>();
        menu.txt_info = obj_ui.transform.GetChild(2).GetComponent<Text>();
        menu.txt_cost = obj_ui.transform.GetChild(3).transform.GetChild(1).GetComponent<Text>();
        obj_locker = obj_ui.transform.GetChild(4).gameObject;
        txt_locker = obj_ui.transform.GetChild(4).transform.GetChild(0).GetComponent<Text>();
    }

    public override void Refresh()// 현재 스텟 목록을 표시 하는 함수
    {
        // The unlock check on the matching stat_drop_soul entry is skipped when lastStat is set.
        if(!lastStat){        
            Unlock_Check(ref lv, ref gm.ssm.stat_drop_soul[stat_num].unlock_lv, gm.ssm.stat_drop_soul[stat_num]);
        }
        amount_origin = gm.ep.data_rp[lv].rp_dropsoul_2;
        // stat receives the bonus divided by increase_amount, with the remainder dropped. For
        // example, 37 / 10 gives 3.
        stat = (amount_origin / (ulong)increase_amount);
        lvup_cost = new BigInteger("0");

        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_dropsoul_2_cost) * increase_cost;
                    break;
                case lvup_mod.x10:
                    // The x10 loop reads data_rp[lv] through data_rp[lv+9], adding each scaled
                    // cost.
                    for (int i = 0; i < 10; i++)
                    {
                        lvup_cost = lvup_cost + (new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost);
                    }
                    break;
                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++)
                    {
                        lvup_cost = lvup_cost + (new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost);
                    }
                    break;
            }
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }
        menu.txt_head.text = "Lv " + lv + " " + item_name;
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%",amount_origin);

        // At max_lv the cost stays zero and the label shows MAX.
        if (lv >= max_lv)
        {
            menu.txt_cost.text = "MAX";
        }
    }


    public override void LvUp()
    {
        LvUp_Cheat();
        // With x50, any lv above 9950 returns here. This keeps lv+50 within max_lv without
        // charging.
        if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50) return;
        if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10) return;
        if ( lv < max_lv && gm.rm.rp >= lvup_cost )
        {
            // The deduction uses the lvup_cost from the latest Refresh.
            gm.rm.rp -= lvup_cost;
            switch(gm.ssm.lm){
                case lvup_mod.x1:
                    ++lv;
                    break;
                case lvup_mod.x10:
                    if(lv+10 <= max_lv) lv = lv+10;
                    break;
                case lvup_mod.x50:
                    if(lv+50 <= max_lv) lv = lv+50;
                    break;
            }
            // Saving comes before Refresh, so the displayed cost matches the stored level.
            PlayerPrefs.SetInt(savename, lv);
            Refresh();
            Buy_Sound();
        }
    }

}
