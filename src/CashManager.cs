/*
 * Runs the cash shop's bookkeeping. Awake adds the three VIP thresholds to their labels, fills the
 * package descriptions, and loads the monthly package buy counts and the last order id from
 * PlayerPrefs. Refresh_Shop activates the locker objects of packages already bought or at their
 * limit. AddCash raises total and monthly spending, then reapplies VIP perks. Upload_Order_Id
 * posts purchase details to a server.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class CashManager : MonoBehaviour
{
    public GameObject obj_wind_dragon_soul_locker;
    public GameObject newbie_pack_locker;

    //예비용 락커
    public GameObject vet_pack_locker;

    public GameObject hero_legacy_locker;

    public string newbie_pack_savename;
    public string vet_pack_savename;

    public string montly_pack_savename_origin;
    public string[] package_savename;

    public GameObject[] family_pack_locker;

    public Text[] txt_monthly_pack_buy_count;
    readonly int PACKAGE_BUY_COUNT_MAX = 5;

    public int[] vip_require;

    public Shop_Items data_newbie_pack;
    public Shop_Items data_veteran_pack;
    public Text txt_newbie_pack_info;
    public Text txt_veteran_pack_info;

    public Text[] txt_monthly_pack;
    public int[] data_monthly_pack_ruby;
    public int[] data_monthly_pack_potion;
    public int[] data_monthly_pack_pet_elemental;
    public int[] data_monthly_pack_sp_boost;
    public int[] monthly_pack_buy_count;

    public string lastestOrderId;

    GameManager gm;

    public readonly string TOTAL_CASH_SAVENAME = "total_cash";
    public readonly string LASTEST_ORDER_ID_SAVENAME = "lastest_order_id";

    private void Awake()
    {
        gm = GameManager.instance;

        // Exactly three tiers are read, so vip_info and vip_require need at least 3 entries. N0
        // adds digit grouping, for example " 50,000￦".
        vip_info[0].GetComponent<Menu_v2>().obj[0].text += string.Format(" {0:N0}￦", vip_require[0]);
        vip_info[1].GetComponent<Menu_v2>().obj[0].text += string.Format(" {0:N0}￦", vip_require[1]);
        vip_info[2].GetComponent<Menu_v2>().obj[0].text += string.Format(" {0:N0}￦", vip_require[2]);

        // The monthly-pack text, data and count arrays are all indexed by package_savename's
        // indices, so each must be at least that long.
        for (int i=0; i< package_savename.Length; i++)
        {
            txt_monthly_pack[i].text
                = string.Format("+{0} {1:N0}\n+{2} x{3:N0}\n+{4} x{5:N0}", gm.lm.ruby, data_monthly_pack_ruby[i], gm.lm.sp, data_monthly_pack_sp_boost[i], gm.lm.all_potion, data_monthly_pack_potion[i]);

            if (!PlayerPrefs.HasKey(package_savename[i]))
            {
                PlayerPrefs.SetInt(package_savename[i], 0);
            }
            monthly_pack_buy_count[i] = PlayerPrefs.GetInt(package_savename[i]);


        }

        // Labels item[0], item[1] and item[2] of each pack as ruby, ogre potion and time potion
        // amounts.
        txt_newbie_pack_info.text = string.Format("+" + gm.lm.ruby + " +{0:N0} \n+" + gm.lm.orge_potion + " +{1:N0} \n+" + gm.lm.time_potion + " +{2:N0}"
            , data_newbie_pack.item[0].ea, data_newbie_pack.item[1].ea, data_newbie_pack.item[2].ea);

        txt_veteran_pack_info.text = string.Format("+" + gm.lm.ruby + " +{0:N0} \n+" + gm.lm.orge_potion + " +{1:N0} \n+" + gm.lm.time_potion + " +{2:N0}"
            , data_veteran_pack.item[0].ea, data_veteran_pack.item[1].ea, data_veteran_pack.item[2].ea);

        // On first run a placeholder is stored, so the read below always finds a string.
        if (PlayerPrefs.HasKey(LASTEST_ORDER_ID_SAVENAME) == false)
        {
            lastestOrderId = "NoOrderRecord";
            PlayerPrefs.SetString(LASTEST_ORDER_ID_SAVENAME, lastestOrderId);
        }
        lastestOrderId = PlayerPrefs.GetString(LASTEST_ORDER_ID_SAVENAME);
    }

    private void Start()
    {
        Refresh_Shop();
    }

    public void Refresh_Shop()
    {
        // Only the key's presence matters, not its value. These lockers are switched on here but
        // never switched off.
        if (PlayerPrefs.HasKey(newbie_pack_savename))
        {
            newbie_pack_locker.SetActive(true);
        }

        if (PlayerPrefs.HasKey(vet_pack_savename))
        {
            vet_pack_locker.SetActive(true);
        }

        // Requires both the "push_attack" key and the attack-speed stat at its max level.
        if (PlayerPrefs.HasKey("push_attack") && gm.st_atk_speed.lv >= gm.st_atk_speed.max_lv)
        {
            hero_legacy_locker.SetActive(true);
        }

        for (int i=0; i<package_savename.Length; i++)
        {
        // Shows the purchases left: with 2 bought, "3 / 5".
        txt_monthly_pack_buy_count[i].text = string.Format("{0} / {1}", PACKAGE_BUY_COUNT_MAX - monthly_pack_buy_count[i], PACKAGE_BUY_COUNT_MAX);

        // The else branch turns the locker back off, so lowered counts, as after
        // ResetPackageBuyCount, reopen the package.
        if (monthly_pack_buy_count[i] >= PACKAGE_BUY_COUNT_MAX)
        {
            family_pack_locker[i].SetActive(true);
        }
        else
        {
            family_pack_locker[i].SetActive(false);
        }
        }
    }


    public Image[] img_vip_badge;

    /// <summary>
    /// Each tier is checked on its own against total_cash, so passing a higher threshold also
    /// applies the lower tiers if vip_require is ascending. Perks are only ever granted here, never
    /// removed.
    /// </summary>
    public void Refresh_Vip_Buff()
    {
        if (gm.info.total_cash >= vip_require[0])
        {
            img_vip_badge[0].sprite = Resources.Load<Sprite>("Icon/vip_badge_0");
            gm.daily_check.daily_ruby = 200;
            gm.daily_quest.reward = 200;
            vip_active[0] = true;
        }

        if (gm.info.total_cash >= vip_require[1])
        {
            img_vip_badge[1].sprite = Resources.Load<Sprite>("Icon/vip_badge_1");
            gm.ad_mgr.skip = true;
            vip_active[1] = true;
        }

        if (gm.info.total_cash >= vip_require[2])
        {
            img_vip_badge[2].sprite = Resources.Load<Sprite>("Icon/vip_badge_2");
            vip_active[2] = true;
            gm.dungeon_mgr.CheckDungeonAutoLoopIsOpenMain();
        }

    }

    public GameObject win_vip;
    public GameObject[] vip_info;
    public int select_vip_lv { get; set; }
    public bool[] vip_active;

    public void Open_Vip_Info()
    {
        win_vip.SetActive(true);
        for (int i = 0; i < vip_info.Length; i++)
        {
            vip_info[i].SetActive(false);
        }

        // select_vip_lv must be a valid index into vip_info.
        vip_info[select_vip_lv].SetActive(true);
    }

    public void Upload_Order_Id(string order_id, string price, string iso_code)
    {
        StartCoroutine(Cor_Upload_Order_Id(order_id, price, iso_code));
    }

    /// <summary>
    /// The query carries the user id, order id, price and ISO code. The agent tag is "ios" on
    /// iPhone and "android" on Android and every other platform. The request is sent as a POST with
    /// an empty form.
    /// </summary>
    IEnumerator Cor_Upload_Order_Id(string order_id, string price, string iso_code)
    {
        string url = "https://api.example/api/v1/users/"+
            gm.server.id +"/purchase?user_id="+gm.server.id+"&order_id="+order_id+"&purchase_value="+price+"&iso_code="+ iso_code+"&";
        if (Application.platform == RuntimePlatform.Android)
        {
            url += "agent=android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            url += "agent=ios";
        }
        else
        {
            url += "agent=android";
        }
        
        UnityWebRequest www = UnityWebRequest.Post(url, new WWWForm());

        yield return www.Send();
    }

    public void SaveLastestOrderId(string orderId)
    {
        lastestOrderId = orderId;
        PlayerPrefs.SetString(LASTEST_ORDER_ID_SAVENAME, lastestOrderId);
    }

    /// <summary>
    /// total_cash is persisted and monthly spending recorded before Refresh_Vip_Buff, so a newly
    /// reached tier applies at once.
    /// </summary>
    public void AddCash(int cash)
    {
        gm.info.total_cash += cash;
        PlayerPrefs.SetInt(TOTAL_CASH_SAVENAME, gm.info.total_cash);

        //월별 현금 사용량 리셋을 위해서 저장
        MonthCheck.instance.monthlySpendCash += cash;
        MonthCheck.instance.SaveMonthlySpendCash();

        Refresh_Vip_Buff();
    }

    /// <summary>
    /// Zeroes every package count in both PlayerPrefs and memory, then Refresh_Shop turns the limit
    /// lockers off again.
    /// </summary>
    public void ResetPackageBuyCount()
    {
        for (int i = 0; i < package_savename.Length; i++)
        {
            PlayerPrefs.SetInt(package_savename[i], 0);
            monthly_pack_buy_count[i] = PlayerPrefs.GetInt(package_savename[i]);
        }
        Refresh_Shop();
    }
}
