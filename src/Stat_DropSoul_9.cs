/*
 * Soul-drop upgrade row indexed by stat_num. Unlike its siblings, it binds its UI through Setting
 * instead of inspector fields. Setting must run before Refresh, because Refresh writes to
 * menu.txt_head, menu.txt_info and menu.txt_cost. Awake loads the level, refreshes, and fills the
 * locker caption from language entry stat_num - 2. LvUp spends the cost that Refresh cached from
 * gm.rm.rp and advances lv by 1, 10 or 50.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Stat_DropSoul_9 : StatManager
{
    public ulong amount_origin;
    public ulong amount;
    public int increase_amount;
    BigInteger lvup_cost;
    BigInteger increase_cost;
    [HideInInspector]
    public string str_unlock;
    public Text txt_locker;

    void Awake()
    {
        gm = GameManager.instance;
        max_lv = 10000;
        increase_amount = 10;

        // Largest multiplier among the soul-drop rows shown, kept as a BigInteger built from a
        // digit string.
        increase_cost = new BigInteger("1000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");

        // Refresh reads data_rp[lv], so the load must come first.
        Load(0);
        Refresh();

        gm.Language_Changer(gm.ep.ld_sword_stat_dropsoul_name, stat_num - 2, ref str_unlock);
        txt_locker.text = string.Format("{0}\nLv {1:N0}", str_unlock, unlock_lv);
        active_counter = true;
    }

    /// <summary>
    /// Finds the widgets by child position under obj_ui. Reordering that prefab's children would
    /// bind the wrong Text components.
    /// </summary>
    public override void Setting()
    {
        menu.txt_head = obj_ui.transform.GetChild(1).GetComponent<Text>();
        menu.txt_info = obj_ui.transform.GetChild(2).GetComponent<Text>();
        // The cost text is the second child of the fourth child.
        menu.txt_cost = obj_ui.transform.GetChild(3).transform.GetChild(1).GetComponent<Text>();
        obj_locker = obj_ui.transform.GetChild(4).gameObject;
        // The locker text is the first child of the locker object bound on the line above.
        txt_locker = obj_ui.transform.GetChild(4).transform.GetChild(0).GetComponent<Text>();
    }

    public override void Refresh()
    {
        // Passed by reference, so the unlock check can change lv and the stat_num row's unlock_lv.
        Unlock_Check(ref lv, ref gm.ssm.stat_drop_soul[stat_num].unlock_lv, gm.ssm.stat_drop_soul[stat_num]);
        amount_origin = gm.ep.data_rp[lv].rp_dropsoul_2;
        // integer division: 99 / 10 = 9.
        amount = amount_origin / (ulong)increase_amount;

        // Zeroed so the batch loops sum from nothing on each Refresh.
        lvup_cost = new BigInteger("0");
        if (lv < max_lv)
        {
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_dropsoul_2_cost) * increase_cost;
                    break;
                case lvup_mod.x10:
                    for (int i = 0; i < 10; i++)
                    {
                        // Adds the costs of levels lv to lv+9.
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
                    }
                    break;
                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++)
                    {
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
                    }
                    break;
            }
            // Changer formats the BigInteger cost into the cost label.
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        // Shows amount_origin, the undivided value.
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", amount_origin);

        if (lv >= max_lv)
        {
            // Replaces the cost text once the cap is reached.
            menu.txt_cost.text = "MAX";
        }
    }

    public override void LvUp()
    {
        LvUp_Cheat();
        // Blocks batch buys that would cross max_lv before anything is spent.
        if (gm.ssm.lm == lvup_mod.x50 && lv > max_lv - 50) return;
        if (gm.ssm.lm == lvup_mod.x10 && lv > max_lv - 10) return;

        if (lv < max_lv && gm.rm.rp >= lvup_cost)
        {
            // Deducts the total Refresh cached for the current mode.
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
            // The level is saved before Refresh redraws the row.
            PlayerPrefs.SetInt(savename, lv);

            Refresh();
            Buy_Sound();
        }
    }
}
