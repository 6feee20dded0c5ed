/*
 * Runs a timed damage buff, then hands over to the cooldown. Do_Active_Skill refills
 * active_skill_run_time, starts the Cor_Active tick, sets skill_on and calls Count_Extra_Dmg.
 * Count_Extra_Dmg multiplies helper_dmg and helper_crit_dmg by the grade's amount. When the run
 * time reaches zero, Stop_Skill clears the flag, stops both coroutines and asks
 * melee_helper_mgr.Count_Dmg to handle the helper. Start_Cool_Timer then begins the countdown that
 * fires Do_Active_Skill again. Resume_Skill reapplies the multiplier and restarts the tick without
 * touching the remaining time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Keiwando.BigInteger;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using JsonFx.Json;
using Firebase;
using Firebase.Messaging;
using DG.Tweening;
using LitJson;
public class HelperSkill_Melee_2 : HelperSkill
{
    // 스킬 지속 시간
    public float active_skill_run_time;

    // 스킬 지속 시간 원본
    public float active_skill_run_time_origin;

    // 영웅 스킬 버프 이펙트
    public GameObject eff_buff_skill;

    // 영웅 스킬 강화 수치
    public int[] data_active_skill_amount;

    // 스킬 지속 시간 코루틴
    private IEnumerator Cor_Current_Active;
    
    // 스킬 글로벌 업그레이드 적용
    public override void Refresh_Global_Skill()
    {
        GameManager gm = GameManager.instance;

        gm.skm.Refresh();
    }

    // 스킬 5레벨 업그레이드 적용
    public override void Refresh_Grade_5_Skill()
    {
        GameManager.instance.skill_mgr.skill[1].Count_CoolTime();
    }

    // 스킬 10레벨 업그레이드 적용
    public override void Refresh_Grade_10_Skill()
    {
        GameManager.instance.Count_Attack_Power();
    }
    
    // 액티브 스킬 사용
    public override void Do_Active_Skill()
    {
        GameManager gm = GameManager.instance;
        
        if (gm.player.ps != player_state.stop)
        {
            // The duration is refilled from the origin on every activation, so activating again
            // restarts the full time rather than adding to it.
            active_skill_run_time = active_skill_run_time_origin;

            // Stopping the previous tick keeps a single Cor_Active chain decrementing the run
            // time.
            if (Cor_Current_Active != null)
                StopCoroutine(Cor_Current_Active);

            Cor_Current_Active = Cor_Active();
            StartCoroutine(Cor_Current_Active);

            skill_on = true;

            // skill_on must already be true here, because Count_Extra_Dmg multiplies only while
            // the flag is set.
            Count_Extra_Dmg();

            Play_Skill_Effect();

            eff_buff_skill.SetActive(true);

            Play_Skill_Sound();
        }
        else
        {
            // In the stop state no buff is applied and the countdown restarts directly.
            Start_Cool_Timer();
        }
    }

    // 일시 정지 후 재개
    public override void Resume_Skill()
    {
        // active_skill_run_time is not refilled here, so the buff continues with the seconds it
        // had left.
        skill_on = true;

        Count_Extra_Dmg();

        eff_buff_skill.SetActive(true);

        if (Cor_Current_Active != null)
            StopCoroutine(Cor_Current_Active);

        Cor_Current_Active = Cor_Active();
        StartCoroutine(Cor_Current_Active);
    }

    // 액티브 스킬 지속 시간
    private IEnumerator Cor_Active()
    {
        // This is a real-time wait, unlike the cooldown's time_mult-scaled wait, so the duration
        // ignores Time.timeScale. For example, an origin of 10 gives ten one-second ticks.
        yield return new WaitForSecondsRealtime(1f);
        active_skill_run_time--;

        if (active_skill_run_time > 0)
        {
            Cor_Current_Active = Cor_Active();
            StartCoroutine(Cor_Current_Active);
        }
        else
        {
            // Stop_Skill also stops the cooldown coroutine before Start_Cool_Timer starts a fresh
            // one.
            Stop_Skill();
            Start_Cool_Timer();
        }
    }

    // 쿨타임 측정 시작
    public override void Start_Cool_Timer()
    {
        // This stops the duration tick, so it cannot reach Start_Cool_Timer a second time during
        // the countdown.
        if (Cor_Current_Active != null)
            StopCoroutine(Cor_Current_Active);

        Reset_Cool_Timer(ref helper.skill_cool);
        Cor_Current_Cool_Timer = Cor_Cool_Timer();
        StartCoroutine(Cor_Current_Cool_Timer);
    }

    // 스킬 사용 중지
    public override void Stop_Skill()
    {
        eff_buff_skill.SetActive(false);
        skill_on = false;

        if (Cor_Current_Active != null)
            StopCoroutine(Cor_Current_Active);

        if (Cor_Current_Cool_Timer != null)
            StopCoroutine(Cor_Current_Cool_Timer);

        // This runs after skill_on is cleared. Count_Extra_Dmg applies its multiplier only while
        // that flag is set.
        GameManager.instance.melee_helper_mgr.Count_Dmg(helper);

        // The info page is redrawn only when its window is open.
        if (GameManager.instance.melee_helper_mgr.win_info.activeSelf)
            GameManager.instance.melee_helper_mgr.Refresh_Info_Page();
    }

    // 추가 피해 계산
    public override void Count_Extra_Dmg()
    {
        if (skill_on)
        {
            // This multiplies the current values in place, so each call while skill_on is set
            // multiplies again. For example, an amount of 3 applied twice gives nine times the
            // damage.
            helper.helper_dmg *= (BigInteger)data_active_skill_amount[helper.grade];
            helper.helper_crit_dmg *= (BigInteger)data_active_skill_amount[helper.grade];
        }
    }

    // 액티브 스킬 설명 변경
    public override void Refresh_active_Info()
    {
        helper.helper_mgr.txt_skill_info.text = string.Format(active_skill_info, data_active_skill_amount[helper.grade]);
    }

    // 글로벌 스킬 설명 변경
    public override void Refresh_global_Info()
    {
        helper.helper_mgr.txt_skill_info.text = string.Format(global_skill_info, helper.global_skill);
    }
}
