/*
 * Attack-multiplier buff skill: Do_Skill turns the flag on and recomputes attack power. A
 * coroutine then counts runtime down in real-time half seconds and reports it to the instant stat
 * display. At zero it clears the flag and starts the cooldown, which StopSkill also does when the
 * skill is ended early.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Keiwando.BigInteger;

public class Skill_AtkMult : Skill
{
    IEnumerator CorCurrentSkill;
    public override void Do_Skill()
    {
        // The flag must be set before Count_Attack_Power so the new attack value includes the
        // buff.
        gm.skill_buff_atkmult = true;
        gm.Count_Attack_Power();
        runtime = runtime_origin;
        gm.buff_skill_mgr.cooltime_current = cooltime_origin;
        CorCurrentSkill = Cor_Skill();
        StartCoroutine(CorCurrentSkill);
        gm.instant_stat_mgr.Add(EInstantStatType.skill_atk, runtime);
    }
    IEnumerator Cor_Skill()
    {
        while (true)
        {
            // Realtime waits keep the buff length independent of Time.timeScale.
            yield return new WaitForSecondsRealtime(0.5f);
            runtime-=0.5f;
            gm.instant_stat_mgr.Add(EInstantStatType.skill_atk, runtime);
            if (runtime <=0f)
            {
                gm.skill_buff_atkmult = false;
                gm.Count_Attack_Power();
                Do_CoolTimer();
                // The coroutine stops itself here; without this the loop would keep calling
                // Do_CoolTimer every half second.
                StopCoroutine(CorCurrentSkill);   
            }
        }
    }

    public override void Count_Run_Time()
    {
        // Sets the duration: 15 seconds when range helper 5 is active at grade 5 or above,
        // otherwise 10.
        runtime_origin = 10f;
        if (gm.range_helper_mgr.current_helper_num == 5 && gm.range_helper_mgr.helper[5].grade >= 5){
            runtime_origin = 15f;
        }
    }

    public override void StopSkill()
    {
        if (CorCurrentSkill != null)
        {
            StopCoroutine(CorCurrentSkill);
        }
        runtime = 0f;
        gm.instant_stat_mgr.Add(EInstantStatType.skill_atk, runtime);
        gm.skill_buff_atkmult = false;
        gm.Count_Attack_Power();
        Do_CoolTimer();
    }
}
