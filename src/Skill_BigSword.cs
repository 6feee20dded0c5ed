/*
 * Big sword deal skill. Damage is player crit damage ×12 plus extra skill damage, raised by a stat
 * and by helper bonuses, then validated. Firing plays the motion and sound, draws the damage, and
 * starts the cooldown. The cooldown is halved while helper 2 at grade 5 or higher is selected.
 */
using UnityEngine;

public class Skill_BigSword :  Skill
{
    public override Keiwando.BigInteger.BigInteger SkillDmg()
    {
        var damage = gm.player_crit_dmg * 12;
        // Extra skill damage is worked out from the base value, before any bonus.
        damage += Count_Extra_Skill_Dmg(damage);

        if (gm.pm.stat_bigsword_dmg > 0)
        {
            // The stat is cast to int and divided by 10 before it is passed. The counter's
            // percent_answer is then added.
            gm.nc.Percent_Counter(damage, 10, (int)gm.pm.stat_bigsword_dmg / 10);
            damage += gm.nc.percent_answer;
        }
        // Each helper bonus applies only while that helper is selected at grade 5 or higher. Each
        // one works on the damage already raised, so the bonuses compound.
        if (gm.melee_helper_mgr.current_helper_num == 4
            && gm.melee_helper_mgr.helper[4].grade >= 5)
        {
            gm.nc.Percent_Counter(damage, 10, 10);
            damage += gm.nc.percent_answer;
        }
        if (gm.melee_helper_mgr.current_helper_num == 6
            && gm.melee_helper_mgr.helper[6].grade >= 5)
        {
            gm.nc.Percent_Counter(damage, 10, 5);
            damage += gm.nc.percent_answer;
        }

        damage = StatValidater.Instance.GetValidatedResult(StatType.Field_Bigsword_Dmg, damage);

        return damage;
    }

    public override void Do_Skill()
    {
        AttackMotion.PlayAttackMotion("Attack_1");
        
        gm.Atk_Motion_1();
        gm.Play_SoundEff("bigsword");
        gm.Draw_Damage(SkillDmg(), false, gm.clr_skill);
        Do_CoolTimer();
    }

    public override void Count_CoolTime()
    {
        cooltime_origin = cooltime;

        if (gm.melee_helper_mgr.current_helper_num == 2 
            && gm.melee_helper_mgr.helper[2].grade >= 5)
        {
            // Example: a cooltime of 20 becomes 10 before validation.
            cooltime_origin -= cooltime * 0.5f;
        }

        // Logs the cooldown before and after validation.
        Debug.Log($" a/ {cooltime_origin}");
        cooltime_origin = StatValidater.Instance.GetValidatedResult(StatType.Field_Bigsword_Cool, cooltime_origin);
        Debug.Log($" b/ {cooltime_origin}");
    }
}
