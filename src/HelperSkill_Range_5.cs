/*
 * Runs a timed active buff for a helper. While it is on, the helper's damage and crit damage are
 * doubled, its attack speed value is set to 0.2, and a buff effect is shown. Do_Active_Skill or
 * Resume_Skill start a one-second coroutine that restarts itself and counts active_skill_run_time
 * down. At zero it calls Stop_Skill, which has the helper manager recount stats, and then
 * Start_Cool_Timer. Every path stops Cor_Current_Active before starting or ending, so only one
 * countdown runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HelperSkill_Range_5 : HelperSkill
{
    public float active_skill_run_time;
    public GameObject eff_buff_skill;
    public int[] data_active_skill_time;

    private IEnumerator Cor_Current_Active;

    public override void Refresh_Global_Skill()
    {
        GameManager.instance.Count_Attack_Power();
    }

    /// <summary>
    /// Recounts the run time of buff_skill_mgr.skill[1] when this helper's grade-5 passive changes.
    /// </summary>
    public override void Refresh_Grade_5_Skill()
    {
        GameManager.instance.buff_skill_mgr.skill[1].Count_Run_Time();
    }

    public override void Refresh_Grade_10_Skill()
    {
        GameManager.instance.Count_Attack_Power();
    }

    /// <summary>
    /// When the player state is stop, no buff is applied and only the cooldown restarts. Otherwise
    /// the run time is read from data_active_skill_time at the helper's grade, so that array needs
    /// an entry for every grade. skill_on is set before Count_Extra_Stat and Count_Extra_Dmg
    /// because both do nothing while it is false. Attacks are restarted only after the stats have
    /// changed.
    /// </summary>
    public override void Do_Active_Skill()
    {
        GameManager gm = GameManager.instance;
        if (gm.player.ps != player_state.stop)
        {
            active_skill_run_time = data_active_skill_time[helper.grade];
            if (Cor_Current_Active != null)
            {
                StopCoroutine(Cor_Current_Active);
            }

            Cor_Current_Active = Cor_Active();
            StartCoroutine(Cor_Current_Active);

            skill_on = true;

            Count_Extra_Stat();
            Count_Extra_Dmg();
            Play_Skill_Effect();
            eff_buff_skill.SetActive(true);

            Play_Skill_Sound();

            helper.helper_mgr.Stop_Atk();
            helper.helper_mgr.Start_Atk();
        }
        else
        {
            Start_Cool_Timer();
        }
    }

    /// <summary>
    /// Unlike Do_Active_Skill, this keeps the remaining active_skill_run_time and skips the
    /// player-state check, the effect animation and the sound.
    /// </summary>
    public override void Resume_Skill()
    {
        skill_on = true;

        Count_Extra_Stat();
        Count_Extra_Dmg();
        eff_buff_skill.SetActive(true);

        helper.helper_mgr.Stop_Atk();
        helper.helper_mgr.Start_Atk();

        if (Cor_Current_Active != null)
        {
            StopCoroutine(Cor_Current_Active);
        }

        Cor_Current_Active = Cor_Active();
        StartCoroutine(Cor_Current_Active);
    }

    /// <summary> 스킬이 켜져있는 시간 </summary>
    IEnumerator Cor_Active()
    {
        yield return new WaitForSecondsRealtime(1);

        active_skill_run_time--;

        if (active_skill_run_time > 0)
        {
            Cor_Current_Active = Cor_Active();
            StartCoroutine(Cor_Current_Active);
        }
        else
        {
            Stop_Skill();
            Start_Cool_Timer();
        }
    }

    public override void Start_Cool_Timer()
    {
        // Cor_Active가 실행중이면 종료
        if (Cor_Current_Active != null)
        {
            StopCoroutine(Cor_Current_Active);
        }

        // Cool타임 리셋
        Reset_Cool_Timer(ref helper.skill_cool);
        Cor_Current_Cool_Timer = Cor_Cool_Timer();
        StartCoroutine(Cor_Current_Cool_Timer);
    }

    public override void Stop_Skill()
    {
        eff_buff_skill.SetActive(false);
        skill_on = false;

        if (Cor_Current_Active != null)
        {
            StopCoroutine(Cor_Current_Active);
        }

        if (Cor_Current_Cool_Timer != null)
        {
            StopCoroutine(Cor_Current_Cool_Timer);
        }

        // Stats are recounted only after skill_on has been cleared.
        helper.helper_mgr.Count_Stat(helper);
        helper.helper_mgr.Count_Dmg(helper);

        if (helper.helper_mgr.win_info.activeSelf)
        {
            helper.helper_mgr.Refresh_Info_Page();
        }
    }

    /// <summary>
    /// Doubles whatever values the helper currently holds, so a damage of 100 becomes 200, and a
    /// second call while skill_on is true would give 400.
    /// </summary>
    public override void Count_Extra_Dmg()
    {
        if (skill_on == true)
        {
            helper.helper_dmg *= 2;
            helper.helper_crit_dmg *= 2;
        }
    }

    public override void Count_Extra_Stat()
    {
        if (skill_on == true)
        {
            // Sets an absolute value instead of scaling the current attack speed.
            helper.atk_speed = 0.2f;
        }
    }

    public override void Refresh_active_Info()
    {
        helper.helper_mgr.txt_skill_info.text = string.Format(active_skill_info, data_active_skill_time[helper.grade]);
    }

    public override void Refresh_global_Info()
    {
        // The artifact total is recounted first so total_lv in the text is current.
        GameManager.instance.artifact_mgr.Count_Total_Arti_Lv();
        helper.helper_mgr.txt_skill_info.text = string.Format(global_skill_info, helper.global_skill, GameManager.instance.artifact_mgr.total_lv);
    }
}
