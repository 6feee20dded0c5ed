/*
 * Soul-drop upgrade row configured entirely in Setting from stat_num. Setting derives the save
 * name and the cost multiplier, loads the saved level, binds the UI and writes the locker caption.
 * Setting must run before Refresh and LvUp. Refresh skips the unlock check for the last row
 * (lastStat), caches the cost for the current gm.ssm.lm mode and redraws the texts. LvUp spends
 * that cached cost from gm.rm.rp and saves the new level.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Stat_Soul : StatManager
{
    public ulong totalStatAmount;
    private BigInteger lvup_cost;
    private BigInteger increase_cost;
    public int increaseCostLength;

    public string str_unlock;
    public Text txt_locker;

    /// <summary>
    /// Reads GameManager.instance on every access, not a cached reference.
    /// </summary>
    private GameManager gm { get { return GameManager.instance; } }

    public override void Setting()
    {
        increaseCostLength = 271;
        // Adds 37 for each stat_num above 16: stat_num 16 gives 271, 17 gives 308 and 18 gives
        // 345.
        for (int i = 1; i < stat_num - 15; i++)
        {
            this.increaseCostLength += 37;
        }
        this.savename = string.Format("stat_drop_soul_{0}_lv", this.stat_num);
        // Builds "1" followed by increaseCostLength zeros. With stat_num 16 that is ten to the
        // 271st power.
        this.increase_cost = new BigInteger("1".PadRight(increaseCostLength + 1, '0'));
        // Loads the saved level before any Refresh reads data_rp[lv]; the default is 0.
        lv = gm.Load_Int_v3(savename, 0);

        // The widgets are bound by child position only when a UI object is present.
        if (obj_ui != null)
        {
            menu.txt_head = obj_ui.transform.GetChild(1).GetComponent<Text>();
            menu.txt_info = obj_ui.transform.GetChild(2).GetComponent<Text>();
            menu.txt_cost = obj_ui.transform.GetChild(3).transform.GetChild(1).GetComponent<Text>();
            obj_locker = obj_ui.transform.GetChild(4).gameObject;
            txt_locker = obj_ui.transform.GetChild(4).transform.GetChild(0).GetComponent<Text>();
        }


        active_counter = true;
        txt_locker.text = string.Format("{0}\nLv {1:N0}", gm.LanguageChanger_v2(gm.ep.ld_sword_stat_dropsoul_name, stat_num - 2), unlock_lv);
    }

    public override void Refresh()
    {
        // The last row has no next row, so the unlock check is skipped for it.
        if (!lastStat)
        {
            Unlock_Check(ref lv, ref gm.ssm.stat_drop_soul[stat_num].unlock_lv, gm.ssm.stat_drop_soul[stat_num]);
        }
        totalStatAmount = gm.ep.data_rp[lv].rp_dropsoul_2;
        // stat is the table value divided by 10 using integer division, e.g. 57 gives 5.
        stat = totalStatAmount / 10;

        if (lv < max_lv)
        {
            // lvup_cost is zeroed and recalculated only below the cap. At the cap it keeps its old
            // value, and LvUp's lv < max_lv check refuses the buy.
            lvup_cost = new BigInteger("0");
            switch (gm.ssm.lm)
            {
                case lvup_mod.x1:
                    lvup_cost = new BigInteger(gm.ep.data_rp[lv].rp_dropsoul_2_cost) * increase_cost;
                    break;
                case lvup_mod.x10:
                    for (int i = 0; i < 10; i++)
                    {
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
                    }
                    break;
                case lvup_mod.x50:
                    for (int i = 0; i < 50; i++)
                    {
                        // Sums data_rp[lv] to data_rp[lv+49], each scaled by increase_cost.
                        lvup_cost += new BigInteger(gm.ep.data_rp[lv + i].rp_dropsoul_2_cost) * increase_cost;
                    }
                    break;
            }
            gm.nc.Changer(null, lvup_cost, menu.txt_cost);
        }
        else
        {
            menu.txt_cost.text = "MAX";
        }

        menu.txt_head.text = string.Format("Lv {0} {1}", lv, item_name);
        // The info text shows the raw table value, not stat.
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", totalStatAmount);
    }

    public override void LvUp()
    {
        // An x50 buy is refused when fewer than fifty levels remain below max_lv.
        if ((this.gm.ssm.lm == lvup_mod.x50) && (this.lv > (this.max_lv - 50)))
        {
            return;
        }
        if ((this.gm.ssm.lm == lvup_mod.x10) && (this.lv > (this.max_lv - 10)))
        {
            return;
        }
        if ((this.lv < this.max_lv) && (this.gm.rm.rp >= this.lvup_cost))
        {
            // The deduction uses the total Refresh cached for the current mode.
            this.gm.rm.rp -= this.lvup_cost;
            switch (this.gm.ssm.lm)
            {
                case lvup_mod.x1:
                    this.lv++;
                    break;

                case lvup_mod.x10:
                    if ((this.lv + 10) <= this.max_lv)
                    {
                        this.lv += 10;
                    }
                    break;

                case lvup_mod.x50:
                    if ((this.lv + 50) <= this.max_lv)
                    {
                        this.lv += 50;
                    }
                    break;
            }

            // Saved under the name built in Setting.
            PlayerPrefs.SetInt(this.savename, this.lv);
            Refresh();
            Buy_Sound();
        }
    }

}
