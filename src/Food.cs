/*
 * Runs one food buff: its eat and upgrade panels, paying for a meal with food material or ruby,
 * level upgrades paid in food material, and a realtime countdown of the buff. Ask_Eat and Ask_LvUp
 * only check the balance and open a confirm dialog whose callback is Eat or LvUp, which check
 * again before paying. Start_Eat sets a full buff time and starts the timer, or only resets the
 * time if a timer is running. Level and remaining time are kept in PlayerPrefs under the two
 * savename keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Food : MonoBehaviour
{
    /// <summary>
    /// True while a countdown coroutine runs; Start_Eat and Continue_Eat start a timer only when it
    /// is false.
    /// </summary>
    public bool isActive;

    //음식의 종류 (버프의 종류)
    public EFoodType type;

    //기본 정보
    public string lv_savename;
    public string buff_time_savename;

    public int num; //음식번호

    public int lv; //0 : 해금안됨 // 1~ 5 :해금
    public int lv_max;
    public int eat_cost;
    public int lvup_cost;
    public float buff_time_origin; //음식 버프 시간
    public float buff_time; //음식 버프 남은 시간
    public float stat;//버프 스탯 

    /// <summary>
    /// Read at index lv, and at lv + 1 for the upgrade preview, so it needs lv_max + 1 entries.
    /// </summary>
    public float[] data_stat; //버프 스탯 계산값

    //음식 정보

    public string str_food_name;
    public string str_food_info;

    //음식 정보 UI

    public Image img_food_icon_eat;
    public Image img_food_icon_upgrade;
    public Text txt_food_name_eat;
    public Text txt_food_name_upgrade;
    public Text txt_food_info_eat;
    public Text txt_food_info_upgrade;
    public Text txt_cost_eat;
    public Text txt_cost_upgrade;
    public GameObject btn_lvup;

    public Text txt_buff_time;

    /// <summary>
    /// 0 pays eat_cost in food material and 1 pays food_mgr.eat_cost_ruby in ruby. With any other
    /// value Ask_Eat opens nothing and Eat pays nothing.
    /// </summary>
    public int select_eat_type { get; set; }

    public GameManager gm;

    /// <summary>
    /// Seconds between timer ticks, and the amount taken off buff_time at each tick.
    /// </summary>
    readonly float FOOD_BUFF_COUNT_GAP = 1.0f;

    public void Refresh() //음식 정보 갱신
    {
        // At level 2 the next upgrade costs 600; level 0 gives 0.
        lvup_cost = lv * 300; //레벨업 비용

        stat = data_stat[lv];

        img_food_icon_eat.sprite = Resources.Load<Sprite>(string.Format("Food/{0}_{1}", num, lv));

        txt_food_name_eat.text = string.Format("Lv{0} {1}", lv, str_food_name);

        // buff_time_origin is in seconds and is shown in minutes, so 600 shows as 10.
        txt_food_info_eat.text = string.Format("{0} +{1}% ({2} {3})", str_food_info, data_stat[lv], buff_time_origin / 60.0f, gm.lm.minute);

        txt_cost_upgrade.text = string.Format("{0:N0}", lvup_cost);

        // At max level the upgrade panel repeats the current level and the level-up button is
        // hidden.
        if (lv < lv_max)
        {
            img_food_icon_upgrade.color = Color.black;

            txt_food_name_upgrade.text = string.Format("Lv{0} {1}", lv + 1, str_food_name);

            txt_food_info_upgrade.text = string.Format("{0} +{1}%", str_food_info, data_stat[lv + 1]);

            img_food_icon_upgrade.sprite = Resources.Load<Sprite>(string.Format("Food/{0}_{1}", num, lv + 1));
        }
        else
        {
            img_food_icon_upgrade.color = Color.white;

            btn_lvup.SetActive(false);

            txt_food_info_upgrade.text = "LV MAX";

            img_food_icon_upgrade.sprite = Resources.Load<Sprite>(string.Format("Food/{0}_{1}", num, lv));

            txt_food_name_upgrade.text = string.Format("Lv{0} {1}", lv, str_food_name);
        }
    }

      
    /// <summary>
    /// Level 0 means locked, so nothing opens.
    /// </summary>
    public void Ask_Eat()
    {
        if (lv > 0) //레벨업되었다면
        {
            switch (select_eat_type)
            {
                case 0: //식재료  

                    if (gm.food_mgr.food_material >= eat_cost)
                    {
                        gm.mm.Open_Buy_Message(buy_message_type.buy, null, txt_food_name_eat.text, "food", eat_cost, Eat);

                        gm.mm.img_buymsg_icon.sprite = img_food_icon_eat.sprite;
                    }
                    else
                    {
                        gm.mm.Pop_Message(gm.lm.not_enough_metarial);
                    }
                    break;

                case 1: //루비 

                    if (gm.ruby >= gm.food_mgr.eat_cost_ruby)
                    {
                        gm.mm.Open_Buy_Message(buy_message_type.buy, null, txt_food_name_eat.text, "ruby", gm.food_mgr.eat_cost_ruby, Eat);

                        gm.mm.img_buymsg_icon.sprite = img_food_icon_eat.sprite;
                    }
                    else
                    {
                        gm.mm.Pop_Message(gm.lm.not_enough_ruby);
                    }
                    break;
            }
        }
    }

    public void Eat()
    {
        if (lv > 0) //레벨업되었다면
        {
            switch (select_eat_type)
            {
                case 0: //식재료  

                    // The balance is checked again because it can change between opening the
                    // dialog and confirming.
                    if (gm.food_mgr.food_material >= eat_cost)
                    {
                        gm.food_mgr.food_material -= eat_cost;
                        Start_Eat();
                    }
                    else
                    {
                        gm.mm.Pop_Message(gm.lm.not_enough_metarial);
                    }
                    break;

                case 1: //루비 

                    if (gm.ruby >= gm.food_mgr.eat_cost_ruby)
                    {
                        gm.ruby -= gm.food_mgr.eat_cost_ruby;
                        Start_Eat();
                    }
                    else
                    {
                        gm.mm.Pop_Message(gm.lm.not_enough_ruby);
                    }
                    break;
            }

            // For any unlocked food the dialog closes and the sound plays, whether or not payment
            // went through.
            gm.Close_Buy_Message();

            // Random.Range with int bounds excludes the upper bound, so this plays eat_1 or eat_2.
            gm.Play_SoundEff("eat_" + UnityEngine.Random.Range(1, 3));
        }
    }

    public void Start_Eat()
    {
        if (isActive == false)
        {
            CountBuffTime();


            Debug.Log(buff_time + "/ " + buff_time_origin + " = " + buff_time / buff_time_origin);

            PlayerPrefs.SetFloat(buff_time_savename, buff_time);

            Cor_Current_Buff_Timer = Cor_Buff_Timer();

            StartCoroutine(Cor_Current_Buff_Timer);


            Count_Stat();


            gm.instant_stat_mgr.Refresh_InstantStat_Icon((EInstantStatType)type, true, buff_time);

            isActive = true;
        }
        else
        {
            // Eating again while the buff is active resets the time to a full buff rather than
            // adding to it. The running coroutine keeps counting from the new value.
            CountBuffTime();

            PlayerPrefs.SetFloat(buff_time_savename, buff_time);
        }
    }

    /// <summary>
    /// Only dash_speed has its duration adjusted through StatValidater; the other types keep
    /// buff_time_origin.
    /// </summary>
    void CountBuffTime()
    {
        buff_time = buff_time_origin;

        switch (type)
        {
            case EFoodType.none:
                break;
            case EFoodType.dash_speed:
                buff_time = StatValidater.Instance.GetValidatedResult(StatType.Field_Food_Dash_Time, buff_time);
                break;
            case EFoodType.crit_chance:
                break;
            case EFoodType.drop_soul:
                break;
            case EFoodType.atk:
                break;
        }
    }

    /// <summary>
    /// Uses buff_time as it stands and spends nothing.
    /// </summary>
    public void Continue_Eat()
    {
        if (isActive == false)
        {
            Cor_Current_Buff_Timer = Cor_Buff_Timer();

            StartCoroutine(Cor_Current_Buff_Timer);

            Count_Stat();

            gm.instant_stat_mgr.Refresh_InstantStat_Icon((EInstantStatType)type, true, buff_time);

            isActive = true;
        }
    }

    /// <summary>
    /// Recomputes the stat through GameManager for food numbers 0, 1 and 3; any other number
    /// triggers nothing.
    /// </summary>
    void Count_Stat()
    {
        switch (num)
        {
            case 0:
                gm.Count_Dash_Speed();
                break;
            case 1:
                gm.Count_Critical_Chance();
                break;
            case 3:
                gm.Count_Attack_Power();
                break;
        }
    }

    public void Ask_LvUp()
    {
        if (lv < lv_max)
        {
            if (gm.food_mgr.food_material >= lvup_cost)
            {
                gm.mm.Open_Buy_Message(buy_message_type.upgrade, "아이콘경로", txt_food_name_upgrade.text, "food", lvup_cost, LvUp);

                gm.mm.img_buymsg_icon.sprite = img_food_icon_upgrade.sprite;
            }
            else
            {
                gm.mm.Pop_Message(gm.lm.not_enough_metarial);
            }
        }
    }

    public void LvUp()
    {
        // Checks the level cap and balance again, since either can change before the dialog
        // callback runs.
        if (lv < lv_max && gm.food_mgr.food_material >= lvup_cost)
        {
            gm.food_mgr.food_material -= lvup_cost;

            lv++;

            PlayerPrefs.SetInt(lv_savename, lv);

            Refresh();

            gm.Close_Buy_Message();

            Count_Stat();

            gm.Play_SoundEff("upgrade");

            gm.cloud.SaveData();
        }
    }

    /// <summary>
    /// Kept so the timer can stop its own coroutine when the buff runs out.
    /// </summary>
    IEnumerator Cor_Current_Buff_Timer;


    IEnumerator Cor_Buff_Timer()
    {
        while (true)
        {
            // Realtime waits ignore Time.timeScale, so the buff keeps counting while the game is
            // slowed or paused.
            yield return new WaitForSecondsRealtime(FOOD_BUFF_COUNT_GAP);
            buff_time -= FOOD_BUFF_COUNT_GAP;

            PlayerPrefs.SetFloat(buff_time_savename, buff_time); //버프 시간 저장

            gm.instant_stat_mgr.Refresh_InstantStat_Icon((EInstantStatType)type, true, buff_time); //아이콘 갱신

            // Starting from 3, the ticks leave 2, 1 and 0. On the third tick the stat is
            // recomputed, isActive is cleared and the loop stops.
            if (buff_time <= 0)
            {
                Count_Stat();
                isActive = false;

                StopCoroutine(Cor_Current_Buff_Timer);
            }
        }
    }
}
