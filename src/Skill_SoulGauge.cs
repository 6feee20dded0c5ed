/*
 * Timed soul buff. Enable_Behaviour sets skill_buff_soulgauge, fills the soul attack percent to
 * 100, and recolors the sword line. A half-second coroutine counts runtime down, and at zero
 * Disable_Behaviour undoes it and the cooldown starts. The duration is 10 s, or 15 s while helper
 * 5 at grade 5 or higher is selected, then validated.
 */
using System.Collections;
using UnityEngine;

public class Skill_SoulGauge :  Skill
{
    public override void Enable_Behaviour()
    {
        gm.skill_buff_soulgauge = true;
        // The soul attack percent is set to full once, when the buff turns on.
        SoulAttack.instace.percent_current = 100f;

        // Soul attack crit chance is recounted only with the SoulCrit perk at index 2, both here
        // and on disable, because the flag has just changed.
        if (gm.perkSuperMgr.IsPerkActive(EPerkType.SoulCrit, 2))
        {
            gm.Count_SoulAtk_Crit_Chance();
        }

        gm.ChangeSwordLineColor(gm.clr_soulatk);
    }

    public override void Disable_Behaviour()
    {
        gm.skill_buff_soulgauge = false;
        if (gm.perkSuperMgr.IsPerkActive(EPerkType.SoulCrit, 2))
        {
            gm.Count_SoulAtk_Crit_Chance();
        }

        gm.ChangeSwordLineColor(Color.white);
    }

    IEnumerator cor_current_skill;

    public override void Do_Skill()
    {
        // is_skill_on stays true for the whole duration.
        is_skill_on = true;
        Enable_Behaviour();
        runtime = runtime_origin;
        // When the buff begins, the buff manager's cooldown is set to this skill's full
        // cooltime_origin.
        gm.buff_skill_mgr.cooltime_current = cooltime_origin;
        cor_current_skill = Cor_Skill();
        StartCoroutine(cor_current_skill);
        gm.instant_stat_mgr.Add(EInstantStatType.skill_soul_atk, runtime);
    }

    IEnumerator Cor_Skill()
    {
        while (true)
        {
            // This wait is scaled by gm.time_mult.
            yield return new WaitForSeconds(0.5f * gm.time_mult);
            runtime -= 0.5f;
            gm.instant_stat_mgr.Add(EInstantStatType.skill_soul_atk, runtime);
            if (runtime <= 0)
            {
                is_skill_on = false;
                Disable_Behaviour();
                Do_CoolTimer();
                StopCoroutine(cor_current_skill);
            }
        }
    }

    public override void Count_Run_Time()
    {
        // Resets to 10 on every call, so the helper bonus replaces the base and never stacks.
        runtime_origin = 10;

        if (gm.melee_helper_mgr.current_helper_num == 5
            && gm.melee_helper_mgr.helper[5].grade >= 5)
        {
            runtime_origin = 15;
        }

        runtime_origin = StatValidater.Instance.GetValidatedResult(StatType.Field_Buff_Rush_Time, runtime_origin);
    }

    /// <summary>
    /// Ending early stops the coroutine, zeros runtime, disables the buff, and starts the cooldown.
    /// </summary>
    public override void StopSkill()
    {
        if (cor_current_skill != null) StopCoroutine(cor_current_skill);
        runtime = 0;
        gm.instant_stat_mgr.Add(EInstantStatType.skill_crit, runtime);
        is_skill_on = false;
        Disable_Behaviour();
        Do_CoolTimer();
    }

    public override void Count_CoolTime()
    {
        cooltime_origin = cooltime;

        cooltime_origin = StatValidater.Instance.GetValidatedResult(StatType.Field_Buff_Rush_Cool, cooltime_origin);
    }
}
