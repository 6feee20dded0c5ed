/*
 * Fires a fast burst of extra melee attacks. In battle, Do_Active_Skill loads the grade's attack
 * count and starts Cor_Active. Every 0.03 scaled seconds, Cor_Active makes melee_helper_mgr.Do_Atk
 * swing once, and it starts the cooldown when the count runs out. If current_helper_num is no
 * longer 3, the chain simply ends and no cooldown is started. Outside battle the cooldown restarts
 * at once, and in the stop state the effect and sound are skipped too.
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
public class HelperSkill_Melee_3 : HelperSkill
{
    // 영웅 스킬 발동 횟수
    public int[] data_active_skill_count;

    // 영웅 스킬 대시 속도
    public int data_dash_speed;

    // 스킬 발동 횟수 측정용
    private int active_skill_count;

    // 스킬 지속 시간 코루틴
    private IEnumerator Cor_Current_Active;
    
    // 스킬 글로벌 업그레이드 적용
    public override void Refresh_Global_Skill()
    {
        GameManager gm = GameManager.instance;

        gm.st_atk_speed.Refresh();
    }

    // 스킬 5레벨 업그레이드 적용
    public override void Refresh_Grade_5_Skill()
    {
        GameManager.instance.Count_Dash_Speed();
    }

    // 스킬 10레벨 업그레이드 적용
    public override void Refresh_Grade_10_Skill()
    {
        GameManager.instance.Count_Dash_Crit_Chance();
    }

    // 액티브 스킬 사용
    public override void Do_Active_Skill()
    {
        GameManager gm = GameManager.instance;

        if (gm.player.ps != player_state.stop)
        {
            if (gm.player.ps == player_state.battle)
            {
                // The number of swings for this burst comes from the grade table.
                active_skill_count = data_active_skill_count[helper.grade];

                // The reset stops any pending countdown and refills cooltime, but no countdown
                // runs until the burst has finished.
                Reset_Cool_Timer(ref helper.skill_cool);
                // This first step is not kept in Cor_Current_Active. Each later step is, and
                // Stop_Skill stops the one that is stored.
                StartCoroutine(Cor_Active());
            }
            else
            {
                // In a non-battle, non-stop state the burst is skipped but the effect and sound
                // below still play.
                Start_Cool_Timer();
            }
            Play_Skill_Effect();
            Play_Skill_Sound();    
        }
        else
        {
            Start_Cool_Timer();
        }
    }

    // 스킬 사용 중지
    public override void Stop_Skill()
    {
        if (Cor_Current_Active != null)
            StopCoroutine(Cor_Current_Active);

        if (Cor_Current_Cool_Timer != null)
            StopCoroutine(Cor_Current_Cool_Timer);
    }

    // 쿨타임 측정 시작
    public override void Start_Cool_Timer()
    {
        Reset_Cool_Timer(ref helper.skill_cool);
        Cor_Current_Cool_Timer = Cor_Cool_Timer();
        StartCoroutine(Cor_Current_Cool_Timer);
    }

    // 스킬 지속 시간
    private IEnumerator Cor_Active()
    {
        yield return new WaitForSeconds(0.03f * GameManager.instance.time_mult);

        // Swings happen only while the melee manager's current helper number is 3. Otherwise the
        // chain ends here.
        if (GameManager.instance.melee_helper_mgr.current_helper_num == 3)
        {
            GameManager.instance.melee_helper_mgr.Do_Atk();

            active_skill_count--;

            // For example, a count of 5 gives five swings about 0.15 scaled seconds apart,
            // followed by the cooldown.
            if (active_skill_count <= 0)
            {
                Start_Cool_Timer();
            }
            else
            {
                Cor_Current_Active = Cor_Active();
                StartCoroutine(Cor_Current_Active);
            }
        }
        else
        {
            if (Cor_Current_Active != null)
                StopCoroutine(Cor_Current_Active);
        }
    }

    // 액티브 스킬 설명 변경
    public override void Refresh_active_Info()
    {
        helper.helper_mgr.txt_skill_info.text = string.Format(active_skill_info, data_active_skill_count[helper.grade]);
    }

    // 글로벌 스킬 설명 변경
    public override void Refresh_global_Info()
    {
        helper.helper_mgr.txt_skill_info.text = string.Format(global_skill_info, helper.global_skill);
    }
}
