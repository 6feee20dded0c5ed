/*
 * Tracks a row of bounty badges whose levels are kept in PlayerPrefs under badge_lv_savename
 * followed by the badge index. Awake gives each badge its index, the GameManager and copies of its
 * label texts, then calls Refresh. Refresh reloads every level, counts the badges at level 1 or
 * more, prices the next badge from gm.ep.data_bounty by that count and recomputes the refund
 * total. Open_Reset_Badge asks for confirmation through a ruby purchase dialog, and Reset_Badge
 * then zeroes all levels and pays that total into gm.bhm.bp.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class BountyStore : MonoBehaviour
{
    public BountyBadge[] badge;
    public BigInteger current_cost;

    public int badge_have;          //보유한 상금 배지 갯수

    public int reset_badge_cost;    //초기화 비용

    public string badge_lv_savename;

    public BigInteger total_hunter_coin;

    public int lvup_cost_origin;

    public int max_lv;

    GameManager gm;

    public string _total_hunter_coin;

    private void Awake()
    {
        gm = GameManager.instance;

        reset_badge_cost = 500;
        lvup_cost_origin = 500;
        max_lv = 200;

        // Must run before Refresh, because Refresh calls each badge's own refresh methods, which
        // may read these fields.
        for (int i = 0; i < badge.Length; i++)
        {
            badge[i].num = i;
            badge[i].gm = GameManager.instance;
            badge[i].str_name = badge[i].txt_name.text;
            badge[i].str_info = badge[i].txt_info.text;
        }
        Refresh();
    }
    
    public void Refresh()
    {
        badge_have = 0;
        current_cost = 0;
        for (int i = 0; i < badge.Length; i++)
        {
            // On first run this writes 0, so every badge has a stored level before it is read.
            if (!PlayerPrefs.HasKey(badge_lv_savename + i))
            {
                PlayerPrefs.SetInt(badge_lv_savename + i, 0);
            }

            badge[i].badge_lv = PlayerPrefs.GetInt(badge_lv_savename + i);

            // A level of 1 or more means the badge is owned: its level-up button is shown and its
            // icon is drawn in full colour; otherwise the icon is a black silhouette.
            if (badge[i].badge_lv >=1)
            {
                badge[i].btn_lvup.SetActive(true);
                badge_have++;
                badge[i].img_icon.color = Color.white;
            }
            else
            {
                badge[i].btn_lvup.SetActive(false);
                badge[i].img_icon.color = Color.black;
            }

            badge[i].RefreshLvUpRepeat();
            badge[i].Refresh();
        }
        // The price depends only on how many badges are owned, not which ones. With 3 owned it is
        // data_bounty[3]. When every badge is owned the index equals badge.Length.
        current_cost = new BigInteger(gm.ep.data_bounty[badge_have].bounty_badge_cost);

        for(int i=0; i< badge.Length; i++)
        {
            gm.nc.Changer(gm.lm.buy + " ", current_cost, badge[i].txt_cost);
        }

        Count_Total_HunterCoin();
    }

    //현상금 배지 리셋 역할
    public void Open_Reset_Badge()
    {
        // With no badges owned nothing happens. This ruby check only decides whether to open the
        // dialog; Reset_Badge checks the balance again on confirm.
        if(badge_have >0)
        {
            if(gm.ruby >= reset_badge_cost)
            {
                gm.mm.Open_Buy_Message(buy_message_type.buy, "loading_arrow"
               , gm.lm.badge_reset, "ruby", reset_badge_cost, Reset_Badge);
            }
            else
            {
                gm.mm.Pop_Message(gm.lm.not_enough_ruby);
            }
        }
    }

    public void Reset_Badge()
    {
        if(gm.ruby >= reset_badge_cost)
        {
            gm.ruby -= reset_badge_cost;
            gm.Close_Buy_Message();

            for (int i=0; i< badge.Length; i++)
            {
                if (badge[i].badge_lv == 1)
                {
                    //원래 값에서 lv up 되지 않았으면, 보유 보너스는 없어진 상태일 것이므로 바로 계산한다.
                    PlayerPrefs.SetInt(badge_lv_savename + i, 0);
                    badge[i].badge_lv = 0;
                    badge[i].Count_Stat();
                }
                else
                {
                    PlayerPrefs.SetInt(badge_lv_savename + i, 0);
                    badge[i].badge_lv = 0;
                }
            }

            // total_hunter_coin still holds the value from the last Refresh, made before the
            // levels were zeroed, so the refund covers the pre-reset levels. The Refresh that
            // follows recomputes it as zero.
            gm.bhm.bp += total_hunter_coin;
            Refresh();

            // Saving after Refresh means the saved state has both the zeroed levels and the
            // refunded bp.
            gm.cloud.SaveData();

            gm.st_crit_mult.Refresh();
            gm.st_soulatk_mult.Refresh();
            gm.st_swordsmanship.Refresh();
            gm.Count_Attack_Power();
        }
        else
        {
            gm.mm.Pop_Message(gm.lm.not_enough_ruby);
        }
    }

    /// <summary>
    /// Adds the purchase prices data_bounty[0] to data_bounty[badge_have-1], in buying order. It
    /// then adds, for each badge above level 1, j * lvup_cost_origin for j from 1 to level-1. For
    /// example, a badge at level 3 adds 500 + 1000 = 1500.
    /// </summary>
    public void Count_Total_HunterCoin()
    {
        total_hunter_coin = new BigInteger("0");
        for(int i=0; i< badge_have; i++)
        {
            total_hunter_coin += new BigInteger(gm.ep.data_bounty[i].bounty_badge_cost);
        }        
        
        for (int i = 0; i < badge.Length; i++)
        {
            if (badge[i].badge_lv > 1)
            {
                for(int j = 1; j < badge[i].badge_lv; j++)
                {
                    total_hunter_coin += j * lvup_cost_origin;
                }
            }
        }

        _total_hunter_coin = total_hunter_coin.ToString();
    }

    
}
