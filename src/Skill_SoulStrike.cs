/*
 * Soul attack strike. Damage is soul attack damage ×12 plus extra skill damage, raised by a stat,
 * a helper bonus, and an optional SoulCrit explosion bonus, then validated. Do_Skill may first
 * trigger an instant soul rush, then plays the motion, draws the damage in the soul attack color,
 * and starts the cooldown.
 */
using UnityEngine;

public class Skill_SoulStrike :  Skill
{
    public override Keiwando.BigInteger.BigInteger SkillDmg()
    {
        // Base damage is 12× soul attack damage. Extra skill damage is worked out from this base.
        var damage = gm.soulatk_dmg * 12;
        damage += Count_Extra_Skill_Dmg(damage);

        if (gm.pm.stat_skill_soulstrike_dmg > 0)
        {
            gm.nc.Percent_Counter(damage, 10, (int)gm.pm.stat_skill_soulstrike_dmg / 10);
            damage += gm.nc.percent_answer;
        }
        if (gm.melee_helper_mgr.current_helper_num == 6
            && gm.melee_helper_mgr.helper[6].grade >= 5)
        {
            gm.nc.Percent_Counter(damage, 10, 5);
            damage += gm.nc.percent_answer;
        }
 
        // The explosion bonus needs the SoulCrit perk at index 4 and Is_Soul_Strike_Explosion. It
        // also plays its effect and sound.
        if (gm.perkSuperMgr.IsPerkActive(EPerkType.SoulCrit, 4) 
            && gm.perkSuperMgr.perk_soulcrit.Is_Soul_Strike_Explosion)
        {
            gm.nc.Percent_Counter(damage, 10, gm.perkSuperMgr.perk_soulcrit.soulStrikeCritDmgAmount / 10);
            damage += gm.nc.percent_answer;

            // Turning the effect off and then on restarts it even if it is still active from an
            // earlier strike.
            gm.perkSuperMgr.perk_soulcrit.eff_perk_4_skillcrit.SetActive(false);
            gm.perkSuperMgr.perk_soulcrit.eff_perk_4_skillcrit.SetActive(true);
            // Placed at a fixed offset from the player.
            gm.perkSuperMgr.perk_soulcrit.eff_perk_4_skillcrit.transform.position 
                = Player.instace.transform.position + new Vector3(2.81f, -1.16f);

            gm.Play_SoundEff("perk_4_4");
        }

        damage = StatValidater.Instance.GetValidatedResult(StatType.Field_Soulstrike_Dmg, damage);

        return damage;
    }

    public override void Do_Skill()
    {
        // The instant soul rush runs before the damage is computed and drawn.
        if (gm.perkSuperMgr.perk_soulcrit.Is_Instant_Soulrush)
        {
            gm.perkSuperMgr.perk_soulcrit.Active_Instant_Soulrush();
        }

        AttackMotion.PlayAttackMotion("Attack_0");
        
        gm.Atk_Motion_0();
        gm.Draw_Damage(SkillDmg(), false, gm.clr_soulatk);
        Do_CoolTimer();
    }

    public override void Count_CoolTime()
    {
        cooltime_origin = cooltime;

        if (gm.range_helper_mgr.IsPerk1_On(2))
        {
            // Example: with range helper 2's perk on, a cooltime of 20 becomes 10 before
            // validation.
            cooltime_origin -= cooltime * 0.5f;
        }

        cooltime_origin = StatValidater.Instance.GetValidatedResult(StatType.Field_Soulstrike_Cool, cooltime_origin);
    }
}
