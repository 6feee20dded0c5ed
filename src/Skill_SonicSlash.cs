/*
 * Rapid multi-hit skill. Damage is computed once at cast. A coroutine then strikes every atkGap
 * seconds, scaled by gm.time_mult, playing a random crit sound and a slash effect each time. The
 * cooldown starts at cast, alongside the hits.
 */
using System.Collections;
using UnityEngine;
using Keiwando.BigInteger;

public class Skill_SonicSlash : Skill
{
    private IEnumerator Cor_Skill_Cur;
    private float atkGap = 0.02f;
    private BigInteger dmg = new BigInteger("0");

    public override void Do_Skill()
    {
        // Damage is fixed at cast, so stat changes during the burst do not affect it.
        CountDmg();

        Cor_Skill_Cur = Cor_Skill();
        StartCoroutine(Cor_Skill_Cur);
        Do_CoolTimer();
    }

    IEnumerator Cor_Skill()
    {
        while (true)
        {
            yield return new WaitForSeconds(atkGap * gm.time_mult);

            gm.Atk_Motion();

            int randomIndex = Random.Range(0, 3);
            gm.as_crit[randomIndex].clip = Resources.Load<AudioClip>("Sounds/Dead_" + randomIndex);
            gm.as_crit[randomIndex].Play();
            GameManager.instance.Draw_Damage(dmg, true, gm.clr_skill);

            DrawEffect();
            
            // skill_mgr.runtime drops by one per hit, so it works as a hit count. For example, 30
            // gives 30 hits.
            skill_mgr.runtime--;

            // The burst also ends as soon as the player starts moving, and touch_count is reset.
            if (skill_mgr.runtime <= 0 || gm.player.ps == player_state.move)
            {
                StopCoroutine(Cor_Skill_Cur);
                gm.dev_mgr.touch_count = 0;
            }
        }
    }

    private void CountDmg()
    {
        // Base damage is 2× crit damage plus 2× soul attack damage. Extra skill damage is added,
        // and the crusader perk adds a further bonus.
        dmg = gm.player_crit_dmg *2 + gm.soulatk_dmg *2;
        dmg += Count_Extra_Skill_Dmg(dmg);

        if (gm.melee_helper_mgr.IsPerk1_On(Helper_Class.crusader))
        {
            dmg += gm.nc.BigIntPercent(dmg, 10, 5);
        }
    }

    public override void Count_CoolTime()
    {
        cooltime_origin = cooltime;

        cooltime_origin = StatValidater.Instance.GetValidatedResult(StatType.Field_Sonic_Cool, cooltime_origin);
    }

    private void DrawEffect()
    {
        Eff_Slash slash = ObjectPoolManager.GetInstance().slash_pool.PopObject() as Eff_Slash;
        // Places the effect 2.5 units right of the player and at height -2, each randomly shifted
        // within ±0.5.
        slash.transform.position
            = new Vector3(
                Player.instace.transform.position.x + 2.5f + Random.Range(-0.5f, 0.5f),
                -2f + Random.Range(-0.5f, 0.5f)
                );
    }
}
