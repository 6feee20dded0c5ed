/*
 * Uses the same unlock, cost and level-up flow as the other artifact. It adds an active_stage
 * value that scales with the highest reached stage and the level. Refresh recalculates it and,
 * once active_counter is set, asks GameManager to recount attack power.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_UnderStagePowerUp : StatManager
{
    private int cost_origin;
    private int cost_amount;
    private int lvup_cost;
    private float add_percent;

    public int active_stage;

    public string lockname;
    public int arti_amount;

    public Text txt_unlock_lv;
    public string str_unlock_lv;

    // Use this for initialization
    void Start()
    {
        gm = GameManager.instance;

        unlock_lv = 200;
        arti_amount = 1;
        cost_origin = 100;
        cost_amount = 100;

        max_lv = 20;

        active_stage = 250;
        add_percent = 0.02f;
        gm.Language_Changer(gm.ep.ld_global_info, 0, ref str_unlock_lv);
        txt_unlock_lv.text = string.Format("{0:N0} " + str_unlock_lv, unlock_lv);

        Load();
        Refresh();

        // This is set only after the first Load and Refresh, so the attack power recount runs on
        // later refreshes.
        active_counter = true;

        if (gm.sm.highest_lv > unlock_lv && PlayerPrefs.HasKey(lockname) == false)
        {
            PlayerPrefs.SetInt(lockname, 1);
            PlayerPrefs.SetInt(savename, 1);
            Refresh();

            gm.dm.Start_Event(gm.ep.dialog_arti_eye, Get_Arti);
        }
    }

    public void Get_Arti()
    {
        gm.mm.Get_Message(0, "Icon/artifact_dragoneye", item_name + "!!");
        Refresh();
    }

    public override void Refresh()
    {
        if (PlayerPrefs.HasKey(lockname))
        {
            obj_locker.SetActive(false);
            Load();

            // Example: highest_lv 1000 at lv 5 gives 1000 * 0.1 = 100, so active_stage becomes
            // 350. The fraction is truncated by the int cast.
            float percent = gm.sm.highest_lv * (lv * add_percent);
            active_stage = 250 + (int)percent;

            if (active_counter)
                gm.Count_Attack_Power();

            lvup_cost = cost_origin + lv * cost_amount;
            menu.txt_cost.text = string.Format("{0}", lvup_cost);

            menu.txt_head.text = "Lv " + lv + " " + item_name;
            // With arti_amount 1 the shown value equals the level, for example 5% at lv 5.
            menu.txt_info.text = string.Format(item_info + " {0:N0}%", arti_amount * lv);

            if (lv >= max_lv)
                menu.txt_cost.text = "MAX";

        }
    }

    public override void LvUp()
    {
        // The maximum level here is 20. At lv 19 the cost is 100 + 19*100 = 2000 rubies.
        if (lv < max_lv && gm.ruby >= lvup_cost)
        {
            gm.ruby -= lvup_cost;
            lv++;
            PlayerPrefs.SetInt(savename, lv);
            Refresh();
            Buy_Sound();
            
            gm.cloud.SaveData();

        }
    }
}
