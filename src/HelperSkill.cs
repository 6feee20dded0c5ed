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
/// <summary>
/// Base for every helper skill: holds shared cooldown, sound, effect and info-panel logic, while
/// subclasses override the activation, timer and description hooks they need.
/// </summary>
public class HelperSkill : MonoBehaviour
{
    // 보유 영웅 고유 번호
    public helper_skill_type skill_type;

    // 스킬을 보유한 영웅
    public Helper helper;

    // 스킬을 사용할 때 나오는 이펙트
    public GameObject eff_skill;

    // 스킬을 사용할 때 나오는 사운드
    public AudioClip sound_skill;
    
    // 스킬 쿨타임 원본
    public float cooltime_origin;

    // 스킬 쿨타임
    public float cooltime;

    // 액티브 스킬 설명
    public string active_skill_info;

    // 글로벌 스킬 설명
    public string global_skill_info;

    // 퍼크 1 설명
    public string perk_1_info;

    // 퍼크 2 설명
    public string perk_2_info;

    // 스킬 사용 여부
    public bool skill_on;

    // 스킬 쿨타임 측정 코루틴
    public IEnumerator Cor_Current_Cool_Timer;

    // 스킬 글로벌 업그레이드 적용
    public virtual void Refresh_Global_Skill()
    {
        
    }

    // 스킬 5레벨 업그레이드 적용
    public virtual void Refresh_Grade_5_Skill()
    {
        
    }

    // 스킬 10레벨 업그레이드 적용
    public virtual void Refresh_Grade_10_Skill()
    {
        
    }
    
    // 액티브 스킬 사용
    public virtual void Do_Active_Skill()
    {
        
    }

    // 일시 정지 후 재개
    public virtual void Resume_Skill()
    {
        
    }

    // 쿨타임 측정 시작
    public virtual void Start_Cool_Timer()
    {
        
    }

    // 스킬 사용 중지
    public virtual void Stop_Skill()
    {
        
    }
    
    // 쿨다운 측정 리셋
    public void Reset_Cool_Timer(ref float cooltime_ref)
    {
        // Stops the running countdown first so two timers never tick the same cooltime at once.
        if (Cor_Current_Cool_Timer != null)
            StopCoroutine(Cor_Current_Cool_Timer);

        // Copies the value, so later ticks change this cooltime and never the helper's own
        // skill_cool.
        cooltime = cooltime_ref;
    }

    // 쿨다운 측정 재개
    public void Resume_Cool_Timer()
    {
        // Continues from whatever cooltime already holds instead of resetting it, so a paused
        // countdown picks up where it stopped.
        Cor_Current_Cool_Timer = Cor_Cool_Timer();
        StartCoroutine(Cor_Current_Cool_Timer);
    }

    // 스킬 사운드 재생
    public void Play_Skill_Sound()
    {
        if (sound_skill != null)
        {
            // Uses two audio sources so a new skill sound can overlap one that is still playing.
            if (!helper.helper_mgr.helper_audio[0].isPlaying)
            {
                helper.helper_mgr.helper_audio[0].clip = sound_skill;
                helper.helper_mgr.helper_audio[0].Play();
            }
            else if (!helper.helper_mgr.helper_audio[1].isPlaying)
            {
                helper.helper_mgr.helper_audio[1].clip = sound_skill;
                helper.helper_mgr.helper_audio[1].Play();
            }
            else
            {
                // When both sources are busy, source 0 is cut off and reused.
                helper.helper_mgr.helper_audio[0].clip = sound_skill;
                helper.helper_mgr.helper_audio[0].Play();
            }
        }
    }

    // 스킬 사운드 재생 V2
    public void Play_Skill_Sound_v2()
    {
        if (sound_skill != null)
        {
            // Single shared source: a new sound always replaces the one playing.
            helper.helper_mgr.skill_audio.clip = sound_skill;
            helper.helper_mgr.skill_audio.Play();
        }
    }
    
    // 스킬 쿨다운 측정 코루틴
    public IEnumerator Cor_Cool_Timer()
    {
        // The gauge shows the remaining fraction, for example 6 left of 10 gives 0.6; a skill_cool
        // of zero would divide by zero.
        helper.helper_mgr.gauge_skill_cool.fillAmount = cooltime / helper.skill_cool;

        // The wait scales with time_mult, so game speed changes stretch or shrink each one-second
        // tick.
        yield return new WaitForSeconds(1f * GameManager.instance.time_mult);
        // Ticks down in whole steps; a non-integer cooltime like 2.5 fires after three ticks, once
        // it reaches -0.5.
        cooltime--;

        if (cooltime > 0)
        {
            // Each tick starts a fresh coroutine and stores it, so Stop_Skill and Reset_Cool_Timer
            // can always stop the latest one.
            Cor_Current_Cool_Timer = Cor_Cool_Timer();
            StartCoroutine(Cor_Current_Cool_Timer);
        }
        else
            Do_Active_Skill();
    }

    // 스킬 이펙트 재생
    public void Play_Skill_Effect()
    {
        helper.helper_mgr.Play_Skill_Effect_Base();

        if (eff_skill != null)
        {
            // Turning it off and on again restarts the effect even if it is still active from the
            // last use.
            eff_skill.SetActive(false);
            eff_skill.SetActive(true);
        }

        // The name bubble is shown only on the main screen and when the player has turned it on.
        if (GameManager.instance.mm.obj_main_canvas.activeSelf && GameManager.instance.om.tglSkillBubble.isOn)
        {
            helper.helper_mgr.obj_chat_bubble.SetActive(true);
            helper.helper_mgr.txt_chat_bubble.text = string.Format("{0}!!", helper.helper_mgr.data_active_skill_name[helper.helper_mgr.current_helper_num]);
        }

        // Counted on every use, including for bubble-free or background casts.
        GameManager.instance.skill_mgr.AddSkillUseCount();
    }
    
    // 추가 피해 계산
    public virtual void Count_Extra_Dmg()
    {
        
    }

    // 추가 능력치 계산
    public virtual void Count_Extra_Stat()
    {
        
    }

    // 액티브 스킬 버튼 누를 때
    public virtual void Select_Skill_Active()
    {
        Move_Check_Mark(0);
        helper.helper_mgr.txt_skill_name.text = helper.helper_mgr.data_active_skill_name[helper.num];
        // skill_cool is placed in front of the label, so the panel reads the cooldown number
        // followed by the active-skill text.
        helper.helper_mgr.txt_skill_type.text = helper.skill_cool + helper.helper_mgr.str_active_skill + "\n" + helper.helper_mgr.str_active_skill_info;
        Refresh_active_Info();
    }

    // 글로벌 스킬 버튼 누를 때
    public virtual void Select_Skill_Global()
    {
        Move_Check_Mark(1);
        helper.helper_mgr.txt_skill_name.text = helper.helper_mgr.data_global_skill_name[helper.num];
        helper.helper_mgr.txt_skill_type.text = helper.helper_mgr.str_passive + "\n" + helper.helper_mgr.str_passive_info;
        Refresh_global_Info();
    }

    // 퍼크 1 버튼 누를 때
    public virtual void Select_Skill_Perk_1()
    {
        Move_Check_Mark(2);
        helper.helper_mgr.txt_skill_name.text = helper.helper_mgr.data_perk_1_name[helper.num];
        helper.helper_mgr.txt_skill_type.text = helper.helper_mgr.str_perk_1 + "\n" + helper.helper_mgr.str_perk_info;
        Refresh_Perk_1_Info();
    }

    // 퍼크 2 버튼 누를 때
    public virtual void Select_Skill_Perk_2()
    {
        Move_Check_Mark(3);
        helper.helper_mgr.txt_skill_name.text = helper.helper_mgr.data_perk_2_name[helper.num];
        helper.helper_mgr.txt_skill_type.text = helper.helper_mgr.str_perk_2 + "\n" + helper.helper_mgr.str_perk_info;
        Refresh_Perk_2_Info();
    }

    // 액티브 스킬 설명 변경
    public virtual void Refresh_active_Info()
    {
        
    }

    // 글로벌 스킬 설명 변경
    public virtual void Refresh_global_Info()
    {
        // global_skill_info must hold a {0} placeholder for the global skill value, or Format
        // throws.
        helper.helper_mgr.txt_skill_info.text = string.Format(global_skill_info, helper.global_skill);
    }

    // 퍼크 1 설명 변경
    public virtual void Refresh_Perk_1_Info()
    {
        // Format with no arguments only works if perk_1_info holds no placeholders; a literal
        // brace would throw.
        helper.helper_mgr.txt_skill_info.text = string.Format(perk_1_info);
    }

    // 퍼크 2 설명 변경
    public virtual void Refresh_Perk_2_Info()
    {
        helper.helper_mgr.txt_skill_info.text = string.Format(perk_2_info);
    }

    // 슬롯 이동
    public void Move_Check_Mark(int num)
    {
        // num indexes btn_skill: 0 active, 1 global, 2 perk 1, 3 perk 2, matching the Select_Skill
        // methods.
        helper.helper_mgr.obj_check_mark.transform.localPosition = helper.helper_mgr.btn_skill[num].transform.localPosition;
    }
}
