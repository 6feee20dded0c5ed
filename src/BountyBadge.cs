/*
 * Shows one bounty badge and handles buying and levelling it with hunter coins (bp). A first
 * purchase sets the level to 1. Later upgrades add 1, 10 or 50 levels at once, as chosen by
 * SwitchLvUpRepeat, with the cost summed over every level crossed. After each change, Count_Stat
 * refreshes the related global stat and the info text. The level is stored in PlayerPrefs under
 * the store's key plus num.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class BountyBadge : MonoBehaviour
{
    /// <summary>
    /// Index of this badge. It picks the stat column, the icon path and the PlayerPrefs key suffix.
    /// </summary>
    public int num;
    public int badge_lv;

    public BigInteger cost;
    public BigInteger lvup_cost;

    public BigInteger lvup_cost_origin;

    public Image img_icon;
    public Text txt_name;
    public Text txt_info;
    public Text txt_cost;
    public Text txt_lvup_cost;
    public GameObject btn_lvup;
    public string str_name;
    public string str_info;

    public GameManager gm;

    /// <summary>
    /// The purchase price comes from the store's current_cost. The prompt gets Buy as its confirm
    /// callback, and Changer then writes the formatted cost into the prompt's cost text.
    /// </summary>
    public void Open_Buy_Msg()
    {
        if( gm.bhm.bp >= gm.bhm.store.current_cost )
        {
            gm.mm.Open_Buy_Message(buy_message_type.buy, "_bounty/badge_"+num, txt_name.text, "bp", 0, Buy);
            gm.nc.Changer(null,gm.bhm.store.current_cost,gm.mm.txt_buymsg_cost);
        }
        else
        {
            gm.mm.Pop_Message(gm.lm.not_enough_hunter_coin);
        }
    }

    public void Buy()
    {
        // Checks the balance again because bp may have changed since the prompt opened.
        if( gm.bhm.bp >= gm.bhm.store.current_cost )
        {
            gm.Close_Buy_Message();
            gm.bhm.bp -= gm.bhm.store.current_cost;
            // Writes level 1 and reads it back, so badge_lv always matches the saved value.
            PlayerPrefs.SetInt(gm.bhm.store.badge_lv_savename+num, 1);
            badge_lv = PlayerPrefs.GetInt(gm.bhm.store.badge_lv_savename+num);
            gm.cloud.SaveData();
            Count_Stat();
            gm.bhm.store.Refresh();

            gm.Play_SoundEff("Cash");
        }
    }

    /// <summary>
    /// Sums (badge_lv + i) times the store's base cost over each of the lvUpRepeat levels. For
    /// example, at level 3 with a repeat of 10 and base 100, the sum is (3+4+...+12)*100 = 75*100 =
    /// 7500.
    /// </summary>
    public void Count_LvUp_Cost()
    {
        int answer = 0;
        for (int i = 0; i < lvUpRepeat; i++)
        {
            answer = answer + (((badge_lv+i) * gm.bhm.store.lvup_cost_origin));
        }
        
        lvup_cost = answer;

        gm.nc.Changer( gm.lm.upgrade+" ", lvup_cost, txt_lvup_cost);

        // At or above the cap, the cost text written just above is replaced with MAX LV.
        if( badge_lv >= gm.bhm.store.max_lv )
        {
            txt_lvup_cost.text = "MAX LV";    
        }

        // Owned badges get a level prefix. Unowned ones (level 0) show the bare name.
        if( badge_lv > 0 )
        {
            txt_name.text = string.Format("Lv{0} " + str_name, badge_lv);
        }
        else
        {
            txt_name.text = str_name;
        }
    }

    public void Open_LvUp_Msg()
    {

        // Allows the upgrade only if the whole jump stays within max_lv. For example, with max 100
        // and a repeat of 10, levels up to 90 qualify.
        if( badge_lv <= gm.bhm.store.max_lv-lvUpRepeat )
        {
            if( gm.bhm.bp >= lvup_cost )
            {
                gm.mm.Open_Buy_Message(buy_message_type.upgrade, "_bounty/badge_"+num, txt_name.text, "bp", int.Parse(lvup_cost.ToString()), LvUp);
            }
            else
            {
                gm.mm.Pop_Message(gm.lm.not_enough_hunter_coin);
            }
        }
    }

    /// <summary>
    /// Repeats the level-cap and balance checks before spending, then saves, recomputes stats and
    /// cost, and updates the store's coin total.
    /// </summary>
    public void LvUp()
    {
        if( badge_lv <= gm.bhm.store.max_lv-lvUpRepeat )
        {
            if( gm.bhm.bp >= lvup_cost )
            {
                gm.Close_Buy_Message();
                gm.bhm.bp -= lvup_cost;
                // The level rises by the full repeat count, matching the cost summed in
                // Count_LvUp_Cost.
                badge_lv+= lvUpRepeat;
                PlayerPrefs.SetInt(gm.bhm.store.badge_lv_savename+num, badge_lv);
                
                Count_Stat();
                Count_LvUp_Cost();
                gm.Play_SoundEff("Cash");
                gm.bhm.store.Count_Total_HunterCoin();

                // Reopens the upgrade prompt at once when another step is allowed and affordable,
                // so upgrades can be chained.
                if (badge_lv <= gm.bhm.store.max_lv-lvUpRepeat && gm.bhm.bp >= lvup_cost)
                {
                    Open_LvUp_Msg();
                }
                
                // Pushes the updated progress to cloud save after the local PlayerPrefs write.
                gm.cloud.SaveData();
            }
        }
    }

    /// <summary>
    /// Badges 0..3 first make GameManager recompute their matching stat, then show the value.
    /// Badges 4 and 5 only update the text. Every value is read from data_bounty at index badge_lv,
    /// so that table needs rows up to max_lv.
    /// </summary>
    public void Count_Stat()
    {
        
        switch (num)
        {
            case 0: gm.Count_Attack_Power();        txt_info.text = string.Format(str_info + " +{0:N0}%", gm.ep.data_bounty[badge_lv].bounty_badge_stat_0); break;

            case 1: gm.st_crit_mult.Refresh();      txt_info.text = string.Format(str_info + " x{0}",  gm.ep.data_bounty[badge_lv].bounty_badge_stat_1); break;
            case 2: gm.st_soulatk_mult.Refresh();    txt_info.text = string.Format(str_info + " x{0}",  gm.ep.data_bounty[badge_lv].bounty_badge_stat_2); break;

            case 3: gm.st_swordsmanship.Refresh();  txt_info.text = string.Format(str_info + " +{0:N0}%", gm.ep.data_bounty[badge_lv].bounty_badge_stat_3); break;
            case 4:                                 txt_info.text = string.Format(str_info + " +{0:N0}%", gm.ep.data_bounty[badge_lv].bounty_badge_stat_4); break;
            case 5:                                 txt_info.text = string.Format(str_info + " +{0:N0}%", gm.ep.data_bounty[badge_lv].bounty_badge_stat_5); break;
        }
    }

    /// <summary>
    /// Updates only the displayed stat, without recomputing any GameManager stat.
    /// </summary>
    public void Refresh()
    {
        switch (num)
        {
            case 0:                             txt_info.text = string.Format(str_info + " +{0:N0}%", gm.ep.data_bounty[badge_lv].bounty_badge_stat_0); break;
            
            case 1:                             txt_info.text = string.Format(str_info + " x{0}", gm.ep.data_bounty[badge_lv].bounty_badge_stat_1); break;
            case 2:                             txt_info.text = string.Format(str_info + " x{0}", gm.ep.data_bounty[badge_lv].bounty_badge_stat_2); break;

            case 3:                             txt_info.text = string.Format(str_info + " +{0:N0}%", gm.ep.data_bounty[badge_lv].bounty_badge_stat_3); break;
            case 4:                             txt_info.text = string.Format(str_info + " +{0:N0}%", gm.ep.data_bounty[badge_lv].bounty_badge_stat_4); break;
            case 5:                             txt_info.text = string.Format(str_info + " +{0:N0}%", gm.ep.data_bounty[badge_lv].bounty_badge_stat_5); break;
        }
    }
    public lvup_mod lvUpMod;
    /// <summary>
    /// Levels added per upgrade, derived from lvUpMod in RefreshLvUpRepeat.
    /// </summary>
    public int lvUpRepeat;
    public Text txt_lvUpRepeat;

    /// <summary>
    /// Only owned badges can switch. The mode cycles x1, x10, x50 and back to x1.
    /// </summary>
    public void SwitchLvUpRepeat()
    {
        if( badge_lv > 0 )
        {
            switch (lvUpMod)
            {
                case lvup_mod.x1:
                lvUpMod = lvup_mod.x10;
                break;

                case lvup_mod.x10:
                lvUpMod = lvup_mod.x50;
                break;

                case lvup_mod.x50:
                lvUpMod = lvup_mod.x1;
                break;
            }

            RefreshLvUpRepeat();
        }
    }

    /// <summary>
    /// Maps the mode to 1, 10 or 50, shows the mode name if a label exists, and recalculates the
    /// upgrade cost for the new repeat.
    /// </summary>
    public void RefreshLvUpRepeat()
    {
        switch (lvUpMod)
        {
            case lvup_mod.x1:
            lvUpRepeat = 1;
            break;

            case lvup_mod.x10:
            lvUpRepeat = 10;
            break;

            case lvup_mod.x50:
            lvUpRepeat = 50;
            break;
        }

        if( txt_lvUpRepeat != null )
        {
            txt_lvUpRepeat.text = lvUpMod.ToString();
        }

        Count_LvUp_Cost();
    }
}
