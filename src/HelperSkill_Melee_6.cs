/*
 * Runs a timed attack-power buff. Do_Active_Skill sets skill_on, has GameManager recount attack
 * power, loads the grade's duration and starts Cor_Active_Skill, which ticks once per real-time
 * second. At zero, the tick clears skill_on, recounts attack power again, hides the buff effect
 * and starts the cooldown, whose end calls Do_Active_Skill. Stop_Skill ends both coroutines and
 * has melee_helper_mgr recount stats and damage. Resume_Skill restarts the tick with the time that
 * remains.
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
public class HelperSkill_Melee_6 : HelperSkill
{
    // 영웅 스킬 버프 이펙트
    public GameObject eff_buff_skill;

    // 영웅 스킬 지속 시간
    public int[] data_active_skill_time;

    // 영웅 스킬 지속 시간 원본
    public int active_skill_time_origin;

    // 스킬 지속 시간
    public int active_skill_time;

    // 영웅 퍼크 1 능력치
    public int perk_1_stat;

    // 영웅 퍼크 2 능력치
    public float perk_2_stat;

    // 스킬 지속 시간 코루틴
    private IEnumerator Cor_Current_Active_Skill;
    
    // 스킬 글로벌 업그레이드 적용
    public override void Refresh_Global_Skill()
    {
        
    }

    // 스킬 5레벨 업그레이드 적용
    public override void Refresh_Grade_5_Skill()
    {
        
    }

    // 스킬 10레벨 업그레이드 적용
    public override void Refresh_Grade_10_Skill()
    {
        // This recount is triggered when the grade-10 upgrade is applied.
        GameManager.instance.Count_Stage_Jump_Chance();
    }
    
    // 액티브 스킬 사용
    public override void Do_Active_Skill()
    {
        GameManager gm = GameManager.instance;

        if (gm.player.ps != player_state.stop)
        {
            // The flag is set before Count_Attack_Power so that the recount sees the buff as on.
            skill_on = true;

            GameManager.instance.Count_Attack_Power();

            // The duration comes from the grade table on every activation, so activating again
            // restarts from the full time.
            active_skill_time_origin = data_active_skill_time[helper.grade];
            active_skill_time = active_skill_time_origin;

            Cor_Current_Active_Skill = Cor_Active_Skill();
            StartCoroutine(Cor_Current_Active_Skill);

            gm.melee_helper_mgr.ani_helper.SetTrigger("atk_3");

            Play_Skill_Effect();
            // This plays on the single skill_audio source rather than the two shared helper
            // channels used by Play_Skill_Sound.
            Play_Skill_Sound_v2();

            eff_buff_skill.SetActive(true);
        }
        else
        {
            // In the stop state no buff is applied and only the countdown restarts.
            Start_Cool_Timer();
        }
    }

    // 일시 정지 후 재개
    public override void Resume_Skill()
    {
        skill_on = true;

        // The remaining active_skill_time is kept, so resuming continues the same buff.
        GameManager.instance.Count_Attack_Power();

        if (Cor_Current_Active_Skill != null)
            StopCoroutine(Cor_Current_Active_Skill);

        Cor_Current_Active_Skill = Cor_Active_Skill();
        StartCoroutine(Cor_Current_Active_Skill);

        eff_buff_skill.SetActive(true);
    }

    // 쿨타임 측정 시작
    public override void Start_Cool_Timer()
    {
        Reset_Cool_Timer(ref helper.skill_cool);
        Cor_Current_Cool_Timer = Cor_Cool_Timer();
        StartCoroutine(Cor_Current_Cool_Timer);
    }

    // 스킬 사용 중지
    public override void Stop_Skill()
    {
        // Clearing the flag before Count_Attack_Power lets that recount run with the buff off.
        eff_buff_skill.SetActive(false);
        skill_on = false;

        GameManager.instance.Count_Attack_Power();

        if (Cor_Current_Active_Skill != null)
            StopCoroutine(Cor_Current_Active_Skill);

        if (Cor_Current_Cool_Timer != null)
            StopCoroutine(Cor_Current_Cool_Timer);

        // Stats are recounted before damage, in this order.
        GameManager.instance.melee_helper_mgr.Count_Stat(helper);
        GameManager.instance.melee_helper_mgr.Count_Dmg(helper);

        if (GameManager.instance.melee_helper_mgr.win_info.activeSelf)
            GameManager.instance.melee_helper_mgr.Refresh_Info_Page();
    }

    // 액티브 스킬 설명 변경
    public override void Refresh_active_Info()
    {
        // The second value is the helper level times 10, so level 25 shows 250.
        helper.helper_mgr.txt_skill_info.text = string.Format(active_skill_info, data_active_skill_time[helper.grade], helper.lv * 10);
    }

    // 퍼크 1 설명 변경
    public override void Refresh_Perk_1_Info()
    {
        helper.helper_mgr.txt_skill_info.text = string.Format(perk_1_info, perk_1_stat);
    }

    // 퍼크 2 설명 변경
    public override void Refresh_Perk_2_Info()
    {
        helper.helper_mgr.txt_skill_info.text = string.Format(perk_2_info, perk_2_stat);
    }

    // 액티브 스킬 지속 시간
    private IEnumerator Cor_Active_Skill()
    {
        // This is a real-time wait, so the buff's duration is not scaled by time_mult or
        // Time.timeScale.
        yield return new WaitForSecondsRealtime(1f);
        active_skill_time--;

        if (active_skill_time > 0)
        {
            Cor_Current_Active_Skill = Cor_Active_Skill();
            StartCoroutine(Cor_Current_Active_Skill);
        }
        else
        {
            // This ends the buff the same way Stop_Skill does for the flag, attack power and
            // effect, then starts the cooldown.
            skill_on = false;

            GameManager.instance.Count_Attack_Power();

            eff_buff_skill.SetActive(false);

            Start_Cool_Timer();
        }
    }
}
