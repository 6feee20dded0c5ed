/*
 * Deals one randomly sized hit per cooldown cycle and keeps that cycle running. Do_Active_Skill
 * rolls a value between the grade's bounds and turns it into damage from helper_crit_dmg through
 * gm.nc.Percent_Counter. It subtracts that damage from the current mob's hp and shows a pooled
 * popup and shakes. It then calls Start_Cool_Timer, which restarts the base Cor_Cool_Timer. That
 * countdown ticks once per scaled second and calls Do_Active_Skill again when it reaches zero. The
 * global and grade-10 refreshes only ask other objects to recount their values.
 */
using UnityEngine;
using System;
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
public class HelperSkill_Melee_1 : HelperSkill
{
    // 영웅 액티브 스킬 최소 피해
    public int[] data_min_dmg;

    // 영웅 액티브 스킬 최대 피해
    public int[] data_max_dmg;

    // 영웅 퍼크 1 능력치 증가
    public readonly float PERK_1_STAT = 30;
    
    // 스킬 글로벌 업그레이드 적용
    public override void Refresh_Global_Skill()
    {
        GameManager gm = GameManager.instance;

        gm.st_swordsmanship.Refresh();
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

        // In the stop state the hit, animation, effect and sound are all skipped, but the cooldown
        // still restarts below. In any other non-battle state everything except the hit plays.
        if (gm.player.ps != player_state.stop)
        {
            if (gm.player.ps == player_state.battle)
            {
                BigInteger dmg = new BigInteger("0");

                // The integer Random.Range excludes its upper bound, so min 100 and max 150 roll
                // 100 to 149. Both arrays need an entry for every grade the helper can reach.
                int rand = UnityEngine.Random.Range(data_min_dmg[helper.grade], data_max_dmg[helper.grade]);

                gm.nc.Percent_Counter(helper.helper_crit_dmg, 1, rand);
                dmg = gm.nc.percent_answer;

                gm.player.mob.hp -= dmg;

                // The popup is taken from the pool only when the main canvas is visible and the
                // damage toggle is on. The critical mark follows its own toggle.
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
            }

            gm.melee_helper_mgr.ani_helper.SetTrigger("atk_" + 3);

            Play_Skill_Effect();
            Play_Skill_Sound();
        }

        // This runs in every state, including stop, so the activate-and-countdown loop never ends
        // on its own.
        Start_Cool_Timer();
    }

    // 쿨타임 측정 시작
    public override void Start_Cool_Timer()
    {
        // Reset_Cool_Timer stops any running countdown first, so only one Cor_Cool_Timer chain
        // decrements cooltime at a time.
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
        helper.helper_mgr.txt_skill_info.text = string.Format(active_skill_info, data_min_dmg[helper.grade], data_max_dmg[helper.grade]);
    }

    // 글로벌 스킬 설명 변경
    public override void Refresh_global_Info()
    {
        helper.helper_mgr.txt_skill_info.text = string.Format(global_skill_info, helper.global_skill);
    }

    // 퍼크 1 설명 변경
    public override void Refresh_Perk_1_Info()
    {
        helper.helper_mgr.txt_skill_info.text = string.Format(perk_1_info);
    }

    // 퍼크 2 설명 변경
    public override void Refresh_Perk_2_Info()
    {
        helper.helper_mgr.txt_skill_info.text = string.Format(perk_2_info);
    }
}
