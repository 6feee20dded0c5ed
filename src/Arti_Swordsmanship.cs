/*
 * Runs one artifact's unlock, level-up and display on top of StatManager. Start fixes the
 * constants. Once the highest reached stage passes unlock_lv, Start stores the lock key and level
 * 1 and starts a dialog that calls back into Get_Arti. Refresh does nothing until that lock key
 * exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_Swordsmanship : StatManager
{
    private int cost_origin;
    private int cost_amount;
    private int lvup_cost;

    public string lockname;
    public int arti_amount;

    public Text txt_unlock_lv;
    public string str_unlock_lv;

    // Use this for initialization
    void Start()
    {
        gm = GameManager.instance;

        unlock_lv = 100;
        arti_amount = 20;
        cost_origin = 100;
        cost_amount = 100;

        max_lv = 50;

        gm.Language_Changer(gm.ep.ld_global_info, 0, ref str_unlock_lv);
        txt_unlock_lv.text = string.Format("{0:N0} " + str_unlock_lv, unlock_lv);

        Load();
        Refresh();

        // The test is strictly greater: with unlock_lv 100, stage 101 unlocks and stage 100 does
        // not. Because the lock key is written here, this block runs only once.
        if (gm.sm.highest_lv > unlock_lv && PlayerPrefs.HasKey(lockname) == false)
        {
            PlayerPrefs.SetInt(lockname, 1);
            PlayerPrefs.SetInt(savename, 1);
            Refresh();

            gm.dm.Start_Event(gm.ep.dialog_arti_book, gm.arti_swordsmanship.Get_Arti);
        }
    }

    public void Get_Arti()
    {
        gm.mm.Get_Message(0, "Icon/artifact_book", item_name + "!!");
        Refresh();
    }

    public override void Refresh()
    {
        if (PlayerPrefs.HasKey(lockname))
        {
            obj_locker.SetActive(false);
            Load();

            gm.st_swordsmanship.Refresh();

            // Cost grows by 100 per level: lv 3 gives 100 + 3*100 = 400 rubies, and the info line
            // shows 20*3 = +60%.
            lvup_cost = cost_origin + lv * cost_amount;
            menu.txt_cost.text = string.Format("{0}", lvup_cost);

            menu.txt_head.text = "Lv " + lv + " " + item_name;
            menu.txt_info.text = string.Format(item_info + " +{0}%", arti_amount * lv);

            if (lv >= max_lv)
                menu.txt_cost.text = "MAX";
            gm.arti_slavepower.Refresh();
            
        }
    }

    public override void LvUp()
    {
        // The check uses the lvup_cost computed by the last Refresh. The new level is stored
        // before Refresh, which calls Load again.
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
