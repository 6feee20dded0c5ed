/*
 * Keeps the player's lifetime counters (touches, kills, skill uses, purchases, ad views, quests,
 * mail, stage jumps, elixirs, potions, dungeon clears) and fills the player info window. Awake
 * localizes the row labels from gm.ep.ld_player_info and then calls Load, which restores the
 * counters from PlayerPrefs. Every int counter setter clamps to 0..2,000,000,000, and several also
 * write their formatted value into a Text. Save writes the counters back on pause and quit.
 * Refresh updates the touch, skill and play-time text.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class InfoManager : MonoBehaviour
{
    /// <summary>
    /// Held as a big integer, unlike the other counters, and stored in PlayerPrefs as its decimal
    /// string.
    /// </summary>
    public Keiwando.BigInteger.BigInteger total_touch; // 총 터치 수

    /// <summary>
    /// 총 몹 킬
    /// </summary>
    [SerializeField] int _total_mob_kill;
    public int total_mob_kill
    {
        get
        {
            return _total_mob_kill;
        }
        set
        {
            // Clamping keeps the count between 0 and 2,000,000,000, below int.MaxValue
            // (2,147,483,647). For example, 1,999,999,999 + 5 stores 2,000,000,000, and a negative
            // value stores 0. The label is rewritten on every set, so info_total_mob_kill must be
            // assigned before the first set.
            _total_mob_kill = Mathf.Clamp(value, 0, 2000000000);
            info_total_mob_kill.text = string.Format("{0:N0}", total_mob_kill);
        }
    }
    
    /// <summary>
    /// 총 보스 킬
    /// </summary>
    [SerializeField] int _total_boss_kill;
    public int total_boss_kill
    {
        get
        {
            return _total_boss_kill;
        }
        set
        {
            // Same clamp and label update as total_mob_kill.
            _total_boss_kill = Mathf.Clamp(value, 0, 2000000000);
            info_total_boss_kill.text = string.Format("{0:N0}", total_boss_kill);
        }
    }

    /// <summary>
    /// 총 스킬 사용
    /// </summary>
    [SerializeField] int _total_skill;
    public int total_skill
    {
        get
        {
            return _total_skill;
        }
        set
        {
            // Only clamps. Its label is written in Load and Refresh.
            _total_skill = Mathf.Clamp(value, 0, 2000000000);
        }
    }

    /// <summary>
    /// 캐쉬 상점 구매 횟수
    /// </summary>
    [SerializeField] int _total_cash;
    public int total_cash
    {
        get
        {
            return _total_cash;
        }
        set
        {
            // Only clamps. When Load restores this value it follows it with Refresh_Vip_Buff.
            _total_cash = Mathf.Clamp(value, 0, 2000000000);
        }
    }

    /// <summary> AD 시청 횟수</summary>
    [SerializeField] int _total_ad_view;
    public int total_ad_view
    {
        get
        {
            return _total_ad_view;
        }
        set
        {
            // Only clamps. Its label is written in Load.
            _total_ad_view = Mathf.Clamp(value, 0, 2000000000);
        }
    }

    [SerializeField] int _total_quest_clear;
    public int total_quest_clear
    {
        get
        {
            return _total_quest_clear;
        }
        set
        {
            // Unlike the other setters, this one also stores the value in PlayerPrefs on every
            // change, so Save has no line for it.
            _total_quest_clear = Mathf.Clamp(value, 0, 2000000000);
            PlayerPrefs.SetInt("total_quest_clear", total_quest_clear);
            info_total_quest_clear.text = string.Format("{0:N0}", total_quest_clear);
        }
    }

    /// <summary>
    /// 총 우편 받기 횟수
    /// </summary>
    [SerializeField] int _total_mail;
    public int total_mail
    {
        get
        {
            return _total_mail;
        }
        set
        {
            // Only clamps. Its label is written in Load.
            _total_mail = Mathf.Clamp(value, 0, 2000000000);
        }
    }

    /// <summary>
    /// 총 점프 성공 횟수
    /// </summary>
    [SerializeField] int _total_stage;
    public int total_stage
    {
        get
        {
            return _total_stage;
        }
        set
        {
            // Clamps and updates its label, the same as total_mob_kill.
            _total_stage = Mathf.Clamp(value, 0, 2000000000);
            info_total_stage.text = string.Format("{0:N0}", total_stage);
        }
    }

    /// <summary>
    /// 총 사냥의 묘약 획득
    /// </summary>
    [SerializeField] int _total_rubyfly;
    public int total_rubyfly
    {
        get
        {
            return _total_rubyfly;
        }
        set
        {
            // Only clamps. info_total_rubyfly is written in Load.
            _total_rubyfly = Mathf.Clamp(value, 0, 2000000000);
        }
    }

    /// <summary>
    /// 총 포션 사용 횟수
    /// </summary>
    [SerializeField] int _total_potion;
    public int total_potion
    {
        get
        {
            return _total_potion;
        }
        set
        {
            // Clamps and updates its label, the same as total_mob_kill.
            _total_potion = Mathf.Clamp(value, 0, 2000000000);
            info_total_potion.text = string.Format("{0:N0}", total_potion);
        }
    }

    [Header("- 플레이어 상세 정보 Ui")]
    public Text name_highest_stage;
    public Text info_highest_stage;

    public Text name_atk_power;
    public Text info_atk_power;

    public Text name_crit_chance;
    public Text info_crit_chance;

    public Text name_crit_dmg;
    public Text info_crit_dmg;

    public Text name_tap_soul;
    public Text info_tap_soul;

    public Text name_rebirth_count;
    public Text info_rebirth_count;

    public Text name_total_touch;
    public Text info_total_touch;
    public Text name_total_mob_kill;
    public Text info_total_mob_kill;

    public Text name_total_boss_kill;
    public Text info_total_boss_kill;

    public Text name_total_skill;
    public Text info_total_skill;

    public Text name_total_ad_view;
    public Text info_total_ad_view;

    public Text name_total_play_time;
    public Text info_total_play_time;

    public Text name_total_quest_clear;
    public Text info_total_quest_clear;

    public Text name_total_mail;
    public Text info_total_mail;

    public Text name_user_name;
    public Text info_user_name;

    public Text name_id;
    public Text info_id;

    public Text name_dash_atk;
    public Text info_dash_atk;

    public Text name_total_stage;
    public Text info_total_stage;

    public Text name_total_rubyfly;
    public Text info_total_rubyfly;

    public Text name_total_potion;
    public Text info_total_potion;

    public Text name_swordsmanship_lv;
    public Text info_swordsmanship_lv;

    [Header("- 전투 상세 정보 Ui")]
    public Text name_dash_speed;
    public Text info_dash_speed;

    public Text txt_soulatk_dmg;
    public Text txt_dash_crit_chance;

    [Header("- 스킨보기 UI")]
    public int total_sword_skin; // 총 스킨 - 무기
    public int sword_skin_have;
    public Text txt_sword_skin_have;
    public int total_helmet_skin; // 총 스킨 - 헬멧
    public int helmet_skin_have;
    public Text txt_helmet_skin_have;
    public int total_costume_skin; // 총 스킨 - 복장
    public int costume_skin_have;
    public Text txt_costume_skin_have;
    public int total_back_skin; // 총 스킨 - 망토
    public int back_skin_have;
    public Text txt_back_skin_have;

    [Header("- 스테이지 상세 정보 Ui")]
    public Text txt_stage_jump_chance;

    public Text[] txt_item_name;
    public string[] str_item_name;

    GameManager gm;

    public GameObject win_info;

    /// <summary>
    /// PlayerPrefs key for totalDungeonClear. Load reads it through gm.Load_Int_v3 with a default
    /// of 0, and Save writes it.
    /// </summary>
    public readonly string TOTAL_DUNGEON_CLEAR_SAVENAME = "total_dungeon_clear";
    public int totalDungeonClear;

    /// <summary>
    /// GameManager.instance must already be set when this runs. str_item_name is filled from
    /// gm.ep.ld_player_info through Language_Changer, which writes each entry by ref. Entries 0 to
    /// 19 go to fixed named labels in the order below, so ld_player_info needs at least 20 entries
    /// in that order. The dash speed label comes from gm.lm instead. Load runs last.
    /// </summary>
    private void Awake()
    {
        gm = GameManager.instance;
        var ver = Application.version;

        // 플레이어 정보창 리스트 String화.
        str_item_name = new string[gm.ep.ld_player_info.Count];
        for (int i = 0; i < str_item_name.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_player_info, i, ref str_item_name[i]);
        }

        // 상세정보 UI 설정
        name_user_name.text = str_item_name[0];
        name_highest_stage.text = str_item_name[1];
        name_atk_power.text = str_item_name[2];
        name_crit_chance.text = str_item_name[3];
        name_crit_dmg.text = str_item_name[4];
        name_tap_soul.text = str_item_name[5];
        name_rebirth_count.text = str_item_name[6];
        name_dash_atk.text = str_item_name[7];
        name_total_boss_kill.text = str_item_name[8];
        name_total_skill.text = str_item_name[9];
        name_total_ad_view.text = str_item_name[10];
        name_total_play_time.text = str_item_name[11];
        name_total_quest_clear.text = str_item_name[12];
        name_total_mail.text = str_item_name[13];
        name_total_touch.text = str_item_name[14];
        name_total_mob_kill.text = str_item_name[15];
        name_total_stage.text = str_item_name[16];
        name_total_rubyfly.text = str_item_name[17];
        name_total_potion.text = str_item_name[18];
        name_swordsmanship_lv.text = str_item_name[19];
        name_dash_speed.text = gm.lm.stat_dash_speed;
        // Starts at 20 because indices 0 to 19 were assigned above. txt_item_name is indexed by
        // the same i, so it needs as many elements as ld_player_info.
        for (int i = 20; i < str_item_name.Length; i++)
        {
            txt_item_name[i].text = str_item_name[i];
        }
        name_id.text = "ID";

        Load();
    }

    public void Load()
    {
         #region 데이터 불러오기.

        total_touch = new Keiwando.BigInteger.BigInteger("0"); // 매번 초기화해줌.
        // When the key is missing, "0" is written so later reads find it. The touch label is only
        // set when the key already existed.
        if (PlayerPrefs.HasKey("total_touch"))
        {
            total_touch = new Keiwando.BigInteger.BigInteger(PlayerPrefs.GetString("total_touch"));
            info_total_touch.text = string.Format("{0:N0}", total_touch);
        }
        else
        {
            PlayerPrefs.SetString("total_touch", "0");
            total_touch = new Keiwando.BigInteger.BigInteger(PlayerPrefs.GetString("total_touch"));
        }

        // Each counter is read only when its key exists; otherwise it keeps its serialized value.
        // Assigning through the property clamps the value, and for some counters it already sets
        // the label before the explicit line does.
        if (PlayerPrefs.HasKey("total_mob_kill")) // 몹 킬
        {
            total_mob_kill = PlayerPrefs.GetInt("total_mob_kill");
            info_total_mob_kill.text = string.Format("{0:N0}", total_mob_kill);
        }

        if (PlayerPrefs.HasKey("total_boss_kill")) // 보스 킬
        {
            total_boss_kill = PlayerPrefs.GetInt("total_boss_kill");
            info_total_boss_kill.text = string.Format("{0:N0}", total_boss_kill);
        }

        if (PlayerPrefs.HasKey("total_skill")) // 총 스킬 사용
        {
            total_skill = PlayerPrefs.GetInt("total_skill");
            info_total_skill.text = string.Format("{0:N0}", total_skill);
        }

        // Refresh_Vip_Buff is only called when a purchase count was stored.
        if (PlayerPrefs.HasKey("total_cash")) // 캐쉬 상점 구매 횟수
        {
            total_cash = PlayerPrefs.GetInt("total_cash");
            gm.cash_mgr.Refresh_Vip_Buff();
        }

        if (PlayerPrefs.HasKey("total_ad_view")) // 총 광고 시청 수
        {
            total_ad_view = PlayerPrefs.GetInt("total_ad_view");
            // Formatted with {0}, which has no thousands separator, so 12345 shows as "12345"
            // where most counters would show "12,345".
            info_total_ad_view.text = string.Format("{0}", total_ad_view);
        }

        if (PlayerPrefs.HasKey("total_quest_clear")) // 총 퀘스트 완료 수
        {
            total_quest_clear = PlayerPrefs.GetInt("total_quest_clear");
            info_total_quest_clear.text = string.Format("{0}", total_quest_clear);
        }

        if (PlayerPrefs.HasKey("total_mail")) // 우편 받기
        {
            total_mail = PlayerPrefs.GetInt("total_mail");
            info_total_mail.text = string.Format("{0:N0}", total_mail);
        }
        // Get_Name runs after a 5-second Invoke delay and reads whatever authentication state the
        // social platform has by then.
        Invoke("Get_Name", 5f);

        // 유저 아이디
        info_id.text = PlayerPrefs.GetString("id");

        if (PlayerPrefs.HasKey("total_stage")) // 다음 단계를 점프에 성공한 횟수
        {
            total_stage = PlayerPrefs.GetInt("total_stage");
            info_total_stage.text = string.Format("{0:N0}", total_stage);
        }

        if (PlayerPrefs.HasKey("total_rubyfly")) // 사냥의 묘약 획득 횟수
        {
            total_rubyfly = PlayerPrefs.GetInt("total_rubyfly");
            info_total_rubyfly.text = string.Format("{0:N0}", total_rubyfly);
        }

        if (PlayerPrefs.HasKey("total_potion")) // 포션 사용 횟수
        {
            total_potion = PlayerPrefs.GetInt("total_potion");
            info_total_potion.text = string.Format("{0:N0}", total_potion);
        }
        // Read through gm.Load_Int_v3 with a default of 0 instead of PlayerPrefs directly.
        totalDungeonClear = gm.Load_Int_v3(TOTAL_DUNGEON_CLEAR_SAVENAME, 0);
        #endregion
    }

    /// <summary>
    /// If the social user is authenticated, shows that user's name and stores it as "player_name".
    /// Otherwise it shows "User" and leaves any stored name as it is.
    /// </summary>
    void Get_Name()
    {
        if (Social.localUser.authenticated)
        {
            info_user_name.text = Social.localUser.userName;
            PlayerPrefs.SetString("player_name", Social.localUser.userName);
        }
        else
        {
            info_user_name.text = "User";
        }
    }

    /// <summary>
    /// On mobile, an app in the background can be closed without OnApplicationQuit running, so
    /// pausing also saves.
    /// </summary>
    private void OnApplicationPause()
    {
        Save();
    }

    private void OnApplicationQuit()
    {
        Save();
    }

    /// <summary>
    /// Writes only the counters listed here plus the mail manager's ad timer under its own save
    /// name. total_quest_clear is stored by its setter.
    /// </summary>
    public void Save()
    {
        // Concatenating with string.Empty calls ToString, which produces the decimal form that
        // Load parses back into a big integer.
        PlayerPrefs.SetString("total_touch", total_touch + string.Empty); // 총 터치
        PlayerPrefs.SetInt("total_mob_kill", total_mob_kill); // 몹 킬
        PlayerPrefs.SetInt("total_boss_kill", total_boss_kill); // 보스 킬
        PlayerPrefs.SetInt("total_skill", total_skill); // 스킬 사용        
        PlayerPrefs.SetInt("total_stage", total_stage); // 스테이지 점프 성공 횟수        
        PlayerPrefs.SetInt("total_rubyfly", total_rubyfly); // 사냥의 묘약 획득 횟수        
        PlayerPrefs.SetInt("total_potion", total_potion); // 포션 사용 횟수
        PlayerPrefs.SetInt(TOTAL_DUNGEON_CLEAR_SAVENAME, totalDungeonClear);

        PlayerPrefs.SetFloat(gm.mail_mgr.ad_timer_savename, gm.mail_mgr.ad_timer);
    }
    /// <summary>
    /// Updates the labels that no setter writes: total_touch is a plain field, and total_skill's
    /// setter only clamps. It then has the dev manager refresh the play time.
    /// </summary>
    public void Refresh()
    {
        info_total_touch.text = string.Format("{0:N0}", total_touch); // 총 터치
        gm.info.info_total_skill.text = string.Format("{0:N0}", gm.info.total_skill); // 스킬수 갱신
        gm.dev_mgr.RefreshPlayTime();
    }
}
