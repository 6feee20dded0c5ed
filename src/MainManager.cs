/*
 * Runs the main game screen's popups, bag and icon toggles, sleep screen and reward display, and
 * keeps three countdowns that raise drop flags. Awake caches the GameManager singleton, which
 * nearly every method then reaches through. Start shows a localized notice once per session,
 * starts or resumes the ruby, rift ticket and rp dungeon countdowns, and starts the opening dialog
 * on a new save. Each popup method activates a window, fills it from Resources sprites and text,
 * and pushes an OnEsc delegate to EscapeKeyHandler only if the window was hidden. The reward
 * methods add an amount to a balance on GameManager or another manager, then append an icon row to
 * a reward list window that grows as needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// The methods use the public object references directly and do not test them for null, so each one
/// a method touches must be assigned before that method is called.
/// </summary>
public class MainManager : MonoBehaviour
{

    public Image imgCoverInvisible;
    
    /// <summary>
    /// This is a separate object from eff_lightpop. In this class it is only touched when the sleep
    /// screen opens, which hides it.
    /// </summary>
    public GameObject eff_light_pop;
    
    public Image img_btn_hide_icon; //아이콘 열기/숨기기 버튼 이미지
    public GameObject obj_icons; //캐릭 선택 버튼.
    public GameObject obj_hide_icon; //왼쪽 상단에 숨김 / 표시 아이콘
    public GameObject obj_meesage;
    public GameObject obj_chat_bubble;
    public Text txt_chat_bubble;
    
    public string player_name;

    //login
    private TouchScreenKeyboard aad;
    
    /// <summary>
    /// Close_All_Window hides these four windows together with every field_window entry.
    /// </summary>
    public GameObject win_stat;
    public GameObject win_sword;
    public GameObject win_relic;
    public GameObject win_rebirth;
    /// <summary>
    /// Start activates this button on both paths of its rebirth_tutorial check.
    /// </summary>
    public GameObject btn_rebirth;
    /// <summary>
    /// Start shows this window once per session while the "connect" key is absent.
    /// </summary>
    public GameObject win_current_ad;
    
    public Image img_bag;
    public GameObject obj_baglist;

    #region CurrentAd
    /// <summary>
    /// Start fills these through Language_Changer. It writes indexes 0 to 2 of str_current_ad_info,
    /// so that array needs at least three slots, and txt_current_ad_info needs at least as many
    /// entries as str_current_ad_info.
    /// </summary>
    public string str_current_ad_title;
    public string[] str_current_ad_info;
    
    public Text txt_current_ad_title;
    public Text[] txt_current_ad_info;
    #endregion

    /// <summary>
    /// Pop_Message reuses this window for every message. It registers no Escape handler.
    /// </summary>
    public GameObject win_instance_message;
    public Text txt_instance_message;
    public GameObject eff_lightpop;
    
    //보스 몬스터 전용
    public GameObject obj_monster_info;

    //현재 선택된 필드
    public GameObject[] field_window;

    //종료 창
    public GameObject win_ExitGame;

    //보상 타이머
    private GameManager gm;
    public Text txt_msg_info;
    /// <summary>
    /// Open_Window activates this object and then clears the reference, so it must be assigned
    /// again before each call.
    /// </summary>
    public GameObject current_window;

    /// <summary>
    /// Cor_Ruby_Timer sets this to true. Nothing in this class sets it back to false.
    /// </summary>
    public bool monster_ruby_drop = false;
    /// <summary>
    /// Seconds left on the ruby countdown. The value is not saved, so each launch draws a new one.
    /// </summary>
    private float ruby_time;

    public bool monster_rift_ticket_drop = false;
    /// <summary>
    /// Seconds left on the rift ticket countdown. It is saved to PlayerPrefs under
    /// "rift_ticket_time" after every five-second step.
    /// </summary>
    public float rift_ticket_time;   

    public bool monster_rp_dun_ticket_drop = false;
    /// <summary>
    /// Works the same way as rift_ticket_time, saved under "rp_dun_ticket_time".
    /// </summary>
    public float rp_dun_ticket_time;

    //인게임 메시지
    public GameObject win_message;
    public Image img_message_icon;
    public Text txt_message_info;

    public GameObject win_get_msg;
    public Image img_get_msg_icon;
    public Text txt_get_msg_info;
    /// <summary>
    /// Get_Message enables this component and gives it a time only when the timer passed in is
    /// positive.
    /// </summary>
    public ObjectTimer timer_get_msg;

    public GameObject win_buymsg;
    public Image img_buymsg_icon;
    public Image img_cost_type;
    public Text txt_buymsg_info;
    public Text txt_buymsg_cost;
    public Button btn_buymsg_buy;

    public Text txt_ad_current_ver;

    /// <summary>
    /// Index of the reward row that was filled last. It is reset to 0 when the reward window opens
    /// and is shared by Show_Get_Item_List and Get_Item.
    /// </summary>
    private int get_item_list_num = 0;
    public Text txt_get_item_title;
    public GameObject win_get_item_list;
    /// <summary>
    /// Pool of reward rows. Each row needs an Image on child 0 and a Text on child 1. The array is
    /// replaced by a longer one when more rows are needed.
    /// </summary>
    public GameObject[] obj_get_item_list;
    /// <summary>
    /// Parent transform for the rows that are created when the pool grows.
    /// </summary>
    public Transform parent_get_item_list;

    public GameObject win_review;

    //잠자기 화면 다루기
    public GameObject obj_main_canvas;
    public GameObject obj_sleep_screen;

    public Text txt_sleep_stage;

    /// <summary>
    /// GameManager.instance must already exist when this Awake runs, because gm is cached here and
    /// used from Start on.
    /// </summary>
    private void Awake()
    {
        gm = GameManager.instance;
        // The version is joined with no separator, so version "1.2.3" shows as "1.2.3UPDATE!".
        txt_ad_current_ver.text = Application.version + "UPDATE!";
    }

    private void Start()
    {
        if (PlayerPrefs.HasKey("rebirth_tutorial"))
        {
            btn_rebirth.SetActive(true);
        }
        else
        {
            btn_rebirth.SetActive(true);
        }
        
        // OnApplicationQuit deletes "connect", so the notice opens again on the next launch that
        // follows a normal quit.
        if (!PlayerPrefs.HasKey("connect"))
        {
            // Each call writes the localized string for one curAdLang entry into the referenced
            // field.
            gm.Language_Changer(gm.ep.ld_current_ads, (int)curAdLang.Title, ref str_current_ad_title);
            gm.Language_Changer(gm.ep.ld_current_ads, (int)curAdLang.Info_1, ref str_current_ad_info[0]);
            gm.Language_Changer(gm.ep.ld_current_ads, (int)curAdLang.Info_2, ref str_current_ad_info[1]);
            gm.Language_Changer(gm.ep.ld_current_ads, (int)curAdLang.Info_3, ref str_current_ad_info[2]);

            txt_current_ad_title.text = str_current_ad_title;
            for (int i = 0; i < str_current_ad_info.Length; i++)
            {
                txt_current_ad_info[i].text = str_current_ad_info[i];
            }

            // The Escape close handler is added only when the window is hidden, so a window that
            // is already open gets no second entry.
            if (!win_current_ad.activeSelf)
            {
                OnEsc escCloseAd = new OnEsc();
                escCloseAd.AddListener(delegate
                {
                    win_current_ad.SetActive(false);
                });
                EscapeKeyHandler.instance.AddEscDelgate(escCloseAd);
            }
            win_current_ad.SetActive(true);
            
            PlayerPrefs.SetInt("connect", 1);
        }

        // The ruby countdown does not resume a saved value. It always restarts with a fresh random
        // length.
        Start_Ruby_Timer();

        // A saved value of 0 or less means the countdown finished in an earlier session, so the
        // flag is raised at once. When the key is missing, a new random countdown starts.
        if (PlayerPrefs.HasKey("rift_ticket_time"))
        {
            rift_ticket_time = PlayerPrefs.GetFloat("rift_ticket_time");
            if (rift_ticket_time > 0)
            {
                StartCoroutine(Cor_Rift_Ticket_Timer());
            }
            else
            {
                monster_rift_ticket_drop = true;
            }
        }
        else
        {
            Start_Rift_Ticket_Timer();
        }
        
        // Resumes the rp dungeon countdown with the same rules as the rift countdown above.
        if (PlayerPrefs.HasKey("rp_dun_ticket_time"))
        {
            rp_dun_ticket_time = PlayerPrefs.GetFloat("rp_dun_ticket_time");
            if (rp_dun_ticket_time > 0)
            {
                StartCoroutine(Cor_Rp_Dun_Ticket_Timer());
            }
            else
            {
                monster_rp_dun_ticket_drop = true;
            }
        }
        else
        {
            Start_Rp_Dun_Ticket_Timer();
        }

        // The opening dialog needs both conditions: the "first_start" key was never written and
        // the highest level is still 0.
        if (!PlayerPrefs.HasKey("first_start") && gm.sm.highest_lv==0)
        {
            gm.dm.Start_Event_V2(gm.ep.dialog_opening);
            PlayerPrefs.SetInt("first_start", 1);
        }
    }

    /// <summary>
    /// Toggles the character icon bar. The else-if test equals plain "is on". The instant stat UI
    /// moves to (0, 90) when the icons show and to (-90, 170) when they hide.
    /// </summary>
    public void Open_Close_Icons()
    {
        bool is_open = true;
        bool is_on = obj_icons.activeSelf;
        if (!is_on)
        {
            obj_icons.SetActive(true);
            img_btn_hide_icon.sprite = Resources.Load<Sprite>("UI/Btn_3x1_Icon_Hide");
            gm.instant_stat_mgr.obj_ui.transform.localPosition = new Vector3(0, 90);
        }
        else if (is_on == is_open)
        {
            obj_icons.SetActive(false);
            img_btn_hide_icon.sprite = Resources.Load<Sprite>("UI/Btn_3x1_Icon_Open");
            gm.instant_stat_mgr.obj_ui.transform.localPosition = new Vector3(-90, 170);
        }
    }

    public void Empty_Action()
    {
        
    }


    /// <summary>
    /// 텍스트만 입력하면 메시지 UI 뜸.
    /// </summary>
    /// <param name="info"></param>
    public void Pop_Message(string info)
    {
        // Turning the window off and then on fires OnDisable and OnEnable again, so a message that
        // is already showing replays its enable behaviour with the new text.
        win_instance_message.SetActive(false);
        win_instance_message.SetActive(true);
        txt_instance_message.text = info;
    }

    public void Pop_Chat_Bubble(string info)
    {
        // The chat bubble has no Escape handler and nothing here hides it.
        obj_chat_bubble.SetActive(true);
        txt_chat_bubble.text = info;
    }
    
    public void Open_Window()
    {
        current_window.SetActive(true);
        current_window = null;
    }

    /// <summary>
    /// Each field_window entry must be non-null. The bag button's sprite is also set back to its
    /// closed icon.
    /// </summary>
    public void Close_All_Window()
    {
        win_stat.SetActive(false);
        win_sword.SetActive(false);
        win_relic.SetActive(false);
        win_rebirth.SetActive(false);
        for (int i = 0; i < field_window.Length; i++)
        {
            field_window[i].SetActive(false);
        }
        img_bag.sprite = Resources.Load<Sprite>("Icon/bag_close");
    }

    void OnApplicationQuit()
    {
        // Removes the flag that suppresses the once-per-session notice in Start.
        PlayerPrefs.DeleteKey("connect");
    }

    /// <summary>
    /// Opens the bag list when it is hidden and closes it otherwise. The else-if test is the same
    /// as "is on".
    /// </summary>
    public void Bag_Control()
    {
        bool is_open = true;
        bool is_on = obj_baglist.activeSelf;
        if (!is_on)
        {
            OpenBag();
        }
        else if (is_on == is_open)
        {
            CloseBag();
        }
    }

    void OpenBag()
    {
        obj_baglist.SetActive(true);
        img_bag.sprite = Resources.Load<Sprite>("Icon/bag_open");
        gm.Play_SoundEff("bag_open");
    }

    /// <summary>
    /// Does nothing when the list is already hidden, so the close sound plays only on a real close.
    /// </summary>
    public void CloseBag()
    {
        if (obj_baglist.activeSelf)
        {
            obj_baglist.SetActive(false);
            img_bag.sprite = Resources.Load<Sprite>("Icon/bag_close");
            gm.Play_SoundEff("bag_close");
        }
    }

    public void Start_Ruby_Timer()
    {
        // Gives a countdown of 240 to 300 ticks. Each tick lasts one second scaled by time_mult.
        ruby_time = Random.Range(240f, 300f);
        StartCoroutine(Cor_Ruby_Timer());
    }

    /// <summary>
    /// Each tick starts a new coroutine instead of looping. Example: ruby_time 240.5 drops by 1 per
    /// tick and reaches -0.5 after 241 ticks, which raises the flag. With time_mult at 1 that takes
    /// about 241 seconds.
    /// </summary>
    IEnumerator Cor_Ruby_Timer()
    {
        // time_mult scales the wall time of every tick. A value of 0.5 halves it.
        yield return new WaitForSeconds(1 * gm.time_mult);
        ruby_time--;
        if (ruby_time > 0)
        {
            StartCoroutine(Cor_Ruby_Timer());
        }
        else
        {
            monster_ruby_drop = true;
        }
    }

    /// <summary>
    /// Draws 300 to 600 seconds. Start_Rift_Ticket_Timer does not clear monster_rift_ticket_drop.
    /// </summary>
    public void Start_Rift_Ticket_Timer()
    {
        rift_ticket_time = Random.Range(300f, 600f);
        StartCoroutine(Cor_Rift_Ticket_Timer());
    }

    IEnumerator Cor_Rift_Ticket_Timer()
    {
        // Steps of five seconds. Example: starting at 302, the value reaches -3 after 61 ticks.
        // Because it is saved after each step, a quit loses at most one step of progress.
        yield return new WaitForSeconds(5 * gm.time_mult);
        rift_ticket_time -= 5;
        PlayerPrefs.SetFloat("rift_ticket_time", rift_ticket_time);
        if (rift_ticket_time > 0)
        {
            StartCoroutine(Cor_Rift_Ticket_Timer());
        }
        else
        {
            monster_rift_ticket_drop = true;
        }
    }

    public void Start_Rp_Dun_Ticket_Timer()
    {
        // Draws 300 to 660 seconds and then counts down in the same five-second saved steps as the
        // rift timer.
        rp_dun_ticket_time = Random.Range(300f, 660f);
        StartCoroutine(Cor_Rp_Dun_Ticket_Timer());
    }

    IEnumerator Cor_Rp_Dun_Ticket_Timer()
    {
        yield return new WaitForSeconds(5 * gm.time_mult);
        rp_dun_ticket_time -= 5;
        PlayerPrefs.SetFloat("rp_dun_ticket_time", rp_dun_ticket_time);
        if (rp_dun_ticket_time > 0)
        {
            StartCoroutine(Cor_Rp_Dun_Ticket_Timer());
        }
        else
        {
            monster_rp_dun_ticket_drop = true;
        }
    }

    /// <summary>
    /// Shows the in-game message window with an icon loaded from the given Resources path.
    /// </summary>
    public void Message(string message_img_path, string message_info)
    {
        if (!win_message.activeSelf)
        {
            OnEsc escCloseMessage = new OnEsc();
            escCloseMessage.AddListener(delegate
            {
                win_message.SetActive(false);
            });
            EscapeKeyHandler.instance.AddEscDelgate(escCloseMessage);
        }

        win_message.SetActive(true);
        img_message_icon.sprite = Resources.Load<Sprite>(message_img_path);
        // message_info goes through string.Format with no arguments, so literal braces must be
        // written doubled as {{ and }}, or a FormatException is thrown.
        txt_message_info.text = string.Format(message_info);
    }
    
    /// <summary>
    /// Same as the overload above, but it always uses the "Icon/mail" sprite.
    /// </summary>
    public void Message(string message_info)
    {
        if (!win_message.activeSelf)
        {
            OnEsc escCloseMessage = new OnEsc();
            escCloseMessage.AddListener(delegate
            {
                win_message.SetActive(false);
            });
            EscapeKeyHandler.instance.AddEscDelgate(escCloseMessage);
        }
        
        win_message.SetActive(true);
        img_message_icon.sprite = Resources.Load<Sprite>("Icon/mail");
        txt_message_info.text = string.Format(message_info);
    }

    public void Get_Message(float timer, string img_path, string info)
    {
        // A positive timer enables the ObjectTimer with off_time set to that value. A timer of 0
        // or less turns the component off.
        if (timer > 0)
        {
            timer_get_msg.enabled = true;
            timer_get_msg.off_time = timer;
        }
        else
        {
            timer_get_msg.enabled = false;
        }

        if (!win_get_msg.activeSelf)
        {
            OnEsc escCloseGetMsg = new OnEsc();
            escCloseGetMsg.AddListener(delegate
            {
                win_get_msg.SetActive(false);
            });
            EscapeKeyHandler.instance.AddEscDelgate(escCloseGetMsg);
        }

        win_get_msg.SetActive(true);
        img_get_msg_icon.sprite = Resources.Load<Sprite>(img_path);
        txt_get_msg_info.text = info;
    }

    /// <summary>
    /// Sets up the confirmation window for buying, upgrading, entering, using or equipping
    /// something. The buy button gets only the action passed in, and any earlier action is cleared
    /// first. img_path and cost_type_path are relative to the Icon folder.
    /// </summary>
    public void Open_Buy_Message(buy_message_type type, string img_path, string item_name, string cost_type_path, int cost, UnityAction action)
    {
        //초기화
        btn_buymsg_buy.onClick.RemoveAllListeners();
        
        //액티브
        if (!win_buymsg.activeSelf)
        {
            OnEsc escCloseBuyMsg = new OnEsc();
            escCloseBuyMsg.AddListener(delegate
            {
                win_buymsg.SetActive(false);
            });
            EscapeKeyHandler.instance.AddEscDelgate(escCloseBuyMsg);
        }
        
        win_buymsg.SetActive(true);
        img_buymsg_icon.sprite = Resources.Load<Sprite>("Icon/" + img_path);
        // When cost_type_path is null, the cost icon is hidden, as for free confirmations.
        if (cost_type_path != null)
        {
            img_cost_type.gameObject.SetActive(true);
            img_cost_type.sprite = Resources.Load<Sprite>("Icon/" + cost_type_path);
        }
        else
        {
            img_cost_type.gameObject.SetActive(false);
        }

        switch (type)
        {
            case buy_message_type.buy:
                // The localized question is joined to the format string before formatting.
                // Example: item_name "Potion" gives "<Potion> " followed by the question. A {0}
                // inside the localized text would also receive item_name.
                txt_buymsg_info.text = string.Format("<{0}> " + gm.lm.ask_buy, item_name);
                break;
            case buy_message_type.upgrade:
                txt_buymsg_info.text = string.Format("<{0}> " + gm.lm.ask_upgrade, item_name);                
                break;
            case buy_message_type.enter:
                txt_buymsg_info.text = string.Format("<{0}> " + gm.lm.ask_enter, item_name);                
                break;
            case buy_message_type.use:
                txt_buymsg_info.text = string.Format("<{0}> " + gm.lm.ask_active, item_name);                
                break;
            case buy_message_type.equip:
                txt_buymsg_info.text = string.Format("<{0}> " + gm.lm.ask_equip, item_name);                
                break;
        }

        // A positive cost shows with thousands separators, for example 12500 becomes "12,500" in
        // an English culture. Zero or a negative cost shows the localized confirm word instead.
        if (cost > 0)
        {
            txt_buymsg_cost.text = string.Format("{0:N0}", cost);
        }
        else
        {
            txt_buymsg_cost.text = gm.lm.confirm;
        }
        btn_buymsg_buy.onClick.AddListener(action);
    }

    /// <summary>
    /// Clears the buy button's listeners without closing the window.
    /// </summary>
    public void Remove_Buy_Msg_Listener()
    {
        btn_buymsg_buy.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Version of the reward grant that takes an int amount. num is used only to pick the helper
    /// entry and the helper icon. A type with no case here, such as rp or soul, changes no balance
    /// but still gets a row.
    /// </summary>
    public void Show_Get_Item_List(Resourse_Type resourse_type, int num, int ea)
    {
        switch (resourse_type)
        {
            case Resourse_Type.ruby:
                gm.ruby += ea;
                break;
            case Resourse_Type.bp:
                // bp is a BigInteger, so the int amount is converted before it is added.
                gm.bhm.bp += (BigInteger) ea;
                break;
            case Resourse_Type.rfp:
                gm.rift_mgr.rfp += ea;
                break;
            case Resourse_Type.ultimate_stone:
                gm.ultimate_stone += ea;
                break;
            case Resourse_Type.stage_point:
                gm.stage_point_mgr.stage_point += ea;
                break;
            case Resourse_Type.potion:
                gm.buff_pwup.ea += ea;
                break;
            case Resourse_Type.potion_time:
                gm.buff_tm100.ea += ea;
                break;
            case Resourse_Type.potion_atk_speed:
                gm.buff_atkspeed.ea += ea;
                break;
            case Resourse_Type.bounty_ticket:
                gm.bhm.ticket += ea;
                break;
            case Resourse_Type.rp_ticket:
                gm.rp_dun_mgr.rp_ticket += ea;
                break;
            case Resourse_Type.rift_ticket:
                gm.rift_mgr.rift_ticket += ea;
                break;
            case Resourse_Type.jd_ticket:
                gm.jd.jd_ticket += ea;
                break;
            case Resourse_Type.pet_ticket:
                gm.pet_dun.pet_ticket += ea;
                break;
            case Resourse_Type.food:
                gm.food_mgr.food_material += ea;
                break;
            case Resourse_Type.fire_element:
                gm.pm.fire_element += ea;
                break;
            case Resourse_Type.water_element:
                gm.pm.water_element += ea;
                break;
            case Resourse_Type.earth_element:
                gm.pm.earth_element += ea;
                break;
            case Resourse_Type.melee_helper:
                // num must be a valid index into the helper list for these two cases.
                gm.melee_helper_mgr.helper[num].piece += ea;
                break;
            case Resourse_Type.range_helper:
                gm.range_helper_mgr.helper[num].piece +=ea;
                break;
            case Resourse_Type.sp_boost:
                gm.stage_point_mgr.sp_boost += ea;
                break;
            case Resourse_Type.exp:
                gm.exp += ea;
                break;
            case Resourse_Type.epicSwordShard:
                EpicSwordGachaManager.instance.bonusGachaPoint += ea;
                break;
            case Resourse_Type.sealedEpicSword:
                EpicSwordGachaManager.instance.normalGacha += ea;
                break;
        }
        
        // The first reward since the window opened clears the title, hides the helper re-buy
        // button, registers Escape, hides every row and starts at row 0. Later rewards move to the
        // next row.
        if (!win_get_item_list.activeSelf)
        {
            // The title is cleared here, so Active_Get_Item_Title has to be called after the
            // reward that opens the window.
            txt_get_item_title.text = null;
            gm.helper_box_mgr.obj_re_buy.SetActive(false);
            win_get_item_list.SetActive(true);
            
            OnEsc escCloseMessage = new OnEsc();
            escCloseMessage.AddListener(delegate
            {
                win_get_item_list.SetActive(false);
            });
            EscapeKeyHandler.instance.AddEscDelgate(escCloseMessage);
            
            for (int i = 0; i < obj_get_item_list.Length; i++)
            {
                obj_get_item_list[i].SetActive(false);
            }
            get_item_list_num = 0;
        }
        else
        {
            get_item_list_num++;
        }
        
        // Grows the pool when the index passes the last row. Example: with 4 rows, index 4 gives
        // add_num 4 - 3 = 1, so the pool becomes 5 rows.
        if (get_item_list_num > obj_get_item_list.Length - 1)
        {
            // The prefab must also have an Image on child 0 and a Text on child 1, like the rows
            // already in the pool.
            GameObject prfb_display_element = Resources.Load("UI_Prefabs/item_display") as GameObject;
            int add_num = get_item_list_num - (obj_get_item_list.Length - 1);
            List<GameObject> new_monster = obj_get_item_list.ToList();
            for (int i = 0; i < add_num; i++)
            {
                GameObject display_mon =
                    Instantiate(prfb_display_element, parent_get_item_list);
                new_monster.Add(display_mon);
                display_mon.SetActive(false);
            }
            
            // The added rows stay in the array, and later openings hide them in the reset loop.
            obj_get_item_list = new_monster.ToArray();
        }
            
        if (get_item_list_num < obj_get_item_list.Length)
        {
            obj_get_item_list[get_item_list_num].SetActive(true);
            
            switch (resourse_type)
            {
                case Resourse_Type.melee_helper:
                    // Helper icons add num to the type name, so melee_helper with num 3 loads
                    // "Icon/melee_helper3".
                    obj_get_item_list[get_item_list_num].transform.GetChild(0).GetComponent<Image>().sprite = 
                        Resources.Load<Sprite>("Icon/" + resourse_type.ToString() + num);
                    break;
                case Resourse_Type.range_helper:
                    obj_get_item_list[get_item_list_num].transform.GetChild(0).GetComponent<Image>().sprite = 
                        Resources.Load<Sprite>("Icon/" + resourse_type.ToString() + num);
                    break;
                default:
                    // Other types load an icon named exactly after the enum value, for example
                    // "Icon/ruby".
                    obj_get_item_list[get_item_list_num].transform.GetChild(0).GetComponent<Image>().sprite = 
                        Resources.Load<Sprite>("Icon/" + resourse_type.ToString());
                    break;
            }

            obj_get_item_list[get_item_list_num].transform.GetChild(1).GetComponent<Text>().text = 
                string.Format("{0:N0}", ea);

        }

    }

    /// <summary>
    /// Fills the reward window's title. The title is cleared whenever that window opens.
    /// </summary>
    public void Active_Get_Item_Title(string content)
    {
        txt_get_item_title.text = content;
    }

    /// <summary>
    /// Opens the event notice page in the browser through Application.OpenURL.
    /// </summary>
    public void Open_Event_Notice()
    {
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            Application.OpenURL("https://community.example/notice/4559"); //한글 공지사항
        }
        else
        {
            Application.OpenURL("https://community.example/notice/4559"); //한글 공지사항
        }
    }

    /// <summary>
    /// The PlayerPrefs key that marks the review prompt as handled. The value 1 is written whenever
    /// the prompt is shown or answered.
    /// </summary>
    public readonly string review_savename = "user_review_state";
    public void Request_Review()
    {
        // The key is saved before the window shows, so the prompt appears at most once per
        // install, even if it is dismissed with Escape.
        if (!PlayerPrefs.HasKey(review_savename))
        {
            PlayerPrefs.SetInt(review_savename, 1);
            // Save writes the key to disk at once, instead of waiting for the application to quit.
            PlayerPrefs.Save();

            if (!win_review.activeSelf)
            {
                OnEsc escCloseReviewWindow = new OnEsc();
                escCloseReviewWindow.AddListener(delegate
                {
                    win_review.SetActive(false);
                });
                EscapeKeyHandler.instance.AddEscDelgate(escCloseReviewWindow);
            }
            
            win_review.SetActive(true);
        }
    }

    public void Accept_Review()
    {
        win_review.SetActive(false);
        PlayerPrefs.SetInt(review_savename, 1);
        PlayerPrefs.Save();
        // RemoveLastEscDel expects the review window's handler to be the newest Escape entry.
        EscapeKeyHandler.instance.RemoveLastEscDel();
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
    }

    public void Refuse_Review()
    {
        win_review.SetActive(false);
        PlayerPrefs.SetInt(review_savename, 1);
        PlayerPrefs.Save();
        EscapeKeyHandler.instance.RemoveLastEscDel();
        // After recording the refusal, control passes to NativeUtility.QuitApp.
        NativeUtility.instance.QuitApp();
    }
    
    /// <summary>
    /// A reusable buffer that Load_Dialog refills by ref for each dialog started here.
    /// </summary>
    public List<Dialog_Character> current_dialog = new List<Dialog_Character>();

    public void Active_Light_Pop(Vector3 pos, float size)
    {
        // Turning the effect off and on restarts it even while it is playing. A size of 0 or less
        // keeps the previous scale. The z scale is set to 0.
        eff_lightpop.SetActive(false);
        eff_lightpop.SetActive(true);
        eff_lightpop.transform.position = pos;
        if (size > 0)
        {
            eff_lightpop.transform.localScale = new Vector3(size, size);
        }
    }
    
    //<-----------------------------------------잠자기 화면 핸들러

    public void Active_Sleep_Move()
    {
        // Switches between the main canvas and the sleep screen, based on whether the canvas is
        // active. The else-if test is the same as "is on".
        bool is_open = true;
        bool is_on = obj_main_canvas.activeSelf;
        if (!is_on)
        {
            obj_main_canvas.SetActive(true);
            obj_sleep_screen.SetActive(false);
            
            gm.rubyfly.Resume();
            // On wake the background wall is refreshed through gm.om. The sleep path disables it
            // through gm.bm.
            gm.om.Refresh_Bg_Wall();

            // Escape handling is turned back on only when the main canvas returns.
            EscapeKeyHandler.instance.isOn = true;
        }
        else if (is_on == is_open)
        {
            obj_main_canvas.SetActive(false);
            obj_sleep_screen.SetActive(true);
            
            gm.rubyfly.Disable();
            gm.bm.Disable_Bg_Wall();
            // The stage label is refreshed after the canvas is deactivated, because
            // Refresh_Sleep_Stage only writes the label while the canvas is hidden.
            Refresh_Sleep_Stage();
            eff_lightpop.SetActive(false);
            eff_light_pop.SetActive(false);
            gm.melee_helper_mgr.eff_lvup.SetActive(false);

            // The newest Escape entry is dropped before the handler is switched off for the sleep
            // screen.
            EscapeKeyHandler.instance.RemoveLastEscDel();
            EscapeKeyHandler.instance.isOn = false;
        }
    }

    public void Refresh_Sleep_Stage()
    {
        bool is_open = true;
        // Writes nothing while the main canvas is visible.
        if (!obj_main_canvas.activeSelf)
        {
            bool is_loop = gm.sm.spawn_loop;
            if (!is_loop)
            {
                txt_sleep_stage.text = String.Format(gm.lm.stage + " {0}", gm.sm.monster_lv);
            }
            else if (is_loop == is_open)
            {
                // Example: if lm.stage is "Stage", lm.training is "Training" and monster_lv is 57,
                // loop mode shows "Stage 57 Training". Otherwise the label is "Stage 57".
                txt_sleep_stage.text = String.Format(gm.lm.stage + " {0} {1}", gm.sm.monster_lv, gm.lm.training);
            }
        }
    }
    //-----------------------------------------잠자기 화면 핸들러----------------------------->

    public void Get_Item(Resourse_Type resourse_type, int num, BigInteger ea)
    {
        // Version of the reward grant that takes a BigInteger amount, with extra cases for rp,
        // soul and bless_of_goddess. Most cases convert through int.Parse(ea.ToString()), so an
        // amount above int.MaxValue, for example 2147483648, throws OverflowException before any
        // row is shown.
        switch (resourse_type)
        {
            case Resourse_Type.ruby:
                gm.ruby += int.Parse(ea.ToString());
                break;
            case Resourse_Type.bp:
                // bp, rp and soul keep the full BigInteger amount with no conversion to int.
                gm.bhm.bp += ea;
                break;
            case Resourse_Type.rfp:
                gm.rift_mgr.rfp += int.Parse(ea.ToString());
                break;
            case Resourse_Type.ultimate_stone:
                gm.ultimate_stone += int.Parse(ea.ToString());
                break;
            case Resourse_Type.stage_point:
                gm.stage_point_mgr.stage_point += int.Parse(ea.ToString());
                break;
            case Resourse_Type.potion:
                gm.buff_pwup.ea += int.Parse(ea.ToString());
                break;
            case Resourse_Type.potion_time:
                gm.buff_tm100.ea += int.Parse(ea.ToString());
                break;
            case Resourse_Type.potion_atk_speed:
                gm.buff_atkspeed.ea += int.Parse(ea.ToString());
                break;
            case Resourse_Type.bounty_ticket:
                gm.bhm.ticket += int.Parse(ea.ToString());
                break;
            case Resourse_Type.rp_ticket:
                gm.rp_dun_mgr.rp_ticket += int.Parse(ea.ToString());
                break;
            case Resourse_Type.rift_ticket:
                gm.rift_mgr.rift_ticket += int.Parse(ea.ToString());
                break;
            case Resourse_Type.jd_ticket:
                gm.jd.jd_ticket += int.Parse(ea.ToString());
                break;
            case Resourse_Type.pet_ticket:
                gm.pet_dun.pet_ticket += int.Parse(ea.ToString());
                break;
            case Resourse_Type.food:
                gm.food_mgr.food_material += int.Parse(ea.ToString());
                break;
            case Resourse_Type.fire_element:
                gm.pm.fire_element += int.Parse(ea.ToString());
                break;
            case Resourse_Type.water_element:
                gm.pm.water_element += int.Parse(ea.ToString());
                break;
            case Resourse_Type.earth_element:
                gm.pm.earth_element += int.Parse(ea.ToString());
                break;
            case Resourse_Type.melee_helper:
                gm.melee_helper_mgr.helper[num].piece += int.Parse(ea.ToString());
                break;
            case Resourse_Type.range_helper:
                gm.range_helper_mgr.helper[num].piece +=int.Parse(ea.ToString());
                break;
            case Resourse_Type.sp_boost:
                gm.stage_point_mgr.sp_boost += int.Parse(ea.ToString());
                break;
            case Resourse_Type.exp:
                gm.exp += int.Parse(ea.ToString());
                break;
            case Resourse_Type.rp:
                gm.rm.rp += ea;
                break;
            case Resourse_Type.soul:
                gm.soul += ea;
                break;
                
            case Resourse_Type.bless_of_goddess:
                // The goddess blessing adds to the daily reward counter.
                gm.dr.daily_reward_count += int.Parse(ea.ToString());
                break;

            case Resourse_Type.epicSwordShard:
                EpicSwordGachaManager.instance.bonusGachaPoint += int.Parse(ea.ToString());
                break;
            case Resourse_Type.sealedEpicSword:
                EpicSwordGachaManager.instance.normalGacha += int.Parse(ea.ToString());
                break;
        }
        
        // Uses the same row bookkeeping as Show_Get_Item_List. Both methods share
        // get_item_list_num and the row pool, so calls to either one append to the same open
        // window.
        if (!win_get_item_list.activeSelf)
        {
            txt_get_item_title.text = null;
            gm.helper_box_mgr.obj_re_buy.SetActive(false);
            win_get_item_list.SetActive(true);
            
            OnEsc escCloseMessage = new OnEsc();
            escCloseMessage.AddListener(delegate
            {
                win_get_item_list.SetActive(false);
            });
            EscapeKeyHandler.instance.AddEscDelgate(escCloseMessage);
            
            for (int i = 0; i < obj_get_item_list.Length; i++)
            {
                obj_get_item_list[i].SetActive(false);
            }
            get_item_list_num = 0;
        }
        else
        {
            get_item_list_num++;
        }
        
        if (get_item_list_num > obj_get_item_list.Length - 1)
        {
            GameObject prfb_display_element = Resources.Load("UI_Prefabs/item_display") as GameObject;
            int add_num = get_item_list_num - (obj_get_item_list.Length - 1);
            List<GameObject> new_monster = obj_get_item_list.ToList();
            for (int i = 0; i < add_num; i++)
            {
                GameObject display_mon =
                    Instantiate(prfb_display_element, parent_get_item_list);
                new_monster.Add(display_mon);
                display_mon.SetActive(false);
            }
            
            obj_get_item_list = new_monster.ToArray();
        }
            
        if (get_item_list_num < obj_get_item_list.Length)
        {
            obj_get_item_list[get_item_list_num].SetActive(true);
            
            switch (resourse_type)
            {
                case Resourse_Type.melee_helper:
                    obj_get_item_list[get_item_list_num].transform.GetChild(0).GetComponent<Image>().sprite = 
                        Resources.Load<Sprite>("Icon/" + resourse_type.ToString() + num);
                    break;
                case Resourse_Type.range_helper:
                    obj_get_item_list[get_item_list_num].transform.GetChild(0).GetComponent<Image>().sprite = 
                        Resources.Load<Sprite>("Icon/" + resourse_type.ToString() + num);
                    break;
                default:
                    obj_get_item_list[get_item_list_num].transform.GetChild(0).GetComponent<Image>().sprite = 
                        Resources.Load<Sprite>("Icon/" + resourse_type.ToString());
                    break;
            }

            // bp and rp amounts are formatted by gm.nc.Changer instead of N0. The default label
            // comes first in the switch, which does not change which case is matched.
            switch (resourse_type)
            {
                default:
                    obj_get_item_list[get_item_list_num].transform.GetChild(1).GetComponent<Text>().text = 
                        string.Format("{0:N0}", ea);
                    break;
                case Resourse_Type.bp:
                    gm.nc.Changer(null, ea, obj_get_item_list[get_item_list_num].transform.GetChild(1).GetComponent<Text>());
                    break;
                case Resourse_Type.rp:
                    gm.nc.Changer(null, ea, obj_get_item_list[get_item_list_num].transform.GetChild(1).GetComponent<Text>());
                    break;
            }

        }

    }

    public GameObject win_portrait;
    public Image img_portrait;
    /// <summary>
    /// The window size is picked from the sprite texture's pixel width: 700 gives 600x600, 1024
    /// gives 648.79x451.74, and any other width gives 450x450.
    /// </summary>
    public void Open_Portrait(string img_path)
    {
        if (!win_portrait.activeSelf)
        {
            OnEsc escClosePortraitWindow = new OnEsc();
            escClosePortraitWindow.AddListener(delegate
            {
                win_portrait.SetActive(false);
            });
            EscapeKeyHandler.instance.AddEscDelgate(escClosePortraitWindow);
        }
        win_portrait.SetActive(true);
        img_portrait.sprite = Resources.Load<Sprite>(img_path);
        switch (Resources.Load<Sprite>(img_path).texture.width)
        {
            default:
                img_portrait.rectTransform.sizeDelta = new Vector2(450, 450);
                break;
            case 700:
                img_portrait.rectTransform.sizeDelta = new Vector2(600, 600);
                break;
            case 1024:
                img_portrait.rectTransform.sizeDelta = new Vector2(648.79f, 451.74f);
                break;
        }
    }
    
    public void Active_Dialog(string dialog_path)
    {
        // The resource name gets the "Dialog_" prefix, so "intro" loads "Dialog_intro".
        gm.ep.Load_Dialog(ref current_dialog, "Dialog_" + dialog_path);
        gm.dm.Start_Event(current_dialog, null);
    }

    /// <summary>
    /// 2020.12.17 추가됨
    /// </summary>
    /// <param name="dialog_path"></param>
    public void Active_Dialog_V2(string dialog_path, bool is_all_window_close)
    {
        // When asked, every menu window is closed first, so the V2 event starts on a bare screen.
        if (is_all_window_close)
        {
            gm.dm.menu.Close_All_Windows();
        }
        gm.ep.Load_Dialog(ref current_dialog, "Dialog_" + dialog_path);
        gm.dm.Start_Event_V2(current_dialog);
    }
}
