/*
 * Runs the daily attendance reward. Start_Daily_Check requests the current date from a game
 * server, Cor_Get_Server_Week then requests the weekday, and Count_Reward_State compares that date
 * with the one saved in PlayerPrefs to decide whether Get_Reward runs. Get_Reward pays ruby plus a
 * streak-indexed table reward, refills many daily counters on other managers through GameManager,
 * advances the saved streak and animates the calendar marks. Separately, a background date fetch
 * runs at Awake and every thirty real minutes to show an event button and trigger monthly resets.
 */
using System;
using System.Net.NetworkInformation;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DailyCheck : MonoBehaviour {
    /// <summary>
    /// PlayerPrefs keys. daily_check_savename holds the attendance streak, which indexes
    /// data_daily_reward and check_mark.
    /// </summary>
    public string daily_check_savename;
    public string daily_ticket_savename;
    public string daily_timer_savename;
    public int daily_ticket;
    /// <summary>
    /// Attendance streak. Get_Reward increments it before reading data_daily_reward, so it acts as
    /// a 1-based day index into that array.
    /// </summary>
    public int daily_check;
    public int daily_ruby;
    /// <summary>
    /// Ruby paid by the last claim: daily_ruby plus DailyReward.reward_ruby.
    /// </summary>
    public int daily_ruby_final;
    public float daily_time_origin;
    public float daily_time;
    public GameObject win_calander;
    public GameObject win_message;
    public GameObject icon_loading;
    public GameObject msg_ask_daily_check;

    public Daily_Reward[] data_daily_reward;
    public GameObject[] check_mark;
    public Text[] txt_reward;
    public Image img_reward;

    public Button btn_daily_check;

    public string last_reward_date_savename = "last_daily_reward_date";
    /// <summary>
    /// last_reward_dt and current_server_dt are compared as plain text in Count_Reward_State, so
    /// both must share one format. backgounrd_server_dt is written only by the background fetch and
    /// read only by CheckEvent.
    /// </summary>
    public string last_reward_dt;
    public string current_server_dt;
    public string backgounrd_server_dt;

    GameManager gm;
    /// <summary>
    /// Index of the calendar mark that the Cor_Check_Marker animation has reached.
    /// </summary>
    int current_check_mark;

    public string API_SERVER_TIME;
    /// <summary>
    /// While true, a weekday reply is only stored and no reward check follows. Cor_Get_Server_Week
    /// clears it after every reply.
    /// </summary>
    public bool first_week_request;
    public string week;

    private void Awake() {

        gm = GameManager.instance;

        daily_ruby = 100; // 기본         100
        daily_time_origin = 30;

        // Seeds the streak at zero on first run so the key exists for later reads.
        if (!PlayerPrefs.HasKey(daily_check_savename))
            PlayerPrefs.SetInt(daily_check_savename, 0);

        daily_check = (PlayerPrefs.GetInt(daily_check_savename));

        // Seeds a fixed placeholder date so that the first comparison against a differing server
        // date grants a reward.
        if (!PlayerPrefs.HasKey(last_reward_date_savename))
            PlayerPrefs.SetString(last_reward_date_savename, "01/01/2000");

        // 저장된 시간
        last_reward_dt = PlayerPrefs.GetString(last_reward_date_savename);

        // One background date fetch now, plus a loop that repeats it every 1800 real seconds.
        StartCoroutine(Cor_Get_Background_Server_Time());

        StartCoroutine(Cor_GetBacgroundServerTimeLoop());
    }

    public void Ask_Daily_Check() {
        msg_ask_daily_check.SetActive(true);
    }

    /// <summary>
    /// Runs after the player confirms. It starts the date request, locks the button for a cooldown,
    /// swaps the prompt for the loading icon and pops the prompt's Escape handler. The reward
    /// decision happens later, in the response chain.
    /// </summary>
    public void Start_Daily_Check() {
        System.Random rnd = new System.Random();
        int rnd_num = rnd.Next(0, 2);
        rnd_num = 0;
        if(rnd_num==0) {
            StartCoroutine(Cor_Get_Server_Time());
        } else {
            Get_Time_Windows_Server();
        }
        StartCoroutine(Cor_Cool_Timer());
        msg_ask_daily_check.SetActive(false);
        icon_loading.SetActive(true);
        EscapeKeyHandler.instance.RemoveLastEscDel();
    }

    IEnumerator Cor_Cool_Timer() {
        // Disabling the Button component rather than its GameObject keeps the button visible but
        // unclickable for 5 × time_mult scaled seconds, e.g. 10 s when time_mult is 2.
        btn_daily_check.enabled = false;
        yield return new WaitForSeconds(5 * GameManager.instance.time_mult);
        btn_daily_check.enabled = true;
    }

    IEnumerator Cor_Get_Server_Time() {
        UnityEngine.Networking.UnityWebRequest www
            = UnityEngine.Networking.UnityWebRequest.Get("https://game-server.example/api/server_time");
        yield return www.Send();

        if (www.isNetworkError || www.isHttpError) { // 서버 시간 불러오기 실패
            
            icon_loading.SetActive(false);
            gm.mm.Pop_Message(gm.lm.can_not_get_time_from_server);
        } else {
            // Takes the ten characters starting at index 9 of the body as the date; a body shorter
            // than 19 characters throws here. The weekday request follows only on success.
            API_SERVER_TIME = www.downloadHandler.text.Substring(9, 10);
            current_server_dt = www.downloadHandler.text.Substring(9, 10);  // 현재 서버시간

            Get_Server_Week();
        }
    }

    /// <summary>
    /// Alternative date source using NTP over UDP port 123. It blocks the calling thread until the
    /// reply arrives or the 3000 ms receive timeout throws. It ends by starting the same weekday
    /// request as the HTTP path.
    /// </summary>
    public void Get_Time_Windows_Server() {
        var ntpData = new byte[48];
        ntpData[0] = 0x1B; //LeapIndicator = 0 (no warning), VersionNum = 3 (IPv4 only), Mode = 3 (Client Mode)

        var addresses = Dns.GetHostEntry("time.windows.com").AddressList;
        var ipEndPoint = new IPEndPoint(addresses[0], 123);
        using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp)) {
            socket.Connect(ipEndPoint);

            //Stops code hang if NTP is blocked
            socket.ReceiveTimeout = 3000;

            socket.Send(ntpData);
            socket.Receive(ntpData);
            socket.Close();
        }

        // Bytes 40–43 of the reply are the transmit timestamp's whole seconds since 1900, and
        // bytes 44–47 are its fraction of a second. Both are big-endian, so each is byte-swapped
        // after BitConverter reads it in host order.
        ulong intPart = SwapEndianness(BitConverter.ToUInt32(ntpData, 40));

        ulong fractPart = SwapEndianness(BitConverter.ToUInt32(ntpData, 44));

        // The fraction is a 32-bit binary fraction. For example, fractPart 0x80000000 gives
        // 0x80000000 × 1000 / 0x100000000 = 500 ms, which is added to whole seconds × 1000.
        var milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);

        DateTime networkDateTime = (new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddMilliseconds((long)milliseconds);

        // Shifts UTC by nine hours, then keeps the first ten characters of the culture-dependent
        // ToString output as the date string.
        DateTime test = networkDateTime.AddHours(9);

        string test_dt = test.ToString().Substring(0, 10);

        current_server_dt = test_dt;

        Get_Server_Week();
    }

    /// <summary>
    /// Reverses the four low bytes, e.g. 0x11223344 becomes 0x44332211. The input is a ulong, so
    /// the left shifts cannot overflow before the final cast.
    /// </summary>
    static uint SwapEndianness(ulong x) {
        return (uint)(((x & 0x000000ff) << 24) +
                       ((x & 0x0000ff00) << 8) +
                       ((x & 0x00ff0000) >> 8) +
                       ((x & 0xff000000) >> 24));
    }

    /// <summary>
    /// Self-chaining animation. Each step advances the index first, waits 0.2 × time_mult seconds,
    /// and, if the index is still within the streak, shows that mark and starts the next step.
    /// Starting from 0 with daily_check 3, marks 1, 2 and 3 appear in turn and the fourth step
    /// stops.
    /// </summary>
    IEnumerator Cor_Check_Marker() {
        current_check_mark++;
        yield return new WaitForSeconds(.2f * GameManager.instance.time_mult);
        if(current_check_mark <= daily_check) {
            check_mark[current_check_mark].SetActive(true);
            StartCoroutine(Cor_Check_Marker());
        }
    }

    public void RefreshCalendar() {
        // The bound is inclusive: marks 0 through daily_check are shown, so check_mark needs
        // daily_check + 1 entries.
        for(int i = 0; i <= daily_check; ++i) {
            check_mark[i].SetActive(true);
        }
    }

    public void Count_Reward_State() {
        // 저장된 시간
        last_reward_dt = PlayerPrefs.GetString(last_reward_date_savename);

        gm.dev_mgr.txt_debug.text += "\n현재 헤로쿠서버 시간" + current_server_dt;
        gm.dev_mgr.txt_debug.text += "\n지난 보상시점" + last_reward_dt;

        // Saves today's date before granting, so any further call on the same server date takes
        // the else branch and only shows the calendar.
        if (current_server_dt != last_reward_dt) {
            PlayerPrefs.SetString(last_reward_date_savename, current_server_dt);
            Get_Reward();
        }
        else {
            gm.mm.Pop_Message(gm.lm.already_got_attendance_reward);
            win_calander.SetActive(true);
            for (int i = 0; i < daily_check + 1; ++i) {
                check_mark[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Grants one day's attendance. It needs gm.current_week and current_server_dt already set by
    /// the server requests, and it ends by redrawing the daily quests and saving to the cloud.
    /// </summary>
    public void Get_Reward() {

        if (gm.cash_mgr.vip_active[2]) {
            Manager.Get_Item(Resourse_Type.sealedEpicSword, 0, 1);
        }

        // gm.current_week holds the three-letter weekday from Cor_Get_Server_Week. On the two
        // weekend values an extra 500-ruby item list is shown with a weekend title.
        switch (gm.current_week) {
            case "sat":

                gm.mm.Show_Get_Item_List(Resourse_Type.ruby, 0, 500);
                gm.mm.txt_get_item_title.text = "weekend gift!!";

                break;


            case "sun":

                gm.mm.Show_Get_Item_List(Resourse_Type.ruby, 0, 500);
                gm.mm.txt_get_item_title.text = "weekend gift!!";

                break;
        }

        CheckEvent201905();

        // Reloads the streak from PlayerPrefs before incrementing. The base is therefore the
        // stored value, which may have been reset to 0 after day 20, rather than the in-memory
        // one.
        if (!PlayerPrefs.HasKey(daily_check_savename))
            PlayerPrefs.SetInt(daily_check_savename, 0);

        daily_check = PlayerPrefs.GetInt(daily_check_savename);

        daily_check++;
        PlayerPrefs.SetInt(daily_check_savename, daily_check);

        // Hides every mark and restarts the animation from index 0, so the newly reached day is
        // revealed step by step.
        for (int i = 0; i < check_mark.Length; ++i) {
            check_mark[i].SetActive(false);
        }

        current_check_mark = 0;

        StartCoroutine(Cor_Check_Marker());

        win_message.SetActive(true);
        // Registers an Escape handler that closes the reward message.
        OnEsc onEsc = new OnEsc();
        onEsc.AddListener(() => {
            win_message.SetActive(false);
        });
        EscapeKeyHandler.instance.AddEscDelgate(onEsc);

        // Computed before daily_reward_count is decremented below. With the default values, a day
        // on which the DailyReward stock is still positive pays 100 + 300 = 400 ruby, and 100 once
        // the stock is zero.
        daily_ruby_final = daily_ruby + gm.dr.reward_ruby;
        gm.ruby += daily_ruby_final;
        txt_reward[0].text = string.Format("+{0}", daily_ruby_final);

        // From here on, per-day counters on other managers are refilled or zeroed. Each refill
        // count is written to PlayerPrefs and read back so memory and storage agree.
        gm.bhm.ticket = PlayerPrefs.GetInt(gm.bhm.ticket_lv_savename);  // 수호자 소환 기본 티켓 갯수
        txt_reward[2].text = "+MAX";
        PlayerPrefs.SetInt(gm.bhm.refill_savename, 0);
        gm.bhm.refill_count = PlayerPrefs.GetInt(gm.bhm.refill_savename);

        gm.shop_mgr.rp_ticket_buy_count = 5;
        gm.jd.jd_ticket = gm.jd.jd_ticket_max;
        PlayerPrefs.SetInt(gm.jd.refill_count_savename, 0);
        gm.jd.refill_count = PlayerPrefs.GetInt(gm.jd.refill_count_savename);

        // The DailyReward setter clamps and saves the count, and sets reward_ruby to zero once the
        // count reaches 0.
        if (gm.dr.daily_reward_count > 0) {
            gm.dr.daily_reward_count--;
        }

        // 각종 던전 횟수 초기화

        gm.pet_dun.pet_ticket = gm.pet_dun.default_ticket_ea + gm.pet_dun.data_extra_ticket[gm.pet_dun.pet_ticket_lv];
        PlayerPrefs.SetInt(gm.pet_dun.pet_ticket_refill_savename, 0);
        gm.pet_dun.pet_ticket_refill = PlayerPrefs.GetInt(gm.pet_dun.pet_ticket_refill_savename);

        gm.food_mgr.dungeon_enter_count = 0;
        PlayerPrefs.SetInt(gm.food_mgr.dungeon_enter_count_savename, gm.food_mgr.dungeon_enter_count);
        gm.food_mgr.Refresh_Dungeon_Enter_Count();
        gm.qc.refresh_count = gm.qc.refresh_count_max;
        gm.helper_ex.exchange_count = 0;
        gm.helper_ex.Count_Cost();

        TowerDungeonManager.instance.ticketRefillCount = 0;
        PlayerPrefs.SetInt(TowerDungeonManager.instance.TOWER_DUNGEON_TICKET_REFILL_COUNT_SAVENAME, TowerDungeonManager.instance.ticketRefillCount);
        // Only raises the tower ticket count to TICKET_MAX; a count already above it is kept.
        if (TowerDungeonManager.instance.towerDungeonTicketCount < TowerDungeonManager.instance.TICKET_MAX) {
            TowerDungeonManager.instance.towerDungeonTicketCount = TowerDungeonManager.instance.TICKET_MAX;
        }

        // Indexed with the already-incremented streak, so day one reads entry 1. A streak reaching
        // 20 needs at least 21 entries.
        Daily_Reward reward = data_daily_reward[daily_check];
        // The three potion kinds are handled alike: each adds reward.reward to all three buff
        // stacks and shows the same icon.
        switch (reward.rk) {
            case reward_kind.ruby:
                gm.ruby += reward.reward;
                img_reward.sprite = Resources.Load<Sprite>("Icon/ruby_220");
                break;
            case reward_kind.potion_atk:
                gm.buff_pwup.ea += reward.reward;
                gm.buff_tm100.ea += reward.reward;
                gm.buff_atkspeed.ea += reward.reward;
                img_reward.sprite = Resources.Load<Sprite>("Icon/potion_all");
                break;
            case reward_kind.potion_time:
                gm.buff_pwup.ea += reward.reward;
                gm.buff_tm100.ea += reward.reward;
                gm.buff_atkspeed.ea += reward.reward;
                img_reward.sprite = Resources.Load<Sprite>("Icon/potion_all");
                break;
            case reward_kind.potion_speed:
                gm.buff_pwup.ea += reward.reward;
                gm.buff_tm100.ea += reward.reward;
                gm.buff_atkspeed.ea += reward.reward;
                img_reward.sprite = Resources.Load<Sprite>("Icon/potion_all");
                break;
            case reward_kind.rfp:
                gm.rift_mgr.rfp += reward.reward;
                img_reward.sprite = Resources.Load<Sprite>("Icon/rfp");
                break;
            case reward_kind.sp_boost:
                gm.stage_point_mgr.sp_boost += reward.reward;
                img_reward.sprite = Resources.Load<Sprite>("Icon/sp_boost");
                break;
            case reward_kind.epicSwordGacha:
                EpicSwordGachaManager.instance.normalGacha += reward.reward;
                img_reward.sprite = Resources.Load<Sprite>("Icon/sealedEpicSword");
                break;
        }

        txt_reward[1].text = string.Format("+{0}", reward.reward);

        // Only the stored streak returns to 0. The in-memory daily_check keeps its value until the
        // next claim reloads it from PlayerPrefs.
        if (daily_check >= 20) {
            PlayerPrefs.SetInt(daily_check_savename, 0);
        }

        gm.daily_quest.Reset_Quest();

        gm.cloud.SaveData();
    }

    public void Get_Server_Week() {
        StartCoroutine(Cor_Get_Server_Week());
        
    }

    IEnumerator Cor_Get_Server_Week() {
        UnityEngine.Networking.UnityWebRequest www
            = UnityEngine.Networking.UnityWebRequest.Get("https://game-server.example/api/server_day");
        yield return www.Send();

        // The loading icon is hidden whether or not the request succeeds.
        icon_loading.SetActive(false);

        if (www.isNetworkError || www.isHttpError) { // 년월일 불러오기 실패            
            gm.mm.Pop_Message(gm.lm.can_not_get_time_from_server);            
        } else {
            // Reads three characters from index 8 as the weekday. Get_Reward matches them against
            // the two lowercase weekend values.
            week = www.downloadHandler.text.Substring(8, 3);  // 서버 요일

            gm.current_week = week;
            PlayerPrefs.SetString(gm.current_week_savename, gm.current_week);

            // 출석 보상으로 인한 get_server_week
            if(!first_week_request) {
                Count_Reward_State();
            }
        }

        // Cleared after every reply, success or failure, so only the one pending request is
        // treated as weekday-only.
        first_week_request = false;
    }

    private void CheckEvent201905() {

        // Grants the event bundle when the server date equals any of eight fixed date strings. It
        // runs inside Get_Reward, so at most once per claimed day.
        switch (current_server_dt) {
            case "05/24/2019":
                GetEventReward();
                break;
            case "05/25/2019":
                GetEventReward();
                break;
            case "05/26/2019":
                GetEventReward();
                break;
            case "05/27/2019":
                GetEventReward();
                break;
            case "05/28/2019":
                GetEventReward();
                break;
            case "05/29/2019":
                GetEventReward();
                break;
            case "05/30/2019":
                GetEventReward();
                break;
            case "05/31/2019":
                GetEventReward();
                break;
        }
    }

    /// <summary>
    /// Adds 500 ruby and five of each of three potion items through Manager.Get_Item.
    /// </summary>
    private void GetEventReward() {
        Manager.Get_Item(Resourse_Type.ruby, 0, 500);
        Manager.Get_Item(Resourse_Type.potion, 0, 5);
        Manager.Get_Item(Resourse_Type.potion_time, 0, 5);
        Manager.Get_Item(Resourse_Type.potion_atk_speed, 0, 5);

    }

    public void GetBackgroundServerTime() {
        StartCoroutine(Cor_Get_Background_Server_Time());
    }

    /// <summary>
    /// Polls reachability once per frame until the device reports a connection, then fetches the
    /// date. Failures are ignored and leave backgounrd_server_dt unchanged.
    /// </summary>
    IEnumerator Cor_Get_Background_Server_Time() {
        while(Application.internetReachability == NetworkReachability.NotReachable) {
            Debug.Log(" 인터넷 안되는 중임 ========================!!");
            yield return null;
        }
        yield return new WaitForSeconds(0.1f);
        UnityEngine.Networking.UnityWebRequest www
            = UnityEngine.Networking.UnityWebRequest.Get("https://game-server.example/api/server_time");
        yield return www.Send();

        if (www.isNetworkError || www.isHttpError) { // 년월일 불러오기 실패
        } else {
            backgounrd_server_dt = www.downloadHandler.text.Substring(9, 10);  // 현재 서버시간
            CheckEvent();

            // Monthly purchase rewards and package buy counts are reset when MonthCheck reports a
            // new month.
            if(MonthCheck.instance.IsMonthChanged()) {
                MonthCheck.instance.ResetMonthlyPurchaseReward();
                MonthCheck.instance.ResetMonthlyPackageBuyCount();
            }
        }
    }

    /// <summary>
    /// Never ends. WaitForSecondsRealtime keeps the 1800-second period independent of time scale,
    /// and each pass starts a new fetch coroutine.
    /// </summary>
    IEnumerator Cor_GetBacgroundServerTimeLoop() {
        while (true) {
            yield return new WaitForSecondsRealtime(1800);
            GetBackgroundServerTime();
        }
    }

    /// <summary>
    /// Builds the comparison string for each day number 23 to 31 of one fixed month and year, and
    /// shows the event button on a match. The button is never hidden here.
    /// </summary>
    private void CheckEvent() {

        for (int i = 23; i <= 31; ++i) {
            if (backgounrd_server_dt == "05/" + i + "/2019") {     // 이벤트 버튼 활성화
                gm.om.btn_event.SetActive(true);
                break;
            }
        }
    }
}
