/*
 * Holds one upgrade that raises the stats of one skin type. Setting loads the saved level, then
 * derives the rfp cost and the tiered percentage. LvUp spends rfp and bumps and saves the level,
 * then Count_Stat pushes the new multiplier into the matching SkinManager so its skin stats and
 * totals are rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SkinUpgrade : MonoBehaviour
{
   
    public Skin_Type st;
    public int num;

    public int lv;
    public int max_lv;
    public int cost;

    public float increase_amount;
    public int increase_percent;

    /// <summary>
    /// Fraction form of total_percent (150 gives 1.5), read by SkinManager.Insert_Skin_Stat as a
    /// multiplier.
    /// </summary>
    public float total_amount;
    public int total_percent;

    public Text txt_name, txt_info, txt_cost;
    public GameObject obj_locker;


    public string lv_savename;

    public string str_name,str_info;

    public UnityEngine.Events.UnityAction action_stat_count;

    public GameManager gm;

    public int[] data_increase_percent;

    public void Setting()
    {
        max_lv = 200;

        if (!PlayerPrefs.HasKey(lv_savename))
        {
            PlayerPrefs.SetInt(lv_savename, 0);
        }
        lv = PlayerPrefs.GetInt(lv_savename);
        Count_Cost();
        Count_Total_Percent();
        Refresh();
    }

    /// <summary>
    /// Cost grows by 50 rfp per level from 5000, so level 10 costs 5500; at max_lv the label shows
    /// MAX LV instead.
    /// </summary>
    public void Count_Cost()
    {
        cost = 5000 + lv * 50;
        txt_cost.text = string.Format("{0:N0}", cost);

        if (lv >= max_lv)
        {
            txt_cost.text = "MAX LV";
        }
    }

    void Refresh()
    {
        txt_name.text = string.Format("Lv{0} " + str_name, lv);
        txt_info.text = string.Format( str_info + " {0:N0}%", total_percent);
    }

    public void Count_Stat()
    {
        Count_Total_Percent();
        switch (st)
        {

            case Skin_Type.helmet:
                gm.skin_helmet.Insert_Skin_Stat();
                gm.skin_helmet.Count_Stat();
                break;
            case Skin_Type.costume:
                gm.skin_costume.Insert_Skin_Stat();
                gm.skin_costume.Count_Stat();
                break;
            case Skin_Type.back:
                gm.skin_back.Insert_Skin_Stat();
                gm.skin_back.Count_Stat();
                break;
            // The sword type only refreshes gm.skm instead of rebuilding skin stats.
            case Skin_Type.sword:
                gm.skm.Refresh();
                break;
        }
    }

    public void LvUp()
    {
        // Both the level cap and the rfp balance must pass; on failure nothing changes.
        if (lv < max_lv && gm.rift_mgr.rfp >= cost)
        {
            gm.rift_mgr.rfp -= cost;
            lv++;
            PlayerPrefs.SetInt(lv_savename, lv);
            Count_Cost();
            Count_Stat();
            Refresh();
            gm.Play_SoundEff("Cash");
            gm.cloud.SaveData();
        }
    }

    /// <summary>
    /// Percent grows in tiers: levels 1 to 100 earn data_increase_percent[0] each, 101 to 200 earn
    /// [1] each, and levels beyond 200 earn [2] each. With [1, 2, 3] at level 150 this gives 100*1
    /// + 50*2 = 200, so total_amount is 2.0.
    /// </summary>
    public void Count_Total_Percent()
    {
     
        total_percent = 0;

        if (lv > 200)
        {
            total_percent += 100 * data_increase_percent[0];
            total_percent += 100 * data_increase_percent[1];
            total_percent += (lv - 200) * data_increase_percent[2];
        }
        else if (lv > 100)
        {
            total_percent += 100 * data_increase_percent[0];
            total_percent += (lv - 100) * data_increase_percent[1];
        }
        else if (lv > 0)
        {
            total_percent += lv  * data_increase_percent[0];
        }

        total_amount = (float)total_percent * 0.01f;
    }
}
