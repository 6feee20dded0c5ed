/*
 * A speed potion that doubles game speed. Its on/off setter sets Time.timeScale and gm.time_mult
 * to 2 while on and back to 1 when off, and adjusts the animation and background speeds to match.
 * The on-state and remaining time are saved, so Load in Awake can resume the potion. The countdown
 * runs in real time, so the doubled timeScale does not shorten it. PausePotion and ResumePotion
 * change only timeScale, leaving is_on and the timer untouched.
 */
using System.Collections;
using UnityEngine;

public class Buff_Time100 : Buff
{
    public GameObject eff_wind;

    public string on_state_savename;
    public int on_state;

    public string time_savename;

    [SerializeField]
    private int _ea_time100;

    bool _is_on_time100;

    private readonly int ACTIVE_TIME_ORIGINAL = 60;

    GameManager gm;

    [SerializeField]
    public override int ea
    {
        get { return _ea_time100; }
        set
        {
            _ea_time100 = Mathf.Clamp(value, 0, MAX_EA);
            PlayerPrefs.SetInt(save_name, ea);
            txt_ea.text = string.Format("x{0}", ea);
        }
    }

    public override bool is_on
    {
        get { return _is_on_time100; }
        set
        {
            bool a = true;
            this._is_on_time100 = value;
            // Each branch writes the same set of values, so switching either way leaves a
            // consistent speed state. ani_speed is 0.5 while on.
            if (is_on == false)
            {
                PlayerPrefs.SetInt(on_state_savename, 0);
                gm.time_mult = 1.0f;
                Time.timeScale = 1.0f;
                gm.ani_speed = 1.0f;
                gm.player.time_speed = 0.06f;
                gm.player.bg_move_repeat = 3;
                eff_wind.SetActive(false);
            }
            else if (is_on == a)
            {
                PlayerPrefs.SetInt(on_state_savename, 1);
                gm.time_mult = 2.0f;
                Time.timeScale = 2.0f;
                gm.ani_speed = 0.5f;
                gm.player.time_speed = 0.12f;
                gm.player.bg_move_repeat = 6;
                eff_wind.SetActive(true);
            }

            // Passes the current ani_speed (1 or 0.5) to both loading-door animators.
            gm.ani_loading_door_left.SetFloat("speed_mult", gm.ani_speed);
            gm.ani_loading_door_right.SetFloat("speed_mult", gm.ani_speed);
        }
    }

    private void Awake()
    {
        gm = GameManager.instance;

        Load();
    }

    /// <summary>
    /// Load may already have resumed a timer whose gauge divides by run_time. Start runs before
    /// that coroutine's first 0.2 s wait ends, so run_time is set before it is first used.
    /// </summary>
    private void Start()
    {
        Count_RunTime();
    }

    private void Load()
    {
        if (PlayerPrefs.HasKey(save_name))
        {
            ea = PlayerPrefs.GetInt(save_name);
        }

        if (PlayerPrefs.HasKey(on_state_savename))
        {
            on_state = PlayerPrefs.GetInt(on_state_savename);
            if (on_state == 1)
            {
                time_left = PlayerPrefs.GetFloat(time_savename);
                is_on = true;
                img_time_gauge.gameObject.SetActive(true);
                StartCoroutine(Cor_Timer());
            }
        }

        txt_cost.text = string.Format("{0}", cost);
    }

    #region 버프 사용
    public override void Use()
    {
        if (is_on == false && ea > 0)
        {
            ea--;
            // run_time must be computed before time_left copies it and before ActivePotion starts
            // the timer that divides by it.
            Count_RunTime();
            time_left = run_time;
            ActivePotion();
            Potion_Sound();
            gm.info.total_potion++;
            gm.instant_stat_mgr.Add(EInstantStatType.potion_time, time_left);
        }
    }

    public override void ActivePotion()
    {
        // Calls made while the potion is already on are ignored, so a second timer chain is not
        // started.
        if (is_on == false)
        {
            is_on = true;
            img_time_gauge.gameObject.SetActive(true);
            StartCoroutine(Cor_Timer());
        }
    }

    void Count_RunTime()
    {
        time_origin = ACTIVE_TIME_ORIGINAL;
        run_time = time_origin;
        // With stat_speed_potion_time at 50, run_time is 60 + 60 * 0.5 = 90 s before validation.
        // time_origin stays at 60.
        if (gm.pm.stat_speed_potion_time > 0)
        {
            run_time += time_origin * (gm.pm.stat_speed_potion_time * 0.01f);
        }

        run_time = StatValidater.Instance.GetValidatedResult(StatType.Field_Speed_Potion_Time, run_time);
    }

    IEnumerator Cor_Timer()
    {
        // WaitForSecondsRealtime ignores timeScale, so each 0.2 decrement matches 0.2 real seconds
        // whether timeScale is 2 or has been dropped to 1 by PausePotion.
        yield return new WaitForSecondsRealtime(0.2f);
        time_left -= 0.2f;
        PlayerPrefs.SetFloat(time_savename, time_left);
        img_time_gauge.fillAmount = time_left / run_time;
        gm.instant_stat_mgr.Add(EInstantStatType.potion_time, time_left);
        if (time_left > 0)
        {
            StartCoroutine(Cor_Timer());
        }
        else
        {
            is_on = false;
            img_time_gauge.gameObject.SetActive(false);
        }
    }

    public override void Ask_Buy()
    {
        gm.mm.Open_Buy_Message(buy_message_type.buy, "potion_time"
            , gm.lm.time_potion, "ruby", cost, Buy);
        GameManager.instance.Play_SoundEff("click");
    }

    public override void Buy()
    {
        if (gm.ruby >= cost)
        {
            if (ea < MAX_EA)
            {
                gm.ruby -= cost;
                ea++;
                gm.as_cash.Play();
                gm.mm.Pop_Message(string.Format(gm.lm.time_potion + " +1"));
                GameManager.instance.Play_SoundEff("Cash");
            }
        }
        else
        {
            gm.Close_Buy_Message();
            gm.mm.Pop_Message(gm.lm.not_enough_ruby);
        }
    }

    /// <summary>
    /// Only timeScale returns to 1; gm.time_mult and the countdown keep running. ResumePotion
    /// restores 2 only if the potion is still on.
    /// </summary>
    public override void PausePotion()
    {
        if (is_on)
        {
            Time.timeScale = 1.0f;
        }
    }

    public override void ResumePotion()
    {
        if (is_on)
        {
            Time.timeScale = 2.0f;
        }
    }
    #endregion
}
