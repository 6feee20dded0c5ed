/*
 * Lands one hit per cycle worth critical damage times the grade's multiplier. The hit is
 * subtracted directly from the mob's hp, with its own popup and shake handling. It can also add
 * active_skill_boss_time to a running boss timer. The stop state skips everything except
 * restarting the cooldown, and that countdown calls Do_Active_Skill again. The refresh methods ask
 * GameManager and buff skill 3 to recount their values.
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
public class HelperSkill_Melee_5 : HelperSkill
{
    // 영웅 스킬 피해 배율
    public int[] data_active_skill_mult;

    // 영웅 스킬 보스 시간 증가
    public int active_skill_boss_time;
    
    // 스킬 글로벌 업그레이드 적용
    public override void Refresh_Global_Skill()
    {
        GameManager gm = GameManager.instance;

        gm.Count_Attack_Power();
    }

    // 스킬 5레벨 업그레이드 적용
    public override void Refresh_Grade_5_Skill()
    {
        GameManager gm = GameManager.instance;

        // This asks the buff skill at index 3 to recount its run time.
        gm.buff_skill_mgr.skill[3].Count_Run_Time();
    }

    // 스킬 10레벨 업그레이드 적용
    public override void Refresh_Grade_10_Skill()
    {
        GameManager gm = GameManager.instance;

        gm.Count_SoulAtk_Crit_Chance();
        gm.Count_SoulAtk();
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
                // For example, a critical damage of 2,000 with a multiplier of 4 takes 8,000 hp.
                dmg = helper.helper_crit_dmg * data_active_skill_mult[helper.grade];
                gm.player.mob.hp -= dmg;

                // The popup appears only when the main canvas is visible and the damage toggle is
                // on. Its critical mark follows the crit bubble toggle.
                if (gm.mm.obj_main_canvas.activeSelf && gm.om.tgl_dmg_info.isOn)
                {
                    gm.dmgpop = ObjectPoolManager.GetInstance().dmgpop_pool.PopObject() as Eff_DmgPop;
                    gm.nc.Changer(null, dmg, gm.dmgpop.txt_dmg);
                    gm.dmgpop.txt_dmg.color = new Color(0.4f, 0.63f, 0f);

                    if (gm.om.tgl_crit_bubble.isOn)
                    {
                        gm.dmgpop.img_critical.SetActive(true);
                    }
                    else
                    {
                        gm.dmgpop.img_critical.SetActive(false);
                    }
                }

                if (gm.om.tgl_camera_shake.isOn)
                {
                    gm.camera_shake.shake = 0.3f;
                }

                gm.player.mob.m_shake.shake = 0.2f;

                // Time is added only while the boss timer is shown and still above zero, so an
                // expired timer is not revived. For example, 12 seconds left plus 3 becomes 15.
                if (gm.player.mob.txt_boss_time.gameObject.activeSelf && gm.player.mob.boss_time > 0)
                {
                    gm.player.mob.boss_time += active_skill_boss_time;
                }
            }
  
            // The animation and effects play in any non-stop state, even when no hit was landed.
            gm.melee_helper_mgr.ani_helper.SetTrigger("atk_1");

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
        helper.helper_mgr.txt_skill_info.text = string.Format(active_skill_info, data_active_skill_mult[helper.grade], active_skill_boss_time);
    }
}
