/*
 * Holds one pet's level, stat type and grade. Refresh adds the pet's level-based stat and attack
 * to the shared totals on gm.pm and sets the price of its next level. Select makes this pet the
 * current choice in gm.pm and redraws the pet UI. The totals only ever grow here, so they
 * accumulate across Refresh calls unless they are reset elsewhere.
 */
using UnityEngine;

public class Pet : MonoBehaviour
{
    public pet_element pe; // 어태커, 서포터, 트레져
    public pet_grade pg; // 노말, 레어
    /// <summary>
    /// Chooses which total on gm.pm gets the stat and which suffix is shown.
    /// </summary>
    public pet_stat_type pst;
    /// <summary>
    /// num indexes gm.ep.data_pet and becomes gm.pm.select_pet_num. A level of 0 adds nothing to
    /// the totals.
    /// </summary>
    public int num,
                lv;
    /// <summary>
    /// Value for the current level, taken from data_pet by Parse_Data.
    /// </summary>
    public float stat;
    public string pet_name, // 펫 이름.
                str_stat,
                str_tail,
                lv_savename;
    public int cost; // 펫 구매비용.
    public float pet_atk;

    public GameManager gm;

    /// <summary>
    /// Stores both the index and the instance, then redraws, so the UI sees the new choice.
    /// </summary>
    public void Select()
    {
        gm.pm.select_pet_num = num;
        gm.pm.select_pet = this;
        gm.pm.Refresh_Ui();
    }

    public void Refresh()
    {
        // Only levels above 0 add stats or attack.
        if (lv > 0)
        {
            Parse_Data();

            switch (pst)
            {
                case pet_stat_type.skill_soulstrike_dmg:
                    gm.pm.stat_skill_soulstrike_dmg += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.swordsmanship_dmg:
                    gm.pm.stat_swordsmanship_dmg += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.speed_potion_time:
                    gm.pm.stat_speed_potion_time += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.boss_time:
                    gm.pm.stat_boss_time += stat;
                    str_tail = gm.lm.sec;
                    break;
                case pet_stat_type.skill_timestop_runtime:
                    gm.pm.stat_skill_timestop_runtime += stat;
                    str_tail = gm.lm.sec;
                    break;
                case pet_stat_type.mob_hp_decrease:
                    gm.pm.stat_mob_hp_decrease += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.mob_skip:
                    gm.pm.stat_mob_skip += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.dash_atk:
                    gm.pm.stat_dash_atk += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.skill_slashcut_dmg:
                    gm.pm.stat_skill_slashcut_dmg += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.rebirth_swordsmanship_lv:
                    gm.pm.stat_rebirth_swordsmanship_lv += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.drop_soul_x10_chance:
                    gm.pm.stat_drop_soul_x10_chance += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.soulatk_gauge_charge:
                    gm.pm.stat_soulatk_gauge_charge += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.bigsword_dmg:
                    gm.pm.stat_bigsword_dmg += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.rebirth_stage:
                    gm.pm.stat_rebirth_stage += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.pet_strike_power:
                    gm.pm.stat_pet_strike_power += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.crit_chance:
                    gm.pm.stat_crit_chance += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.pet_strike_speed:
                    gm.pm.stat_pet_strike_speed += stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.pet_rp_mult:
                    // Only this total is truncated to an integer, so for example 2.7 adds 2.
                    gm.pm.stat_pet_rp_mult += (int)stat;
                    str_tail = "%";
                    break;
                case pet_stat_type.pet_stage_jump_chance:
                    gm.pm.stat_pet_stage_jump_chance += stat;
                    str_tail = "%";
                    break;
            }

            // Attack is 10 times 4 to the power of (lv - 1): level 1 gives 10, level 3 gives 160,
            // level 5 gives 2560.
            pet_atk = 10;
            for (int i = 1; i < lv; i++)
                pet_atk *= 4;

            gm.pm.stat_pet_atk += pet_atk;
        }

        // Below level 5 the next price is set: normal pets read data_normal_cost at the current
        // level, and rare pets cost 50 + 50 × lv, for example 150 at level 2. At level 5 cost
        // keeps its last value.
        if (lv < 5) {
            switch (pg)
            {
                case pet_grade.normal:
                    cost = gm.pm.data_normal_cost[lv];
                    break;
                case pet_grade.rare:
                    cost = 50 + (lv * 50);
                    break;
            }
        }
    }

    private void Parse_Data()
    {
        // Levels 1 to 5 read their grade column; any other level leaves stat unchanged.
        switch (lv)
        {
            case 1:
                stat = gm.ep.data_pet[num].pet_grade_1;
                break;
            case 2:
                stat = gm.ep.data_pet[num].pet_grade_2;
                break;
            case 3:
                stat = gm.ep.data_pet[num].pet_grade_3;
                break;
            case 4:
                stat = gm.ep.data_pet[num].pet_grade_4;
                break;
            case 5:
                stat = gm.ep.data_pet[num].pet_grade_5;
                break;
        }
    }

    /// <summary>
    /// Gives the same suffixes as Refresh without touching any totals, so the text can be set for
    /// pets of any level.
    /// </summary>
    public void Setting_Stat_Tail()
    {
        switch (pst)
        {
            case pet_stat_type.skill_soulstrike_dmg:
                str_tail = "%";
                break;
            case pet_stat_type.swordsmanship_dmg:
                str_tail = "%";
                break;
            case pet_stat_type.speed_potion_time:
                str_tail = "%";
                break;
            case pet_stat_type.boss_time:
                str_tail = gm.lm.sec;
                break;
            case pet_stat_type.skill_timestop_runtime:
                str_tail = gm.lm.sec;
                break;
            case pet_stat_type.mob_hp_decrease:
                str_tail = "%";
                break;
            case pet_stat_type.mob_skip:
                str_tail = "%";
                break;
            case pet_stat_type.dash_atk:
                str_tail = "%";
                break;
            case pet_stat_type.skill_slashcut_dmg:
                str_tail = "%";
                break;
            case pet_stat_type.rebirth_swordsmanship_lv:
                str_tail = "%";
                break;
            case pet_stat_type.drop_soul_x10_chance:
                str_tail = "%";
                break;
            case pet_stat_type.soulatk_gauge_charge:
                str_tail = "%";
                break;
            case pet_stat_type.bigsword_dmg:
                str_tail = "%";
                break;
            case pet_stat_type.rebirth_stage:
                str_tail = "%";
                break;
            case pet_stat_type.pet_strike_power:
                str_tail = "%";
                break;
            case pet_stat_type.crit_chance:
                str_tail = "%";
                break;
            case pet_stat_type.pet_strike_speed:
                str_tail = "%";
                break;
            case pet_stat_type.pet_rp_mult:
                str_tail = "%";
                break;
            case pet_stat_type.pet_stage_jump_chance:
                str_tail = "%";
                break;
        }
    }
}
