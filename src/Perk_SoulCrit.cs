/*
 * Implements the SoulCrit perk tree, which supplies checks and effects for soul attacks. Most
 * members are queries whose callers act on the result: random crit and soul strike rolls, a
 * counter that returns a perfect crit every N reads, and a charged-explosion test. Critical soul
 * hits build explosion charges, shown by swapping the blade sprite. Perk 5 can turn on skill 3 for
 * a limited time through a real-time countdown coroutine. Equipping and unequipping ask
 * GameManager to recompute soul attack crit chance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Perk_SoulCrit : PerkManager {

    public readonly int base_soul_crit_mult = 70;

    public readonly int explosion_amount = 200;
    public int explosion_num;
    public readonly int soulStrikeCritDmgAmount = 1000;
    public bool isInstantSoulrushActive;
    public float instnat_soulrush_time_cur;
    public float instnat_soulrush_time_base;

    public GameObject eff_perk_0_soulcrit;
    public GameObject eff_perk_4_skillcrit;
    public Animator anim_perk_3_skillCharge;
    public SpriteRenderer img_blade;
    public Sprite[] sprite_blade;
    public GameObject eff_blade_change;
    public GameObject eff_blade_slash;

    public int soul_attack_num_cur;

   

    IEnumerator cor_instant_soulrush_loop;

    public bool Is_soulcrit_dam_on
    {
        get
        {
            if (perkSuperMgr.IsPerkActive(EPerkType.SoulCrit, 0))
            {
                // Rolls an integer from 0 to 99 and succeeds when it is <= the crit chance, so a
                // chance of 30 succeeds for 31 outcomes.
                float crit_chance = GameManager.instance.soulatk_crit_chance;
                int r = Random.Range(0, 100);
                if (r <= crit_chance)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool Is_soulcrit_perfect_crit
    {
        get
        {
            if (perkSuperMgr.IsPerkActive(EPerkType.SoulCrit, 1))
            {
                // Reading this property has a side effect: every read advances the counter. Every
                // Nth read, with N taken from perk 1's amount, returns true and resets it.
                soul_attack_num_cur++;
                if (soul_attack_num_cur >= soul_attack_num_threshold)
                {
                    soul_attack_num_cur = 0;
                    return true;
                }
            }
            return false;
        }
    }

    public bool Is_explosion_charged
    {
        get
        {
            if(perkSuperMgr.IsPerkActive(EPerkType.SoulCrit, 3) && explosion_num >0)
            {
                return true;
            }
            return false;
        }
    }

    public override void Equip_Perk()
    {
        GameManager.instance.Count_SoulAtk_Crit_Chance();
        anim_perk_3_skillCharge.gameObject.SetActive(true);
    }

    public override void Off_Perk()
    {
        GameManager.instance.Count_SoulAtk_Crit_Chance();
        anim_perk_3_skillCharge.gameObject.SetActive(false);
        // Charges are dropped on unequip and the blade is redrawn at index 0.
        explosion_num = 0;
        Refresh_Perk_3_Blade();
    }

    public void Check_When_Soul_Crit()
    {
        if (perkSuperMgr.IsPerkActive(EPerkType.SoulCrit, 3))
        {
            // Charges grow by one per crit, up to perk 3's amount. The blade is redrawn only when
            // a charge is added.
            int threshold = perkSuperMgr.GetAmount<int>(EPerkType.SoulCrit, 3);
            if(explosion_num < threshold)
            {
                explosion_num++;
                Refresh_Perk_3_Blade();
            }
        }
    }

    int soul_attack_num_threshold
    {
        get
        {
            return perkSuperMgr.GetAmount<int>(EPerkType.SoulCrit, 1);
        }
    }

    public void Refresh_Perk_3_Blade()
    {
        img_blade.sortingOrder = 6;
        img_blade.transform.localScale = new Vector3(6, 6);
        // explosion_num indexes sprite_blade directly, so the array needs one entry for each
        // charge count from 0 up to the perk 3 amount. The change effect grows with the charges,
        // so 2 charges give scale 5.
        img_blade.sprite = sprite_blade[explosion_num];
        img_blade.color = Color.white;
        if(explosion_num > 0)
        {
            eff_blade_change.transform.localScale = new Vector3(3+explosion_num, 3+explosion_num, 1);
            eff_blade_change.SetActive(false);
            eff_blade_change.SetActive(true);
        }
        
    }

    public bool Is_Soul_Strike_Explosion
    {
        get{
            if(perkSuperMgr.IsPerkActive(EPerkType.SoulCrit, 4))
            {
                int crit_chance = perkSuperMgr.GetAmount<int>(EPerkType.SoulCrit, 4);
                // Rolls 1 to 100 against perk 4's amount, so an amount of 25 succeeds exactly 25%
                // of the time.
                int r = Random.Range(1, 101);
                if(r <= crit_chance)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool Is_Instant_Soulrush
    {
        get
        {
            // Allowed only while skill 3 is not already on.
            if (perkSuperMgr.IsPerkActive(EPerkType.SoulCrit, 5) && !GameManager.instance.buff_skill_mgr.skill[3].is_skill_on)
                return true;
            return false;
        }
    }

    public void Active_Instant_Soulrush()
    {

        instnat_soulrush_time_base = perkSuperMgr.GetAmount<float>(EPerkType.SoulCrit, 5);

        // The helper bonus extends the duration by half, so 4 seconds becomes 6.
        if (GameManager.instance.melee_helper_mgr.IsPerk1_On(5))
        {
            instnat_soulrush_time_base += instnat_soulrush_time_base * 0.5f;
        }

        // Each call restarts the countdown at full length and re-enables skill 3. Only one loop
        // runs, guarded by isInstantSoulrushActive.
        instnat_soulrush_time_cur = instnat_soulrush_time_base;
        GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.skill_soul_atk, true, instnat_soulrush_time_cur);
        GameManager.instance.buff_skill_mgr.skill[3].Enable_Behaviour();

        if (isInstantSoulrushActive == false)
        {

            cor_instant_soulrush_loop = Cor_Instant_Soulrush_Loop();
            StartCoroutine(cor_instant_soulrush_loop);
            isInstantSoulrushActive = true;
        }
    }

    IEnumerator Cor_Instant_Soulrush_Loop()
    {
        while (true)
        {
            // Counts down in 0.1 second real-time steps and updates the icon at each step.
            yield return new WaitForSecondsRealtime(0.1f);
            instnat_soulrush_time_cur -= 0.1f;
            GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.skill_soul_atk, true, instnat_soulrush_time_cur);

            if (instnat_soulrush_time_cur <= 0)
            {
                // Skill 3 is disabled and its icon hidden only if its is_skill_on flag is false at
                // expiry. The loop stops and the active flag clears either way.
                if (GameManager.instance.buff_skill_mgr.skill[3].is_skill_on == false)
                {
                    GameManager.instance.buff_skill_mgr.skill[3].Disable_Behaviour();
                    GameManager.instance.instant_stat_mgr.Refresh_InstantStat_Icon(EInstantStatType.skill_soul_atk, false, 0);
                }

                StopCoroutine(cor_instant_soulrush_loop);
                instnat_soulrush_time_cur = 0;
                isInstantSoulrushActive = false;
            }
        }
    }
}
