/*
 * Delayed heavy strike. Do_Skill sets the player idle, plays the motion and DuelBlade effects, and
 * starts a coroutine. The coroutine waits runtime_origin, which Start fixes at 0.7, scaled by
 * gm.time_mult. If the player was not stopped meanwhile, the strike returns them to battle,
 * subtracts the damage straight from the mob's hp, and shows a popup. The cooldown starts in
 * either case.
 */
using Keiwando.BigInteger;
using System.Collections;
using UnityEngine;

public class Skill_SlashCut :  Skill
{
    void Start()
    {
        runtime_origin = 0.7f;
    }

    public override void Do_Skill()
    {
        // The player stays idle during the wind-up. Only the coroutine sets battle again.
        gm.player.ps = player_state.idle;
        AttackMotion.PlayAttackMotion("Attack_3");
        gm.Atk_Motion_3();
        gm.perkSuperMgr.perk_DuelBlade.PlaySlashCutEffect();
        StartCoroutine(Cor_Skill());
    }

    IEnumerator Cor_Skill()
    {
        yield return new WaitForSeconds(runtime_origin * gm.time_mult);

        // If the player was stopped during the wait, damage and effects are skipped, but the
        // cooldown still starts below.
        if (Player.instace.ps != player_state.stop)
        {
            Player.instace.mob.m_shake.shake = 0.2f;
            gm.player.ps = player_state.battle;
            // Base damage is 20× crit damage plus 20× soul attack damage.
            var damage = gm.player_crit_dmg * 20  + gm.soulatk_dmg * 20;

            damage += Count_Extra_Skill_Dmg(damage);

            // The level of job item 5 selects the data_job row whose job_str_5, divided by 10,
            // feeds the bonus.
            if (gm.jobkind_str.item[5].lv > 0)
            {
                gm.nc.Percent_Counter(damage, 10, gm.ep.data_job[gm.jobkind_str.item[5].lv].job_str_5 / 10);
                damage += gm.nc.percent_answer;
            }

            if (gm.pm.stat_skill_slashcut_dmg > 0)
            {
                gm.nc.Percent_Counter(damage, 10, (int)gm.pm.stat_skill_slashcut_dmg / 10);
                damage += gm.nc.percent_answer;
            }
            if (gm.melee_helper_mgr.current_helper_num == 6
                && gm.melee_helper_mgr.helper[6].grade >= 5)
            {
                gm.nc.Percent_Counter(damage, 10, 5);
                damage += gm.nc.percent_answer;
            }

            // The DuelBlade bonus needs the perk at index 0 and a stack above 0. CountPerk5 runs
            // only when the bonus applied.
            if (gm.perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 0))
            {
                if (gm.perkSuperMgr.perk_DuelBlade.stack_cur > 0)
                {
                    damage += gm.nc.BigIntPercent(damage, 10, gm.perkSuperMgr.perk_DuelBlade.slashCutMult / 10);
                    gm.perkSuperMgr.perk_DuelBlade.CountPerk5();
                }
            }

            damage = StatValidater.Instance.GetValidatedResult(StatType.Field_Slashcut_Dmg, damage);
            
            // hp is reduced directly instead of through Draw_Damage, so the damage popup is built
            // by hand below.
            gm.player.mob.hp -= damage;
            // The popup appears only while the main canvas is visible and the damage info toggle
            // is on.
            if (gm.mm.obj_main_canvas.activeSelf && gm.om.tgl_dmg_info.isOn)
            {
                Eff_DmgPop dp = ObjectPoolManager.GetInstance().dmgpop_pool.PopObject() as Eff_DmgPop;
                dp.txt_dmg.text = $"{ damage}";
                gm.nc.Changer(null, damage, dp.txt_dmg);
                dp.txt_dmg.color = new Color(0f, 0.47f, 0.80f);
            }
            
            gm.Play_SoundEff("Dead_0");
            gm.perkSuperMgr.perk_DuelBlade.PlayAfterSlashCutEffect();
        }

        Do_CoolTimer();
    }

    public override void Count_CoolTime()
    {
        cooltime_origin = cooltime;

        if (gm.perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 3))
        {
            // The perk amount is a percent. Example: an amount of 20 turns a cooltime of 30 into
            // 24.
            cooltime_origin -= cooltime * (gm.perkSuperMgr.GetAmount<float>(EPerkType.DuelBlade, 3) / 100f);
        }

        cooltime_origin = StatValidater.Instance.GetValidatedResult(StatType.Field_Slashcut_Cool, cooltime_origin);
    }
}
