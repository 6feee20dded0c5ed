/*
 * Timed soul-drop buff. It sets skill_buff_soulmult and recounts the soul drop. A realtime
 * half-second coroutine counts runtime down and updates the instant stat display, and at zero it
 * reverts the buff and starts the cooldown.
 */
using UnityEngine;
using System.Collections;

public class Skill_SoulMult :  Skill
{
    IEnumerator CorCurrentSkill;

    public override void Do_Skill()
    {
        gm.skill_buff_soulmult = true;
        // The drop rate is recounted right after the flag flips, here and when the buff ends.
        gm.Count_Drop_Soul();
        runtime = runtime_origin;
        gm.buff_skill_mgr.cooltime_current = cooltime_origin;
        CorCurrentSkill = Cor_Skill();
        StartCoroutine(CorCurrentSkill);
        gm.instant_stat_mgr.Add(EInstantStatType.skill_drop_soul, runtime);
    }

    IEnumerator Cor_Skill()
    {
        while (true)
        {
            // Waits in unscaled real time, unaffected by gm.time_mult.
            yield return new WaitForSecondsRealtime(0.5f);
            runtime -= 0.5f;
            gm.instant_stat_mgr.Add(EInstantStatType.skill_drop_soul, runtime);

            if (runtime <= 0)
            {
                gm.skill_buff_soulmult = false;
                gm.Count_Drop_Soul();
                Do_CoolTimer();
                StopCoroutine(CorCurrentSkill);
            }
        }
    }

    /// <summary>
    /// Ending early stops the coroutine, clears the flag, recounts the drop, and starts the
    /// cooldown.
    /// </summary>
    public override void StopSkill()
    {
        if (CorCurrentSkill != null) StopCoroutine(CorCurrentSkill);
        runtime = 0;
        gm.instant_stat_mgr.Add(EInstantStatType.skill_crit, runtime);

        gm.skill_buff_soulmult = false;
        gm.Count_Drop_Soul();
        Do_CoolTimer();
    }
}
