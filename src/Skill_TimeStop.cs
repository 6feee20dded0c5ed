/*
 * Boss time stop. The run time is runtime_origin plus a stat, then validated, and it sets the
 * on-screen timer. The boss timer pauses only when the mob is a boss whose timer text is visible,
 * and resumes after the scaled run time. Otherwise only the cooldown starts.
 */
using System.Collections;
using UnityEngine;

public class Skill_TimeStop : Skill
{
    public ObjectTimer img_timer;

    public override void Do_Skill()
    {
        runtime = runtime_origin;

        if (gm.pm.stat_skill_timestop_runtime > 0)
        {
            // The stat adds seconds on top of runtime_origin. Example: 5 plus 2 gives 7 before
            // validation.
            runtime += gm.pm.stat_skill_timestop_runtime;
        }

        runtime = StatValidater.Instance.GetValidatedResult(StatType.Field_Timestop_Runtime, runtime);

        // The timer display is set to the same run time, even when no pause follows.
        img_timer.off_time = runtime;

        // A non-boss mob, or a boss whose timer is hidden, gets no pause, only the cooldown.
        if (gm.player.mob.is_boss)
        {
            if (gm.player.mob.txt_boss_time.gameObject.activeSelf)
            {
                StartCoroutine(Cor_Skill());
            }
            else
            {
                Do_CoolTimer();
            }
        }
        else
        {
            Do_CoolTimer();
        }
    }

    IEnumerator Cor_Skill()
    {
        gm.player.mob.Pause_Boss_Timer();
        // The wait is scaled by gm.time_mult. The cooldown starts only after the boss timer
        // resumes.
        yield return new WaitForSeconds(runtime * gm.time_mult);
        gm.player.mob.Resume_Boss_Timer();
        Do_CoolTimer();
    }

    public override void Count_CoolTime()
    {
        cooltime_origin = cooltime;

        if (gm.range_helper_mgr.current_helper_num == 4
            && gm.range_helper_mgr.helper[4].grade >= 5)
        {
            // Example: a cooltime of 20 becomes 15 while range helper 4 at grade 5 or higher is
            // selected.
            cooltime_origin -= cooltime * 0.25f;
        }

        cooltime_origin = StatValidater.Instance.GetValidatedResult(StatType.Field_Timestop_Cool, cooltime_origin);
    }
}
