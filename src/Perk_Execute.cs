/*
 * Runs the execute perk. When the current mob's health fraction falls under a threshold, execute
 * turns on: it recounts critical damage, can add boss time once, shows effects and colors the
 * sword line red. Check_Execute tests the thresholds, and Active_Execute_With_Time_Limit turns
 * execute on for a fixed time through a real-time coroutine. Disable_Execute clears execute and
 * final execute together. The is_* flags guard each transition, so repeated calls do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Keiwando.BigInteger;

public class Perk_Execute : PerkManager
{
    /// <summary>
    /// Base threshold in percent; Check_Execute adds the bonuses and scales by 0.01 because
    /// hp_percent is compared as a fraction.
    /// </summary>
    public const float DEFAULT_EXECUTE_ACTIVE_PERCENT = 25;
    public bool is_execute_avtive;
    public bool is_final_execute_active;
    public bool is_add_boss_time_active;
    public GameObject eff_execute;
    public GameObject eff_final_execute;
    public GameObject eff_perk_3_skill;
    public GameObject eff_perk_4_shout;

    /// <summary>
    /// Handle to the timed-execute coroutine; Off_Perk stops it, and the coroutine stops itself
    /// through it.
    /// </summary>
    IEnumerator Cor_Current_Execute_Timer;

    public override void Equip_Perk()
    {
        // Clears any execute state left over before testing the threshold against the current mob.
        Disable_Execute();
        Check_Execute();
    }

    public override void Off_Perk()
    {
        // The timer is stopped first, so it cannot later call Disable_Execute and Check_Execute
        // after the perk is off.
        if (Cor_Current_Execute_Timer != null)
        {
            StopCoroutine(Cor_Current_Execute_Timer);
            Cor_Current_Execute_Timer = null;
        }
        Disable_Execute();
    }

    public void Check_Execute()
    {
        // Nothing is tested until first_count is set.
        if (GameManager.instance.first_count)
        {
            if (perkSuperMgr.IsPerkActive(EPerkType.Execute, 0) && !is_execute_avtive)
            {
                float sub_perk_active_amount = perkSuperMgr.GetAmount<float>(EPerkType.Execute, 2);
                float helper_percent_amount = 0;
                if (GameManager.instance.range_helper_mgr.IsPerk1_On(3))
                {
                    helper_percent_amount += 10;
                }

                // Example: a perk index 2 amount of 5 plus the helper bonus of 10 gives
                // 25+5+10=40, so execute starts at hp_percent 0.40 or lower.
                if (Player.instace.mob.hp_percent <= (DEFAULT_EXECUTE_ACTIVE_PERCENT + sub_perk_active_amount + helper_percent_amount) * 0.01f)
                {
                    Active_Execute();
                }
            }

            // Final execute uses a fixed 10% threshold and is tested independently of the regular
            // execute.
            if (perkSuperMgr.IsPerkActive(type, 5) && !is_final_execute_active && Player.instace.mob.hp_percent <= 0.1f)
            {
                Active_Fianl_Execute();
            }
        }
    }

    /// <summary>
    /// 처형 활성화
    /// </summary>
    public void Active_Execute()
    {
        // Health at exactly zero does not trigger execute.
        if (!is_execute_avtive && Player.instace.mob.hp_percent > 0)
        {
            // The flag is set before Check_Perk_3_Extra_Skill_Damage, which reads it through
            // perkSuperMgr.perk_execute.
            is_execute_avtive = true;
            GameManager.instance.Count_Critical_Damage_Atk();

            Add_Boss_Timer();
            eff_execute.SetActive(true);
            GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_execute, false, 1f);
            GameManager.instance.Play_SoundEff("perk_execute");

            Check_Perk_3_Extra_Skill_Damage();

            GameManager.instance.ChangeSwordLineColor(Color.red);
        }
    }

    /// <summary>
    /// 능력발동 n초 동안 활성화
    /// </summary>
    public void Active_Execute_With_Time_Limit()
    {
        // Does nothing if execute is already on, so a second call does not extend an active
        // execute.
        if (perkSuperMgr.IsPerkActive(EPerkType.Execute, 1) && !is_execute_avtive)
        {
            Cor_Current_Execute_Timer = Cor_Execute_Timer();
            StartCoroutine(Cor_Current_Execute_Timer);
        }
    }

    /// <summary>
    /// 퍼크3번 스킬 이펙트 적용
    /// </summary>
    void Check_Perk_3_Extra_Skill_Damage()
    {
        // The effect follows both perk index 3 and the execute flag, so it shows on activation and
        // hides again in Disable_Execute.
        if (perkSuperMgr.IsPerkActive(EPerkType.Execute, 3) && perkSuperMgr.perk_execute.is_execute_avtive)
        {
            eff_perk_3_skill.SetActive(true);
        }
        else
        {
            eff_perk_3_skill.SetActive(false);
        }
    }

    /// <summary>
    /// 서브퍼크 발동시 보스 타이머 n초 증가 (최대 1회)
    /// </summary>
    void Add_Boss_Timer()
    {
        // Adds the perk index 4 amount to boss_time only while the boss timer text is visible;
        // once is_add_boss_time_active is set, later calls add nothing.
        if (perkSuperMgr.IsPerkActive(EPerkType.Execute, 4) && !is_add_boss_time_active)
        {
            if (Player.instace.mob.txt_boss_time.gameObject.activeSelf)
            {
                Player.instace.mob.boss_time += perkSuperMgr.GetAmount<float>(EPerkType.Execute, 4);

                eff_perk_4_shout.SetActive(false);
                eff_perk_4_shout.SetActive(true);
                eff_perk_4_shout.transform.position = Player.instace.transform.position + new Vector3(-3, -2.45f);

                is_add_boss_time_active = true;
            }
        }
    }

    /// <summary>
    /// 최종 데갑
    /// </summary>
    void Active_Fianl_Execute()
    {
        // Same zero-health guard as Active_Execute; only Disable_Execute clears this flag.
        if (!is_final_execute_active && Player.instace.mob.hp_percent > 0)
        {
            is_final_execute_active = true;
            GameManager.instance.Count_Critical_Damage_Atk();

            eff_final_execute.SetActive(true);
            GameManager.instance.Play_SoundEff("perk_final_execute");
        }
    }

    /// <summary>
    /// n초 동안 처형 유지 후 해제
    /// </summary>
    IEnumerator Cor_Execute_Timer()
    {
        // Active_Execute_With_Time_Limit starts this only while execute is off, so this call turns
        // it on.
        Active_Execute();

        // Duration in seconds from perk index 1; e.g. 3 seconds runs about 30 real-time ticks of
        // 0.1 seconds.
        float execute_time_cur = perkSuperMgr.GetAmount<float>(EPerkType.Execute, 1);
        while (true)
        {
            yield return new WaitForSecondsRealtime(0.1f);
            GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_execute, true, execute_time_cur);
            execute_time_cur -= 0.1f;
            if (execute_time_cur <= 0)
            {
                GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_execute, true, execute_time_cur);

                // After expiry execute turns off and the threshold is tested again, so execute
                // comes straight back if the mob's health is already below it; then the coroutine
                // stops itself.
                Disable_Execute();
                Check_Execute();
                StopCoroutine(Cor_Current_Execute_Timer);
            }
        }
    }

    public void Disable_Execute()
    {
        // Does nothing unless regular execute is on, so a final execute on its own is not cleared
        // here.
        if (is_execute_avtive)
        {
            is_execute_avtive = false;
            is_final_execute_active = false;
            GameManager.instance.Count_Critical_Damage_Atk();

            eff_execute.SetActive(false);
            eff_final_execute.SetActive(false);

            Check_Perk_3_Extra_Skill_Damage();
            GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.perk_execute, false, 0);

            GameManager.instance.ChangeSwordLineColor(Color.white);
        }
    }
}
