/*
 * Grants extra soul on each cooldown cycle. Do_Active_Skill has GameManager recount drop soul,
 * reads no_buffed_drop_soul, reduces it for bosses and multiplies it by the grade's amount before
 * adding it to gm.soul. It then restarts the countdown that calls it again. Nothing is added while
 * rebirth_mgr.rebirth_active is set, but the effect and sound still play.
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
public class HelperSkill_Range_1 : HelperSkill
{
    // 영웅 스킬 획득량 (배율)
    public int[] data_active_skill_amount;
    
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
        
    }
    
    // 액티브 스킬 사용
    public override void Do_Active_Skill()
    {
        GameManager gm = GameManager.instance;

        if (gm.player.ps != player_state.stop)
        {
            // This must run first so that no_buffed_drop_soul is current before it is read.
            gm.Count_Drop_Soul();

            BigInteger dmg = gm.no_buffed_drop_soul;

            // A named boss divides the base by 50 and any other boss by 20, using BigInteger
            // division, which truncates. For example, a base of 1,000 on a named boss becomes 20,
            // and an amount of 4 then gives 80.
            if (gm.player.mob.is_boss)
            {
                if (gm.player.mob.named)
                {
                    dmg /= 50;
                }
                else
                {
                    dmg /= 20;
                }
            }

            BigInteger soul_plus = dmg * data_active_skill_amount[helper.grade];

            if (!gm.rebirth_mgr.rebirth_active)
                gm.soul += soul_plus;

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
        helper.helper_mgr.txt_skill_info.text = string.Format(active_skill_info, data_active_skill_amount[helper.grade]);
    }
}
