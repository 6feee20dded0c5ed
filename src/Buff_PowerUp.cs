/*
 * A timed attack potion. Its on/off setter toggles eff_powerup and calls gm.Count_Attack_Power, so
 * attack power is recomputed at both start and end. Only the stock count is loaded from
 * PlayerPrefs; the on-state and remaining time are not saved. The duration is 15 s, extended by a
 * percentage from helper[4]'s global skill.
 */
using System.Collections;
using UnityEngine;

public class Buff_PowerUp : Buff
{
    public GameObject eff_powerup;

    [SerializeField]
    private int _ea_powerup;

    GameManager gm;

    private bool _is_on_powerup;

    [SerializeField]
    public override int ea
    {
        get { return _ea_powerup; }
        set
        {
            _ea_powerup = Mathf.Clamp(value, 0, MAX_EA);
            PlayerPrefs.SetInt(save_name, ea);
            txt_ea.text = string.Format("x{0}", ea);
        }
    }

    public override bool is_on
    {
        get { return _is_on_powerup; }
        set
        {
            bool a = true;
            this._is_on_powerup = value;
            // Both branches recompute attack power, which presumably reads is_on, so the flag is
            // assigned before the call.
            if (is_on == false)
            {
                eff_powerup.SetActive(false);
                gm.Count_Attack_Power();
            }
            else if (is_on == a)
            {
                eff_powerup.SetActive(true);
                gm.Count_Attack_Power();
            }
        }
    }

    private void Awake()
    {
        gm = GameManager.instance;

        time_origin_origin = 15f;
        Load();
    }

    private void Load()
    {
        // Without a saved key, ea keeps its serialized value and the setter is not run, so txt_ea
        // is not updated here.
        if (PlayerPrefs.HasKey(save_name))
        {
            ea = PlayerPrefs.GetInt(save_name);
        }

        txt_cost.text = string.Format("{0}", cost);
    }

    #region 버프 사용
    public override void Use()
    {
        if (is_on == false && ea > 0)
        {
            ea--;
            Active();
        }
    }

    /// <summary>
    /// Active checks neither stock nor the on state; Use does both checks before calling it.
    /// </summary>
    public void Active()
    {
        is_on = true;
        Count_Active_Time();
        img_time_gauge.gameObject.SetActive(true);
        StartCoroutine(Cor_Timer());
        Potion_Sound();
        gm.info.total_potion++;
        gm.instant_stat_mgr.Add(EInstantStatType.potion_atk, time_left);
    }

    void Count_Active_Time()
    {
        time_origin = time_origin_origin;
        // With grade 2 and data_global_skill[2] = 20, the bonus is 15 * 0.2 = 3 s, giving 18 s
        // before validation.
        if (gm.range_helper_mgr.helper[4].grade > 0)
        {
            float factor = time_origin_origin * (gm.range_helper_mgr.helper[4].data_global_skill[gm.range_helper_mgr.helper[4].grade] * 0.01f);
            time_origin += factor;
        }
        time_origin = StatValidater.Instance.GetValidatedResult(StatType.Field_Ogre_Potion_Time, time_origin);
        time_left = time_origin;
    }

    IEnumerator Cor_Timer()
    {
        // Same scaled 0.2 s step as the other potion timers, but the remaining time is not written
        // to PlayerPrefs.
        yield return new WaitForSeconds(0.2f * gm.time_mult);
        time_left -= 0.2f;
        img_time_gauge.fillAmount = time_left / time_origin;
        gm.instant_stat_mgr.Add(EInstantStatType.potion_atk, time_left);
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
        gm.mm.Open_Buy_Message(buy_message_type.buy, "potion"
         , gm.lm.orge_potion, "ruby", cost, Buy);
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
                gm.mm.Pop_Message(string.Format(gm.lm.orge_potion + " +1"));
                GameManager.instance.Play_SoundEff("Cash");
            }
        }
        else
        {
            gm.Close_Buy_Message();
            gm.mm.Pop_Message(gm.lm.not_enough_ruby);
        }
    }
    #endregion
}
