/*
 * Serializable save record whose public fields Unity's JsonUtility writes as JSON keys with the
 * same names. The fields cover currencies, stage progress, achievement arrays, stat and artifact
 * levels, quests, skins, relics, dungeon tickets, helpers, perks and gacha counters. It has no
 * methods: DataManager shows the pattern of filling a new instance from game state and passing it
 * to JsonUtility.ToJson. Some large or free-form values are strings and counters are ints.
 * Per-item data sits in arrays whose element meaning is set only by the code that fills them.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Needed for JsonUtility to serialize a plain class; only public fields are written, never
/// properties, and every field below is public.
/// </summary>
[Serializable]
public class PlayerData
{
	/// <summary>
	/// Text rather than a number: DataManager fills it by concatenating the game manager's soul
	/// value with an empty string, so the numeric type and formatting are decided there.
	/// </summary>
	public string soul;
	/// <summary>
	/// Like soul, total_touch, job_exp and bp, this is held as a string, so any code that reads it
	/// must parse it back itself.
	/// </summary>
	public string rp;
	public int ruby;
	public int stage;
	public int highest_stage;
	public int spawn_loop;
	public int kill_count;
	public int boss_failed;
	public int rebirth_tutorial;
	public int rebirth_count;
	public int sword_stat_tutorial;
	public int magic_stone_tutorial;

	/// <summary>
	/// Array fields have no initializer and are null in a fresh PlayerData until the saving code
	/// assigns them.
	/// </summary>
	public int[] ach_touch;
	public int[] ach_mobkill;
	public int[] ach_quest;
	public int[] ach_rebirth;
	public int[] ach_skill;

	public string total_touch;
	public int total_mob_kill;
	public int total_boss_kill;
	public int total_skill;
	public int total_cash;
	public int total_ad_view;
	public int total_quest_clear;
	public int total_mail;
	public float total_playtime;
	public int playtime;
	public int total_stage;
	public int total_rubyfly;
	public int total_potion;

	public int stat_swordsmanship;
	public int stat_tapsoul;
	public int stat_crit_chance;
	public int stat_crit_mult;
	public int stat_atk_mult;
	public int stat_dropsoul;
	public int stat_rp_mult;
	public int stat_atk_speed;
	public int stat_mob_skip;
	public int stat_auto_soul;
	public int stat_atkmult;
	public int stat_atk_3;
	public int stat_atk_4;
	public int stat_atk_5;
	public int stat_atk_6;
	public int stat_atk_7;
	public int stat_atk_8;
	public int stat_atk_9;
	public int stat_atk_10;
	public int stat_atk_11;
	public int stat_atk_12;
	public int stat_atk_13;
	public int stat_atk_14;
	public int stat_atk_15;
	public int stat_atk_16;
	public int stat_atk_17;
	public int stat_atk_18;
	public int stat_atk_19;
	public int stat_atk_20;
	public int stat_soulatk_mult;
	/// <summary>
	/// These two are the only fields with initializers, so a new instance starts with both lists
	/// empty rather than null and they can be appended to directly.
	/// </summary>
	public List<int> statAtk = new List<int>();
	public List<int> statDropSoul = new List<int>();
	public int stat_dropsoul_2;
	public int stat_dropsoul_3;
	public int stat_dropsoul_4;
	public int stat_dropsoul_5;
	public int stat_dropsoul_6;
	public int stat_dropsoul_7;
	public int stat_dropsoul_8;
	public int stat_dropsoul_9;
	public int stat_dropsoul_10;
	public int stat_dropsoul_11;
	public int stat_dropsoul_12;
	public int stat_dropsoul_13;
	public int stat_dropsoul_14;
	public int stat_dropsoul_15;

	public int sword_lv;
	public int current_sword_skin;
	public int current_sword_skin_type;
	public int[] rift_skin_have;
	public int	ms;
	public int	slot_count;
	/// <summary>
	/// Three arrays share a prefix, but this class does not enforce equal lengths, so code reading
	/// them together must check each bound.
	/// </summary>
	public int[] relic_grade;
	public int[] relic_type;
	public int[] relic_lv;
	public int	push_attack;
	public int	potion_powerup;
	public int	potion_timeup;
	/// <summary>
	/// Purchase flags are false in a fresh instance until set.
	/// </summary>
	public bool is_newbie_pack_buy;
	public bool is_vet_pack_buy;

	public int quest_grade;
	public int quest_kind_num;
	public int quest_tap_count;
	public int quest_mob_hunt;
	public int quest_boss_hunt;
	public int quest_play_time;
	public int quest_get_mail;
	public int quest_rebirth;

	public string id;


	public int[] king_reward_record;
	public bool arti_slavepower_open;
	public bool arti_swordsmanship_open;
	public bool arti_atkmult_open;
	public bool arti_understagepowerup_open;
	public bool arti_debuff_open;
	public bool arti_atkmult_2_open;
	public bool arti_soulmult_open;
	public bool arti_bosstime_open;
	public bool arti_rpmult_open;
	public bool arti_rpatk_open;
	public bool arti_stage_skip_open;
	public bool arti_atkmult_3_open;

	public int arti_slavepower_lv;
	public int arti_swordsmanship_lv;
	public int arti_atkmult_lv;
	public int arti_understagepowerup_lv;
	public int arti_debuff_lv;
	public int arti_atkmult_2_lv;
	public int arti_soulmult_lv;
	public int arti_bosstime_lv;
	public int arti_rpmult_lv;
	public int arti_rpatk_lv;
	public int arti_stage_skip_lv;
	public int arti_atkmult_3_lv;
	public bool arti_stagejump_open;
	public bool arti_rpmult2_open;
	public int arti_stagejump_lv;
	public int arti_rpmult2_lv;
	public int highest_rift_stage;
	public int rfp;
	public int rift_ticket;
	public int rift_ticket_lv;
	public int rift_stage;

	public int[] skin_helmet_have;
	public int[] skin_costume_have;
	public int[] skin_back_have;
	public int current_helmet;
	public int current_costume;
	public int current_back;

	public int potion_atk_speed;

	public int highest_rp_dun_stage;
	public int rp_dun_ticket;
	public int rp_dun_ticket_lv;
	public int rp_dun_start_lv;

	public float version;

	public int relic_inventory_slot_lv;
	public int[] relic_inventory_grade;
	public int[] relic_inventory_type;
	public int[] relic_inventory_lv;

	public int current_skill;
	public int current_buff_skill;
	public bool first_start;
	public int opti_dmg_info;
	public int opti_camera_shake;
	public int opti_crit_bubble;
	public int opti_btn_reflect;
	public int opti_skill_bubble;

	public bool buff_skill_open;
	public float buff_skill_cooltime;
	public int[] pr_lv;
	public int sound_state;

	public int job_lv;
	public int job_jp;
	public int job_total_jp;
	public string job_exp;
	public int[] jobkind_str_lv;
	public int[] jobkind_dex_lv;
	public int[] jobkind_wis_lv;

	public int language;

	public string bp;

	public int bounty_highest_lv;

	public int bounty_ticket_ea;
	public int bounty_ticket_lv;
	public string[] bounty_mob_hp;
	public int[] bounty_badge_lv;

	public int daily_check_count;
	public float daily_check_timer;
	/// <summary>
	/// Time is kept as text, so whatever format the writing code uses must be the one the reading
	/// code parses.
	/// </summary>
	public string last_daily_reward_time;

	public int spend_ruby;
	public int[] daily_quest_type;
	public int[] daily_quest_clear;
	public int[] daily_quest_count;
	public int[] skin_upgrade_lv;
	public float mail_ad_timer;
	public int highest_swordsmanship_lv;

	public int bounty_ticket_refill_count;

	public int rp_ticket_buy_count;

	/// <summary>
	/// Bool arrays serialize as JSON lists of true and false, with no length fixed here.
	/// </summary>
	public bool[] monthly_pack_have;

	public int ultimate_stone;

	public int jd_ticket;
	public int jd_ticket_max;
	public int jd_ticket_refill_count;
	public int jd_ticket_lv;
	public int jd_pickaxe_lv;

	public int daily_reward_count;

	/// <summary>
	/// The JSON key is the field name exactly as spelled, case included, so renaming this or any
	/// field means values saved under the old key are not read back into it.
	/// </summary>
	public int currnt_pet;
	public int[] pet_lv;
	public int fire_element;
	public int water_element;
	public int earth_element;
	public int pet_ticket;
	public int pet_ticket_lv;
	public int pet_ticket_refill;
	public string week;

	public int food_material;
	public int food_dungeon_enter_count;
	public int[] food_lv;
	public float[] food_buff_time;


	public int guntlet_state;
	public string ruby_log;

	public int stage_point;
	public int st_stage_point_atk_lv;
	public int st_stage_point_soul_lv;

	public string ultimate_stone_log;
	public int jd_crawl_count;
	public int jd_clear_count;

	public int exp;
	public int helper_tutorial;

	/// <summary>
	/// Melee and range helper data sit in separate arrays whose lengths are set only by the code
	/// that fills them.
	/// </summary>
	public int[] helper_melee_piece;
	public int[] helper_range_piece;
	public int[] helper_melee_grade;
	public int[] helper_range_grade;
	public int[] helper_melee_lv;
	public int[] helper_range_lv;
	public int current_melee_helper;
	public int current_range_helper;
	/// <summary>
	/// Seed values are strings while the *_current_seed fields below are ints; nothing here links a
	/// box's seed to its current seed beyond the shared number in the name.
	/// </summary>
	public string piece_box_0_seed;
	public string piece_box_1_seed;
	public string piece_box_2_seed;
	public int piece_box_0_current_seed;
	public int piece_box_1_current_seed;
	public int piece_box_2_current_seed;

	public int sp_boost;
	public int sp_boost_state;

	public int rfp_skill_state_deal;
	public int rfp_skill_state_buff;


	public int new_quest_refresh_count;

	/// <summary>
	/// Five more arrays share a prefix, again with no length check in this class.
	/// </summary>
	public int[] new_quest_clear_state;
	public int[] new_quest_type;
	public int[] new_quest_reward_type;
	public int[] new_quest_reward_num;
	public int[] new_quest_goal;
	public bool review_state;
	public int bot_checker_clear_count;
	public float bot_checker_clear_speed;
	public int bot_checker_fail_count;
	public int helper_exchange_count;
	public int save_number;
	public int opti_bg_wall;

	public int dungeon_loop;

	public int dungeon_auto_exit;

	public int[] relic_lock;

	public int st_stage_point_atk_lv_2;
	public int st_stage_point_soul_lv_2;
	public int st_stage_point_atk_lv_3;
	public int st_stage_point_soul_lv_3;
	public int st_stage_point_crit_dmg_lv;
	public int st_stage_point_soul_atk_dmg_lv;
	/// <summary>
	/// These names use a different casing style from most fields; each is still written verbatim as
	/// its JSON key.
	/// </summary>
	public bool[] PerkQuestProgress_Rage;
	public bool[] PerkQuestProgress_Excute;
	public bool[] PerkQuestProgress_SoulCrit;
	public bool[] PerkQuestProgress_Shadow;

	public int perk_global_lv;
	public int perk_global_exp;
	public int[] perk_global_subperk_lv;
	public int perk_rage_lv;
	public int perk_rage_exp;
	public int[] perk_rage_subperk_lv;
	public int perk_excute_lv;
	public int perk_excute_exp;
	public int[] perk_excute_subperk_lv;
	public int perk_soulcrit_lv;
	public int perk_soulcrit_exp;
	public int[] perk_soulcrit_subperk_lv;
	public int perk_shadow_lv;
	public int perk_shadow_exp;
	public int[] perk_shadow_subperk_lv;
	public int current_perk_equipped;

	public bool[] PerkQuestProgress_duelblade;

	public int perk_duelblade_lv;
	public int perk_duelblade_exp;
	public int[] perk_duelblade_subperk_lv;
	public string lastMonth;

	public int kingsReward_HighestRewardedStage;
	public bool hideMaxLvStat;

	public int[] pack_2019_03_buy_count;
	public int monthlySpendCash;

	/// <summary>
	/// Because this is a string field, any list it carries is stored as one escaped string value
	/// inside the save and must be serialized and parsed separately by its users.
	/// </summary>
	public string usedPushIdListJson;

	public int st_stage_point_atk_lv_4;
	public int st_stage_point_atk_lv_5;
	public int st_stage_point_atk_lv_6;
	public int st_stage_point_soul_lv_4;
	public int st_stage_point_soul_lv_5;
	public int st_stage_point_soul_lv_6;

	public int st_stage_point_crit_dmg_lv_2;
	public int st_stage_point_crit_dmg_lv_3;
	public int st_stage_point_soul_atk_dmg_lv_2;
	public int st_stage_point_soul_atk_dmg_lv_3;
	public int event201903_event_item;
	public int[] event201903_reward_item_buy_count;
	public string lastestOrderId;

	public int totalDungeonClear;

	public int epicSword_GachaX1BuyCount;
	public int epicSword_GachaX5BuyCount;
	public int epicSword_GachaX1UseCount;
	public int epicSword_GachaX5UseCount;
	public int epicSword_BonusGachaUseCount;
	public int epicSword_TotalGachaUseCount;
	public string epicSword_GachaNormalSeed;
	public string epicSword_GachaBonusSeed;
	public int epicSword_SealedSword;
	public int epicSword_BonusPoint;
	/// <summary>
	/// Also plain strings, so any structure they hold is packed into text by the code that owns
	/// them.
	/// </summary>
	public string epicSword_Inventory_Data;
	public string epicSword_Current_Equip;
	public int epicSword_tutorial;
	public int epicSword_SGradeHonGetCount;
	public int epicSword_AGradeHonGetCount ;
	public int epicSword_BGradeHonGetCount ;
	public int epicSword_CGradeHonGetCount ;
	public int totalFCMGetCount ;

	/// <summary>
	/// When JSON lacks the key for a field such as these, reading it leaves that field at whatever
	/// value the target object already holds, which for a new instance is the type default.
	/// </summary>
	public int towerDungeon_ticketCount;
	public int towerDungeon_ticketRefillCount;
	public int towerDungeon_grade;
	public int towerDungeon_highestFloor;
	public int towerDungeon_enterCount;
	public int towerDungeon_clearCount;
	public int towerDungeon_clearRewardCount;
	public int towerDungeon_repeatRewardCount;
}
