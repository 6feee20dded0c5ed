/*
 * Auto-attack buff skill: Do_Skill starts two coroutines, one that clicks 12 times per scaled
 * second and one that counts runtime down each real second. When runtime reaches zero, the
 * counting coroutine stops the clicker, starts the cooldown and stops itself; StopSkill does the
 * same when the skill is ended early.
 */
using System.Collections;
using UnityEngine;
using Keiwando.BigInteger;

public class Skill_AutoAtk : Skill
{
    float gap;
    float hit;
    IEnumerator CorCurrentSkill;
    IEnumerator Now_Cor_Atk;
    public override void Do_Skill()
    {
        hit = 12f;
        // 12 hits give a gap of about 0.083 seconds, further scaled by time_mult in Cor_Atk.
        gap = 1f / hit;
        Now_Cor_Atk = Cor_Atk();
        StartCoroutine(Now_Cor_Atk);
        runtime = runtime_origin;
        gm.buff_skill_mgr.cooltime_current = cooltime_origin;
        CorCurrentSkill = Cor_Skill();
        StartCoroutine(CorCurrentSkill);
        gm.instant_stat_mgr.Add(EInstantStatType.skill_auto_atk, runtime);
    }

    IEnumerator Cor_Skill()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(1f);
            // runtime drops one whole unit per real second, so a fractional runtime_origin ends on
            // the next whole second.
            runtime--;
            gm.instant_stat_mgr.Add(EInstantStatType.skill_auto_atk, runtime);
            if (runtime <= 0f)
            {
                StopCoroutine(Now_Cor_Atk);
                Do_CoolTimer();
                StopCoroutine(CorCurrentSkill);
            }
        }
    }
    /// <summary>
    /// Each step clicks only while the auto-attack toggle is on, then waits and starts the next
    /// step. Now_Cor_Atk always holds the running step so that StopCoroutine can end the chain.
    /// </summary>
    IEnumerator Cor_Atk()
    {
        if (gm.tgl_auto_atk.isOn)
        {
            gm.OneClick();
            // Each automatic click also reduces the developer touch counter by one.
            gm.dev_mgr.touch_count--;
        }
        yield return new WaitForSeconds(gap * gm.time_mult);
        Now_Cor_Atk = Cor_Atk();
        StartCoroutine(Now_Cor_Atk);
    }

    public override void StopSkill()
    {
        if (CorCurrentSkill != null)
        {
            StopCoroutine(CorCurrentSkill);
        }
        runtime = 0f;
        gm.instant_stat_mgr.Add(EInstantStatType.skill_auto_atk, runtime);
        StopCoroutine(Now_Cor_Atk);
        Do_CoolTimer();
    }
}
