/*
 * A timed potion that, while on, calls gm.OneClick every 0.05 s (scaled by gm.time_mult) whenever
 * the auto-attack toggle is on. Stock, on-state and remaining time are written to PlayerPrefs as
 * they change, so Load in Awake can resume a running potion after a restart. Use spends one
 * potion, sets the duration, and switches is_on, which starts the attack loop. Cor_Timer then
 * counts down in 0.2 s steps until it switches the potion off.
 */
using System.Collections;
using UnityEngine;

public class Buff_AtkSpeed : Buff
{
    public int on_state;
    public string on_state_savename;
    public string left_time_savename;

    [SerializeField]
    private int _ea_atkspeed;

    [SerializeField]
    private bool _is_on_atk_speed;

    private readonly int ACTIVE_TIME_ORIGINAL = 180;

    private GameManager gm;
    IEnumerator atk;

    #region 프로퍼티
    /// <summary>
    /// Every assignment, including the one in Load, saves the stock and updates the "xN" label.
    /// </summary>
    public override int ea
    {
        get { return _ea_atkspeed; }
        set
        {
            _ea_atkspeed = Mathf.Clamp(value, 0, MAX_EA);
            PlayerPrefs.SetInt(save_name, ea);
            txt_ea.text = string.Format("x{0}", ea);
        }
    }

    /// <summary>
    /// Turning on starts a new Cor_Attack and keeps it in atk. Turning off calls Stop_Timer, which
    /// can stop only the coroutine stored there.
    /// </summary>
    public override bool is_on
    {
        get { return _is_on_atk_speed; }
        set
        {
            bool a = true;
            _is_on_atk_speed = value;
            if (is_on == false)
            {
                PlayerPrefs.SetInt(on_state_savename, 0);
                Stop_Timer();
            }
            else if (is_on == a)
            {
                PlayerPrefs.SetInt(on_state_savename, 1);
                atk = Cor_Attack();
                StartCoroutine(atk);
            }
        }
    }
    #endregion

    private void Awake()
    {
        gm = GameManager.instance;

        Load();
    }

    private void Load()
    {
        // A missing key is written as 1 first, so the first launch starts with one potion in
        // stock.
        if (!PlayerPrefs.HasKey(save_name)) { PlayerPrefs.SetInt(save_name, 1); }
        ea = PlayerPrefs.GetInt(save_name);

        if (PlayerPrefs.HasKey(on_state_savename))
        {
            on_state = PlayerPrefs.GetInt(on_state_savename);
            if (on_state == 1)
            {
                // Resumes from the saved remaining time; setting is_on also restarts the attack
                // loop.
                time_left = PlayerPrefs.GetFloat(left_time_savename);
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
        // Requires the potion to be off and in stock. Count_Active_Time runs before is_on and the
        // timer, so the countdown starts from the full duration.
        if (is_on == false && ea > 0)
        {
            ea--;
            Count_Active_Time();
            is_on = true;
            img_time_gauge.gameObject.SetActive(true);
            StartCoroutine(Cor_Timer());
            Potion_Sound();
            gm.info.total_potion++;
            gm.instant_stat_mgr.Add(EInstantStatType.potion_auto, time_left);
        }
    }

    IEnumerator Cor_Timer()
    {
        // Buff_Time100 sets both gm.time_mult and Time.timeScale to 2. The wait then becomes 0.4
        // scaled seconds, which is 0.2 real seconds, so each 0.2 s decrement stays in step with
        // real time.
        yield return new WaitForSeconds(0.2f * gm.time_mult);
        time_left -= 0.2f;
        // Saving on every tick lets a restart resume within 0.2 s of where it stopped.
        PlayerPrefs.SetFloat(left_time_savename, time_left);
        img_time_gauge.fillAmount = time_left / time_origin;
        gm.instant_stat_mgr.Add(EInstantStatType.potion_auto, time_left);
        // Each tick schedules the next one. Once time_left reaches 0 or below, switching is_on off
        // also stops the attack loop.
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
        gm.mm.Open_Buy_Message(buy_message_type.buy, "potion_atk_speed"
            , gm.lm.berserker_potion, "ruby", cost, Buy);
        GameManager.instance.Play_SoundEff("click");
    }

    public override void Buy()
    {
        if (gm.ruby >= cost)
        {
            // At MAX_EA nothing happens: no rubies are taken, no message is shown and the dialog
            // stays open.
            if (ea < MAX_EA)
            {
                gm.ruby -= cost;
                ea++;
                gm.as_cash.Play();
                gm.mm.Pop_Message(string.Format(gm.lm.berserker_potion + " +1"));
                GameManager.instance.Play_SoundEff("Cash");
            }
        }
        else
        {
            gm.Close_Buy_Message();
            gm.mm.Pop_Message(gm.lm.not_enough_ruby);
        }
    }
    IEnumerator Cor_Attack()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.05f * gm.time_mult);
            if (gm.tgl_auto_atk.isOn)
            {
                gm.OneClick();
            }
        }        
    }

    public void Stop_Timer()
    {
        if(atk != null)
        {
            StopCoroutine(atk);
        }
        
    }
    #endregion

    void Count_Active_Time()
    {
        time_origin = ACTIVE_TIME_ORIGINAL;

        // The base 180 s is passed through StatValidater for this potion's stat. The result
        // becomes both the gauge's full length and the remaining time.
        time_origin = StatValidater.Instance.GetValidatedResult(StatType.Field_AtkSpd_Potion_Time, time_origin);

        time_left = time_origin;
    }


}
