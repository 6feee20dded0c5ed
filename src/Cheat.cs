/*
 * A developer cheat panel: each public method is a button handler that edits game state reached
 * through the GameManager singleton cached in Awake. Persistent values are usually written to
 * PlayerPrefs as well, then the owning manager's Refresh or Load method, or GameManager.GoToMain,
 * is called so the change takes effect. Several handlers flip a bool field and act on its new
 * value. Two handlers cycle a step size through 1, 10, 100 and 1000, which a matching action then
 * applies. Auto-play runs as a coroutine that restarts itself and is stopped through its stored
 * enumerator. The preset profiles write many PlayerPrefs keys and then return to main.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Cheat : MonoBehaviour
{
    /// <summary>
    /// Not read by any method here; Change_Dash_Logic flips new_logic, not this field.
    /// </summary>
    public bool newLogic;

    /// <summary>
    /// Root of the whole cheat UI, shown and hidden by Open_Window; win_cheat and win_log are its
    /// two panels and are kept mutually exclusive by Open_Cheat and Open_Log.
    /// </summary>
    public GameObject obj_cheat_ui;
    public GameObject btn_cheat;
    public GameObject win_cheat;
    public GameObject win_log;
    public Text txt_auto_atk_gap;
    private GameManager gm;
    public bool isDebugLogOn;

    public Text txt_swordsmanship_lv;

    /// <summary>
    /// Backing field for kill_count; Start_Dash_Time_Test resets it to zero at the start of a timed
    /// run.
    /// </summary>
    public int _kill_count;
    /// <summary>
    /// Running total that CountHelperDmg resets to zero; it is a BigInteger because damage values
    /// can exceed the range of built-in numeric types.
    /// </summary>
    public BigInteger totalHelperDmg;
    public bool new_data;
    public ParticleSystem eff_origin;
    public ParticleSystem eff_clone;
    public bool new_logic;

    public List<Dialog_Character> current_dialog = new List<Dialog_Character>();

    /// <summary>
    /// Caches GameManager.instance, so that singleton must already be assigned when this Awake
    /// runs; every handler below goes through gm. It also sets both step sizes to 1, the first
    /// value of their cycles.
    /// </summary>
    private void Awake()
    {
        gm = GameManager.instance;
        stage_jump_amount = 1;
        swordsmanship_amount = 1;
        totalHelperDmg = new BigInteger("0");
    }

    private void OnEnable()
    {
        btn_cheat.SetActive(true);
    }

    public void FlexibleCheat()
    {
        // Builds "1" followed by 410 zeros, a 411-character string, and logs its length and its
        // text.
        string test = new string('0', 410);
        string test2 = "1";
        string testResult = test2 + test;
        Debug.Log(testResult.Length);
        Debug.Log(testResult);
    }

    public void FlexibleCheat2()
    {
    }

    public int kill_count
    {
        set
        {
            this._kill_count = value;
        }

        get
        {
            return this._kill_count;
        }
    }

    public void CountHelperDmg()
    {
        // The total is reset before the ranged helper's skill cooldown is cleared and the
        // 20-second real-time wait starts, so the measurement begins at zero.
        totalHelperDmg = new BigInteger("0");
        gm.range_helper_mgr.current_helper.skill.cooltime = 0;
        StartCoroutine(CorHelperDmgTimer());
    }

    IEnumerator CorHelperDmgTimer()
    {
        // WaitForSecondsRealtime ignores Time.timeScale, so the 20 seconds hold even while
        // Time_x10 has the game running at ten times speed.
        yield return new WaitForSecondsRealtime(20f);
    }

    public void Stop_Player()
    {

    }

    public void ClearStage()
    {
        // Zeroes both the highest and the current stage keys before GoToMain, so the main scene
        // starts from the cleared values.
        PlayerPrefs.SetInt(gm.sm.highestStage_savename, 0);
        PlayerPrefs.SetInt(gm.sm.currentStage_savename, 0);

        gm.GoToMain();
    }

    /// <summary>
    /// Returns true only for a strictly positive level; 0 and negative levels give false.
    /// </summary>
    public bool is_perk_active(int lv)
    {
        if(lv > 0)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Relic type that Make_Magic_Stone writes into the first empty slot.
    /// </summary>
    int _ms_num;

    public int ms_num
    {
        get
        {
            return _ms_num;
        }

        set
        {
            _ms_num = value;
        }
    }

    public void Reset_Food()
    {
        // Clears every food buff timer in memory only; nothing is written to PlayerPrefs here.
        for (int i = 0; i < gm.food_mgr.food.Length; i++)
        {
            gm.food_mgr.food[i].buff_time = 0;
        }

        int ggg = 0;
        int fff = 0;

        for (int i=0; i<1000; i++)
        {
            if(Random.Range(0, 100) < 5)
            {
                fff += 1;

            }
            else
            {
                ggg += 1;
            }
        }
    }

    public void Start_Dash_Time_Test()
    {
        // Turns on looping spawns and zeroes the kill counter before the timed run begins.
        gm.sm.spawn_loop = true;
        kill_count = 0;

        // Killer toggles, so it is called only when it is off; this guarantees killer mode is on
        // during the run instead of flipping it off.
        if(is_killer == false)
        {
            Killer();
        }

        // Starts the timer last, after spawning and killer mode are already set.
        gm.sm.Start_Dev_Time();
    }

    public void Change_Dash_Logic()
    {
        bool test = true;
        bool testok = new_logic;
        // Flips new_logic: false becomes true and true becomes false.
        switch (testok)
        {
            case false:
                new_logic = true;
                break;

            case true:
                if(testok == test)
                {
                    new_logic = false;
                }
                break;
        }

        // Appends the new value on its own line of the on-screen debug text instead of replacing
        // earlier lines.
        gm.dev_mgr.txt_debug.text = gm.dev_mgr.txt_debug.text + "\n NEW LOGIC: " + new_logic;

    }

    public void Chance_Dash_Speed()
    {
        // Cycles the dash speed of helper index 3 through 50, 60 … 100: below 100 it adds 10, so
        // 90 becomes 100, and at 100 or above it drops back to 50.
        if (gm.melee_helper_mgr.helper[3].skill.GetComponent<HelperSkill_Melee_3>().data_dash_speed < 100)
        {
            gm.melee_helper_mgr.helper[3].skill.GetComponent<HelperSkill_Melee_3>().data_dash_speed += 10;
        }
        else
        {
            gm.melee_helper_mgr.helper[3].skill.GetComponent<HelperSkill_Melee_3>().data_dash_speed = 50;
        }

        gm.dev_mgr.txt_debug.text = gm.dev_mgr.txt_debug.text + "\n 케이 대쉬 속도: " + gm.melee_helper_mgr.helper[3].skill.GetComponent<HelperSkill_Melee_3>().data_dash_speed;

        // Recomputes derived dash values after the speed change; the debug line above records the
        // new raw speed.
        gm.Count_Dash_Speed();
    }

    public void Reset_Swordsmanhsip()
    {
        // Level 1 is written to memory and PlayerPrefs, then Refresh is called so the UI and stats
        // follow.
        gm.st_swordsmanship.lv = 1;
        PlayerPrefs.SetInt(gm.st_swordsmanship.savename, gm.st_swordsmanship.lv);
        gm.st_swordsmanship.Refresh();
    }

    public int swordsmanship_amount;

    public void Change_Swordsmanship_Amount()
    {
        // Cycles 1 → 10 → 100 → 1000 → 1; any other value falls back to 1 through default.
        switch (swordsmanship_amount)
        {
            case 1:
                swordsmanship_amount = 10;
                break;

            case 10:
                swordsmanship_amount = 100;
                break;

            case 100:
                swordsmanship_amount = 1000;
                break;

            case 1000:
                swordsmanship_amount = 1;
                break;
            default:
                swordsmanship_amount = 1;
                break;
        }

        txt_swordsmanship_lv.text = "노예검술+" + swordsmanship_amount;
    }

    public void Lvup_Swordsmanship()
    {
        // Adds the current step size chosen in Change_Swordsmanship_Amount, for example level 40
        // with step 100 becomes 140, then persists it and refreshes.
        gm.st_swordsmanship.lv += swordsmanship_amount;
        PlayerPrefs.SetInt(gm.st_swordsmanship.savename, gm.st_swordsmanship.lv);
        gm.st_swordsmanship.Refresh();
    }

    public void Rift_Dungeon()
    {
        // Sets the highest rift stage to 1000 in memory and in PlayerPrefs.
        gm.rift_mgr.highest_rift_stage = 1000;
        PlayerPrefs.SetInt(gm.rift_mgr.highest_rift_stage_savename, gm.rift_mgr.highest_rift_stage);
    }

    public void Clear_Quest()
    {
        for (int i = 0; i < gm.qc.quest.Length; i++)
        {
            // Resets each quest's goal to its goal_origin value, in memory only.
            gm.qc.quest[i].goal = gm.qc.quest[i].goal_origin;
        }
    }

    public bool is_killer;

    public void Killer()
    {
        bool test = true;
        bool testok = is_killer;
        // Flips is_killer, then recomputes attack power in both branches so the new flag takes
        // effect right away.
        switch (testok)
        {
            case false:
                is_killer = true;
                gm.Count_Attack_Power();
                break;

            case true:
                if(testok == test)
                {
                    is_killer = false;
                    gm.Count_Attack_Power();
                }
                break;
        }
    }

    public void Helper_Skill_Cool()
    {
        // Each side is changed only when its current helper index is not 0, so index 0 is left
        // with its own cooldown.
        if(gm.melee_helper_mgr.current_helper_num != 0)
        {
            gm.melee_helper_mgr.current_helper.skill.cooltime = 2f;
        }

        if(gm.range_helper_mgr.current_helper_num != 0)
        {
            gm.range_helper_mgr.current_helper.skill.cooltime = 2f;
        }
    }

    public void Add_Exp()
    {
        gm.exp += 100000000;
    }

    public void Add_Helper_Piece()
    {
        // Both loops start at index 1, so helper 0 of each kind gets no pieces; the count is
        // assigned, not added.
        for (int i= 1; i<gm.melee_helper_mgr.helper.Length; i++)
        {
            gm.melee_helper_mgr.helper[i].piece = 90000;
        }
        for (int i = 1; i < gm.range_helper_mgr.helper.Length; i++)
        {
            gm.range_helper_mgr.helper[i].piece = 90000;
        }
    }

    public void Reset_Helper()
    {
        // Index 0 is skipped here too; the current helper on both sides is then set to 0 in
        // PlayerPrefs and memory, applied with Set_Current_Helper(true), and the game returns to
        // main.
        for(int i = 1; i < gm.melee_helper_mgr.helper.Length; i++)
        {
            gm.melee_helper_mgr.helper[i].grade = 0;
            gm.melee_helper_mgr.helper[i].lv = 0;
        }

        for(int i = 1; i < gm.range_helper_mgr.helper.Length; i++)
        {
            gm.range_helper_mgr.helper[i].grade = 0;
            gm.range_helper_mgr.helper[i].lv = 0;
        }

        PlayerPrefs.SetInt(gm.melee_helper_mgr.current_helper_savename, 0);
        gm.melee_helper_mgr.current_helper_num = 0;
        gm.melee_helper_mgr.Set_Current_Helper(true);

        PlayerPrefs.SetInt(gm.range_helper_mgr.current_helper_savename, 0);
        gm.range_helper_mgr.current_helper_num = 0;
        gm.range_helper_mgr.Set_Current_Helper(true);

        gm.GoToMain();
    }

    public void Get_Item_Test()
    {
        
        gm.mm.Show_Get_Item_List(Resourse_Type.jd_ticket, 0, 100);
        gm.mm.Show_Get_Item_List(Resourse_Type.pet_ticket, 0, 100);
    }

    public void Add_Stage_Point()
    {
        gm.stage_point_mgr.stage_point += 1000000;
    }

    public void Get_All_KingsReward()
    {
        // Marks rewards as claimed up to the maximum monster level and persists that value.
        gm.king_reward.highestRewardedStage = gm.sm.monster_lv_max;
        PlayerPrefs.SetInt(gm.king_reward.HIGHEST_REWARDED_STAGE_SAVENAME, gm.king_reward.highestRewardedStage);
    }

    public void Add_Time()
    {
        gm.dev_mgr.new_playtime += 1000000;
    }

    public void Auto_Atk_Gap_Up()
    {
        // Each click moves the gap by 0.01 and shows three decimals, for example 0.250 becomes
        // 0.260; no limit is applied here in either direction.
        gm.am.auto_atk_gap += 0.01f;
        txt_auto_atk_gap.text = "AutoAtkGap: " + string.Format("{0:N3}", gm.am.auto_atk_gap);
    }
    public void Auto_Atk_Gap_Down()
    {
        gm.am.auto_atk_gap -= 0.01f;
        txt_auto_atk_gap.text = "AutoAtkGap: " + string.Format("{0:N3}", gm.am.auto_atk_gap);
    }

    public void Reset_Elemental()
    {
        // All three elements are zeroed in memory only.
        gm.pm.fire_element = 0;
        gm.pm.water_element = 0;
        gm.pm.earth_element = 0;

    }

    public bool lvup_1k;

    /// <summary>
    /// Flips lvup_1k; nothing in this class reads it.
    /// </summary>
    public void LvUp_1k()
    {
        if (lvup_1k == false)
        {
            lvup_1k = true;
        }
        else
        {
            lvup_1k = false;
        }
    }

    public void Add_Food()
    {
        gm.food_mgr.food_material += 9000;
    }

    public void Format_Food_Lv()
    {
        // Every food level is set to 1 in memory and in PlayerPrefs, and each food is refreshed
        // before the loop moves on.
        for(int i=0; i<gm.food_mgr.food.Length; i++)
        {
            gm.food_mgr.food[i].lv = 1;
            PlayerPrefs.SetInt(gm.food_mgr.food[i].lv_savename, 1);
            gm.food_mgr.food[i].Refresh();
        }
    }

    public void Add_Element()
    {
        gm.pm.fire_element += 500000;
        gm.pm.water_element += 500000;
        gm.pm.earth_element += 500000;
    }

    public void Add_Hunter_Coin()
    {
        // The coin amount is added as a BigInteger parsed from a decimal string.
        gm.bhm.bp += new BigInteger("1000000000");
    }

    public void Clear_Hunter_Coin()
    {
        gm.bhm.bp = 0;
    }

    public void Ultimate_Stone_add()
    {
        gm.ultimate_stone += 1000;
    }

    public void Ultimate_99()
    {
        // Adds 10 levels to the relic now shown; its save key is lv_savename followed by the
        // current relic index, and Load_Relic reloads it afterwards.
        gm.rm.now_relic.lv += 10;
        PlayerPrefs.SetInt(gm.rm.lv_savename + gm.rm.current_relic, gm.rm.now_relic.lv);
        gm.rm.Load_Relic();
    }

    public void Open_Window()
    {
        bool test = true;
        // Shows the cheat UI root if it is hidden and hides it if it is shown.
        bool testok = obj_cheat_ui.activeSelf;
        switch (testok)
        {
            case false:
                obj_cheat_ui.SetActive(true);
                break;

            case true:
                if (testok == test)
                {
                    obj_cheat_ui.SetActive(false);
                }
                break;
        }
    }

    public void Open_Cheat()
    {
        bool test = true;
        // Opening the cheat panel hides the log panel first, so only one is visible; closing it
        // leaves the log panel as it was.
        bool testok = win_cheat.activeSelf;
        switch (testok)
        {
            case false:
                win_log.SetActive(false);
                win_cheat.SetActive(true);
                break;

            case true:
                if (testok == test)
                {
                    win_cheat.SetActive(false);
                }
                break;
        }
    }

    public void Open_Log()
    {
        bool test = true;
        // Mirror of Open_Cheat: opening the log panel hides the cheat panel.
        bool testok = win_log.activeSelf;
        switch (testok)
        {
            case false:
                win_log.SetActive(true);
                win_cheat.SetActive(false);
                break;

            case true:
                if (testok == test)
                {
                    win_log.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Step for Cheat_Stage_Jump; it starts at 1 in Awake and Stage_Jump_Change moves it along 1 →
    /// 10 → 100 → 1000 → 1.
    /// </summary>
    private int stage_jump_amount;
    public Text txt_stage_jump;

    public void Stage_Jump_Change()
    {
        switch(stage_jump_amount)
        {
            case 1:
                stage_jump_amount = 10;
                break;

            case 10:
                stage_jump_amount = 100;
                break;

            case 100:
                stage_jump_amount = 1000;
                break;

            case 1000:
                stage_jump_amount = 1;
                break;
        }

        txt_stage_jump.text = "스테이지 +" + stage_jump_amount;
    }

    public void Jump_Highest_Stage()
    {
        // Moves the current stage up to the highest stage reached, persists it under the raw
        // "monster_lv" key, then refreshes the spawn state, world and background in the same order
        // as Cheat_Stage_Jump.
        gm.sm.monster_lv = gm.sm.highest_lv;
        PlayerPrefs.SetInt("monster_lv", gm.sm.monster_lv);

        gm.sm.Refresh();
        gm.sm.Count_World();
        gm.bm.Load_Background();
    }

    public void Cheat_Stage_Jump()
    {
        // Adds the step and persists it; for example, stage 50 with step 100 becomes 150.
        gm.sm.monster_lv += stage_jump_amount;
        PlayerPrefs.SetInt("monster_lv", gm.sm.monster_lv);
        // The highest stage is raised only when it is passed. With a highest stage of 120, the
        // value 150 is written to "highest_lv" and read back into memory; with a highest stage of
        // 200, it stays unchanged.
        if (gm.sm.monster_lv > gm.sm.highest_lv)
        {
            PlayerPrefs.SetInt("highest_lv", gm.sm.monster_lv);
            gm.sm.highest_lv = PlayerPrefs.GetInt("highest_lv");
        }

        gm.sm.Refresh();
        gm.sm.Count_World();
        gm.bm.Load_Background();
    }

    public void Cheat_Atk_x1000()
    {
        // Adds 100 to the cheat attack bonus, then recomputes attack power so the bonus applies.
        gm.cheat_atk += 100;
        gm.Count_Attack_Power();
    }

    public void Cheat_Atk_x10000()
    {
        // Adds a much larger bonus, sets critical chance to 100, then recomputes attack power.
        gm.cheat_atk += 1000000;
        gm.critical_chance = 100;
        gm.Count_Attack_Power();
    }

    public void Cheat_Mob_Hp()
    {
        gm.sm.mob.hp = 0;
    }

    public void Cheat_Mob_Hp_20()
    {
        // gm.nc computes the result into its percent_answer field, so that field is read only
        // after this call has run.
        gm.nc.Percent_Counter(gm.sm.mob.hp, 10, 8);
        gm.sm.mob.hp = gm.nc.percent_answer;
    }

    public void Cheat_MS()
    {
        gm.rm.ms += 100000;
    }

    public void Cheat_Soul_1000()
    {
        // Sets soul to zero.
        gm.soul = (BigInteger)0;
    }

    public void Cheat_Soul_100000()
    {
        // Adds the amount stored in entry 25 of gm.nc.NUM_K; cheat_rp_1000 adds the same amount to
        // rp.
        gm.soul += gm.nc.NUM_K[25].number;
    }

    public void cheat_rp_1000()
    {
        gm.rm.rp += gm.nc.NUM_K[25].number;
    }

    public void cheat_rp_0()
    {
        gm.rm.rp = new BigInteger("0");
    }

    public void Cheat_Ruby()
    {
        gm.ruby += 100000;
    }

    public void Cheat_Kill()
    {
        // Each counter gets 2,000,000,000 more, but only total_mob_kill is also written to
        // PlayerPrefs.
        gm.info.total_mob_kill += 2000000000;
        PlayerPrefs.SetInt("total_mob_kill", gm.info.total_mob_kill);
        gm.info.total_mail += 2000000000;
        gm.info.total_rubyfly += 2000000000;
        gm.info.total_skill += 2000000000;
        gm.info.total_potion += 2000000000;
        gm.info.total_stage += 2000000000;
        gm.info.total_quest_clear += 2000000000;
        gm.rebirth_mgr.rebirth_count += 2000000000;
        gm.info.total_ad_view += 2000000000;

    }

    public void Cheat_Touch()
    {
        // Adds to the BigInteger touch total and persists it as its decimal string, since
        // PlayerPrefs.SetInt cannot hold it.
        gm.info.total_touch += new BigInteger("500000000");
        PlayerPrefs.SetString("total_touch", gm.info.total_touch.ToString());
    }

    public void Cheat_Push_Attack()
    {
        // The flag is saved and set in memory before gm.am.Load runs, so the load sees it enabled.
        PlayerPrefs.SetInt("push_attack", 1);
        gm.push_attack = true;
        gm.am.Load();
    }

    public void Cheat_RFP()
    {
        gm.rift_mgr.rfp += 100000000;
    }

    public void Cheat_Open_Artifact()
    {
        // For each artifact the lock key and the level key are both set to 1 and then Refresh
        // applies them; the same three steps repeat for every artifact below.
        PlayerPrefs.SetInt(gm.arti_slavepower.lockname, 1);
        PlayerPrefs.SetInt(gm.arti_slavepower.savename, 1);
        gm.arti_slavepower.Refresh();

        PlayerPrefs.SetInt(gm.arti_swordsmanship.lockname, 1);
        PlayerPrefs.SetInt(gm.arti_swordsmanship.savename, 1);
        gm.arti_swordsmanship.Refresh();

        PlayerPrefs.SetInt(gm.arti_atkmult.lockname, 1);
        PlayerPrefs.SetInt(gm.arti_atkmult.savename, 1);
        gm.arti_atkmult.Refresh();

        PlayerPrefs.SetInt(gm.arti_understagepowerup.lockname, 1);
        PlayerPrefs.SetInt(gm.arti_understagepowerup.savename, 1);
        gm.arti_understagepowerup.Refresh();

        PlayerPrefs.SetInt(gm.arti_debuff.lockname, 1);
        PlayerPrefs.SetInt(gm.arti_debuff.savename, 1);
        gm.arti_debuff.Refresh();

        PlayerPrefs.SetInt(gm.arti_atkmult_2.lockname, 1);
        PlayerPrefs.SetInt(gm.arti_atkmult_2.savename, 1);
        gm.arti_atkmult_2.Refresh();

        PlayerPrefs.SetInt(gm.arti_bosstime.lockname, 1);
        PlayerPrefs.SetInt(gm.arti_bosstime.savename, 1);
        gm.arti_bosstime.Refresh();

        PlayerPrefs.SetInt(gm.arti_soulmult.lockname, 1);
        PlayerPrefs.SetInt(gm.arti_soulmult.savename, 1);
        gm.arti_soulmult.Refresh();

        PlayerPrefs.SetInt(gm.arti_rpmult.lockname, 1);
        PlayerPrefs.SetInt(gm.arti_rpmult.savename, 1);
        gm.arti_rpmult.Refresh();

        PlayerPrefs.SetInt(gm.arti_rpatk.lockname, 1);
        PlayerPrefs.SetInt(gm.arti_rpatk.savename, 1);
        gm.arti_rpatk.Refresh();

        PlayerPrefs.SetInt(gm.arti_stage_skip.lockname, 1);
        PlayerPrefs.SetInt(gm.arti_stage_skip.savename, 1);
        gm.arti_stage_skip.Refresh();

        PlayerPrefs.SetInt(gm.arti_atkmult_3.lockname, 1);
        PlayerPrefs.SetInt(gm.arti_atkmult_3.savename, 1);
        gm.arti_atkmult_3.Refresh();
    }

    public void Cheat_1200_User()
    {
        // Builds a preset profile almost entirely through PlayerPrefs writes; only jp and bp are
        // changed in memory. GoToMain at the end returns to main after the keys are written.
        PlayerPrefs.SetInt(gm.st_rp_mult.savename, 50);
        PlayerPrefs.SetInt(gm.st_atk_mult.savename, 5000);
        PlayerPrefs.SetInt(gm.st_atkmult.savename, 5000);
        PlayerPrefs.SetInt(gm.st_atk_3.savename, 4000);
        PlayerPrefs.SetInt(gm.st_atk_4.savename, 2000);
        PlayerPrefs.SetInt(gm.st_crit_chance.savename, 50);
        PlayerPrefs.SetInt(gm.st_soulatk_mult.savename, 3000);
        PlayerPrefs.SetInt(gm.st_crit_mult.savename, 3000);

        // Twelve relic slots: indices 0–5 get type 3 and 6–11 get type 6, under raw "relic_type_"
        // keys.
        PlayerPrefs.SetInt("slot_count", 12);
        PlayerPrefs.SetInt("relic_type_" + 0, 3);
        PlayerPrefs.SetInt("relic_type_" + 1, 3);
        PlayerPrefs.SetInt("relic_type_" + 2, 3);
        PlayerPrefs.SetInt("relic_type_" + 3, 3);
        PlayerPrefs.SetInt("relic_type_" + 4, 3);
        PlayerPrefs.SetInt("relic_type_" + 5, 3);
        PlayerPrefs.SetInt("relic_type_" + 6, 6);
        PlayerPrefs.SetInt("relic_type_" + 7, 6);
        PlayerPrefs.SetInt("relic_type_" + 8, 6);
        PlayerPrefs.SetInt("relic_type_" + 9, 6);
        PlayerPrefs.SetInt("relic_type_" + 10, 6);
        PlayerPrefs.SetInt("relic_type_" + 11, 6);

        PlayerPrefs.SetInt(gm.swm.ego_sword_lv_savename, 725);

        PlayerPrefs.SetInt("monster_lv", 1400);
        PlayerPrefs.SetInt("highest_lv", 1400);

        PlayerPrefs.SetInt(gm.st_swordsmanship.savename, 4000);

        // Unlocks every artifact at level 1 first; the writes that follow then replace those
        // levels with the preset values, mostly max_lv.
        Cheat_Open_Artifact();
        
        PlayerPrefs.SetInt(gm.arti_slavepower.savename, gm.arti_slavepower.max_lv);
        PlayerPrefs.SetInt(gm.arti_swordsmanship.savename, gm.arti_swordsmanship.max_lv);
        PlayerPrefs.SetInt(gm.arti_atkmult.savename, gm.arti_atkmult.max_lv);
        PlayerPrefs.SetInt(gm.arti_understagepowerup.savename, 1);
        PlayerPrefs.SetInt(gm.arti_debuff.savename, gm.arti_debuff.max_lv);
        PlayerPrefs.SetInt(gm.arti_atkmult_2.savename, gm.arti_atkmult_2.max_lv);
        PlayerPrefs.SetInt(gm.arti_bosstime.savename, gm.arti_bosstime.max_lv);
        PlayerPrefs.SetInt(gm.arti_soulmult.savename, 1);
        PlayerPrefs.SetInt(gm.arti_rpmult.savename, gm.arti_rpmult.max_lv);
        PlayerPrefs.SetInt(gm.arti_rpatk.savename, gm.arti_rpatk.max_lv);
        PlayerPrefs.SetInt(gm.arti_stage_skip.savename, gm.arti_stage_skip.max_lv);
        PlayerPrefs.SetInt(gm.arti_atkmult_3.savename, gm.arti_atkmult_3.max_lv);

        gm.jm.jp = 200;

        gm.bhm.bp += 3000;
        PlayerPrefs.SetInt(gm.bhm.store.badge_lv_savename + 0, 1);

        gm.GoToMain();
    }

    public void Cheat_1700_User()
    {
        // Larger preset in the same pattern as Cheat_1200_User, adding soul-drop stats, job
        // levels, skills, badges and all skins; every change here goes through PlayerPrefs or the
        // called helpers before GoToMain.
        PlayerPrefs.SetInt(gm.st_rp_mult.savename, 50);
        PlayerPrefs.SetInt(gm.st_atk_mult.savename, 7800);
        PlayerPrefs.SetInt(gm.st_atkmult.savename, 7700);
        PlayerPrefs.SetInt(gm.st_atk_3.savename, 7000);
        PlayerPrefs.SetInt(gm.st_atk_4.savename, 3800);
        PlayerPrefs.SetInt(gm.st_crit_chance.savename, 50);
        PlayerPrefs.SetInt(gm.st_soulatk_mult.savename, 4300);
        PlayerPrefs.SetInt(gm.st_crit_mult.savename, 4300);
        PlayerPrefs.SetInt(gm.st_drop_soul.savename, 4850);
        PlayerPrefs.SetInt(gm.st_drop_soul_2.savename, 4200);
        PlayerPrefs.SetInt(gm.st_drop_soul_3.savename, 1650);

        PlayerPrefs.SetInt("slot_count", 12);
        PlayerPrefs.SetInt("relic_type_" + 0, 3);
        PlayerPrefs.SetInt("relic_type_" + 1, 3);
        PlayerPrefs.SetInt("relic_type_" + 2, 3);
        PlayerPrefs.SetInt("relic_type_" + 3, 3);
        PlayerPrefs.SetInt("relic_type_" + 4, 3);
        PlayerPrefs.SetInt("relic_type_" + 5, 3);
        PlayerPrefs.SetInt("relic_type_" + 6, 6);
        PlayerPrefs.SetInt("relic_type_" + 7, 6);
        PlayerPrefs.SetInt("relic_type_" + 8, 6);
        PlayerPrefs.SetInt("relic_type_" + 9, 6);
        PlayerPrefs.SetInt("relic_type_" + 10, 6);
        PlayerPrefs.SetInt("relic_type_" + 11, 6);

        PlayerPrefs.SetInt(gm.swm.ego_sword_lv_savename, gm.swm.ego_sword_lv_max);

        PlayerPrefs.SetInt("monster_lv", 1750);
        PlayerPrefs.SetInt("highest_lv", 1750);

        PlayerPrefs.SetInt(gm.st_swordsmanship.savename, 1680);

        Cheat_Open_Artifact();

        PlayerPrefs.SetInt(gm.arti_slavepower.savename, gm.arti_slavepower.max_lv);
        PlayerPrefs.SetInt(gm.arti_swordsmanship.savename, gm.arti_swordsmanship.max_lv);
        PlayerPrefs.SetInt(gm.arti_atkmult.savename, gm.arti_atkmult.max_lv);
        PlayerPrefs.SetInt(gm.arti_understagepowerup.savename, 20);
        PlayerPrefs.SetInt(gm.arti_debuff.savename, gm.arti_debuff.max_lv);
        PlayerPrefs.SetInt(gm.arti_atkmult_2.savename, gm.arti_atkmult_2.max_lv);
        PlayerPrefs.SetInt(gm.arti_bosstime.savename, gm.arti_bosstime.max_lv);
        PlayerPrefs.SetInt(gm.arti_soulmult.savename, gm.arti_soulmult.max_lv);
        PlayerPrefs.SetInt(gm.arti_rpmult.savename, gm.arti_rpmult.max_lv);
        PlayerPrefs.SetInt(gm.arti_rpatk.savename, gm.arti_rpatk.max_lv);
        PlayerPrefs.SetInt(gm.arti_stage_skip.savename, gm.arti_stage_skip.max_lv);
        PlayerPrefs.SetInt(gm.arti_atkmult_3.savename, gm.arti_atkmult_3.max_lv);

        // Job item levels per kind; a few entries are deliberately set to 0 instead of 10.
        PlayerPrefs.SetInt(gm.jobkind_str.item[0].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_str.item[1].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_str.item[2].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_str.item[3].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_str.item[4].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_str.item[5].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_str.item[6].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_str.item[7].lv_savename, 10);

        PlayerPrefs.SetInt(gm.jobkind_dex.item[0].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_dex.item[1].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_dex.item[2].lv_savename, 0);
        PlayerPrefs.SetInt(gm.jobkind_dex.item[3].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_dex.item[4].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_dex.item[5].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_dex.item[6].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_dex.item[7].lv_savename, 0);

        PlayerPrefs.SetInt(gm.jobkind_wis.item[0].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_wis.item[1].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_wis.item[2].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_wis.item[3].lv_savename, 0);
        PlayerPrefs.SetInt(gm.jobkind_wis.item[4].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_wis.item[5].lv_savename, 0);
        PlayerPrefs.SetInt(gm.jobkind_wis.item[6].lv_savename, 10);
        PlayerPrefs.SetInt(gm.jobkind_wis.item[7].lv_savename, 10);

        PlayerPrefs.SetInt(gm.skill_mgr.current_skill_savename, 1);
        PlayerPrefs.SetInt(gm.buff_skill_mgr.buff_skill_open_savename, 1);
        PlayerPrefs.SetInt(gm.buff_skill_mgr.current_skill_savename, 3);

        PlayerPrefs.SetInt(gm.bhm.store.badge_lv_savename + 0, 1);
        PlayerPrefs.SetInt(gm.bhm.store.badge_lv_savename + 1, 1);
        PlayerPrefs.SetInt(gm.bhm.store.badge_lv_savename + 2, 1);

        // Unlocks the skins in memory and in PlayerPrefs before leaving for main.
        Unlock_All_Skins();

        gm.GoToMain();

    }

    public void Make_Magic_Stone()
    {
        // Fills only the first empty relic slot, using grade 6 and type ms_num, reloads relics and
        // their stats, and returns; when no slot is empty nothing changes.
        for (int i = 0; i < gm.rm.relic.Length; i++)
        {
            if (gm.rm.relic[i].rs == relic_state.empty)
            {
                PlayerPrefs.SetInt("relic_grade_" + i, 6);
                PlayerPrefs.SetInt("relic_type_" + i, ms_num);
                gm.rm.Load_Relic();
                gm.rm.Count_Relic_Stat();
                return;
            }
        }
    }

    public void Clear_Magic_stone()
    {
        // Clears the grade keys of slots 0–11, a fixed count that matches the 12 slots set by the
        // presets, whatever the length of the relic array.
        for (int i = 0; i < 12; i++)
        {
            PlayerPrefs.SetInt("relic_grade_" + i, 0);
        }
        gm.rm.Load_Relic();
        gm.rm.Count_Relic_Stat();
    }

    public void Cheat_JobPoint()
    {
        gm.jm.LvUp();
    }

    public void Cheat_Bounty_Ticket()
    {
        gm.bhm.ticket += 100;
    }

    public void Cheat_Changealbe()
    {
        gm.raid.Go_To_Raid();
    }

    private bool fast_time;
    public void Time_x10()
    {
        bool test = true;
        bool testok = fast_time;
        // Toggles the game between 10× and normal speed; fast_time records which state this method
        // last set, and Time.timeScale itself is not read.
        switch (testok)
        {
            case false:
                Time.timeScale = 10f;
                fast_time = true;
                break;

            case true:
                if (testok == test)
                {
                    Time.timeScale = 1f;
                    fast_time = false;
                }
                break;
        }
    }

    /// <summary>
    /// Writes 1 (owned) to every skin's have flag in both PlayerPrefs and memory, then refreshes
    /// each manager. Rift skins use the raw key prefix "rift_sword_skin_".
    /// </summary>
    public void Unlock_All_Skins()
    {
        for (int i = 0; i < gm.skin_helmet.skin.Length; i++)
        {
            PlayerPrefs.SetInt(gm.skin_helmet.skin[i].have_savename, 1);
            gm.skin_helmet.skin[i].have = 1;
        }
        gm.skin_helmet.Refresh();

        for (int i = 0; i < gm.skin_costume.skin.Length; i++)
        {
            PlayerPrefs.SetInt(gm.skin_costume.skin[i].have_savename, 1);
            gm.skin_costume.skin[i].have = 1;
        }
        gm.skin_costume.Refresh();

        for (int i = 0; i < gm.skin_back.skin.Length; i++)
        {
            PlayerPrefs.SetInt(gm.skin_back.skin[i].have_savename, 1);
            gm.skin_back.skin[i].have = 1;
        }
        gm.skin_back.Refresh();

        for (int i = 0; i < gm.skm.rift_skin.Length; i++)
        {
            PlayerPrefs.SetInt("rift_sword_skin_" + i, 1);
            gm.skm.rift_skin[i].have = 1;
        }
        gm.skm.Refresh();
    }

    public bool auto_play_state;

    public void Add_Cash()
    {
        // Adds to the total cash, persists it, then refreshes the VIP buff so it reflects the new
        // total.
        gm.info.total_cash += 2000;
        PlayerPrefs.SetInt("total_cash", gm.info.total_cash);
        gm.cash_mgr.Refresh_Vip_Buff();
    }

    /// <summary>
    /// Holds the pending auto-play coroutine so StopCoroutine can stop that exact instance.
    /// </summary>
    IEnumerator Cor_Current_Auto_Play;

    public void Auto_Play()
    {
        bool test = true;
        // Buff counts are topped up to 999 on every call, whether auto-play is being turned on or
        // off.
        gm.buff_pwup.ea = 999;
        gm.buff_tm100.ea = 999;
        gm.buff_atkspeed.ea = 999;

        switch (auto_play_state)
        {
            case false:
                // Stores the enumerator before starting it so a later call can stop it; is_click
                // is set only when auto-play turns on.
                Cor_Current_Auto_Play = Cor_Auto_Play();
                StartCoroutine(Cor_Current_Auto_Play);
                gm.am.is_click = true;
                auto_play_state = true;
                break;

            case true:
                if (auto_play_state == test)
                {
                    StopCoroutine(Cor_Current_Auto_Play);
                    auto_play_state = false;
                }
                break;
        }
    }

    IEnumerator Cor_Auto_Play()
    {
        // WaitForSeconds uses scaled time, so with Time_x10 on, each step runs about every 0.1
        // real seconds.
        yield return new WaitForSeconds(1f);

        if (gm.buff_atkspeed.is_on == false)
        {
            gm.buff_atkspeed.Use();
        }

        if (gm.buff_tm100.is_on == false)
        {
            gm.buff_tm100.Use();
        }

        if (gm.sm.mob.is_boss == true)
        {
            gm.skill_mgr.Do_Skill();
        }

        // Upgrades run only while soul covers the cost; the swordsmanship level-up is checked
        // before the sword upgrade and can spend the soul that the sword check then sees.
        if (gm.soul >= gm.st_swordsmanship.lvup_cost)
        {
            gm.st_swordsmanship.LvUp_Max();
            
        }

        if (gm.soul >= gm.swm.upgrade_cost)
        {
            gm.swm.Upgrade_Sword();
        }

        if (gm.sm.gt == SpawnManager.game_type.rp_dungeon)
        {
            gm.skill_mgr.Do_Skill();
        }

        // Instead of looping, each run starts a fresh instance and stores it, so Auto_Play always
        // stops the newest one; once the flag is off, the chain ends after its current step.
        if (auto_play_state == true)
        {
            Cor_Current_Auto_Play = Cor_Auto_Play();
            StartCoroutine(Cor_Current_Auto_Play);
        }

    }

    public void Max_Rift_Stage_Add()
    {
        // Reads the saved highest rift stage, writes it back plus 100, and reloads it; with no
        // saved key GetInt returns 0, so the stored value becomes 100.
        gm.rift_mgr.rift_stage_max = PlayerPrefs.GetInt(gm.rift_mgr.highest_rift_stage_savename);
        PlayerPrefs.SetInt(gm.rift_mgr.highest_rift_stage_savename, gm.rift_mgr.rift_stage_max + 100);
        gm.rift_mgr.rift_stage_max = PlayerPrefs.GetInt(gm.rift_mgr.highest_rift_stage_savename);
    }


    public void Skill_Cool_Reset()
    {
        // Clears the current cooldown of both the attack and the buff skill.
        gm.skill_mgr.cooltime_current = 0;
        gm.buff_skill_mgr.cooltime_current = 0;
    }

    public void Ultimate_Stone_Reset()
    {
        gm.ultimate_stone = 0;
    }

    public void GetEveryHon()
    {
        // Gives one of each sword id from EpicSwordManager; a duplicate id in the list would be
        // credited again.
        var swordList = EpicSwordManager.instance.GetTotalAllSwordId();

        foreach (var swordId in swordList)
        {
            EpicSwordManager.instance.AddHon(swordId, 1);
        }
    }
}
