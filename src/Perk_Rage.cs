/*
 * Fills a rage gauge by a fixed step on each Check_Rage_Perk_Call and, when it is full, turns on
 * rage for a set time. Activation clears the gauge, swaps the player and sword visuals, can deal a
 * burst, and starts a real-time loop. The loop counts rage_time_cur down and shows the remaining
 * fraction on the same gauge image. When time runs out, Unactivate_Rage restores the equipped
 * skins and sword and can deal a second burst. Other sub-perks extend rage time or roll a chance
 * that is live only during rage.
 */
using Keiwando.BigInteger;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Perk_Rage : PerkManager
{
    public bool is_rage_active;
    public GameObject eff_rage;
    public GameObject eff_perk_1;
    public GameObject eff_perk_5;

    public Image img_rage_gauge;
    /// <summary>
    /// Gauge cap of 100, matching the divisor used for the fill image.
    /// </summary>
    const int rage_gauge_max = 100;
    public int rage_gauge_cur;
    /// <summary>
    /// Base charge per call; perk index 4 adds its amount, e.g. 10+5 fills the gauge in 7 calls
    /// (15*7=105, capped at 100).
    /// </summary>
    public int rage_gauge_charge_amount = 10;

    public float rage_time_cur;
    /// <summary>
    /// Rage duration in seconds that each activation starts from; the loop also uses it as the fill
    /// denominator.
    /// </summary>
    public float rage_time_base = 30;
    IEnumerator rage_time_loop;
    bool is_rage_gauge_full
    {
        get
        {
            if (rage_gauge_cur >= rage_gauge_max)
                return true;
            else
                return false;
        }
    }

    private GameManager gm { get { return GameManager.instance; } }
    private NumberChanger nc { get { return NumberChanger.instance; } }

    public override void Equip_Perk()
    {
        // Equip only shows the gauge; charging starts with the next Check_Rage_Perk_Call.
        img_rage_gauge.gameObject.SetActive(true);
    }

    public override void Off_Perk()
    {
        img_rage_gauge.gameObject.SetActive(false);
        // Stops the countdown before Unactivate_Rage so the loop cannot fire again; the charge
        // already built up in the gauge is kept.
        if (rage_time_loop != null)
            StopCoroutine(rage_time_loop);
        Unactivate_Rage();
    }

    /// <summary>
    /// 최초 1번 게임진행시 작동, 계속작용
    /// </summary>
    public void Check_Rage_Perk_Call()
    {
        // Charges first and then checks, so the call that reaches 100 also triggers rage.
        if (perkSuperMgr.IsPerkActive(EPerkType.Rage, 0))
        {
            Charge_Rage_Gauge();
            Check_Rage_Active();
        }
    }

    /// <summary>
    /// 분노 활성화 체크
    /// </summary>
    private void Check_Rage_Active()
    {
        // Needs first_count, the base perk, no rage already running and a full gauge.
        if (GameManager.instance.first_count && perkSuperMgr.IsPerkActive(EPerkType.Rage, 0) && !is_rage_active && is_rage_gauge_full)
        {
            Activate_Rage();
        }
    }

    /// <summary>
    /// 분노게이지 충전
    /// </summary>
    private void Charge_Rage_Gauge()
    {
        // No charge while rage runs, because the gauge image then shows remaining time instead.
        if (!is_rage_active)
        {
            int amount = rage_gauge_charge_amount;

            if (perkSuperMgr.IsPerkActive(EPerkType.Rage, 4))
            {
                amount += perkSuperMgr.GetAmount<int>(EPerkType.Rage, 4);
            }

            rage_gauge_cur += amount;
            if (rage_gauge_cur > rage_gauge_max)
                rage_gauge_cur = rage_gauge_max;

            img_rage_gauge.fillAmount = (float)rage_gauge_cur / 100f;
        }
    }

    /// <summary>
    /// 분노게이지 가득찼을때 분노 발동
    /// </summary>
    private void Activate_Rage()
    {
        if (!is_rage_active)
        {
            is_rage_active = true;
            // Clearing sets the fill to 0 until the loop's first tick replaces it with the time
            // fraction.
            Clear_Rage_Gauge();
            Set_Rage_Time_Full();
            GameManager.instance.Count_Critical_Damage_Atk();

            // Loads the rage animator and sword sprite from Resources and hides the helmet and
            // back; Unactivate_Rage restores them by re-equipping the skins and the sword.
            GameManager.instance.p_ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("perk_effect/perk_2/anim_perk_2");
            GameManager.instance.player.img_hand.color = Color.white;
            GameManager.instance.swm.sword_ani.runtimeAnimatorController = null;
            GameManager.instance.swm.img_player_sword.sprite = Resources.Load<Sprite>("perk_effect/perk_2/perk_2_sword");
            GameManager.instance.swm.Change_Sword_Slash_Effect(1, 0);
            GameManager.instance.player.img_helmet.gameObject.SetActive(false);
            GameManager.instance.player.img_back.gameObject.SetActive(false);
            eff_rage.SetActive(true);
            GameManager.instance.Play_SoundEff("fire");

            Activate_Sub_Perk_Overwhelm();

            rage_time_loop = Rage_Time_Loop();
            StartCoroutine(rage_time_loop);
        }
    }

    /// <summary>
    /// 분노 비활성화
    /// </summary>
    private void Unactivate_Rage()
    {
        // Skins and sword are re-equipped and the sword-dance burst fires first; only then is the
        // flag cleared and critical damage recounted.
        if (is_rage_active)
        {
            rage_time_cur = 0;
            GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_rage, true, rage_time_cur);
            eff_rage.SetActive(false);
            GameManager.instance.player.img_helmet.gameObject.SetActive(true);
            GameManager.instance.player.img_back.gameObject.SetActive(true);

            GameManager.instance.skin_costume.Equip();
            GameManager.instance.skin_helmet.Equip();
            GameManager.instance.skin_back.Equip();

            GameManager.instance.swm.Sword_Change();
            GameManager.instance.skill_mgr.eff_basic.SetActive(true);

            Activate_Sub_Perk_SwordDance();

            is_rage_active = false;
            GameManager.instance.Count_Critical_Damage_Atk();
        }
    }

    private void Set_Rage_Time_Full()
    {
        rage_time_cur = rage_time_base;
    }

    private void Clear_Rage_Gauge()
    {
        rage_gauge_cur = 0;
        img_rage_gauge.fillAmount = (float)rage_gauge_cur / 100;
    }

    IEnumerator Rage_Time_Loop()
    {
        GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_rage, true, rage_time_cur);
        while (true)
        {
            // Counts down in 0.1-second real-time steps and shows the remaining share, e.g. 15 of
            // 30 seconds gives a fill of 0.5; at zero rage ends and the loop stops itself.
            yield return new WaitForSecondsRealtime(0.1f);
            if (is_rage_active)
            {
                rage_time_cur -= 0.1f;
                img_rage_gauge.fillAmount = rage_time_cur / rage_time_base;
                if(rage_time_cur <= 0)
                {
                    Unactivate_Rage();
                    StopCoroutine(rage_time_loop);
                }
                GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_rage, true, rage_time_cur);
            }
        }
    }

    /// <summary>
    /// 서브퍼크 압도 n% 데미지를 분노 발동순간 준다
    /// </summary>
    void Activate_Sub_Perk_Overwhelm()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.Rage, 1))
        {
            int rate = perkSuperMgr.GetAmount<int>(EPerkType.Rage, 1);
            // rate is the percentage itself, so a rate below 100 still gives its share.
            nc.Percent_Counter(GameManager.instance.player_crit_dmg, rate, 1);
            // The result is read from nc.percent_answer after Percent_Counter runs, so the call
            // must come first.
            BigInteger final_damage = nc.percent_answer;

            GameManager.instance.Draw_Damage(final_damage, false, Color.red);

            eff_perk_1.SetActive(false);
            eff_perk_1.SetActive(true);
        }
    }

    /// <summary>
    /// 서브퍼크 검무 n% 데미지를 분노 종료후 준다.
    /// </summary>
    void Activate_Sub_Perk_SwordDance()
    {
        // Damage is dealt only if the player is in battle when rage ends.
        if (GameManager.instance.player.ps == player_state.battle)
        {
            if (perkSuperMgr.IsPerkActive(EPerkType.Rage, 5))
            {
                int rate = perkSuperMgr.GetAmount<int>(EPerkType.Rage, 5);
                nc.Percent_Counter(GameManager.instance.player_crit_dmg, rate, 1);
                BigInteger final_damage = nc.percent_answer;

                GameManager.instance.Draw_Damage(final_damage, false, Color.red);

                eff_perk_5.SetActive(false);
                eff_perk_5.SetActive(true);
                eff_perk_5.transform.position = Player.instace.transform.position + new Vector3(2.62f, 1.18f);

                StartCoroutine(Cor_SwordDance_Sound());
            }
        }
    }

    IEnumerator Cor_SwordDance_Sound()
    {
        // Five slash sounds picked from indices 0..2 of as_slash, 0.1 seconds apart in scaled
        // time, unlike the real-time rage loop.
        for(int i = 0; i < 5; i++)
        {
            GameManager.instance.as_slash[Random.Range(0, 3)].Play();
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// 서브퍼크 불멸 분노 지속시간 증가(초)
    /// </summary>
    public void Check_Act_Sub_Perk_Imomotal()
    {
        // The extension applies only while rage is running.
        if (is_rage_active)
        {
            Activate_Sub_Perk_Immotal();
        }
    }
    void Activate_Sub_Perk_Immotal()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.Rage, 2))
        {
            // Adds seconds with no upper bound, so the remaining time can exceed rage_time_base.
            rage_time_cur += perkSuperMgr.GetAmount<float>(EPerkType.Rage, 2);
        }
    }

    /// <summary>
    /// 서브퍼크 에고 n% 확률 발동
    /// </summary>
    public bool Is_Activated_Sub_Perk_EgoSwordTrick()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.Rage, 3) && is_rage_active)
        {
            int perk_amount = perkSuperMgr.GetAmount<int>(EPerkType.Rage, 3);
            // The roll is 1..100 and must be strictly less than the amount, e.g. an amount of 30
            // succeeds on 1..29.
            int ran = Random.Range(1, 101);
            if (ran < perk_amount)
            {
                return true;
            }
        }
        return false;
    }

    public int GetCurEgoSwordTrickChance()
    {
        // Returns the raw amount only while perk index 3 and rage are both active, otherwise 0.
        if (perkSuperMgr.IsPerkActive(EPerkType.Rage, 3) && is_rage_active)
        {
            int perk_amount = perkSuperMgr.GetAmount<int>(EPerkType.Rage, 3);
            return perk_amount;
        }
        return 0;
    }
}
