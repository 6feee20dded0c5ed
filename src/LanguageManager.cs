/*
 * Holds localized UI strings as public fields and fills them once in Awake from the language
 * tables on GameManager.instance.ep. Each field is passed by ref, with a table and a row index, to
 * gm.Language_Changer, which can then assign it in place. Other components read the fields
 * directly or, as Language_Setter_v3 does with a LanguageManager, by field name through
 * reflection, so the field names also act as lookup keys. Awake also sizes and fills
 * named_mob_name with one entry per ld_named_mob row and writes boss names into gm.sm.bossinfo, so
 * GameManager, its ep tables and its sm must exist before this component wakes.
 */
using System.Collections.Generic;
using UnityEngine;
using ExcelToObject;

public class LanguageManager : MonoBehaviour
{
	/// <summary>
	/// Public so the Unity inspector shows them and reflection-based readers can fetch them by
	/// name; renaming a field breaks any inspector string that names it, such as a
	/// Language_Setter_v3 whose str is "stage". An inspector value on a field that Awake passes to
	/// Language_Changer can be overwritten there.
	/// </summary>
	public string stage,//스테이지
        not_enough_ruby,
        soul,
        sword_essense,
        essense,
        jewel_shard,
        rift_shard,
        monster,
        orge_potion,
        time_potion,
        berserker_potion,
        rift_ticket,
        essense_ticket,
        all_potion,
        ruby,
        rift_ticket_max,
        essense_ticket_max,
        bounty_ticket_max,
        hunter_coin,
        not_enough_ticket,
        stage_require,
        dungeon_exploring,
        server_connect_fail,
        already_receieved,
        enter,
        left_hp,
        do_attend,
        ask_attend,
        daily_quest,
        summon_boss,
        hunt_list,
        hunter_badge,
        npc_ego_sword,
        npc_system,
        npc_fiona,
        profit,
        discount,
        rift_pack,
        rp_pack,
        hunter_pack,
        beginner_pack,
        veteran_pack,
        one_time_only,
        training,
        sold_out,
        on,
        off,
        ach_reward,
        attendance_reward,
        already_got_attendance_reward,
        can_not_get_time_from_server,
        kicked_out,
        npc_ego_katana,
        skin_sword_info,
        skin_helmet_info,
        skin_costume_info,
        skin_back_info,
        tap,
        mob_kill,
        boss_kill,
        rebirth,
        play_time,
        got_mail,
        boss,
        rift_master,
        rift_keeper,
        rp_keeper,
        boss_fled,
        bounty_ticket,
        npc_no_ticket,
        npc_no_ruby,
        npc_no_record,
        rift,
        give_up,
        ask_give_up,
        play_continue,
        cave_of_essence,
        nest,
        retry,
        exit,
        next_lv,
        ticket_full,
        npc_bot_checker_rebirth,
        npc_bot_checker_ruby_fly,
        get_a_gift,
        quest_clear,
        get_reward,
        reward,
        change_quest,
        watch_ad,
        kings_bounty,
        kings_bounty_info,
        not_enough_rp,
        loading,
        owned,
        not_enough_hunter_coin,
        badge_reset,
        ask_buy,
        preparering,
        //job
        reset_job,
        //epic sword
        open_jewel_slot,
        resetLv,
        unamount,
        upgrade,
        reforge,
        decomposition,
        equip,
        not_enough_slot,
        upgrade_success,
        monthly_pack,
        ultimate_ticket,
        ultimate_stone,
        jd_ticket_max,
        ulti_stone_mine,
        loading_cloud_data,
        gift_arrive,
        not_enough_metarial,
        ultimate,
        ask_upgrade,
        ultimate_miner_pack,
        buy,
        bless_of_goddess,
        package;

    //elemental
    public string notEnoughLv;
    public string canNotEnterAnymore;
    /// <summary>
    /// Declaration order does not follow row order: sand_watch_1 and sand_watch_2 come from the
    /// shop usable table, all_elemental_fragment from global row 119, and the stat strings from
    /// several different rows and tables.
    /// </summary>
    public string elemental,
        fire,
        ice,
        earth,
        summon,
        unsummon,
        elemental_dmg,
        elemental_power,
        elemental_rift,
        elemental_summoner,
        elemental_ticket,
        sec,
        elemental_ticket_max,
        ask_enter,
        all_elemental_fragment,
        sand_watch_1,
        sand_watch_2,
        continue_dungeon,
        end_dungeon,
        auto_exit,
        //player stats,
        stat_crit_chance,
        stat_dash_speed,
        stat_drop_soul,
        stat_atk_power,
        crit_dmg,
        atk_speed,
        soulatk_dmg;
    //new
    public string cook,
        meal,
        ingredient,
        recipe,
        order,
        aprove,
        remain_enter_count,
        minute,
        not_enough_expedition,
        free_enter,
        rp_ticket,
        three_time_only,
        confirm,
        stage_point,
        exchange,
        ask_active;

    /// <summary>
    /// Filled from global row 123, between confirm at row 122 and ask_active at row 124, although
    /// it is declared apart from them.
    /// </summary>
    public string sp;
    //new_ver

    public string gpgs_check,
        internet_check,
        save_complete,
        enable,
        disable,
        auto_dungeon,
        lv_dmg,
        jewel_is_locked,
        google_play_game_login_failed,
        locked,
        unlocked,

        ask_equip,
        stage_is_required,
        yes,
        no;


    /// <summary>
    /// Filled from ld_global_info rows 160, 161 and 162 in that order.
    /// </summary>
    public string buffSkill,
        	requireItem,
        	earnedItem;

    /// <summary>
    /// Created in Awake with the Count of ld_named_mob, so index i here matches row i of that
    /// table.
    /// </summary>
    public string[] named_mob_name;

    /// <summary>
    /// Cached from GameManager.instance at the top of Awake; every lookup then goes through gm.ep,
    /// so the singleton and its tables must already be set up when this component wakes, or the
    /// first call throws.
    /// </summary>
    public GameManager gm;
    
    /// <summary>
    /// Runs once per instance when Unity wakes the component. Start methods of objects present at
    /// scene load run after their Awake calls, so components that read these fields from Start find
    /// them filled.
    /// </summary>
    private void Awake()
    {
        gm = GameManager.instance;
        // The number is a row in the table passed with it, not a position in this class: exchange
        // takes row 25 of ld_helper, while row 25 of ld_global_info fills beginner_pack further
        // down.
        gm.Language_Changer(gm.ep.ld_helper, 25, ref exchange);
        // ld_global_info rows are spread over many fields and not read in one run: rows 0 to 7
        // here, 9 onward next, and numbers such as 8, 142 to 144 and 146 to 152 are not read at
        // all, so a new string needs its row checked against every call below.
        gm.Language_Changer(gm.ep.ld_global_info, 0, ref stage);
        gm.Language_Changer(gm.ep.ld_global_info, 1, ref not_enough_ruby);
        gm.Language_Changer(gm.ep.ld_global_info, 2, ref soul);
        gm.Language_Changer(gm.ep.ld_global_info, 3, ref sword_essense);
        gm.Language_Changer(gm.ep.ld_global_info, 4, ref essense);
        gm.Language_Changer(gm.ep.ld_global_info, 5, ref jewel_shard);
        gm.Language_Changer(gm.ep.ld_global_info, 6, ref rift_shard);
        gm.Language_Changer(gm.ep.ld_global_info, 7, ref monster);
        // Rows 0, 1, 2, 5 and 6 of ld_shop_usable_name; rows 3 and 4 go to sand_watch_1 and
        // sand_watch_2 near the end of Awake.
        gm.Language_Changer(gm.ep.ld_shop_usable_name, 0, ref orge_potion);
        gm.Language_Changer(gm.ep.ld_shop_usable_name, 1, ref time_potion);
        gm.Language_Changer(gm.ep.ld_shop_usable_name, 2, ref berserker_potion);
        gm.Language_Changer(gm.ep.ld_shop_usable_name, 5, ref rift_ticket);
        gm.Language_Changer(gm.ep.ld_shop_usable_name, 6, ref essense_ticket);
        // ld_item is read out of order, row 4 first, then 0 to 3 and 5; each field is tied to its
        // own fixed row whatever the call order.
        gm.Language_Changer(gm.ep.ld_item, 4, ref all_potion);
        gm.Language_Changer(gm.ep.ld_item, 0, ref ruby);
        gm.Language_Changer(gm.ep.ld_item, 1, ref rift_ticket_max);
        gm.Language_Changer(gm.ep.ld_item, 2, ref essense_ticket_max);
        gm.Language_Changer(gm.ep.ld_item, 3, ref bounty_ticket_max);
        gm.Language_Changer(gm.ep.ld_item, 5, ref hunter_coin);
        // Dungeon info rows run downward, 4, 3, 2, each tied to the field it names rather than to
        // declaration order.
        gm.Language_Changer(gm.ep.ld_dungeon_info, 4, ref not_enough_ticket);
        gm.Language_Changer(gm.ep.ld_dungeon_info, 3, ref dungeon_exploring);
        gm.Language_Changer(gm.ep.ld_dungeon_info, 2, ref stage_require);
        // Back to ld_global_info at row 9, then one row per call up to row 71 except for the
        // bounty lines in between.
        gm.Language_Changer(gm.ep.ld_global_info, 9, ref server_connect_fail);
        gm.Language_Changer(gm.ep.ld_global_info, 10, ref already_receieved);
        gm.Language_Changer(gm.ep.ld_global_info, 11, ref enter);
        gm.Language_Changer(gm.ep.ld_global_info, 12, ref left_hp);
        gm.Language_Changer(gm.ep.ld_global_info, 13, ref do_attend);
        gm.Language_Changer(gm.ep.ld_global_info, 14, ref ask_attend);
        gm.Language_Changer(gm.ep.ld_global_info, 15, ref daily_quest);
        gm.Language_Changer(gm.ep.ld_global_info, 16, ref summon_boss);
        // The bounty table gives row 0 to hunt_list and row 1 to hunter_badge.
        gm.Language_Changer(gm.ep.ld_dungeon_bounty, 0, ref hunt_list);
        gm.Language_Changer(gm.ep.ld_dungeon_bounty, 1, ref hunter_badge);
        gm.Language_Changer(gm.ep.ld_global_info, 17, ref npc_ego_sword);
        gm.Language_Changer(gm.ep.ld_global_info, 18, ref npc_system);
        gm.Language_Changer(gm.ep.ld_global_info, 19, ref npc_fiona);
        gm.Language_Changer(gm.ep.ld_global_info, 20, ref profit);
        gm.Language_Changer(gm.ep.ld_global_info, 21, ref discount);
        gm.Language_Changer(gm.ep.ld_global_info, 22, ref rift_pack);
        gm.Language_Changer(gm.ep.ld_global_info, 23, ref rp_pack);
        gm.Language_Changer(gm.ep.ld_global_info, 24, ref hunter_pack);
        gm.Language_Changer(gm.ep.ld_global_info, 25, ref beginner_pack);
        gm.Language_Changer(gm.ep.ld_global_info, 26, ref veteran_pack);
        gm.Language_Changer(gm.ep.ld_global_info, 27, ref one_time_only);
        gm.Language_Changer(gm.ep.ld_global_info, 28, ref training);
        gm.Language_Changer(gm.ep.ld_global_info, 29, ref sold_out);
        gm.Language_Changer(gm.ep.ld_global_info, 30, ref on);
        gm.Language_Changer(gm.ep.ld_global_info, 31, ref off);
        gm.Language_Changer(gm.ep.ld_global_info, 32, ref ach_reward);
        gm.Language_Changer(gm.ep.ld_global_info, 33, ref attendance_reward);
        gm.Language_Changer(gm.ep.ld_global_info, 34, ref already_got_attendance_reward);
        gm.Language_Changer(gm.ep.ld_global_info, 35, ref can_not_get_time_from_server);
        gm.Language_Changer(gm.ep.ld_global_info, 36, ref kicked_out);
        gm.Language_Changer(gm.ep.ld_global_info, 37, ref boss);
        gm.Language_Changer(gm.ep.ld_global_info, 38, ref rift_master);
        gm.Language_Changer(gm.ep.ld_global_info, 39, ref rift_keeper);
        gm.Language_Changer(gm.ep.ld_global_info, 40, ref rp_keeper);
        gm.Language_Changer(gm.ep.ld_global_info, 41, ref boss_fled);
        gm.Language_Changer(gm.ep.ld_global_info, 42, ref bounty_ticket);
        gm.Language_Changer(gm.ep.ld_global_info, 43, ref npc_no_ticket);
        gm.Language_Changer(gm.ep.ld_global_info, 44, ref npc_no_ruby);
        gm.Language_Changer(gm.ep.ld_global_info, 45, ref npc_no_record);
        gm.Language_Changer(gm.ep.ld_global_info, 46, ref rift);
        gm.Language_Changer(gm.ep.ld_global_info, 47, ref give_up);
        gm.Language_Changer(gm.ep.ld_global_info, 48, ref ask_give_up);
        gm.Language_Changer(gm.ep.ld_global_info, 49, ref play_continue);
        gm.Language_Changer(gm.ep.ld_global_info, 50, ref cave_of_essence);
        gm.Language_Changer(gm.ep.ld_global_info, 51, ref nest);
        gm.Language_Changer(gm.ep.ld_global_info, 52, ref retry);
        gm.Language_Changer(gm.ep.ld_global_info, 53, ref exit);
        gm.Language_Changer(gm.ep.ld_global_info, 54, ref next_lv);
        gm.Language_Changer(gm.ep.ld_global_info, 55, ref ticket_full);
        gm.Language_Changer(gm.ep.ld_global_info, 56, ref npc_bot_checker_rebirth);
        gm.Language_Changer(gm.ep.ld_global_info, 57, ref npc_bot_checker_ruby_fly);
        gm.Language_Changer(gm.ep.ld_global_info, 
        	58, ref quest_clear);
        gm.Language_Changer(gm.ep.ld_global_info, 59, ref get_reward);
        gm.Language_Changer(gm.ep.ld_global_info, 60, ref reward);
        gm.Language_Changer(gm.ep.ld_global_info, 61, ref change_quest);
        gm.Language_Changer(gm.ep.ld_global_info, 62, ref watch_ad);
        gm.Language_Changer(gm.ep.ld_global_info, 63, ref kings_bounty);
        gm.Language_Changer(gm.ep.ld_global_info, 64, ref kings_bounty_info);
        gm.Language_Changer(gm.ep.ld_global_info, 65, ref not_enough_rp);
        gm.Language_Changer(gm.ep.ld_global_info, 66, ref loading);
        gm.Language_Changer(gm.ep.ld_global_info, 67, ref owned);
        gm.Language_Changer(gm.ep.ld_global_info, 68, ref not_enough_hunter_coin);
        gm.Language_Changer(gm.ep.ld_global_info, 69, ref badge_reset);
        gm.Language_Changer(gm.ep.ld_global_info, 70, ref ask_buy);
        gm.Language_Changer(gm.ep.ld_global_info, 71, ref preparering);
        //ep
        gm.Language_Changer(gm.ep.ld_global_info, 72, ref unamount);
        gm.Language_Changer(gm.ep.ld_global_info, 73, ref upgrade);
        gm.Language_Changer(gm.ep.ld_global_info, 74, ref reforge);
        gm.Language_Changer(gm.ep.ld_global_info, 75, ref decomposition);
        gm.Language_Changer(gm.ep.ld_global_info, 76, ref equip);
        gm.Language_Changer(gm.ep.ld_global_info, 77, ref not_enough_slot);
        gm.Language_Changer(gm.ep.ld_global_info, 78, ref upgrade_success);
        gm.Language_Changer(gm.ep.ld_global_info, 79, ref monthly_pack);
        gm.Language_Changer(gm.ep.ld_global_info, 80, ref ultimate_ticket);
        gm.Language_Changer(gm.ep.ld_global_info, 81, ref ultimate_stone);
        gm.Language_Changer(gm.ep.ld_global_info, 82, ref jd_ticket_max);
        //new
        gm.Language_Changer(gm.ep.ld_global_info, 83, ref loading_cloud_data);
        gm.Language_Changer(gm.ep.ld_global_info, 84, ref gift_arrive);
        gm.Language_Changer(gm.ep.ld_global_info, 85, ref not_enough_metarial);
        gm.Language_Changer(gm.ep.ld_global_info, 86, ref ultimate);
        gm.Language_Changer(gm.ep.ld_global_info, 87, ref ask_upgrade);
        gm.Language_Changer(gm.ep.ld_global_info, 88, ref ultimate_miner_pack);
        gm.Language_Changer(gm.ep.ld_global_info, 89, ref buy);
        gm.Language_Changer(gm.ep.ld_global_info, 90, ref bless_of_goddess);
        gm.Language_Changer(gm.ep.ld_global_info, 91, ref package);
        //new2
        gm.Language_Changer(gm.ep.ld_global_info, 92, ref elemental);
        gm.Language_Changer(gm.ep.ld_global_info, 93, ref fire);
        gm.Language_Changer(gm.ep.ld_global_info, 94, ref ice);
        gm.Language_Changer(gm.ep.ld_global_info, 95, ref earth);
        gm.Language_Changer(gm.ep.ld_global_info, 96, ref summon);
        gm.Language_Changer(gm.ep.ld_global_info, 97, ref unsummon);
        gm.Language_Changer(gm.ep.ld_global_info, 98, ref elemental_dmg);
        gm.Language_Changer(gm.ep.ld_global_info, 99, ref elemental_power);
        gm.Language_Changer(gm.ep.ld_global_info, 100, ref elemental_rift);
        gm.Language_Changer(gm.ep.ld_global_info, 101, ref elemental_summoner);
        gm.Language_Changer(gm.ep.ld_global_info, 102, ref elemental_ticket);
        gm.Language_Changer(gm.ep.ld_global_info, 103, ref sec);
        gm.Language_Changer(gm.ep.ld_global_info, 104, ref elemental_ticket_max);
        gm.Language_Changer(gm.ep.ld_global_info, 105, ref ask_enter);
        //player stats
        gm.Language_Changer(gm.ep.ld_global_info, 106, ref stat_dash_speed);
        gm.Language_Changer(gm.ep.ld_global_info, 107, ref stat_drop_soul);
        gm.Language_Changer(gm.ep.ld_global_info, 108, ref stat_atk_power);
        //new
        gm.Language_Changer(gm.ep.ld_global_info, 109, ref cook);
        gm.Language_Changer(gm.ep.ld_global_info, 110, ref meal);
        gm.Language_Changer(gm.ep.ld_global_info, 111, ref ingredient);
        gm.Language_Changer(gm.ep.ld_global_info, 112, ref recipe);
        gm.Language_Changer(gm.ep.ld_global_info, 113, ref order);
        gm.Language_Changer(gm.ep.ld_global_info, 114, ref aprove);
        gm.Language_Changer(gm.ep.ld_global_info, 115, ref remain_enter_count);
        gm.Language_Changer(gm.ep.ld_global_info, 116, ref minute);
        gm.Language_Changer(gm.ep.ld_global_info, 117, ref not_enough_expedition);
        gm.Language_Changer(gm.ep.ld_global_info, 118, ref free_enter);
        gm.Language_Changer(gm.ep.ld_global_info, 119, ref all_elemental_fragment);
        gm.Language_Changer(gm.ep.ld_global_info, 120, ref three_time_only);
        gm.Language_Changer(gm.ep.ld_global_info, 121, ref stage_point);
        gm.Language_Changer(gm.ep.ld_global_info, 122, ref confirm);
        gm.Language_Changer(gm.ep.ld_global_info, 123, ref sp);
        gm.Language_Changer(gm.ep.ld_global_info, 124, ref ask_active);
        
        //new_ver
        gm.Language_Changer(gm.ep.ld_global_info, 125, ref gpgs_check);
        gm.Language_Changer(gm.ep.ld_global_info, 126, ref internet_check);
        gm.Language_Changer(gm.ep.ld_global_info, 127, ref save_complete);
        gm.Language_Changer(gm.ep.ld_dungeon_category, 5, ref ulti_stone_mine);

        gm.Language_Changer(gm.ep.ld_global_info, 128, ref npc_ego_katana);
        gm.Language_Changer(gm.ep.ld_global_info, 129, ref lv_dmg);
        gm.Language_Changer(gm.ep.ld_global_info, 130, ref auto_dungeon);
        gm.Language_Changer(gm.ep.ld_global_info, 131, ref enable);
        gm.Language_Changer(gm.ep.ld_global_info, 132, ref disable);

        gm.Language_Changer(gm.ep.ld_global_info, 133, ref continue_dungeon);
        gm.Language_Changer(gm.ep.ld_global_info, 134, ref end_dungeon);
        gm.Language_Changer(gm.ep.ld_global_info, 135, ref auto_exit);

        gm.Language_Changer(gm.ep.ld_global_info, 136, ref crit_dmg);
        gm.Language_Changer(gm.ep.ld_global_info, 137, ref soulatk_dmg);

        // Rows 138 to 141, then single rows 145 and 153 for ask_equip and stage_is_required.
        gm.Language_Changer(gm.ep.ld_global_info, 138, ref jewel_is_locked);
        gm.Language_Changer(gm.ep.ld_global_info, 139, ref google_play_game_login_failed);
        gm.Language_Changer(gm.ep.ld_global_info, 140, ref locked);
        gm.Language_Changer(gm.ep.ld_global_info, 141, ref unlocked);

        gm.Language_Changer(gm.ep.ld_global_info, 145, ref ask_equip);

        gm.Language_Changer(gm.ep.ld_global_info, 153, ref stage_is_required);


        gm.Language_Changer(gm.ep.ld_shop_usable_name, 3, ref sand_watch_1);
        gm.Language_Changer(gm.ep.ld_shop_usable_name, 4, ref sand_watch_2);

        // Rows 157 and 158, read after the two sand_watch strings from the shop table.
        gm.Language_Changer(gm.ep.ld_global_info, 157, ref yes);
        gm.Language_Changer(gm.ep.ld_global_info, 158, ref no);

        gm.Language_Changer(gm.ep.ld_global_info, 160, ref buffSkill);
        
        gm.Language_Changer(gm.ep.ld_global_info, 161, ref requireItem);
        gm.Language_Changer(gm.ep.ld_global_info, 162, ref earnedItem);

        // Rows 163 and 164 fill the two fields declared first in the elemental block, in reverse
        // of their declaration order.
        gm.Language_Changer(gm.ep.ld_global_info, 163, ref canNotEnterAnymore);
        gm.Language_Changer(gm.ep.ld_global_info, 164, ref notEnoughLv);
        
        // Row 165 is the highest ld_global_info row read in this method.
        gm.Language_Changer(gm.ep.ld_global_info, 165, ref resetLv);


        // Skin info rows 0 to 3 in order: sword, helmet, costume, back.
        gm.Language_Changer(gm.ep.ld_skin_info, 0, ref skin_sword_info);
        gm.Language_Changer(gm.ep.ld_skin_info, 1, ref skin_helmet_info);
        gm.Language_Changer(gm.ep.ld_skin_info, 2, ref skin_costume_info);
        gm.Language_Changer(gm.ep.ld_skin_info, 3, ref skin_back_info);

        // Achievement rows are not sequential, 0, 1, 10, 3, 2 and 5, so boss_kill comes from row
        // 10 and play_time from row 2.
        gm.Language_Changer(gm.ep.ld_ach_info, 0, ref tap);
        gm.Language_Changer(gm.ep.ld_ach_info, 1, ref mob_kill);
        gm.Language_Changer(gm.ep.ld_ach_info, 10, ref boss_kill);
	
        gm.Language_Changer(gm.ep.ld_ach_info, 3, ref rebirth);
        gm.Language_Changer(gm.ep.ld_ach_info, 2, ref play_time);
        gm.Language_Changer(gm.ep.ld_ach_info, 5, ref got_mail);
        // Row 1 of ld_ruby_change, the only string this class takes from that table.
        gm.Language_Changer(gm.ep.ld_ruby_change, 1, ref get_a_gift);

        gm.Language_Changer(gm.ep.language_data_job, 6, ref reset_job);
    
        gm.Language_Changer(gm.ep.language_data_job, 6, ref reset_job);

        // stat_crit_chance comes from row 6 of the job dex info table rather than from
        // ld_global_info like the other stat strings.
        gm.Language_Changer(gm.ep.language_data_job_dex_info, 6, ref stat_crit_chance);
        // Created here with the table's Count so every ref target exists; an empty table gives an
        // empty array and the loop body never runs.
        named_mob_name = new string[gm.ep.ld_named_mob.Count];
        for (int i = 0; i < gm.ep.ld_named_mob.Count; i++)
        {

            // Passing the array element by ref lets the call write straight into
            // named_mob_name[i].
            gm.Language_Changer(gm.ep.ld_named_mob,/*일반몹*/ i, ref named_mob_name[i]);
        
        }
        // Boss names go into gm.sm.bossinfo rather than into this class, so gm.sm must be set and
        // bossinfo must have at least ld_boss_name.Count entries, or indexing fails. With 4 boss
        // rows, bossinfo[0] to bossinfo[3] get names and any further entries keep theirs.
        for(int i = 0; i<gm.ep.ld_boss_name.Count; i++)
        {
            gm.Language_Changer(gm.ep.ld_boss_name, i, ref gm.sm.bossinfo[i].mob_name);
        }

        words.Add("ruby", "루비");
        string text;
        words.TryGetValue("ruby", out text);
    }

    /// <summary>
    /// Built by its initializer when the component is created, so it already exists when Awake adds
    /// the "ruby" entry.
    /// </summary>
    public Dictionary<string, string> words = new Dictionary<string, string>();
}
