using UnityEngine;
using System;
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
/// <summary>
/// Fires a volley of arrows. Do_Active_Skill loads the grade's arrow count and starts Cor_Active.
/// Every 0.1 scaled seconds, Cor_Active rolls damage with Count_Dmg, draws it with Do_Dmg, replays
/// one arrow effect and counts down. After the last arrow it starts the cooldown that calls
/// Do_Active_Skill again. If range_helper_mgr.current_helper is no longer this helper, Stop_Skill
/// ends the chain and no cooldown starts. Count_Dmg leaves its result in skill_dmg for Do_Dmg, and
/// both act only in battle.
/// </summary>
public class HelperSkill_Range_3 : HelperSkill
{
    // 스킬 공격력
    private BigInteger skill_dmg;

    // 영웅 액티브 스킬 화살 이펙트
    public GameObject[] eff_arrow;

    // 영웅 액티브 스킬 화살 수
    public int[] active_skill_atk_repeat;

    // 스킬 발동 횟수 측정용
    private int active_skill_count;

    // 스킬 지속 시간 코루틴
    private IEnumerator Cor_Current_Active;

    // 영웅 스킬 최소 피해
    public int active_skill_min_dmg;

    // 영웅 스킬 최대 피해
    public int active_skill_max_dmg;
    
    // 스킬 글로벌 업그레이드 적용
    public override void Refresh_Global_Skill()
    {
        GameManager gm = GameManager.instance;

        gm.st_crit_mult.Refresh();
    }

    // 스킬 5레벨 업그레이드 적용
    public override void Refresh_Grade_5_Skill()
    {
        // The execute perk is disabled and then checked again, in this order.
        GameManager.instance.perkSuperMgr.perk_execute.Disable_Execute();
        GameManager.instance.perkSuperMgr.perk_execute.Check_Execute();
    }

    // 스킬 10레벨 업그레이드 적용
    public override void Refresh_Grade_10_Skill()
    {
        GameManager gm = GameManager.instance;

        gm.Count_Critical_Damage_Atk();
        gm.Count_Critical_Damage_Dash();
    }
    
    // 액티브 스킬 사용
    public override void Do_Active_Skill()
    {
        GameManager gm = GameManager.instance;

        if (gm.player.ps != player_state.stop)
        {
            // The count must not exceed the length of eff_arrow, because each step indexes
            // eff_arrow[count - 1].
            active_skill_count = active_skill_atk_repeat[helper.grade];

            GameManager.instance.range_helper_mgr.ani_helper.SetTrigger("skill");

            // This stops any pending countdown and refills cooltime. The new countdown starts only
            // after the volley ends.
            Reset_Cool_Timer(ref helper.skill_cool);
            StartCoroutine(Cor_Active());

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
        yield return new WaitForSeconds(0.1f * GameManager.instance.time_mult);

        // If the range manager has switched helpers, the volley stops here and no cooldown is
        // started.
        if (GameManager.instance.range_helper_mgr.current_helper == helper)
        {
            Count_Dmg();
            Do_Dmg();

            // Arrows are used from the last index down, so a count of 3 plays eff_arrow[2], then
            // [1], then [0]. Turning an effect off first lets it replay from the start.
            eff_arrow[active_skill_count - 1].SetActive(false);
            eff_arrow[active_skill_count - 1].SetActive(true);

            active_skill_count--;

            if (active_skill_count > 0)
            {
                Cor_Current_Active = Cor_Active();
                StartCoroutine(Cor_Current_Active);
            }
            else
            {
                Start_Cool_Timer();
            }
        }
        else
        {
            Stop_Skill();
        }
    }

    // 사용 피해 계산
    private void Count_Dmg()
    {
        GameManager gm = GameManager.instance;

        if (gm.player.ps == player_state.battle)
        {
            skill_dmg = new BigInteger("0");

            // Both bounds are integer-divided by 10, and the +1 makes the upper bound reachable.
            // For example, min 150 and max 300 roll 15 to 30, which are passed to Percent_Counter
            // along with 10.
            int rand = UnityEngine.Random.Range(active_skill_min_dmg / 10, active_skill_max_dmg / 10 + 1);

            gm.nc.Percent_Counter(helper.helper_crit_dmg, 10, rand);
            skill_dmg = gm.nc.percent_answer;
        }
    }

    // 액티브 스킬 피해
    private void Do_Dmg()
    {
        GameManager gm = GameManager.instance;

        // Outside battle, Count_Dmg leaves skill_dmg unchanged and nothing is drawn here.
        if (gm.player.ps == player_state.battle)
        {
            gm.Draw_Damage(skill_dmg, true, gm.clr_helper);
        }
    }

    // 액티브 스킬 설명 변경
    public override void Refresh_active_Info()
    {
        helper.helper_mgr.txt_skill_info.text = string.Format(active_skill_info, active_skill_min_dmg, active_skill_max_dmg, active_skill_atk_repeat[helper.grade]);
    }
}
