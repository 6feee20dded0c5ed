/*
 * Starts or refreshes the shared power-up buff each cycle. If gm.buff_pwup is already on, its
 * time_left is reset to time_origin; otherwise Active is called. Then the animation, effect and
 * sound play and the countdown restarts, which will call Do_Active_Skill again. In the stop state
 * only the countdown restarts.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using JsonFx.Json;
using Firebase;
using Firebase.Messaging;
using DG.Tweening;
using LitJson;
public class HelperSkill_Range_4 : HelperSkill
{
    // 스킬 글로벌 업그레이드 적용
    public override void Refresh_Global_Skill()
    {

    }

    // 스킬 5레벨 업그레이드 적용
    public override void Refresh_Grade_5_Skill()
    {
        // This asks skill_mgr's skill at index 3 to recount its cooldown.
        GameManager.instance.skill_mgr.skill[3].Count_CoolTime();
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
            // A running buff gets its full time back instead of being activated a second time. The
            // remaining time is replaced, not added to.
            if (gm.buff_pwup.is_on)
            {
                gm.buff_pwup.time_left = gm.buff_pwup.time_origin;
            }
            else
            {
                gm.buff_pwup.Active();
            }

            gm.range_helper_mgr.ani_helper.SetTrigger("atk_0");

            Play_Skill_Effect();
            Play_Skill_Sound();
        }

        // The cooldown restarts in every state, including stop.
        Start_Cool_Timer();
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
        if (Cor_Current_Cool_Timer != null)
            StopCoroutine(Cor_Current_Cool_Timer);
    }

    // 액티브 스킬 설명 변경
    public override void Refresh_active_Info()
    {
        // The description has no values to insert, so it shows as written.
        helper.helper_mgr.txt_skill_info.text = string.Format(active_skill_info);
    }
}
