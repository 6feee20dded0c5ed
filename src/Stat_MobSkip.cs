/*
 * Ruby-priced upgrade with a cap of 50. Each level is copied into gm.mob_skip_chance_lv, after
 * which gm.Count_Monster_Skip_Chance recomputes. A buy message drives it, and its confirm callback
 * calls LvUp again, so the player can keep buying.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stat_MobSkip : StatManager
{
    float increase_amount;
    int lvup_cost;

    void Awake()
    {
        gm = GameManager.instance;
        max_lv = 50;
        increase_amount = 1;

        // Index 4 selects this row's name and info in the slave-training language lists.
        gm.Language_Changer(gm.ep.language_data_main_slave_training_name, 4, ref item_name);
        gm.Language_Changer(gm.ep.language_data_main_slave_training_info, 4, ref item_info);

        Load(0);
        Refresh();
    }

    public override void Refresh()
    {
        // Set before Count_Monster_Skip_Chance at the end, so the recount sees the new level.
        gm.mob_skip_chance_lv = lv;

        // Linear price: lv 4 costs 100 + 4 * 25 = 200 rubies.
        lvup_cost = 100 + lv * 25;
        menu.txt_cost.text = string.Format("{0}", lvup_cost);

        menu.txt_head.text = "Lv " + lv + " " + item_name;
        // The displayed chance is the level itself: lv 7 shows 7%.
        menu.txt_info.text = item_info + gm.mob_skip_chance_lv + "%";

        if (lv >= max_lv)
        {
            menu.txt_cost.text = "MAX";
        }

        gm.Count_Monster_Skip_Chance();
    }

    public override void LvUp()
    {
        if (lv < max_lv)
        {
            if (gm.ruby >= lvup_cost)
            {
                gm.ruby -= lvup_cost;

                lv++;
                PlayerPrefs.SetInt(savename, lv);
                Refresh();
                Buy_Sound();
            }
            // Runs whether or not the buy succeeded, so the message reopens with the new cost.
            Open_Buy_Msg();
        }
    }

    public void Open_Buy_Msg()
    {
        // Below the cap, the message's confirm action calls LvUp; at the cap, the message is
        // closed instead.
        if (lv < max_lv)
            gm.mm.Open_Buy_Message(buy_message_type.upgrade, "player_stat_mob_skip", item_name, "ruby", lvup_cost, () => LvUp());
        else
            gm.Close_Buy_Message();
    }
}
