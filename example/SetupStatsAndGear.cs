using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene's stats and gear as the editor set them: the sword stats, stage points,
/// artifacts, swords and skins, epic swords, relics, jobs, helpers, perks, skills, pets.
/// </summary>
public static partial class Scenes
{
    static partial void SetupStatsAndGear(GameManager gm)
    {
        // SwordStatManager: the 25 attack arts (Sword Art 1-20, Blade Art 1-5), the 20 soul arts
        // (Soul Harvest 1-15, Soul Reaping 1-5) and the 4 other stats, as the name sheets list
        // them; stat[] holds every stat that prices its step, to be repriced when the step changes;
        // a tab per stat category.
        SwordStatManager ssm = gm.ssm;
        ssm.stat_atk = new StatManager[25];
        ssm.stat_atk[0] = SceneWiring.Get<Stat_Atk>();
        ssm.stat_atk[1] = SceneWiring.Get<Stat_AtkMult>();
        for (int i = 2; i < 20; i++)
        {
            ssm.stat_atk[i] = (StatManager)SceneWiring.Get(GearType("Stat_Atk_" + (i + 1)));
        }
        for (int i = 20; i < 25; i++)
        {
            // Stat_Blade: the cost exponent goes on in steps of 31 after Stat_Atk_20's 410.
            var blade = SceneWiring.Add<Stat_Blade>();
            blade.increaseCostLength = 410 + 31 * (i - 19);
            ssm.stat_atk[i] = blade;
        }
        ssm.stat_drop_soul = new StatManager[20];
        ssm.stat_drop_soul[0] = SceneWiring.Get<Stat_DropSoul>();
        for (int i = 1; i < 15; i++)
        {
            ssm.stat_drop_soul[i] = (StatManager)SceneWiring.Get(GearType("Stat_DropSoul_" + (i + 1)));
        }
        for (int i = 15; i < 20; i++)
        {
            ssm.stat_drop_soul[i] = SceneWiring.Add<Stat_Soul>();
        }
        ssm.stat_etc = new StatManager[]
        {
            SceneWiring.Get<Stat_CritChance>(), SceneWiring.Get<Stat_CritMult>(), SceneWiring.Get<Stat_SoulAtkMult>(),
            SceneWiring.Get<Stat_TapSoul>()
        };
        // The panels bound by child order: 1 head, 2 info, 3/1 cost, 4 locker, 4/0 locker text.
        foreach (StatManager stat in ssm.stat_atk)
        {
            stat.obj_ui = GearStatPanel(stat.gameObject);
        }
        foreach (StatManager stat in ssm.stat_drop_soul)
        {
            stat.obj_ui = GearStatPanel(stat.gameObject);
        }

        // StagePointManager: the stage-point stat tiers, each revealed when the one before maxes.
        StagePointManager spm = gm.stage_point_mgr;
        spm.stat_atk = GearStats("Stage_Stat_Atk", 6);
        spm.stat_soul = GearStats("Stage_Stat_Soul", 6);
        spm.stat_critAtk = GearStats("Stage_Stat_CritAtk", 3);
        spm.stat_soulAtk = GearStats("Stage_Stat_SoulAtk", 3);
        // Stage stats from tier 3 or 4 on find their texts under their menu by name.
        foreach (StatManager[] tiers in new[] { spm.stat_atk, spm.stat_soul, spm.stat_critAtk, spm.stat_soulAtk })
        {
            foreach (StatManager stat in tiers)
            {
                GameObject menu = SceneWiring.Child(stat.gameObject, "obj_menu");
                SceneWiring.Child(menu, "Text_Head", typeof(Text));
                SceneWiring.Child(menu, "Text_Info", typeof(Text));
                SceneWiring.Child(menu, "Button_Buy/Text_Cost", typeof(Text));
                stat.menu.obj_menu = menu;
            }
        }
        ssm.stat = GearJoin(ssm.stat_atk, ssm.stat_drop_soul, ssm.stat_etc, spm.stat_atk, spm.stat_soul, spm.stat_critAtk,
            spm.stat_soulAtk);
        // A tier of the attack and soul arts opens when the one before reaches Lv 100 (its locker
        // shows that level); the first tiers and the other stats have no locker up.
        foreach (StatManager stat in ssm.stat)
        {
            int atk = Array.IndexOf(ssm.stat_atk, stat);
            int soul = Array.IndexOf(ssm.stat_drop_soul, stat);
            if (atk > 0 || soul > 0)
            {
                stat.unlock_lv = 100;
            }
            else
            {
                stat.obj_locker.SetActive(false);
            }
        }
        ssm.tab_ability = GearObjects(ssm.gameObject, "tab_ability", 3);

        // Stat_Swordsmanship, Stat_AutoSoul: the save keys that the rebirth resets by name.
        gm.st_swordsmanship.savename = "swordsmanship_lv";
        gm.st_autosoul.savename = "stat_auto_soul_lv";

        // Stat_Swordsmanship: the skip window's text is its third child; the window is closed
        // until a skip opens it.
        GameObject loading = gm.st_swordsmanship.win_LvUpLoading;
        loading.SetActive(false);
        SceneWiring.Child(loading, "Image_Back", typeof(Image));
        SceneWiring.Child(loading, "Image_Loading", typeof(Image));
        SceneWiring.Child(loading, "Text_Loading", typeof(Text));

        // Buff_*: the potions' ruby prices; the auto-attack potion's gauge runs over its 180 s.
        gm.buff_atkspeed.cost = 100;
        gm.buff_pwup.cost = 100;
        gm.buff_tm100.cost = 100;
        gm.buff_atkspeed.time_origin = 180f;

        // SwordManager: a slash and a laser animation for each of the four sword lines.
        gm.swm.animator_sword_line = new RuntimeAnimatorController[4];
        gm.swm.animator_laser_line = new RuntimeAnimatorController[4];
        // Eff_SwordLine 0, 2, 3: the sword lines play the animation SwordManager gives them.
        SceneWiring.Prefab<Eff_SwordLine>().gameObject.AddComponent<Animator>();
        SceneWiring.Prefab<Eff_SwordLine2>().gameObject.AddComponent<Animator>();
        SceneWiring.Prefab<Eff_SwordLine3>().gameObject.AddComponent<Animator>();

        // ArtifactManager: the 14 artifacts in the order of the artifact name sheet.
        gm.artifact_mgr.arti = new StatManager[]
        {
            gm.arti_slavepower, gm.arti_swordsmanship, gm.arti_atkmult, gm.arti_understagepowerup, gm.arti_debuff,
            gm.arti_atkmult_2, gm.arti_soulmult, gm.arti_bosstime, gm.arti_rpmult, gm.arti_rpatk, gm.arti_stage_skip,
            gm.arti_atkmult_3, gm.arti_rpmult_2, gm.arti_stage_jump
        };

        // JobKind x3: str, dex and wis trees of 8 items each (the job sheets), each item an icon of
        // its own; each tree keeps its item levels under keys of its own.
        gm.jobkind_dex = SceneWiring.Add<JobKind>();
        gm.jobkind_wis = SceneWiring.Add<JobKind>();
        JobKind[] kinds = { gm.jobkind_str, gm.jobkind_dex, gm.jobkind_wis };
        for (int k = 0; k < 3; k++)
        {
            kinds[k].jt = (JobType)k;
            kinds[k].item_savename = "job_" + (JobType)k + "_item_lv_";
            kinds[k].item = new Job[8];
            for (int i = 0; i < 8; i++)
            {
                Job job = SceneWiring.Add<Job>();
                job.gameObject.AddComponent<Image>();
                job.jk = kinds[k];
                job.jt = (JobType)k;
                // An item opens for every ten levels of its tree, as the tree's lines light.
                job.require_lv = 10 * i;
                kinds[k].item[i] = job;
            }
        }
        // JobManager: a tab per tree; the invest button, held, is its own (the rift's start-stage
        // buttons are others).
        gm.jm.menu = GearObjects(gm.jm.gameObject, "menu", 3);
        gm.jm.btn_lvup = SceneWiring.Add<Button_Over>();

        // HelperManager x2: melee (helpers 1-6) and range (helpers 1-5) after the "none" helper 0,
        // as in helper_data.csv; grade tables for grades 0-10; a card per helper with its piece
        // gauge (3), piece text (4), equip label (5/0) and five stars (7-11).
        gm.range_helper_mgr = SceneWiring.Add<HelperManager>();
        gm.range_helper_mgr.helper_type = Helper_Type.range;
        GearHelpers(gm.melee_helper_mgr, 7, "HelperSkill_Melee_");
        GearHelpers(gm.range_helper_mgr, 6, "HelperSkill_Range_");
        // HelperSkill_*: the grade tables (grades 0-10) the skill texts show; damage in % of the
        // helper's critical damage, counts, multipliers and seconds rising with the grade.
        var melee = gm.melee_helper_mgr.helper;
        var range = gm.range_helper_mgr.helper;
        var m1 = (HelperSkill_Melee_1)melee[1].skill;
        m1.data_min_dmg = GearGrades(200, 50);
        m1.data_max_dmg = GearGrades(400, 100);
        var m2 = (HelperSkill_Melee_2)melee[2].skill;
        m2.data_active_skill_amount = GearGrades(2, 1);
        m2.active_skill_run_time_origin = 10f;
        ((HelperSkill_Melee_3)melee[3].skill).data_active_skill_count = GearGrades(10, 1);
        ((HelperSkill_Melee_4)melee[4].skill).data_active_skill_mult = GearGrades(10, 5);
        var m5 = (HelperSkill_Melee_5)melee[5].skill;
        m5.data_active_skill_mult = GearGrades(10, 5);
        m5.active_skill_boss_time = 5;
        ((HelperSkill_Melee_6)melee[6].skill).data_active_skill_time = GearGrades(10, 1);
        ((HelperSkill_Range_1)range[1].skill).data_active_skill_amount = GearGrades(10, 5);
        ((HelperSkill_Range_2)range[2].skill).data_active_skill_mult = GearGrades(10, 5);
        var r3 = (HelperSkill_Range_3)range[3].skill;
        r3.active_skill_atk_repeat = new int[] { 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8 };
        r3.eff_arrow = new GameObject[8];
        r3.active_skill_min_dmg = 100;
        r3.active_skill_max_dmg = 300;
        ((HelperSkill_Range_5)range[5].skill).data_active_skill_time = GearGrades(5, 1);

        // HelperBox x3: the helper box and the rare box (ruby) and the stage point box, as the
        // box names in the helper sheet (rows 19-21); the amount bands per the comment's 50/30/15/4
        // (+1); the test tallies the opening counts into (2 types, 5 bands).
        gm.helper_box_mgr.box = new HelperBox[] { gm.helper_box, SceneWiring.Add<HelperBox>(), SceneWiring.Add<HelperBox>() };
        int[] box_cost = { 300, 1000, 3000 };
        for (int i = 0; i < 3; i++)
        {
            HelperBox box = gm.helper_box_mgr.box[i];
            box.num = i;
            box.cost_type = i < 2 ? Cost_Type.ruby : Cost_Type.sp;
            box.cost = box_cost[i];
            box.data_ea_chance = new float[] { 50f, 30f, 15f, 4f, 1f };
            box.data_ea = new int[] { 1 + 4 * i, 2 + 8 * i, 5 + 10 * i, 10 + 20 * i, 30 + 30 * i };
            box.test_type_count = new int[2];
            box.test_ea_count = new int[5];
        }
        // HelperBoxManager: the odds window lists the five bands.
        gm.helper_box_mgr.txt_box_percent = GearArray<Text>(gm.helper_box_mgr.gameObject, "txt_box_percent", 5);
        gm.helper_box_mgr.txt_box_reward = GearArray<Text>(gm.helper_box_mgr.gameObject, "txt_box_reward", 5);

        // HelperExchange: a button per helper (6 melee, 5 range) and their piece counts; nothing
        // picked to give or get at first.
        gm.helper_ex.btn_select_helper = GearArray<Button>(gm.helper_ex.gameObject, "btn_select_helper", 11);
        // Each button's own listener, set in the scene, names its helper (melee 1-6, then range
        // 1-5) before the pick the window adds runs; RemoveAllListeners leaves it.
        for (int i = 0; i < 11; i++)
        {
            HelperManager mgr = i < 6 ? gm.melee_helper_mgr : gm.range_helper_mgr;
            int num = i < 6 ? i + 1 : i - 5;
            gm.helper_ex.btn_select_helper[i].onClick.AddPersistentListener(() => gm.helper_ex.current_helper = mgr.helper[num]);
        }
        gm.helper_ex.txt_melee_piece = GearArray<Text>(gm.helper_ex.gameObject, "txt_melee_piece", 6);
        gm.helper_ex.txt_range_piece = GearArray<Text>(gm.helper_ex.gameObject, "txt_range_piece", 5);
        gm.helper_ex.input_helper = null;
        gm.helper_ex.output_helper = null;
        // The give and get buttons shake when pressed with nothing picked.
        gm.helper_ex.btn_input.gameObject.AddComponent<Shake_v2>();
        gm.helper_ex.btn_output.gameObject.AddComponent<Shake_v2>();

        // PerkSuperManager: the trees in EPerkType order (None, Global, Rage, Execute, SoulCrit,
        // Shadow, DuelBlade), the global tree with 9 perks and the others with 6, each rooted in
        // perk 0; a perk's recount follows what the code reads it for; the info window places up
        // to 9 perk buttons on a circle; the perk system's window switches between the locker and
        // the trees.
        PerkSuperManager psm = gm.perkSuperMgr;
        psm.perk_mgr = new PerkManager[]
        {
            SceneWiring.Get<Perk_Empty>(), SceneWiring.Get<Perk_Global>(), psm.perk_rage, psm.perk_execute,
            psm.perk_soulcrit, psm.perk_shadow, psm.perk_DuelBlade
        };
        for (int i = 0; i < psm.perk_mgr.Length; i++)
        {
            PerkManager tree = psm.perk_mgr[i];
            tree.perk = new Perk[i == 0 ? 0 : i == 1 ? 9 : 6];
            for (int j = 0; j < tree.perk.Length; j++)
            {
                tree.perk[j] = new Perk { core = j == 0 };
            }
        }
        ECountStatType[] global_counts =
        {
            ECountStatType.AttackPower, ECountStatType.MobSkipChance, ECountStatType.AttackPower,
            ECountStatType.CritChacne, ECountStatType.SwordsmanshipCost, ECountStatType.AttackPower,
            ECountStatType.DropSoulCritChance, ECountStatType.DashAtkPower, ECountStatType.SoulAtkCharge
        };
        for (int j = 0; j < 9; j++)
        {
            psm.perk_mgr[1].perk[j].count_stat_type = global_counts[j];
        }
        psm.perk_rage.perk[0].count_stat_type = ECountStatType.CritAtkPower;
        psm.perk_execute.perk[0].count_stat_type = ECountStatType.CritAtkPower;
        psm.perk_execute.perk[5].count_stat_type = ECountStatType.CritAtkPower;
        psm.perk_DuelBlade.perk[4].count_stat_type = ECountStatType.CritAtkPower;
        psm.global_perk_mgr = psm.perk_mgr[1];
        psm.btn_perk = GearObjects(psm.gameObject, "btn_perk", 9);
        psm.txt_lv = GearArray<Text>(psm.gameObject, "txt_lv", 9);
        psm.img_icon = GearArray<Image>(psm.gameObject, "img_icon", 9);
        psm.radius = 120f;
        psm.gameObject.AddComponent<Menu>().windows = new GameObject[] { psm.win_perk_locker, psm.win_perk_system };
        // Perk_DuelBlade: the sub sword is one object, animated and drawn; the stack count plays
        // its animation.
        psm.perk_DuelBlade.animSubSword = psm.perk_DuelBlade.imgSubSword.gameObject.AddComponent<Animator>();
        psm.perk_DuelBlade.objStack.AddComponent<Animator>();

        // PerkQuestManager: the quest window's four requirement slots, each its icon, its count, a
        // frame and a check mark.
        PerkQuestManager pqm = SceneWiring.Get<PerkQuestManager>();
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = SceneWiring.Child(pqm.PekrQuestRqSlotParent, "Slot" + i);
            SceneWiring.Child(slot, "Image_Icon", typeof(Image));
            SceneWiring.Child(slot, "Text_Count", typeof(Text));
            SceneWiring.Child(slot, "Image_Frame", typeof(Image));
            SceneWiring.Child(slot, "Image_Check", typeof(Image));
        }

        // SkillManager x2: the deal skills and the buff skills in the order of their name sheets,
        // with their cooldowns and run times in seconds.
        gm.buff_skill_mgr = SceneWiring.Add<SkillManager>();
        gm.skill_mgr.st = skill_type.deal;
        gm.buff_skill_mgr.st = skill_type.buff;
        gm.skill_mgr.skill = new Skill[]
        {
            GearSkill<Skill_SonicSlash>(skill_type.deal, 0, 30f, 0f), GearSkill<Skill_BigSword>(skill_type.deal, 1, 60f, 0f),
            GearSkill<Skill_SlashCut>(skill_type.deal, 2, 45f, 0f), GearSkill<Skill_TimeStop>(skill_type.deal, 3, 120f, 10f),
            GearSkill<Skill_SoulStrike>(skill_type.deal, 4, 60f, 0f)
        };
        gm.buff_skill_mgr.skill = new Skill[]
        {
            GearSkill<Skill_AtkMult>(skill_type.buff, 0, 180f, 10f), GearSkill<Skill_AutoAtk>(skill_type.buff, 1, 180f, 10f),
            GearSkill<Skill_CritChance>(skill_type.buff, 2, 180f, 10f), GearSkill<Skill_SoulGauge>(skill_type.buff, 3, 180f, 10f),
            GearSkill<Skill_SoulMult>(skill_type.buff, 4, 180f, 10f)
        };
        // The sword window (MainManager.win_sword): its Menu switches its tabs, the skill tab
        // among them.
        gm.mm.win_sword.AddComponent<Menu>().windows = new GameObject[] { SceneWiring.Child(gm.mm.win_sword, "Tab_SKILL") };
        // The sonic slash's run counts its hits: a burst of ten.
        gm.skill_mgr.skill[0].runtime_origin = 10f;

        // SkinManager x4: helmet, costume, back and effect, 20 skins each as the Skin sheet has,
        // in rows of five; the skin shown first is skin 0; each costume its hand colour.
        gm.skin_costume = SceneWiring.Add<SkinManager>();
        gm.skin_back = SceneWiring.Add<SkinManager>();
        gm.skin_effect = SceneWiring.Add<SkinManager>();
        SkinManager[] slots = { gm.skin_helmet, gm.skin_costume, gm.skin_back, gm.skin_effect };
        for (int k = 0; k < 4; k++)
        {
            SkinManager slot = slots[k];
            slot.st = (Skin_Type)k;
            slot.skin = new Skin[20];
            for (int i = 0; i < 20; i++)
            {
                Skin skin = SceneWiring.Add<Skin>();
                skin.st = slot.st;
                skin.sm = slot;
                slot.skin[i] = skin;
            }
            slot.now_skin = slot.skin[0];
            slot.obj_base = SceneWiring.Child(slot.gameObject, "obj_base", typeof(RectTransform));
            slot.skin_row = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                slot.skin_row[i] = SceneWiring.Child(slot.gameObject, "skin_row" + i, typeof(RectTransform));
            }
        }
        gm.skin_costume.data_hand_color = new Color[20];
        for (int i = 0; i < 20; i++)
        {
            gm.skin_costume.data_hand_color[i] = Color.white;
        }

        // SkinUpgradeManager: the helmet, costume, back and sword upgrades (SkinManager reads 0-2,
        // SwordSkinManager 3); the percent per level in each band of 100 levels, as the comment's
        // example (2, then 3).
        gm.skinUpgrade_mgr.skin_upgrade = new SkinUpgrade[4];
        Skin_Type[] upgrades = { Skin_Type.helmet, Skin_Type.costume, Skin_Type.back, Skin_Type.sword };
        for (int i = 0; i < 4; i++)
        {
            SkinUpgrade upgrade = SceneWiring.Add<SkinUpgrade>();
            upgrade.st = upgrades[i];
            upgrade.data_increase_percent = new int[] { 2, 3, 4 };
            gm.skinUpgrade_mgr.skin_upgrade[i] = upgrade;
        }

        // SwordSkinManager: a skin per sword grade and per rift sword (the Sword_Skin sheet) and
        // per epic sword; the skin tabs in Sword_Skin_Type order; the epic tab's own layout.
        SwordSkinManager skm = gm.skm;
        skm.skin = GearSwordSkins(skm, 207, Sword_Skin_Type.none);
        skm.rift_skin = GearSwordSkins(skm, 207, Sword_Skin_Type.rift);
        skm.epicSkin = GearSwordSkins(skm, 20, Sword_Skin_Type.epic);
        skm.menuSwordSkin = SceneWiring.Add<Menu>();
        skm.menuSwordSkin.windows = new GameObject[3];
        skm.tabEpicSkin.AddComponent<ContentSizeFitter>();
        skm.tabEpicSkin.AddComponent<GridLayoutGroup>();
        SceneWiring.Child(skm.equipMark_Epic, "Image_Mark", typeof(Image));

        // SwordAbilityManager: the 7 ability totals (the ability sheet's columns).
        SwordAbilityManager sam = gm.sam;
        sam.total_sa = new SwordAbility[7];
        for (int i = 0; i < 7; i++)
        {
            sam.total_sa[i] = SceneWiring.Add<SwordAbility>();
            sam.total_sa[i].txt_info = new Text[1];
        }
        sam.img_base.gameObject.AddComponent<RectTransform>();

        // RelicManager: its window closed at first; six equip slots (two open at first), the three
        // ms boxes, and the tables per grade (0 empty, 1-6 normal to epic, 7 ultimate, which reads
        // the jewel sheet); box odds per grade with entry 0 unread, as the code's comment shows;
        // the box popup (a button) and the stone shake for a second and play their animations; a
        // pick button per jewel type (1-6) for the ultimate reforge.
        RelicManager rm = gm.rm;
        rm.obj_relic.SetActive(false);
        rm.max_slot = 6;
        rm.relic = new Relic[6];
        for (int i = 0; i < 6; i++)
        {
            rm.relic[i] = SceneWiring.Add<Relic>();
            rm.relic[i].st = slot_type.equip;
        }
        rm.data_slot_open_cost = new int[] { 0, 0, 300, 500, 1000, 2000 };
        rm.ms_box_cost = new int[] { 1000, 4000, 10000 };
        rm.txt_ms_box_cost = GearArray<Text>(rm.gameObject, "txt_ms_box_cost", 3);
        rm.rp_box_cost = 1000;
        rm.ruby_box_0_cost = 300;
        rm.ruby_box_1_cost = 1000;
        rm.data_atk_mult = new int[] { 0, 10, 20, 40, 80, 160, 320, 0 };
        rm.data_atk_bonus = new int[] { 0, 5, 10, 20, 40, 80, 160, 0 };
        rm.data_crit_chance = new float[] { 0f, 0.5f, 1f, 1.5f, 2f, 2.5f, 3f, 0f };
        rm.data_soul_mult = new int[] { 0, 5, 10, 20, 40, 80, 160, 0 };
        rm.data_soul_atk_charge = new int[] { 0, 5, 10, 20, 40, 80, 160, 0 };
        rm.data_crit_mult = new int[] { 0, 10, 20, 40, 80, 160, 320, 0 };
        rm.data_relic_sell_reward = new int[] { 0, 1, 2, 4, 8, 16, 32, 64 };
        rm.data_relic_upgrade_chance = new float[] { 0f, 50f, 40f, 30f, 20f, 10f, 5f, 0f };
        rm.data_upgrade_cost = new int[] { 0, 10, 20, 40, 80, 160, 320, 0 };
        rm.data_reforge_cost = new int[] { 0, 50, 100, 150, 200, 250, 300, 500 };
        rm.data_rp_box_chance = new float[] { 0f, 60f, 30f, 10f };
        rm.data_ruby_box_0_chance = new float[] { 0f, 0f, 50f, 30f, 15f, 5f };
        rm.data_ruby_box_1_chance = new float[] { 0f, 0f, 0f, 50f, 30f, 15f, 5f };
        rm.msg_open_box.AddComponent<Button>();
        rm.img_msg_box.gameObject.AddComponent<Shake>();
        rm.img_msg_box.gameObject.AddComponent<Animator>();
        rm.img_icon.gameObject.AddComponent<Shake>();
        rm.shake_time = 1f;
        rm.btn_select_jewel = GearArray<Button>(rm.gameObject, "btn_select_jewel", 6);
        foreach (Button jewel in rm.btn_select_jewel)
        {
            jewel.gameObject.AddComponent<Image>();
        }
        foreach (Relic relic in rm.relic)
        {
            relic.ani_shine = SceneWiring.Child(relic.gameObject, "ani_shine", typeof(Animator));
        }

        // RelicInventory: rows of four slots (a row at first, up to six), a locker per locked row
        // with its price, and the three boxes; the stone shakes for a second on upgrade.
        RelicInventory ri = gm.ri;
        ri.relic = new Relic[24];
        for (int i = 0; i < 24; i++)
        {
            ri.relic[i] = SceneWiring.Add<Relic>();
            ri.relic[i].st = slot_type.inventory;
            ri.relic[i].gameObject.AddComponent<RectTransform>();
        }
        ri.pos_x = new int[] { -150, -50, 50, 150 };
        ri.obj_locker = GearObjects(ri.gameObject, "obj_locker", 5);
        ri.unlock_cost = new int[] { 300, 500, 1000, 2000, 3000 };
        ri.txt_box_cost = GearArray<Text>(ri.gameObject, "txt_box_cost", 3);
        ri.img_icon.gameObject.AddComponent<Shake>();
        ri.shake_time = 1f;
        foreach (Relic relic in ri.relic)
        {
            relic.ani_shine = SceneWiring.Child(relic.gameObject, "ani_shine", typeof(Animator));
        }

        // PetManager: the 19 pets of the Pet sheet (0 stands for none), their elements in the
        // fire/water/earth turn of their names; five stars; the normal pets' price per level.
        PetManager pm = gm.pm;
        pm.pet = new Pet[19];
        pm.btn_pet = new Button[19];
        for (int i = 0; i < 19; i++)
        {
            Pet pet = SceneWiring.Add<Pet>();
            pet.gm = gm;
            pet.pe = (pet_element)(i % 3);
            pm.pet[i] = pet;
            pm.btn_pet[i] = SceneWiring.Child(pm.gameObject, "btn_pet" + i, typeof(Button)).GetComponent<Button>();
            SceneWiring.Child(pm.btn_pet[i].gameObject, "Image_Pet", typeof(Image));
        }
        pm.img_star = GearArray<Image>(pm.gameObject, "img_star", 5);
        pm.data_normal_cost = new int[] { 20, 40, 60, 80, 100 };

        // InstantStatManager: ten buff icons (hidden until a buff shows), each with its time text;
        // an icon per EInstantStatType.
        InstantStatManager ism = gm.instant_stat_mgr;
        ism.instant_stat = new InstantStat[10];
        for (int i = 0; i < 10; i++)
        {
            ism.instant_stat[i] = SceneWiring.Add<InstantStat>();
            GameObject icon = SceneWiring.Child(ism.obj_ui, "Icon" + i, typeof(Image), typeof(RectTransform));
            SceneWiring.Child(icon, "Text_Time", typeof(Text));
            icon.SetActive(false);
        }
        ism.sprite_buff_icon = new Sprite[Enum.GetNames(typeof(EInstantStatType)).Length];

        // EpicSwordGachaManager: the draw menu's three items, five draw slots, a stone per rank
        // and per draw type.
        EpicSwordGachaManager gacha = SceneWiring.Get<EpicSwordGachaManager>();
        foreach (string item in new[] { "Item_Openx1", "Item_Openx5", "Item_Bonus" })
        {
            SceneWiring.Child(gacha.winGachaMenu, item + "/Text_Info", typeof(Text));
        }
        gacha.epicSwordGachas = new EpicSwordGacha[5];
        for (int i = 0; i < 5; i++)
        {
            gacha.epicSwordGachas[i] = SceneWiring.Add<EpicSwordGacha>();
        }
        gacha.imgsStoneShine = new Sprite[4];
        gacha.imgsStone = new Sprite[3];

        // EpicSwordUISystem: the sword window with the children it finds by name (tabs main,
        // upgrade, level-up, perk and story, switched by the window's Menu), four upgrade slots,
        // four perk icons, four stat rows per tab, the sort dropdown's four options; the list slots
        // it copies.
        EpicSwordUISystem esu = SceneWiring.Get<EpicSwordUISystem>();
        GameObject win = SceneWiring.Child(esu.transform.Find("EpicSwordWindowObject").gameObject, "Win_Sword", typeof(Menu));
        SceneWiring.Child(win, "Image_Cur_Sword", typeof(Image), typeof(RectTransform), typeof(Shadow));
        SceneWiring.Child(win, "Text_Cur_Name", typeof(Text));
        SceneWiring.Child(win, "Cur_Hon/Image_Icon_Hon", typeof(Image));
        SceneWiring.Child(win, "Cur_Hon/Text_Hon_Count", typeof(Text));
        SceneWiring.Child(win, "Mask_SwordList");
        SceneWiring.Child(win, "Mask_HonList");
        Dropdown sort = SceneWiring.Child(win, "Filtering_Toggle/Dropdown", typeof(Dropdown)).GetComponent<Dropdown>();
        for (int i = 0; i < 4; i++)
        {
            sort.options.Add(new Dropdown.OptionData());
        }
        SceneWiring.Child(win, "Filtering_Toggle/Dropdown/Label", typeof(Text));
        SceneWiring.Child(win, "Tab_Main/Tab_Craft/Button_CraftSword", typeof(Button));
        SceneWiring.Child(win, "Tab_Main/Tab_Craft/Required_Material/Image_Material", typeof(Image));
        SceneWiring.Child(win, "Tab_Main/Tab_Craft/Required_Material/Image_Material/Text_Count", typeof(Text));
        SceneWiring.Child(win, "Tab_Main/Tab_Info/Button_Equip/Text", typeof(Text));
        SceneWiring.Child(win, "Tab_Main/Tab_Info/Button_Equip", typeof(Button));
        foreach (string button in new[] { "Button_Upgrade", "Button_LvUp", "Button_Story", "Button_Perk" })
        {
            SceneWiring.Child(win, "Tab_Main/" + button, typeof(Button));
        }
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = SceneWiring.Child(win, "Tab_Upgrade/Upgrade_Metarial_List/Slot" + i, typeof(Button));
            SceneWiring.Child(slot, "Image_Hon", typeof(Image));
            SceneWiring.Child(slot, "Text_Upgrade", typeof(Text));
            GameObject perk = SceneWiring.Child(win, "Tab_Perk/PerkControl/Perk_List/Perk" + i, typeof(Button));
            SceneWiring.Child(perk, "Mask/Image", typeof(Image));
            SceneWiring.Child(perk, "Text_Lv", typeof(Text));
            SceneWiring.Child(win, "Tab_Perk/ExpControl/Required_Material/Image_Material" + i, typeof(Image));
            SceneWiring.Child(win, "Tab_Perk/ExpControl/Required_Material/Image_Material" + i + "/Text_Count", typeof(Text));
            foreach (string tab in new[] { "Tab_Main/Tab_Info", "Tab_Upgrade", "Tab_LvUp" })
            {
                foreach (string text in new[] { "Text_stat_name", "Text_cur_stat", "Text_next_stat" })
                {
                    SceneWiring.Child(win, tab + "/Mask_Change_Stat/Base/Stat" + i + "/" + text, typeof(Text));
                }
            }
        }
        SceneWiring.Child(win, "Tab_Upgrade/Button_Upgrade/Text", typeof(Text));
        SceneWiring.Child(win, "Tab_Upgrade/Button_Upgrade", typeof(Button));
        SceneWiring.Child(win, "Tab_LvUp/Button_LvUp/Text", typeof(Text));
        SceneWiring.Child(win, "Tab_LvUp/Button_LvUp", typeof(Button));
        SceneWiring.Child(win, "Tab_LvUp/Required_Material/Image_Material", typeof(Image));
        SceneWiring.Child(win, "Tab_LvUp/Required_Material/Image_Material/Text_material_require_count", typeof(Text));
        SceneWiring.Child(win, "Tab_Perk/PerkControl/Image_Select_Mark");
        SceneWiring.Child(win, "Tab_Perk/PerkControl/Button_ResetPerk", typeof(Button));
        SceneWiring.Child(win, "Tab_Perk/PerkControl/Image_CurPerkIcon", typeof(Image));
        SceneWiring.Child(win, "Tab_Perk/PerkControl/Text_CurPerkName", typeof(Text));
        SceneWiring.Child(win, "Tab_Perk/PerkControl/Mask_Stat/Base/Text_Info", typeof(Text));
        SceneWiring.Child(win, "Tab_Perk/PerkControl/Mask_Stat/Base/Text_Info_Next", typeof(Text));
        SceneWiring.Child(win, "Tab_Perk/PerkControl/Button_PerkLvUp/Text", typeof(Text));
        SceneWiring.Child(win, "Tab_Perk/PerkControl/Button_PerkLvUp", typeof(Button));
        SceneWiring.Child(win, "Tab_Perk/ExpControl/Text_Lv", typeof(Text));
        SceneWiring.Child(win, "Tab_Perk/ExpControl/Button_LvUp/Text", typeof(Text));
        SceneWiring.Child(win, "Tab_Perk/ExpControl/Button_LvUp", typeof(Button));
        SceneWiring.Child(win, "Tab_Story/Mask_Story/Text_Story", typeof(Text));
        var tabs = new System.Collections.Generic.List<GameObject>();
        foreach (string tab in new[] { "Tab_Main", "Tab_Upgrade", "Tab_LvUp", "Tab_Perk", "Tab_Story" })
        {
            tabs.Add(SceneWiring.Child(win, tab));
        }
        win.GetComponent<Menu>().windows = tabs.ToArray();
        // The main tab's upgrade, perk and story buttons open their tabs through the window's Menu
        // (the code adds what each tab then shows).
        foreach (string tab in new[] { "Upgrade", "Perk", "Story" })
        {
            GameObject target = tabs.Find(t => t.name == "Tab_" + tab);
            win.transform.Find("Tab_Main/Button_" + tab).GetComponent<Button>().onClick.AddListener(
                () => win.GetComponent<Menu>().Open_Menu(target));
        }
        foreach (string origin in new[] { "SwordSlotOrigin", "HonSlotOrigin" })
        {
            GameObject slot = SceneWiring.Child(esu.gameObject, origin, typeof(Button));
            SceneWiring.Child(slot, "Mask_Sword/Image_Sword", typeof(Image));
            SceneWiring.Child(slot, "Text_Info", typeof(Text));
            SceneWiring.Child(slot, "Image_Hon_Icon/Text_Hon_Count", typeof(Text));
            SceneWiring.Child(slot, "Image_Hon_Icon", typeof(Image));
            SceneWiring.Child(slot, "Equip_Mark");
        }

        // EpicSwordPerkEffectManager: five pooled blades of each kind, idle at first.
        EpicSwordPerkEffectManager blades = SceneWiring.Get<EpicSwordPerkEffectManager>();
        blades.effCritBlade = GearArray<AudioSource>(blades.gameObject, "effCritBlade", 5);
        blades.effSoulBlade = GearArray<AudioSource>(blades.gameObject, "effSoulBlade", 5);
        for (int i = 0; i < 5; i++)
        {
            blades.effCritBlade[i].gameObject.SetActive(false);
            blades.effSoulBlade[i].gameObject.SetActive(false);
        }

        // EpicSwordNpc, EpicSwordTutorial, ElementManager: reached only from their buttons.
        SceneWiring.Get<EpicSwordNpc>();
        SceneWiring.Get<EpicSwordTutorial>();
        SceneWiring.Get<ElementManager>();

        // Components whose selection starts empty (JobKind selects its first item when none is
        // set; HelperManager picks its helper when its info window opens): wired now, then cleared
        // as the scene has them.
        SceneWiring.WireAll();
        foreach (JobKind kind in kinds)
        {
            kind.current_item = null;
        }
        // HelperManager: its info window is closed until a card opens it.
        foreach (HelperManager mgr in new[] { gm.melee_helper_mgr, gm.range_helper_mgr })
        {
            mgr.select_helper = null;
            mgr.win_info.SetActive(false);
        }
    }

    // A manager's helpers: 0 "none", then one per helper with its skill, card and tables.
    static void GearHelpers(HelperManager mgr, int count, string skill)
    {
        mgr.helper = new Helper[count];
        mgr.ui_helper = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            Helper helper = SceneWiring.Add<Helper>();
            helper.star = new Image[5];
            helper.data_atk_speed = new float[11];
            helper.data_crit_chance = new int[11];
            helper.data_crit_mult = new int[11];
            helper.data_global_skill = new int[11];
            helper.data_skill_cool = new float[11];
            if (i > 0)
            {
                helper.skill = (HelperSkill)SceneWiring.Add(GearType(skill + i));
            }
            mgr.helper[i] = helper;
            GameObject card = SceneWiring.Child(mgr.gameObject, "ui_helper" + i);
            SceneWiring.Child(card, "Image_Base", typeof(Image));
            SceneWiring.Child(card, "Image_Helper", typeof(Image));
            SceneWiring.Child(card, "Image_Piece", typeof(Image));
            SceneWiring.Child(card, "Gauge_Piece", typeof(Image));
            SceneWiring.Child(card, "Text_Piece", typeof(Text));
            SceneWiring.Child(card, "Equip/Text_Equip", typeof(Text));
            SceneWiring.Child(card, "Text_Name", typeof(Text));
            for (int j = 0; j < 5; j++)
            {
                SceneWiring.Child(card, "Star" + j, typeof(Image));
            }
            mgr.ui_helper[i] = card;
        }
        mgr.upgrade_exp = new int[11];
        mgr.data_helper_indie_atk = new int[11];
        // Pieces to reach the next grade, grades 0 (unlock) to 9.
        mgr.upgrade_cost = new int[] { 10, 20, 30, 50, 80, 120, 170, 230, 300, 400 };
        mgr.data_helper_name = new string[count];
        mgr.data_class_name = new string[count];
        mgr.data_active_skill_name = new string[count];
        mgr.data_global_skill_name = new string[count];
        mgr.data_perk_1_name = new string[count];
        mgr.data_perk_2_name = new string[count];
        mgr.star = GearArray<Image>(mgr.gameObject, "star", 5);
        mgr.btn_skill = GearArray<Button>(mgr.gameObject, "btn_skill", 4);
        mgr.skill_locker = GearObjects(mgr.gameObject, "skill_locker", 4);
        mgr.helper_audio = GearArray<AudioSource>(mgr.gameObject, "helper_audio", 2);
        GameObject ani = SceneWiring.Child(mgr.gameObject, "ani_helper", typeof(Animator), typeof(SpriteRenderer));
        mgr.ani_helper = ani.GetComponent<Animator>();
    }

    // A table per grade 0-10: start, then step more per grade.
    static int[] GearGrades(int start, int step)
    {
        var grades = new int[11];
        for (int g = 0; g < 11; g++)
        {
            grades[g] = start + step * g;
        }
        return grades;
    }

    static Skill GearSkill<T>(skill_type st, int num, float cooltime, float runtime) where T : Skill
    {
        Skill skill = SceneWiring.Get<T>();
        skill.st = st;
        skill.num = num;
        skill.cooltime_origin = cooltime;
        skill.runtime_origin = runtime;
        return skill;
    }

    static SwordSkin[] GearSwordSkins(SwordSkinManager skm, int count, Sword_Skin_Type st)
    {
        var skins = new SwordSkin[count];
        for (int i = 0; i < count; i++)
        {
            skins[i] = SceneWiring.Add<SwordSkin>();
            skins[i].st = st;
            skins[i].ssm = skm;
        }
        return skins;
    }

    // What the wiring gives an array's elements, for arrays of components wired already:
    // a blank child per element, named after the field.
    static GameObject[] GearObjects(GameObject owner, string name, int count)
    {
        var objects = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            objects[i] = SceneWiring.Child(owner, name + i);
        }
        return objects;
    }

    static T[] GearArray<T>(GameObject owner, string name, int count) where T : Component
    {
        var items = new T[count];
        for (int i = 0; i < count; i++)
        {
            items[i] = SceneWiring.Child(owner, name + i, typeof(T)).GetComponent<T>();
        }
        return items;
    }

    static Type GearType(string name)
    {
        return typeof(GameManager).Assembly.GetType(name);
    }

    // The scene's stats "Name", "Name_2" ... "Name_count".
    static StatManager[] GearStats(string name, int count)
    {
        var stats = new StatManager[count];
        for (int i = 0; i < count; i++)
        {
            stats[i] = (StatManager)SceneWiring.Get(GearType(i == 0 ? name : name + "_" + (i + 1)));
        }
        return stats;
    }

    static StatManager[] GearJoin(params StatManager[][] lists)
    {
        var all = new System.Collections.Generic.List<StatManager>();
        foreach (StatManager[] list in lists)
        {
            all.AddRange(list);
        }
        return all.ToArray();
    }

    // A stat's panel: its children in the order the stats bind them.
    static GameObject GearStatPanel(GameObject owner)
    {
        GameObject ui = SceneWiring.Child(owner, "obj_ui");
        SceneWiring.Child(ui, "Image_Icon", typeof(Image));
        SceneWiring.Child(ui, "Text_Head", typeof(Text));
        SceneWiring.Child(ui, "Text_Info", typeof(Text));
        SceneWiring.Child(ui, "Button_Buy/Image_Soul", typeof(Image));
        SceneWiring.Child(ui, "Button_Buy/Text_Cost", typeof(Text));
        SceneWiring.Child(ui, "Locker/Text_Locker", typeof(Text));
        return ui;
    }
}
