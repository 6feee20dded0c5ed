using System.Collections.Generic;
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The gear jobs a player runs from the field: potions, swords, skills, helpers, pets, food,
// perks, jobs and epic swords, each through the buttons the scene gives them.
public class GearJobTests
{
    static void Press(string target, object arg = null)
    {
        Commands.Press(target, arg == null ? null : arg.ToString());
    }

    // The buy window's confirm button, as the player taps it.
    static void Confirm()
    {
        Commands.Tap("btn_buymsg_buy");
    }

    [Fact]
    public void Potions_RunForTheirTimeGiveTheirEffectAndResumeAfterARestart()
    {
        // A save whose time potion has 8 s left, and an ogre potion: the time potion goes on at
        // double speed through the start, then ends.
        GameManager gm = TestWorld.StartField(
            ("ruby", 150), ("Buff_Time100.on_state_savename", 1), ("Buff_Time100.time_savename", 8f),
            ("Buff_PowerUp.save_name", 1));
        Assert.True(gm.buff_tm100.is_on);
        Assert.Equal(2f, Time.timeScale);
        Assert.Equal(2f, gm.time_mult);
        EngineHost.Run(4);
        Assert.False(gm.buff_tm100.is_on);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, gm.time_mult);

        // A new player's free auto-attack potion: used, it clicks for the player while the
        // auto-attack toggle is on, and counts down its 180 s.
        gm.tgl_auto_atk.isOn = true;
        Assert.Equal(1, gm.buff_atkspeed.ea);
        BigInteger touches = gm.info.total_touch;
        Press("Buff_AtkSpeed.Use");
        EngineHost.Run(2);
        Assert.Equal(0, gm.buff_atkspeed.ea);
        Assert.True(gm.buff_atkspeed.is_on);
        Assert.InRange(gm.buff_atkspeed.time_left, 177.5f, 178.5f);
        Assert.True(gm.info.total_touch > touches + new BigInteger(20));

        // Bought for 100 ruby; a second buy with 50 left is refused.
        Press("Buff_AtkSpeed.Ask_Buy");
        Confirm();
        Assert.Equal(1, gm.buff_atkspeed.ea);
        Assert.Equal(50, gm.ruby);
        Press("Buff_AtkSpeed.Ask_Buy");
        Confirm();
        Assert.Equal(1, gm.buff_atkspeed.ea);
        Assert.Equal(50, gm.ruby);
        Assert.Equal(gm.lm.not_enough_ruby, gm.mm.txt_instance_message.text);

        // The ogre potion raises the attack power for its 15 s, then gives it back.
        BigInteger atk = gm.Attack_power;
        Press("Buff_PowerUp.Use");
        Assert.True(gm.Attack_power > atk);
        EngineHost.Run(16);
        Assert.False(gm.buff_pwup.is_on);
        Assert.Equal(atk.ToString(), gm.Attack_power.ToString());

        // After a restart the auto-attack potion goes on with the time it had left.
        float left = gm.buff_atkspeed.time_left;
        gm = TestWorld.RestartField();
        Assert.True(gm.buff_atkspeed.is_on);
        Assert.InRange(gm.buff_atkspeed.time_left, left - 6, left - 4);
    }

    [Fact]
    public void Sword_UpgradesForSoulRaiseLevelGradeAndAttackAndStopWhenSoulRunsShort()
    {
        GameManager gm = TestWorld.StartField(("soul", "300000"));
        Press("SwordManager.Open");
        Assert.Equal(1, gm.swm.ego_sword_lv);
        BigInteger atk = gm.Attack_power;
        BigInteger cost = gm.swm.upgrade_cost;
        Assert.Equal(gm.ep.list_zip_data_sword[1].evol_cost.ToString(), cost.ToString());

        // Four upgrades reach Lv 5, the second grade: its sword skin opens and the abilities and
        // the attack power follow the level.
        BigInteger spent = new BigInteger(0);
        for (int i = 0; i < 4; i++)
        {
            spent += gm.swm.upgrade_cost;
            Press("SwordManager.Upgrade_Sword");
        }
        Assert.Equal(5, gm.swm.ego_sword_lv);
        Assert.Equal(2, gm.swm.ego_sword_grade);
        Assert.Equal((new BigInteger(300000) - spent).ToString(), gm.soul.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("sword_skin_2"));
        Assert.Equal(1, gm.skm.skin[2].have);
        Assert.True(gm.sam.atk_boost > 0);
        Assert.True(gm.Attack_power > atk);

        // With the soul short of the next price nothing is taken.
        while (gm.soul >= gm.swm.upgrade_cost)
        {
            Press("SwordManager.Upgrade_Sword");
        }
        int lv = gm.swm.ego_sword_lv;
        string soul = gm.soul.ToString();
        Press("SwordManager.Upgrade_Sword");
        Assert.Equal(lv, gm.swm.ego_sword_lv);
        Assert.Equal(soul, gm.soul.ToString());

        gm = TestWorld.RestartField();
        Assert.Equal(lv, gm.swm.ego_sword_lv);
    }

    [Fact]
    public void SwordSkins_ARiftSkinIsBoughtWithRiftPowerEquippedAndKeptAfterARestart()
    {
        GameManager gm = TestWorld.StartField(("RiftDungeonManager.rfp_savename", 1500));
        SwordSkin rift = gm.skm.rift_skin[0];
        Press(rift.gameObject.name + ".Select");
        Assert.Equal(0, rift.have);
        Assert.Equal(gm.ep.data_sword_skin[0].rift_skin_cost, rift.cost);

        // Bought: the price in rift power goes, the skin is owned and its stat counts.
        Press("SwordSkinManager.Buy_Skin");
        Assert.Equal(1500 - rift.cost, gm.rift_mgr.rfp);
        Assert.Equal(1, rift.have);
        Assert.Equal(1, PlayerPrefs.GetInt("rift_sword_skin_0"));
        Assert.Equal(rift.stat, gm.skm.skin_stat_repeat);

        // A second rift skin costs more than is left: not bought.
        SwordSkin dear = gm.skm.rift_skin[1];
        Press(dear.gameObject.name + ".Select");
        Press("SwordSkinManager.Buy_Skin");
        Assert.Equal(0, dear.have);
        Assert.Equal(1500 - rift.cost, gm.rift_mgr.rfp);

        Press(rift.gameObject.name + ".Select");
        Press("SwordSkinManager.Equip_Skin");
        Assert.Equal(1, PlayerPrefs.GetInt("current_sword_skin_type"));

        gm = TestWorld.RestartField();
        Assert.Equal((int)Sword_Skin_Type.rift, gm.skm.current_skin_type);
        Assert.Equal(1, gm.skm.rift_skin[0].have);
        Assert.Equal(gm.skm.rift_skin[0].stat, gm.skm.skin_stat_repeat);
    }

    [Fact]
    public void Skills_RunOnlyWhenReadyResumeTheirSavedCooldownAndTheBuffSkillIsUnlockedForRuby()
    {
        // A save whose deal skill has 8 s of its cooldown left: pressed during the cooldown it
        // does nothing, then it is ready again.
        GameManager gm = TestWorld.StartField(
            ("ruby", 350), ("SkillManager.cool_time_savename", 8f), ("RiftDungeonManager.rfp_savename", 150));
        Assert.Equal(skill_State.cool, gm.skill_mgr.ss);
        BigInteger hp = gm.player.mob.hp;
        Press("SkillManager.Do_Skill");
        Assert.Equal(hp.ToString(), gm.player.mob.hp.ToString());
        EngineHost.Run(4);
        Assert.Equal(skill_State.ready, gm.skill_mgr.ss);

        // The buff skill's unlock takes 200 ruby and rolls a new deal skill for 100 more; the
        // next roll finds too little ruby.
        Assert.True(gm.skill_mgr.obj_buff_locker.activeSelf);
        int before = PlayerPrefs.GetInt(gm.skill_mgr.current_skill_savename);
        Press("SkillManager.AskUnlockBuffSkill");
        Confirm();
        Assert.Equal(50, gm.ruby);
        Assert.False(gm.skill_mgr.obj_buff_locker.activeSelf);
        int rolled = PlayerPrefs.GetInt(gm.skill_mgr.current_skill_savename);
        Assert.NotEqual(before, rolled);
        Assert.Same(gm.skill_mgr.skill[rolled], gm.skill_mgr.current_skill);
        Press("SkillManager.Change_Skill");
        Assert.Equal(rolled, PlayerPrefs.GetInt(gm.skill_mgr.current_skill_savename));
        Assert.Equal(gm.lm.not_enough_ruby, gm.mm.txt_instance_message.text);

        // With rift power turned on, the rolled skill, pressed in battle, runs on 100 of it and
        // counts as a use.
        Press("SkillManager.Chance_Rfp_Skill_State");
        Assert.Equal(1, PlayerPrefs.GetInt(gm.skill_mgr.rfp_skill_savename));
        TestWorld.WaitForBattle(GameManager.instance);
        int uses = gm.info.total_skill;
        Press("SkillManager.Do_Skill");
        Assert.Equal(skill_State.run, gm.skill_mgr.ss);
        Assert.Equal(uses + 1, gm.info.total_skill);
        Assert.Equal(50, gm.rift_mgr.rfp);
        Assert.True(gm.skill_mgr.rfp_skill_use);

        // The attack buff skill, pressed in battle, doubles the attack power for its run time.
        TestWorld.WaitForBattle(GameManager.instance);
        BigInteger atk = gm.Attack_power;
        Press("SkillManager#2.Do_Skill");
        Assert.True(gm.Attack_power > atk);
        EngineHost.Run(11);
        Assert.Equal(atk.ToString(), gm.Attack_power.ToString());
        Assert.Equal(skill_State.cool, gm.buff_skill_mgr.ss);
    }

    static int Pieces(HelperManager mgr)
    {
        int sum = 0;
        foreach (Helper helper in mgr.helper)
        {
            sum += helper.piece;
        }
        return sum;
    }

    [Fact]
    public void HelperBox_OpensForRubyIntoTwoDrawsOfPiecesAndRefusesWithoutRuby()
    {
        GameManager gm = TestWorld.StartField(("ruby", 700));
        HelperBox box = gm.helper_box_mgr.box[0];
        int pieces = Pieces(gm.melee_helper_mgr) + Pieces(gm.range_helper_mgr);
        Press("HelperBox.Ask_Open_Box");
        Confirm();
        Assert.Equal(700 - box.cost, gm.ruby);
        int got = Pieces(gm.melee_helper_mgr) + Pieces(gm.range_helper_mgr) - pieces;
        Assert.InRange(got, 2 * box.data_ea[0], 2 * box.data_ea[4]);
        Assert.Equal(1, PlayerPrefs.GetInt(box.current_seed_savename));
        Assert.True(gm.mm.win_get_item_list.activeSelf);

        // The re-buy button opens the next box; then the ruby is short.
        gm.helper_box_mgr.btn_re_buy.onClick.Invoke();
        Assert.Equal(700 - 2 * box.cost, gm.ruby);
        Assert.Equal(2, PlayerPrefs.GetInt(box.current_seed_savename));
        pieces = Pieces(gm.melee_helper_mgr) + Pieces(gm.range_helper_mgr);
        gm.helper_box_mgr.btn_re_buy.onClick.Invoke();
        Assert.Equal(700 - 2 * box.cost, gm.ruby);
        Assert.Equal(pieces, Pieces(gm.melee_helper_mgr) + Pieces(gm.range_helper_mgr));
        Assert.Equal(gm.lm.not_enough_ruby, gm.mm.txt_instance_message.text);

        // After a restart the box goes on from the saved seed index.
        gm = TestWorld.RestartField();
        Assert.Equal(2, gm.helper_box_mgr.box[0].current_seed);
    }

    [Fact]
    public void Helpers_UnlockEquipGradeAndLevelForPiecesExpAndStagePointsThenFightAlone()
    {
        GameManager gm = TestWorld.StartField(
            ("GameManager.exp_savename", 100000), ("stage_point", 1000), ("melee_helper_piece_1", 15),
            ("melee_helper_piece_3", 5), ("melee_helper_piece_2", 200), ("melee_helper_grade_2", 3),
            ("melee_helper_lv_2", 29));
        HelperManager mgr = gm.melee_helper_mgr;

        // Helper 1 is unlocked for its 10 pieces (grade 1, Lv 1); helper 3 lacks them.
        Press("HelperManager.Open_Info", 1);
        Press("HelperManager.Equip_Helper");
        Assert.Equal(1, mgr.helper[1].grade);
        Assert.Equal(1, mgr.helper[1].lv);
        Assert.Equal(15 - mgr.upgrade_cost[0], mgr.helper[1].piece);
        Assert.True(gm.helper_box_mgr.win_unlock.activeSelf);
        Press("HelperManager.Open_Info", 3);
        Press("HelperManager.Equip_Helper");
        Assert.Equal(0, mgr.helper[3].grade);
        Assert.Equal(5, mgr.helper[3].piece);
        Assert.Equal(0, mgr.current_helper_num);

        // Helper 2 at grade 3 stops at Lv 30 until its grade goes up.
        Helper h = mgr.helper[2];
        Press("HelperManager.Open_Info", 2);
        int cost = h.lvup_cost;
        Assert.True(cost > 0);
        mgr.btn_lvup.onClick.Invoke();
        Assert.Equal(30, h.lv);
        Assert.Equal(1000 - cost, gm.stage_point_mgr.stage_point);
        Assert.Equal(30, PlayerPrefs.GetInt("melee_helper_lv_2"));
        mgr.btn_lvup.onClick.Invoke();
        Assert.Equal(30, h.lv);
        int exp = gm.exp;
        mgr.btn_upgrade.onClick.Invoke();
        Assert.Equal(4, h.grade);
        Assert.Equal(200 - mgr.upgrade_cost[3], h.piece);
        Assert.Equal(exp - mgr.upgrade_exp[3], gm.exp);
        Assert.Equal(4, PlayerPrefs.GetInt("melee_helper_grade_2"));
        mgr.btn_lvup.onClick.Invoke();
        Assert.Equal(31, h.lv);

        // Equipped, it fights on its own: the monsters die without a tap.
        Press("HelperManager.Equip_Helper");
        Assert.Equal(2, mgr.current_helper_num);
        Assert.True(h.helper_dmg > 0);
        int kills = gm.info.total_mob_kill;
        EngineHost.Run(8);
        Assert.True(gm.info.total_mob_kill > kills);

        gm = TestWorld.RestartField();
        Assert.Equal(2, gm.melee_helper_mgr.current_helper_num);
        Assert.Equal(4, gm.melee_helper_mgr.helper[2].grade);
        Assert.Equal(31, gm.melee_helper_mgr.helper[2].lv);
        kills = gm.info.total_mob_kill;
        EngineHost.Run(8);
        Assert.True(gm.info.total_mob_kill > kills);
    }

    [Fact]
    public void Pets_AreBoughtAndLevelledWithTheirElementThenEquippedToAttack()
    {
        GameManager gm = TestWorld.StartField(("water_element", 100), ("earth_element", 5));
        PetManager pm = gm.pm;
        Pet pet = pm.pet[1];
        Assert.Equal(pet_element.water, pet.pe);
        Press(pet.gameObject.name + ".Select");
        Press("PetManager.Ask_LvUp");
        Confirm();
        Press("PetManager.Ask_LvUp");
        Confirm();
        Assert.Equal(2, pet.lv);
        Assert.Equal(100 - pm.data_normal_cost[0] - pm.data_normal_cost[1], pm.water_element);
        Assert.Equal(2, PlayerPrefs.GetInt("pet_lv_1"));
        Assert.True(gm.pet_atk > 0);

        // An earth pet with 5 earth is not bought.
        Pet earth = pm.pet[2];
        Press(earth.gameObject.name + ".Select");
        Press("PetManager.Ask_LvUp");
        Confirm();
        Assert.Equal(0, earth.lv);
        Assert.Equal(5, pm.earth_element);

        // Equipped, the water pet strikes the monster on its own.
        Press(pet.gameObject.name + ".Select");
        Press("PetManager.Equip");
        Assert.Equal(1, PlayerPrefs.GetInt("current_pet"));
        int kills = gm.info.total_mob_kill;
        EngineHost.Run(5);
        Assert.True(gm.info.total_mob_kill > kills);

        // Pressed again it is put away.
        Press("PetManager.Equip");
        Assert.Equal(0, pm.currnt_pet_num);
    }

    [Fact]
    public void Perks_OpenAtStage100LevelWithFreePointsEquipForRubyAndGainExpFromKills()
    {
        GameManager gm = TestWorld.StartField(
            ("highest_lv", 150), ("ruby", 700), ("perk_mgr_2_lv", 2), ("perk_2_0_lv", 1), ("kill_count", 10));
        PerkSuperManager psm = gm.perkSuperMgr;
        PerkManager global = psm.global_perk_mgr;
        PerkManager rage = psm.perk_rage;

        // The perk system opens past stage 100: the global tree at Lv 1 with its root perk.
        Press("PerkSuperManager.Check_Perk_System_Activate");
        Assert.True(psm.is_system_activate);
        Assert.Equal(1, global.lv);
        Assert.Equal(1, global.perk[0].lv);
        Assert.Equal(1, PlayerPrefs.GetInt("perk_mgr_1_lv"));
        Assert.False(psm.win_perk_locker.activeSelf);

        // The rage tree's one free point goes to a perk past its root; then none is left.
        psm.Open_Perk(rage);
        Assert.True(psm.tab_info.activeSelf);
        Press("PerkSuperManager.View_Select_Perk", 1);
        Press("PerkSuperManager.LvUp_Select_Perk");
        Assert.Equal(1, rage.perk[1].lv);
        Assert.Equal(1, PlayerPrefs.GetInt("perk_2_1_lv"));
        Press("PerkSuperManager.View_Select_Perk", 2);
        Press("PerkSuperManager.LvUp_Select_Perk");
        Assert.Equal(0, rage.perk[2].lv);

        // Equipped for 100 ruby.
        Press("PerkSuperManager.View_Select_Perk", 0);
        Press("PerkSuperManager.Ask_Equip");
        Confirm();
        Assert.Same(rage, psm.current_perk_mgr);
        Assert.Equal(600, gm.ruby);
        Assert.Equal((int)EPerkType.Rage, PlayerPrefs.GetInt("current_perk_manager"));

        // A locked tree shows its quest: the ruby is handed in, the fire element is lacking.
        psm.Open_Perk(psm.perk_execute);
        Assert.True(psm.tab_locked.activeSelf);
        Press("PerkQuestManager.OnClickItemSubmission", 3);
        Assert.Equal(300, gm.ruby);
        Assert.Equal(1, PlayerPrefs.GetInt("Execute_PerkQuest_Requirement_3"));
        Press("PerkQuestManager.OnClickItemSubmission", 0);
        Assert.Equal(0, PlayerPrefs.GetInt("Execute_PerkQuest_Requirement_0"));
        Assert.Equal(gm.lm.not_enough_metarial, gm.mm.txt_instance_message.text);
        Assert.Equal(0, psm.perk_execute.lv);

        // A boss kill gives exp to the global and the equipped tree.
        Assert.True(gm.player.mob.is_boss);
        int stage = gm.sm.monster_lv;
        while (gm.sm.monster_lv == stage)
        {
            Commands.Tap("Attack");
            EngineHost.Run(0.1f);
        }
        Assert.Equal(psm.data_mob_exp[1], global.exp);
        Assert.Equal(psm.data_mob_exp[1], rage.exp);
        Assert.Equal(global.exp, PlayerPrefs.GetInt("perk_mgr_1_exp"));

        // After a restart the rage tree is still on; its reset (250 ruby) keeps only the root.
        gm = TestWorld.RestartField();
        psm = gm.perkSuperMgr;
        Assert.Same(psm.perk_rage, psm.current_perk_mgr);
        Assert.Equal(1, psm.perk_rage.perk[1].lv);
        Assert.Equal(1, psm.global_perk_mgr.lv);
        psm.Open_Perk(psm.perk_rage);
        Press("PerkSuperManager.Ask_Reset_Perk");
        Confirm();
        Assert.Equal(50, gm.ruby);
        EngineHost.Run(5);
        psm = GameManager.instance.perkSuperMgr;
        Assert.Equal(0, psm.perk_rage.perk[1].lv);
        Assert.Equal(1, psm.perk_rage.perk[0].lv);
        Assert.Same(psm.perk_rage, psm.current_perk_mgr);
    }

    [Fact]
    public void Jobs_HoldingInvestLevelsTheJobItemsTakePointsAndTheNextStartRefundsIt()
    {
        GameManager gm = TestWorld.StartField(("rp", "1000000"), ("ruby", 300));
        JobManager jm = gm.jm;
        BigInteger rp = gm.rm.rp;
        BigInteger need = new BigInteger(gm.ep.data_job[0].job_exp);

        // Held down, the invest button puts a twentieth of the level's exp in each 0.05 s.
        var finger = new UnityEngine.EventSystems.PointerEventData(null);
        jm.btn_lvup.OnPointerEnter(finger);
        EngineHost.Run(2);
        jm.btn_lvup.OnPointerExit(finger);
        Assert.True(jm.lv >= 1);
        Assert.Equal(jm.lv, jm.jp);
        Assert.Equal(jm.lv, PlayerPrefs.GetInt(jm.lv_savename));
        Assert.True(gm.rm.rp <= rp - need);

        // A point goes into the first strength item; the second needs ten tree levels.
        JobKind str = gm.jobkind_str;
        int points = jm.jp;
        Press(str.item[1].gameObject.name + ".Select");
        Press("JobKind.LvUp");
        Assert.Equal(0, str.item[1].lv);
        Press(str.item[0].gameObject.name + ".Select");
        Press("JobKind.LvUp");
        Assert.Equal(1, str.item[0].lv);
        Assert.Equal(points - 1, jm.jp);
        Assert.Equal(1, PlayerPrefs.GetInt(str.item_savename + 0));

        // The next start retires the job: the levels go back as rp, for 200 ruby.
        BigInteger left = gm.rm.rp;
        BigInteger refund = jm.exp;
        for (int b = 0; b < jm.lv; b++)
        {
            refund += new BigInteger(gm.ep.data_job[b].job_exp);
        }
        gm = TestWorld.RestartField();
        Assert.Equal(0, gm.jm.lv);
        Assert.Equal(0, gm.jobkind_str.item[0].lv);
        Assert.Equal(100, gm.ruby);
        Assert.Equal((left + refund).ToString(), gm.rm.rp.ToString());
    }

    [Fact]
    public void Food_IsEatenForIngredientsOrRubyLevelledAndItsBuffLastsAcrossARestart()
    {
        GameManager gm = TestWorld.StartField(("food_material", 500), ("ruby", 250));
        FoodManager fm = gm.food_mgr;
        Food atk = fm.food[3];
        string name = atk.gameObject.name;

        // Eaten for 50 ingredients, the attack dish raises the attack power for 30 minutes.
        BigInteger power = gm.Attack_power;
        Press(name + ".set_select_eat_type", 0);
        Press(name + ".Ask_Eat");
        Confirm();
        Assert.Equal(450, fm.food_material);
        Assert.True(atk.isActive);
        Assert.Equal(1800f, atk.buff_time);
        Assert.True(gm.Attack_power > power);

        // The crit dish for 200 ruby; the next one for ruby finds 50.
        Food crit = fm.food[1];
        float chance = gm.critical_chance;
        Press(crit.gameObject.name + ".set_select_eat_type", 1);
        Press(crit.gameObject.name + ".Ask_Eat");
        Confirm();
        Assert.Equal(50, gm.ruby);
        Assert.True(crit.isActive);
        Assert.True(gm.critical_chance > chance);
        Press(crit.gameObject.name + ".Ask_Eat");
        Assert.Equal(50, gm.ruby);
        Assert.Equal(gm.lm.not_enough_ruby, gm.mm.txt_instance_message.text);

        // Levelled for Lv x 300 ingredients: Lv 2 for 300, then Lv 3's 600 is more than is left.
        Press(name + ".Ask_LvUp");
        Confirm();
        Assert.Equal(2, atk.lv);
        Assert.Equal(150, fm.food_material);
        Assert.Equal(2, PlayerPrefs.GetInt("food_lv_3"));
        Press(name + ".Ask_LvUp");
        Assert.Equal(2, atk.lv);
        Assert.Equal(150, fm.food_material);

        // After a restart the dish goes on with the time it had left.
        EngineHost.Run(2);
        gm = TestWorld.RestartField();
        atk = gm.food_mgr.food[3];
        Assert.True(atk.isActive);
        Assert.InRange(atk.buff_time, 1790f, 1799f);
        Assert.Equal(2, atk.lv);
    }

    [Fact]
    public void DungeonEntries_ElementalNeedsStage500AndATicketRefilledForRubyFoodIsFreeFiveTimesADay()
    {
        // Below stage 500 the elemental rift stays shut; the sixth food dungeon of the day costs
        // 100 ruby and reloads the field as that dungeon.
        GameManager gm = TestWorld.StartField(
            ("highest_lv", 400), ("food_dungeon_enter_count", 5), ("ruby", 150));
        Press("Pet_Dungeon.set_select_dungeon", 1);
        Press("Pet_Dungeon.Ask_Enter_Dungeon");
        Assert.Equal("500 " + gm.lm.stage_require, gm.mm.txt_instance_message.text);
        Assert.False(gm.mm.win_buymsg.activeSelf);
        Press("FoodManager.Ask_Enter_Food_Dungeon");
        Confirm();
        Assert.Equal(50, gm.ruby);
        Assert.Equal(6, PlayerPrefs.GetInt("food_dungeon_enter_count"));
        EngineHost.Run(5);
        Assert.Equal(SpawnManager.game_type.food_dungeon, GameManager.instance.sm.gt);

        // After the tenth food dungeon none is left; with the last ticket the water rift is
        // entered.
        gm = TestWorld.StartField(
            ("highest_lv", 600), ("ruby", 60), ("pet_ticket_ea", 1), ("food_dungeon_enter_count", 10));
        Press("FoodManager.Ask_Enter_Food_Dungeon");
        Assert.False(gm.mm.win_buymsg.activeSelf);
        Assert.Equal(gm.lm.not_enough_expedition, gm.mm.txt_instance_message.text);
        Press("Pet_Dungeon.set_select_dungeon", 1);
        Press("Pet_Dungeon.Ask_Enter_Dungeon");
        Confirm();
        EngineHost.Run(5);
        gm = GameManager.instance;
        Assert.Equal(SpawnManager.game_type.pet_dungeon, gm.sm.gt);
        Assert.Equal(1, gm.pet_dun.current_dungeon);
        Assert.Equal(0, gm.pet_dun.pet_ticket);

        // No ticket left: the ask turns into a refill for 50 ruby; the next costs 100.
        Press("Pet_Dungeon.Ask_Enter_Dungeon");
        Confirm();
        Assert.Equal(1, gm.pet_dun.pet_ticket);
        Assert.Equal(10, gm.ruby);
        Assert.Equal(1, PlayerPrefs.GetInt("pet_ticket_refill"));
        Press("Pet_Dungeon.Ask_Refill_Ticket");
        Confirm();
        Assert.Equal(1, gm.pet_dun.pet_ticket);
        Assert.Equal(10, gm.ruby);
    }

    // The epic sword window's button at that path (its listeners are added in code).
    static void TapEpic(string path)
    {
        Transform win = EpicSwordManager.instance.uiSystem.transform.Find("EpicSwordWindowObject/Win_Sword");
        win.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    }

    [Fact]
    public void EpicSwords_SealedSwordsBoughtForRubyDrawShardsThatCraftAndEquipASword()
    {
        // The draws' saved random state: this one rolls 1.88 of 100 first, in the S band (0-5),
        // then 30 of 100 for the sword, the first of the second S sword's 25 (weights 30, 25, ...).
        GameManager gm = TestWorld.StartField(
            ("ruby", 2500), ("epic_sword_normal_gacha_seed", "{\"seed\":58,\"draws\":0}"));
        EpicSwordGachaManager gacha = EpicSwordGachaManager.instance;
        EpicSwordManager esm = EpicSwordManager.instance;

        // A sealed sword for 2000 ruby; the prompt comes back and the next finds 500.
        Press("EpicSwordGachaShop.AskBuyGachax1");
        Confirm();
        Assert.Equal(500, gm.ruby);
        Assert.Equal(1, gacha.normalGacha);
        Assert.Equal(1, PlayerPrefs.GetInt("epic_sword_normal_gacha_ea"));
        Assert.Equal(gm.lm.not_enough_ruby, gm.mm.txt_instance_message.text);

        // Opened, it gives one shard of an S sword and 10 bonus points.
        Press("EpicSwordGachaManager.OpenGachaX1");
        Assert.Equal(0, gacha.normalGacha);
        Assert.Equal(10, gacha.bonusGachaPoint);
        Assert.Single(esm.UserEpicSwordInventory);
        EpicSword sword = esm.UserEpicSwordInventory[0];
        Assert.Equal(1, sword.Hon);
        Assert.False(sword.IsHave);
        Assert.Equal(EpicSwordRankType.S, sword.RankType);
        Assert.EndsWith("_s", sword.Id);
        Assert.Equal("1_s", sword.Id);
        Press("EpicSwordGachaManager.CloseGachaWindow");
        Press("EpicSwordGachaManager.OpenGachaX1");
        Assert.Equal(gm.lm.not_enough_metarial, gm.mm.txt_instance_message.text);

        // Its shard crafts the sword, still so after a restart; equipped, it raises the attack
        // power.
        Press("EpicSwordUISystem.OnClick_Button_Open_Main");
        Press("EpicSwordUISystem.OnClickSelectSword", sword.Id);
        TapEpic("Tab_Main/Tab_Craft/Button_CraftSword");
        Assert.True(esm.GetSwordOnInven(sword.Id).IsHave);
        gm = TestWorld.RestartField();
        esm = EpicSwordManager.instance;
        Assert.True(esm.IsHave(sword.Id));
        Assert.Equal(0, esm.GetSwordOnInven(sword.Id).Hon);
        Assert.Equal(10, EpicSwordGachaManager.instance.bonusGachaPoint);
        Press("EpicSwordUISystem.OnClick_Button_Open_Main");
        Press("EpicSwordUISystem.OnClickSelectSword", sword.Id);
        BigInteger atk = gm.Attack_power;
        TapEpic("Tab_Main/Tab_Info/Button_Equip");
        Assert.Equal(sword.Id, esm.GetEquippedSword().Id);
        Assert.Equal(sword.Id, PlayerPrefs.GetString("current_equip_sword_id"));
        Assert.True(gm.Attack_power > atk);

        // With the auto skin on (as it starts) the equipped sword's look is worn too; the toggle
        // turned off is saved.
        Assert.Equal((int)Sword_Skin_Type.epic, gm.skm.current_skin_type);
        Assert.Equal(int.Parse(esm.GetEpicSwordInfo(sword.Id).sword_num), gm.skm.current_skin);
        EpicSwordAutoSkinChanger.instance.tglAutoSkinChange.isOn = false;
        Press("EpicSwordAutoSkinChanger.set_autoSkinChange", false);
        Assert.Equal(0, PlayerPrefs.GetInt("epic_sword_auto_skin_change"));
    }

    [Fact]
    public void EpicSwords_LevelEvolveUpgradeMasterAndInvestPerksWithShardsExpElementsAndRuby()
    {
        GameManager gm = TestWorld.StartField(
            ("ruby", 150), ("GameManager.exp_savename", 1000000), ("fire_element", 1000), ("water_element", 1000),
            ("earth_element", 1000), ("RiftDungeonManager.rfp_savename", 100000),
            ("user_epicsword_inventory", "[{\"Id\":\"0_c\",\"RankType\":\"C\",\"Mastery\":0,\"Perk_Level\":[],"
                + "\"UpgradeCount\":0,\"Level\":8,\"Hon\":4,\"IsHave\":true},{\"Id\":\"1_c\",\"RankType\":\"C\","
                + "\"Mastery\":0,\"Perk_Level\":[],\"UpgradeCount\":0,\"Level\":1,\"Hon\":3,\"IsHave\":false}]"));
        EpicSwordManager esm = EpicSwordManager.instance;
        EpicSword sword = esm.GetSwordOnInven("0_c");
        Press("EpicSwordUISystem.OnClick_Button_Open_Main");
        Press("EpicSwordUISystem.OnClickSelectSword", "0_c");

        // Lv 8 to 9 costs exp.
        TapEpic("Tab_Main/Button_LvUp");
        int exp = gm.exp;
        int cost = esm.DataHolder.GetExpReqForLvUp(9);
        TapEpic("Tab_LvUp/Button_LvUp");
        Assert.Equal(9, sword.Level);
        Assert.Equal(exp - cost, gm.exp);

        // Lv 10, the C sword's last, is an evolution: its slots take C shards, then it levels.
        int slots = esm.DataHolder.GetHonReqCountForLvUp(EpicSwordRankType.C, 10);
        Assert.True(slots > 0 && slots < 4);
        for (int i = 0; i < slots; i++)
        {
            Press("EpicSwordUISystem.OnClickSelecetHon", "1_c");
        }
        TapEpic("Tab_Upgrade/Button_Upgrade");
        Assert.Equal(10, sword.Level);
        Assert.Equal(3 - slots, esm.GetSwordOnInven("1_c").Hon);
        Assert.Equal(gm.exp, exp - cost);

        // An upgrade with its own shard (+2) and the other C shard left (+1).
        TapEpic("Tab_Main/Button_Upgrade");
        Press("EpicSwordUISystem.OnClickSelecetHon", "0_c");
        Press("EpicSwordUISystem.OnClickSelecetHon", "1_c");
        TapEpic("Tab_Upgrade/Button_Upgrade");
        Assert.Equal(3, sword.UpgradeCount);
        Assert.Equal(3, sword.Hon);

        // Mastery 1 for elements and rift power; its point goes into the first perk (attack x10
        // per level, the sheet's perk_0), which the equipped sword adds to the attack power; the
        // second press finds no point left.
        Press("EpicSwordUISystem.OnClickSelectSword", "0_c");
        TapEpic("Tab_Main/Tab_Info/Button_Equip");
        TapEpic("Tab_Main/Button_Perk");
        TapEpic("Tab_Perk/ExpControl/Button_LvUp");
        Assert.Equal(1, sword.Mastery);
        Assert.True(gm.pm.fire_element < 1000 && gm.rift_mgr.rfp < 100000);
        BigInteger atk = gm.Attack_power;
        Press("EpicSwordUISystem.OnClickPerk", 0);
        TapEpic("Tab_Perk/PerkControl/Button_PerkLvUp");
        TapEpic("Tab_Perk/PerkControl/Button_PerkLvUp");
        Assert.Equal(1, sword.Perk_Level[0]);
        Assert.True(gm.Attack_power > atk);

        // The perk reset takes 100 ruby and gives the point back.
        TapEpic("Tab_Perk/PerkControl/Button_ResetPerk");
        Confirm();
        Assert.Equal(50, gm.ruby);
        Assert.Equal(0, sword.Perk_Level[0]);
        Assert.Equal(atk.ToString(), gm.Attack_power.ToString());

        gm = TestWorld.RestartField();
        sword = EpicSwordManager.instance.GetSwordOnInven("0_c");
        Assert.Equal(10, sword.Level);
        Assert.Equal(3, sword.UpgradeCount);
        Assert.Equal(1, sword.Mastery);
        Assert.Equal(3, sword.Hon);
    }

    // A helper picked in the exchange's list (buttons 0-5 melee 1-6, 6-10 range 1-5): its
    // button's own listener names the helper, then the pick the window added runs.
    static void PickHelper(int button)
    {
        Commands.Tap("btn_select_helper" + button);
    }

    // One trade through the window: the helper given, the helper got, then the exchange.
    static void Trade(int give_button, int get_button)
    {
        Press("HelperExchange.Open_Select_Input_Piece");
        PickHelper(give_button);
        Press("HelperExchange.Open_Select_Output_Piece");
        PickHelper(get_button);
        Press("HelperExchange.Exchange_Helper_Piece");
        EngineHost.Run(1);
    }

    [Fact]
    public void HelperExchange_Trades100PiecesFor50FreeThreeTimesADayThenForRisingRuby()
    {
        GameManager gm = TestWorld.StartField(
            ("GameManager.exp_savename", 200000), ("ruby", 150), ("melee_helper_piece_1", 350),
            ("range_helper_piece_2", 1), ("HelperExchange.exchange_count_savename", 2));
        HelperExchange ex = gm.helper_ex;
        Helper give = gm.melee_helper_mgr.helper[1];
        Helper get = gm.range_helper_mgr.helper[2];

        // Nothing picked: the give button shakes.
        Press("HelperExchange.Exchange_Helper_Piece");
        Assert.Equal(0.3f, ex.btn_input.GetComponent<Shake_v2>().runtime_origin);

        // The same helper can't be given and got; a helper with no piece can't be got.
        Press("HelperExchange.Open_Select_Input_Piece");
        PickHelper(0);
        Press("HelperExchange.Open_Select_Output_Piece");
        PickHelper(0);
        Assert.Null(ex.output_helper);
        PickHelper(8);
        Assert.Null(ex.output_helper);
        PickHelper(7);
        Assert.Same(get, ex.output_helper);

        // The day's third trade is free: 100 pieces and 50000 exp for 50 pieces.
        Press("HelperExchange.Exchange_Helper_Piece");
        EngineHost.Run(1);
        Assert.Equal(250, give.piece);
        Assert.Equal(51, get.piece);
        Assert.Equal(150000, gm.exp);
        Assert.Equal(150, gm.ruby);
        Assert.Equal(3, PlayerPrefs.GetInt("HelperExchange.exchange_count_savename"));
        Assert.Null(ex.input_helper);

        // The fourth costs 100 ruby; the fifth's 200 is more than is left.
        Trade(0, 7);
        Assert.Equal(150, give.piece);
        Assert.Equal(50, gm.ruby);
        Trade(0, 7);
        Assert.Equal(150, give.piece);
        Assert.Equal(gm.lm.not_enough_ruby, gm.mm.txt_instance_message.text);
    }

    [Fact]
    public void Skins_AreBoughtInTheirOwnCurrencyEquippedAndUpgradedForRiftPower()
    {
        GameManager gm = TestWorld.StartField(
            ("soul", "1500"), ("ruby", 100), ("RiftDungeonManager.rfp_savename", 8000),
            ("skin_upgrade_lv_helmet", 49));
        SkinManager helmets = gm.skin_helmet;
        Skin skin = helmets.skin[1];
        int repeat = helmets.skin_stat_repeat;

        // Helmet 1 is priced in soul: bought, its crit-damage stat counts.
        Press(skin.gameObject.name + ".Select");
        Assert.Equal(Cost_Type.soul, gm.ep.data_skin[1].helmet_cost_type);
        Press("SkinManager.Buy");
        Assert.Equal(1, skin.have);
        Assert.Equal((1500 - int.Parse(gm.ep.data_skin[1].helmet_cost)).ToString(), gm.soul.ToString());
        Assert.Equal(repeat + skin.stat, helmets.skin_stat_repeat);

        // Helmet 4 is priced in ruby, more than there is: not bought.
        Skin dear = helmets.skin[4];
        Press(dear.gameObject.name + ".Select");
        Assert.Equal(Cost_Type.ruby, gm.ep.data_skin[4].helmet_cost_type);
        Press("SkinManager.Buy");
        Assert.Equal(0, dear.have);
        Assert.Equal(100, gm.ruby);

        Press(skin.gameObject.name + ".Select");
        Press("SkinManager.Equip_Change");
        Assert.Equal(1, helmets.current_skin);

        // The helmet upgrade to Lv 50 takes 7450 rift power and raises every helmet's stat to
        // +100%; the next level's 7500 is more than is left.
        int stat = skin.stat;
        Press("SkinUpgrade.LvUp");
        Assert.Equal(50, gm.skinUpgrade_mgr.skin_upgrade[0].lv);
        Assert.Equal(550, gm.rift_mgr.rfp);
        Assert.Equal(2 * gm.ep.data_skin[1].helmet_stat, skin.stat);
        Assert.True(skin.stat > stat);
        Press("SkinUpgrade.LvUp");
        Assert.Equal(50, gm.skinUpgrade_mgr.skin_upgrade[0].lv);

        gm = TestWorld.RestartField();
        Assert.Equal(1, gm.skin_helmet.current_skin);
        Assert.Equal(1, gm.skin_helmet.skin[1].have);
        Assert.Equal(50, gm.skinUpgrade_mgr.skin_upgrade[0].lv);
    }

    [Fact]
    public void Cheat_UnlockAllSkinsLeavesEverySkinOwned()
    {
        GameManager gm = TestWorld.StartField();
        Press("Cheat.Unlock_All_Skins");
        foreach (SkinManager skins in new[] { gm.skin_helmet, gm.skin_costume, gm.skin_back })
        {
            Assert.All(skins.skin, skin => Assert.Equal(1, PlayerPrefs.GetInt(skin.have_savename)));
        }
        Assert.All(gm.skm.rift_skin, skin => Assert.Equal(1, skin.have));
        gm = TestWorld.RestartField();
        Assert.Equal(gm.info.total_costume_skin + " / " + gm.info.total_costume_skin, gm.info.txt_costume_skin_have.text);
    }

    [Fact]
    public void EpicSwords_OpenPastStage750WithFiveFreeSwordsListTheOddsAndKeepABonusDraw()
    {
        GameManager gm = TestWorld.StartField(
            ("highest_lv", 800), ("epic_sword_bonus_gacha_point", 500));
        EpicSwordGachaManager gacha = EpicSwordGachaManager.instance;

        // Past stage 750 the menu opens once, with five sealed swords.
        Press("EpicSwordTutorial.CheckEpicSwordUnlockState");
        Assert.True(SceneWiring.Get<EpicSwordTutorial>().objMenu.activeSelf);
        Assert.Equal(5, gacha.normalGacha);
        Press("EpicSwordTutorial.CheckEpicSwordUnlockState");
        Assert.Equal(5, gacha.normalGacha);

        // The odds list every rank of the normal draw, S first.
        Press("EpicSwordGachaPercentSheet.OpenGachaPercentSheet", (int)EGachaType.normal);
        string odds = EpicSwordGachaPercentSheet.instance.txtPercentSheet.text;
        Assert.Contains("S: 5%", odds);
        Assert.Contains("C: 35%", odds);

        // 500 bonus points draw an S or A shard, kept after a restart.
        Press("EpicSwordGachaManager.OpenGachaBonus");
        Assert.Equal(0, gacha.bonusGachaPoint);
        EpicSword shard = Assert.Single(EpicSwordManager.instance.UserEpicSwordInventory);
        Assert.True(shard.RankType == EpicSwordRankType.S || shard.RankType == EpicSwordRankType.A);
        Press("EpicSwordGachaManager.OpenGachaBonus");
        Assert.Equal(gm.lm.not_enough_metarial, gm.mm.txt_instance_message.text);

        TestWorld.RestartField();
        Assert.Equal(1, EpicSwordManager.instance.GetSwordOnInven(shard.Id).Hon);
        Assert.Equal(0, EpicSwordGachaManager.instance.bonusGachaPoint);
        Assert.Equal(5, EpicSwordGachaManager.instance.normalGacha);
    }

    [Fact]
    public void HelperSkill_FiresOnItsOwnWhenItsCooldownRunsOut()
    {
        // A range helper 1 at grade 10, equipped: its skill comes every 30 s (counted from the
        // start) and pays souls.
        GameManager gm = TestWorld.StartField(
            ("range_helper_grade_1", 10), ("range_helper_lv_1", 1), ("current_helper_range", 1));
        HelperManager mgr = gm.range_helper_mgr;
        HelperSkill skill = mgr.helper[1].skill;
        Assert.Equal(30f, mgr.helper[1].skill_cool);
        int uses = gm.info.total_skill;
        EngineHost.Run(20);
        Assert.Equal(uses, gm.info.total_skill);
        Assert.InRange(skill.cooltime, 4f, 7f);

        // It fires in the next 7 s: counted as a skill use, its effect shown, its souls paid.
        BigInteger soul = gm.soul;
        for (int i = 0; i < 70 && gm.info.total_skill == uses; i++)
        {
            soul = gm.soul;
            EngineHost.Run(0.1f);
        }
        Assert.Equal(uses + 1, gm.info.total_skill);
        Assert.True(mgr.eff_skill_base.activeSelf);
        Assert.True(gm.soul > soul);
        EngineHost.Run(1);
        Assert.InRange(skill.cooltime, 28f, 30f);
    }

    [Fact]
    public void ShopNpcs_TalkAndSendThePlayerOutWhenTouched()
    {
        GameManager gm = TestWorld.StartField();

        // The sword shop's keeper: a line on entering; touched, a line, then the shop closes.
        EpicSwordNpc npc = EpicSwordNpc.instance;
        npc.window.SetActive(true);
        Press("EpicSwordNpc.EnterDialog");
        Assert.Contains(npc.txtLine.text, GearTexts(gm.ep.ld_epicSwordNpc, 0, 17));
        Press("EpicSwordNpc.TouchBoobs");
        Assert.Contains(npc.txtLine.text, GearTexts(gm.ep.ld_epicSwordNpc, 17, 27));
        EngineHost.Run(1.5f);
        Assert.False(npc.window.activeSelf);
        Assert.Equal(gm.lm.kicked_out, gm.mm.txt_instance_message.text);

        // The cook likewise.
        FoodManager fm = gm.food_mgr;
        fm.win_shop.SetActive(true);
        Press("FoodManager.set_select_chat_num", 0);
        Press("FoodManager.Open_Chat");
        Assert.Contains(fm.txt_npc_script.text, fm.str_npc_script_eat);
        Press("FoodManager.set_select_chat_num", 3);
        Press("FoodManager.Open_Chat");
        Assert.Contains(fm.txt_npc_script.text, fm.str_npc_script_boobs);
        EngineHost.Run(1.5f);
        Assert.False(fm.win_shop.activeSelf);
    }

    static List<string> GearTexts(List<Language_Data> sheet, int from, int to)
    {
        var texts = new List<string>();
        for (int i = from; i < to; i++)
        {
            string text = null;
            GameManager.instance.Language_Changer(sheet, i, ref text);
            texts.Add(text);
        }
        return texts;
    }

    [Fact]
    public void DuelBladeTree_RiftBladeStrikesStacksAndCoolsDown()
    {
        GameManager gm = TestWorld.StartField(
            ("current_perk_manager", (int)EPerkType.DuelBlade), ("perk_mgr_6_lv", 5), ("perk_6_0_lv", 1),
            ("perk_6_1_lv", 1), ("perk_6_2_lv", 1), ("perk_6_3_lv", 1), ("perk_6_4_lv", 1));
        Perk_DuelBlade duel = gm.perkSuperMgr.perk_DuelBlade;
        Assert.Same(duel, gm.perkSuperMgr.current_perk_mgr);
        Assert.True(duel.objRiftBlade.activeSelf);

        // The rift blade counts as a skill, adds a stack (its attack multiplier) and cools down;
        // pressed again meanwhile, nothing.
        TestWorld.WaitForBattle(GameManager.instance);
        int uses = gm.info.total_skill;
        Press("Perk_DuelBlade.ActiveRiftBlade");
        Assert.Equal(uses + 1, gm.info.total_skill);
        // One stack, or two when the double blade perk's roll hits.
        int stacks = duel.stack_cur;
        Assert.InRange(stacks, 1, 2);
        Assert.Equal(stacks * gm.perkSuperMgr.GetAmount<int>(EPerkType.DuelBlade, 4), duel.atkStatMult);
        Assert.Equal(skill_State.cool, duel.riftBladeState);
        Press("Perk_DuelBlade.ActiveRiftBlade");
        Assert.Equal(stacks, duel.stack_cur);
        EngineHost.Run(7);
        Assert.Equal(skill_State.ready, duel.riftBladeState);
    }
}
