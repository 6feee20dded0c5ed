/*
 * Timed crit buff. It turns on perfect_crit and recomputes crit chance. A realtime half-second
 * coroutine counts runtime down and updates the instant stat display, and at zero it reverts the
 * buff and starts the cooldown.
 */
using UnityEngine;
using System.Collections;

public class Skill_CritChance :  Skill
{
    IEnumerator CorCurrentSkill;

    public override void Do_Skill()
    {
        gm.perfect_crit = true;
        gm.Count_Critical_Chance();
        runtime = runtime_origin;
        // When the buff begins, the buff manager's cooldown is set to this skill's full
        // cooltime_origin.
        gm.buff_skill_mgr.cooltime_current = cooltime_origin;
        CorCurrentSkill = Cor_Skill();
        StartCoroutine(CorCurrentSkill);
        gm.instant_stat_mgr.Add(EInstantStatType.skill_crit, runtime);
    }

    IEnumerator Cor_Skill()
    {
        while (true)
        {
            // Waits in unscaled real time, so gm.time_mult does not affect the buff's length.
            yield return new WaitForSecondsRealtime(0.5f);
            runtime -= 0.5f;
            gm.instant_stat_mgr.Add(EInstantStatType.skill_crit, runtime);

            if (runtime <= 0)
            {
                gm.perfect_crit = false;
                gm.Count_Critical_Chance();
                Do_CoolTimer();
                StopCoroutine(CorCurrentSkill);
            }
        }
    }

    /// <summary>
    /// Ending early applies the same revert as a natural end, and also hides the stat icon.
    /// </summary>
    public override void StopSkill()
    {
        if (CorCurrentSkill != null) StopCoroutine(CorCurrentSkill);
        runtime = 0;
        gm.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.skill_crit, false, 0);

        gm.perfect_crit = false;
        gm.Count_Critical_Chance();
        Do_CoolTimer();
    }
}
