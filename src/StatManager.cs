/*
 * Base behaviour for upgradeable stats: it keeps the level, the lock state and the UI links, and
 * loads the level from PlayerPrefs under savename. Setting, LvUp, Refresh and Countx10 are empty
 * virtuals for subclasses to fill in.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class StatManager : MonoBehaviour
{
    public bool lastStat;
    public int stat_num;

    public GameObject obj_ui;
    public Menu_Default menu;
    public GameObject obj_locker;

    public int lv, max_lv, unlock_lv;
    public ulong stat;
    public int totalCost;


    public string item_name, item_info;

    public string savename;
    public bool active_counter;
    public BigInteger cost_origin;

    public GameManager gm;

    void Awake()
    {
        gm = GameManager.instance;
    }

    public virtual void Setting()
    {

    }

    public virtual void LvUp()
    {

    }
    public virtual void Refresh()
    {

    }

    /// <summary>
    /// When the key is missing, the default is written first and then read back, so later loads see
    /// the same stored level.
    /// </summary>
    public void Load(int default_lv = 0)
    {
        if (PlayerPrefs.HasKey(savename))
        {
            lv = PlayerPrefs.GetInt(savename);
        }
        else
        {
            PlayerPrefs.SetInt(savename, default_lv);
            lv = PlayerPrefs.GetInt(savename);
        }
    }

    public void Buy_Sound()
    {
        gm.Play_SoundEff("Buy");
    }
    public virtual void Countx10()
    {

    }

    /// <summary>
    /// Hides the target's locker only while it is still shown and check_lv has reached unlock_lv;
    /// the ref arguments are only read. Refresh runs only for targets whose active_counter is set.
    /// </summary>
    public void Unlock_Check(ref int check_lv, ref int unlock_lv, StatManager targetStat)
    {
        if(targetStat.obj_locker.activeSelf)
        {
            if(check_lv >= unlock_lv)
            {
                targetStat.obj_locker.SetActive(false);
                if (targetStat.active_counter)
                {
                    targetStat.Refresh();
                }
            }
        }
    }

    public void LvUp_Cheat()
    {
        if (gm.cheat.lvup_1k)
        {
            // Applies only when the result stays below max_lv: with max_lv 30000, level 28999
            // becomes 29999, while level 29000 is left unchanged.
            if (lv < max_lv - 1000)
            {
                Debug.Log("LEVEL UP CHEAT 1000");
                lv += 1000;

                PlayerPrefs.SetInt(savename, lv);

                Refresh();
                {
                    return;
                }
            }
        }
    }
    /// <summary>
    /// 레벨에 비따른 총 비용
    /// </summary>
    public void CountTotalCost(int baseCost, int increaseCost, int lv, int increacePoint)
    {
        // Level n costs baseCost plus increaseCost for every full increacePoint levels before it.
        // With base 10, increase 5, point 3 and lv 4 the total is 10+10+10+15 = 45. increacePoint
        // must be non-zero because it is an int divisor.
        totalCost = 0;

        if(lv > 0)
        {
            for (int n = 1; n <= lv; n++)
            {
                totalCost += baseCost + increaseCost * ((n-1) / increacePoint);
            }
        }
    }
}
