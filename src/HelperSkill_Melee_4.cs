/*
 * Lands one hit per cooldown cycle. The hit is worth the helper's critical damage times the
 * grade's multiplier and is drawn through gm.Draw_Damage in the helper colour. The stop state
 * skips the hit, animation, effect and sound, while other non-battle states skip only the hit.
 * Start_Cool_Timer always follows and restarts the base countdown, which calls Do_Active_Skill
 * again.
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
public class HelperSkill_Melee_4 : HelperSkill
{
    // 영웅 스킬 피해 배율
    public int[] data_active_skill_mult;

    // 스킬 글로벌 업그레이드 적용
    public override void Refresh_Global_Skill()
    {
        GameManager gm = GameManager.instance;

        gm.swm.Refresh();
    }

    // 스킬 5레벨 업그레이드 적용
    public override void Refresh_Grade_5_Skill()
    {
        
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
            if (gm.player.ps == player_state.battle)
            {
                BigInteger dmg = new BigInteger("0");
                // For example, a critical damage of 1,000 with a multiplier of 5 gives 5,000.
                dmg = helper.helper_crit_dmg * data_active_skill_mult[helper.grade];
                gm.Draw_Damage(dmg, true, gm.clr_helper);
            }

            gm.melee_helper_mgr.ani_helper.SetTrigger("atk_" + 3);

            Play_Skill_Effect();
            Play_Skill_Sound();
        }

        // This runs in every state, so the cycle continues even while stopped.
        Start_Cool_Timer();
    }

    // 쿨타임 측정 시작
    public override void Start_Cool_Timer()
    {
        // Any running countdown is stopped and cooltime is refilled before the new countdown
        // starts.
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
        helper.helper_mgr.txt_skill_info.text = string.Format(active_skill_info, data_active_skill_mult[helper.grade]);
    }
}
