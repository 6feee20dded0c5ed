using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The main scene's dungeons, shops, quests, events and the other meta components, as the
    // scene file sets them beyond the generic wiring.
    static partial void SetupModesAndMeta(GameManager gm)
    {
        // DevManager: the anti-macro cap of taps per second (the scripts never set it; chosen
        // above what a finger taps).
        gm.dev_mgr.touch_count_max = 20;

        // OptionManager: the sound key the title reads by its literal name; the sound switch mutes
        // the scene's audio sources.
        gm.om.sound_savename = "sound_state";
        AudioManager am = SceneWiring.Get<AudioManager>();
        var audio = new List<AudioSource> { gm.as_bgm, gm.as_cash, gm.as_sound_eff, gm.as_sound_eff_2, am.audioPerkBasic,
            am.audioPerkSkill };
        audio.AddRange(gm.as_slash);
        audio.AddRange(gm.as_crit);
        audio.AddRange(gm.as_dead);
        audio.AddRange(gm.as_soulAtk);
        gm.om.all_audio = audio.ToArray();

        // BotChecker: its window closed until a check opens it; the four digits of the code and
        // the twelve keys of the pad, shuffled over twelve places (three columns, four rows).
        BotChecker bc = gm.bc;
        bc.win_bot_checker.SetActive(false);
        bc.txt_answer_num = ModesParts<Text>(bc, "txt_answer_num", 4);
        bc.btn_num_key = ModesObjects(bc, "btn_num_key", 12);
        bc.keypad_pos = new Vector3[12];
        for (int i = 0; i < 12; i++)
        {
            bc.keypad_pos[i] = new Vector3(-100f + 100f * (i % 3), 150f - 100f * (i / 3), 0f);
        }

        // Arti_Swordsmanship, Arti_UnderStagePowerUp: their unlock keys (the other artifacts keep
        // their "arti_*_open" defaults).
        gm.arti_swordsmanship.lockname = "arti_swordsmanship_open";
        gm.arti_understagepowerup.lockname = "arti_understagepowerup_open";

        // ShopManager: the small and the large hourglass (ruby price, souls of that many kills;
        // chosen).
        ShopManager shop = gm.shop_mgr;
        shop.sandwatch = new Item[] { SceneWiring.Add<Item>(), SceneWiring.Add<Item>() };
        shop.data_sandwatch_name = new string[2];
        shop.data_sandwatch_cost = new int[] { 50, 200 };
        shop.data_sandwatch_kill = new int[] { 100, 500 };

        // AspectUtility: on the main camera, it applies the saved screen mode when the scene loads.
        gm.main_camera.gameObject.AddComponent<AspectUtility>();

        // BackGroundManager: the floor, eight blocks 3 apart, and four walls 8 apart, each drawn
        // by a SpriteRenderer; the rear one is moved ahead of the front one once the player is
        // floorGap (walls: 24) past it. The origins are taken in Awake.
        BackGroundManager bm = gm.bm;
        bm.floor_block = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            bm.floor_block[i] = ModesPart<SpriteRenderer>(bm.gameObject, "floor_block" + i).gameObject;
            bm.floor_block[i].transform.position = new Vector3(-6f + 3f * i, -4.5f, 0f);
        }
        bm.last_block = bm.floor_block[0];
        bm.first_block = bm.floor_block[7];
        bm.floorGap = 9;
        bm.wall = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            bm.wall[i] = ModesPart<SpriteRenderer>(bm.gameObject, "wall" + i).gameObject;
            bm.wall[i].transform.position = new Vector3(-8f + 8f * i, 0f, 0f);
        }
        bm.last_wall = bm.wall[0];
        bm.first_wall = bm.wall[3];
        bm.floor_pos_origin = new Vector3[8];
        bm.wall_pos_origin = new Vector3[4];

        // CashManager: three VIP tiers (each info panel with its title text; the spending each
        // needs, in won, chosen above the packs' prices) and the five monthly packs the store
        // sells (Purchaser's monthly_pack_1812_1..5, its prices), bought up to five times each;
        // their contents grow with the price (chosen; packs 1-2 hold no fragments).
        CashManager cash = gm.cash_mgr;
        cash.vip_require = new int[] { 33000, 110000, 330000 };
        cash.vip_active = new bool[3];
        cash.img_vip_badge = ModesParts<Image>(cash, "img_vip_badge", 3);
        cash.vip_info = ModesObjects(cash, "vip_info", 3);
        foreach (GameObject info in cash.vip_info)
        {
            info.AddComponent<Menu_v2>().obj = new Text[] { ModesPart<Text>(info, "txt_title") };
        }
        cash.package_savename = ModesKeys(cash, "package_savename", 5);
        cash.monthly_pack_buy_count = new int[5];
        cash.txt_monthly_pack = ModesParts<Text>(cash, "txt_monthly_pack", 5);
        cash.txt_monthly_pack_buy_count = ModesParts<Text>(cash, "txt_monthly_pack_buy_count", 5);
        cash.family_pack_locker = ModesObjects(cash, "family_pack_locker", 5);
        cash.data_monthly_pack_ruby = new int[] { 550, 1100, 3300, 5500, 11000 };
        cash.data_monthly_pack_sp_boost = new int[] { 1, 2, 5, 8, 15 };
        cash.data_monthly_pack_potion = new int[] { 1, 2, 6, 10, 20 };
        cash.data_monthly_pack_pet_elemental = new int[] { 0, 0, 30, 60, 120 };
        // The one-time packs: ruby, ogre potion and time potion, in the order their texts show;
        // their lockers hidden until bought.
        cash.newbie_pack_locker.SetActive(false);
        cash.vet_pack_locker.SetActive(false);
        cash.hero_legacy_locker.SetActive(false);
        cash.data_newbie_pack = ModesPack(300, 3, 3);
        cash.data_veteran_pack = ModesPack(1100, 10, 10);

        // DailyReward: the two blessing packs (days of blessing, price in won, chosen); the shop
        // text shows pack 1.
        gm.dr.data_daily_reward_count = new int[] { 7, 30 };
        gm.dr.data_cash = new int[] { 3300, 11000 };

        // DailyCheck: the twenty days of the attendance cycle (day 0 unused; rubies, potions,
        // rift shards, stage point boosts and a sealed sword on days 10 and 20, chosen), a check
        // mark per day, and the three reward texts (ruby, the day's reward, bounty tickets).
        DailyCheck check = gm.daily_check;
        reward_kind[] kinds = { reward_kind.ruby, reward_kind.potion_atk, reward_kind.rfp, reward_kind.sp_boost, reward_kind.ruby,
            reward_kind.potion_time, reward_kind.rfp, reward_kind.sp_boost, reward_kind.ruby, reward_kind.epicSwordGacha,
            reward_kind.ruby, reward_kind.potion_speed, reward_kind.rfp, reward_kind.sp_boost, reward_kind.ruby,
            reward_kind.potion_atk, reward_kind.rfp, reward_kind.sp_boost, reward_kind.ruby, reward_kind.epicSwordGacha };
        int[] amounts = { 100, 1, 100, 1, 200, 1, 200, 1, 300, 1, 100, 1, 300, 2, 200, 2, 400, 2, 500, 1 };
        check.data_daily_reward = new Daily_Reward[21];
        check.data_daily_reward[0] = new Daily_Reward();
        for (int i = 0; i < 20; i++)
        {
            check.data_daily_reward[i + 1] = new Daily_Reward { rk = kinds[i], reward = amounts[i] };
        }
        check.check_mark = ModesObjects(check, "check_mark", 21);
        check.txt_reward = ModesParts<Text>(check, "txt_reward", 3);

        // DailyQuest: three quest slots, their reward buttons hidden until a goal is reached; a
        // goal per quest type (tap, kill, boss, quest clear, skill, stage, mail, ad, rebirth, ruby
        // fly, as the names from ach_info say; chosen for a day's play).
        DailyQuest dq = gm.daily_quest;
        dq.data_quest_name = new string[10];
        dq.data_quest_goal = new int[] { 1000, 500, 10, 3, 30, 10, 5, 3, 1, 5 };
        dq.txt_name = ModesParts<Text>(dq, "txt_name", 3);
        dq.txt_count = ModesParts<Text>(dq, "txt_count", 3);
        dq.txt_reward = ModesParts<Text>(dq, "txt_reward", 3);
        dq.img_count_gauge = ModesParts<Image>(dq, "img_count_gauge", 3);
        dq.btn_get_reward = ModesObjects(dq, "btn_get_reward", 3);
        foreach (GameObject btn in dq.btn_get_reward)
        {
            btn.SetActive(false);
        }

        // QuestManager: its reward button hidden until the goal is reached; the goal of each
        // quest kind per grade 0..3 (chosen, doubling; rebirth only uses grade 2; play time in
        // seconds).
        QuestManager qm = gm.qm;
        qm.obj_reward.SetActive(false);
        qm.data_tap_count = new int[] { 500, 1000, 2000, 4000 };
        qm.data_monster_hunt = new int[] { 100, 200, 400, 800 };
        qm.data_boss_hunt = new int[] { 5, 10, 20, 40 };
        qm.data_play_time = new int[] { 600, 1200, 1800, 3600 };
        qm.data_get_mail = new int[] { 3, 5, 10, 20 };
        qm.data_rebirth = new int[] { 1, 1, 1 };

        // MainManager: the notice of the current update, a title and three lines; the got-item
        // message closed until something is got.
        MainManager mm = gm.mm;
        mm.win_get_msg.SetActive(false);
        mm.str_current_ad_info = new string[3];
        mm.txt_current_ad_info = ModesParts<Text>(mm, "txt_current_ad_info", 3);

        // The reward list's row prefab (Resources UI_Prefabs/item_display): an icon (child 0) and
        // its amount (child 1), copied into the list as rewards come in.
        var display = new GameObject("item_display");
        ModesPart<Image>(display, "Icon");
        ModesPart<Text>(display, "Amount");
        EngineHost.RegisterPrefab("UI_Prefabs/item_display", display);

        // MailManager: the six letter writers (0 is the king), three lines each from their sheets;
        // the mail icon shows a plain or a royal letter.
        MailManager mail = gm.mail_mgr;
        mail.obj_mail.AddComponent<Image>();
        mail.data_character = new Mail_Character[6];
        for (int i = 0; i < 6; i++)
        {
            mail.data_character[i] = new Mail_Character { character_code = "", character_name = "", character_script = new string[3] };
        }

        // RubyFly: the flying gem is animated by its own Animator.
        RubyFly rf = SceneWiring.Get<RubyFly>();
        rf.ani_fly = rf.obj_rubyfly.AddComponent<Animator>();

        // DungeonManager: a ticket mark per dungeon (rift, rp, jewel, bounty, pet, tower), three
        // touch lines from npc_dungeon_boobs, and the guide's lines after a quick run (no sheet
        // holds them; the scene does).
        DungeonManager dm = gm.dungeon_mgr;
        dm.imgOpenDungeonMark = ModesParts<Image>(dm, "imgOpenDungeonMark", 6);
        dm.data_dialog_boobs = new string[3];
        dm.data_dialog_use = new string[] { "Done already? Here you go.", "A quick run, well spent." };

        // GameManager: the cover that holds off input during a dungeon's quick run is an Image.
        gm.img_cover.AddComponent<Image>();

        // RiftDungeonManager, RpDungeonManager: a ticket-level mark per level 0..4 (the mailbox's
        // rpdun_0..4); the rift's stage up and stage down are two hold buttons of their own.
        RiftDungeonManager rift = gm.rift_mgr;
        rift.obj_ticket_lvup = ModesObjects(rift, "obj_ticket_lvup", 5);
        rift.btn_next_start_stage = SceneWiring.Add<Button_Over>();
        rift.btn_prev_start_stage = SceneWiring.Add<Button_Over>();
        RpDungeonManager rp = gm.rp_dun_mgr;
        rp.obj_ticket_lvup = ModesObjects(rp, "obj_ticket_lvup", 5);

        // Pet_Dungeon: the extra tickets of package levels 0..3 (the pack of level L shows
        // +data_pack_ticket_max[L], the bonus of level L+1), a pack button per level, and the
        // rubies of the five daily refills (chosen, rising; the tower's one refill is 200).
        Pet_Dungeon pet = gm.pet_dun;
        pet.data_extra_ticket = new int[] { 0, 1, 2, 3 };
        pet.btn_buy_pet_pack = ModesObjects(pet, "btn_buy_pet_pack", 4);
        pet.data_ticket_cost = new int[] { 50, 100, 150, 200, 250 };

        // JewelDungeon: a pack button per ticket level 1..5 (the mailbox's gemdun_1..5), the next
        // pack's contents (chosen like the pet packs' rubies) and the five refills' rubies.
        JewelDungeon jd = gm.jd;
        jd.btn_buy_jewel_pack = ModesObjects(jd, "btn_buy_jewel_pack", 6);
        jd.data_jewel_package_ruby = new int[] { 0, 35, 70, 105, 140 };
        jd.data_jewel_package_ulti_stone = new int[] { 0, 30, 60, 90, 120 };
        jd.data_refill_cost = new int[] { 50, 100, 150, 200, 250 };

        // WorldEffect: an effect object per EWorldEffectType (hammering, firework, light pop, pop,
        // square), turned on to play.
        WorldEffect we = SceneWiring.Get<WorldEffect>();
        we.effect = ModesObjects(we, "effect", Enum.GetValues(typeof(EWorldEffectType)).Length);

        // TowerDungeonManager: the tower's guards (the kinds SpawnManager sizes for the tower).
        SceneWiring.Get<TowerDungeonManager>().towerDungeonMonsters = new mob_list[] { mob_list.mimic_rp, mob_list.angel, mob_list.towerGuard };

        // BountyHuntManager: six targets (the bounty_mob sheet's rows), each its own BountyHunt
        // drawn at plain size; a pack button per ticket level 1..5 and the next pack's contents
        // (chosen like the pet packs); the five refills' rubies; the clerk's lines (use, enter,
        // tip, touch, as their sheets hold them); two tabs, the hunting board and the badge store.
        BountyHuntManager bhm = gm.bhm;
        bhm.bounty = new BountyHunt[6];
        bhm.mob_size = new Vector3[6];
        for (int i = 0; i < 6; i++)
        {
            bhm.bounty[i] = SceneWiring.Add<BountyHunt>();
            bhm.mob_size[i] = new Vector3(1f, 1f, 1f);
        }
        bhm.btn_buy_bounty_pack = ModesObjects(bhm, "btn_buy_bounty_pack", 6);
        bhm.data_bounty_package_ruby = new int[] { 0, 35, 70, 105, 140 };
        bhm.data_bounty_package_coin = new int[] { 0, 500, 1000, 1500, 2000 };
        bhm.refill_cost = new int[] { 50, 100, 150, 200, 250 };
        bhm.tab = ModesObjects(bhm, "tab", 2);
        bhm.npc_talk.data_dialog_use = new string[3];
        bhm.npc_talk.data_dialog_enter = new string[4];
        bhm.npc_talk.data_dialog_tip = new string[3];
        bhm.npc_talk.data_dialog_boobs = new string[3];

        // BountyStore: the six badges (attack, crit, soul attack, swordsmanship, RP, soul drop).
        BountyStore store = bhm.store;
        store.badge = new BountyBadge[6];
        for (int i = 0; i < 6; i++)
        {
            store.badge[i] = SceneWiring.Add<BountyBadge>();
        }

        // FoodManager: four dishes (dash speed, crit chance, soul drop, attack), each its own Food
        // with its bonus in % per level 0..5 (chosen; attack and soul drop are read in steps of
        // 10); the cook's three lines per topic.
        FoodManager food = gm.food_mgr;
        food.food = new Food[4];
        float[][] stats =
        {
            new float[] { 0, 10, 20, 30, 40, 50 },
            new float[] { 0, 2, 4, 6, 8, 10 },
            new float[] { 0, 50, 100, 150, 200, 250 },
            new float[] { 0, 50, 100, 150, 200, 250 }
        };
        for (int i = 0; i < 4; i++)
        {
            food.food[i] = SceneWiring.Add<Food>();
            food.food[i].type = (EFoodType)(i + 1);
            food.food[i].data_stat = stats[i];
        }
        food.buff_icon = ModesObjects(food, "buff_icon", 4);
        food.str_npc_script_eat = new string[3];
        food.str_npc_script_dungeon = new string[3];
        food.str_npc_script_lvup = new string[3];
        food.str_npc_script_boobs = new string[3];

        // QuestControl: three quest slots, each its own Quest; the goal per quest type (attack,
        // kill, boss, skill, mail, stage, play seconds, dungeon, small/medium/big monster) and the
        // amount per reward kind (ruby, stage point, exp (counted instead), stone, melee/range
        // piece, element), both chosen.
        QuestControl qc = gm.qc;
        qc.quest = new Quest[3];
        for (int i = 0; i < 3; i++)
        {
            qc.quest[i] = SceneWiring.Add<Quest>();
        }
        qc.quest_types = new int[3];
        qc.data_name = new string[11];
        qc.data_goal = new int[] { 1000, 300, 10, 30, 5, 20, 1800, 5, 100, 50, 20 };
        qc.data_reward = new int[] { 50, 300, 0, 5, 3, 3, 20 };

        // PlayRewardManager: an achievement row per playreward_type, in the order of the ach_name
        // rows; each row's item holds icon, name, info, gauge (fill, amount) and reward button
        // (icon, text), found by child index.
        PlayRewardManager prm = SceneWiring.Get<PlayRewardManager>();
        var types = (playreward_type[])Enum.GetValues(typeof(playreward_type));
        prm.playreward = new PlayReward[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            PlayReward pr = SceneWiring.Add<PlayReward>();
            pr.type = types[i];
            pr.obj_item = SceneWiring.Child(pr.gameObject, "obj_item");
            SceneWiring.Child(pr.obj_item, "Icon");
            SceneWiring.Child(pr.obj_item, "Name", typeof(Text));
            SceneWiring.Child(pr.obj_item, "Info", typeof(Text));
            SceneWiring.Child(pr.obj_item, "Gauge/Back");
            SceneWiring.Child(pr.obj_item, "Gauge/Fill", typeof(Image));
            SceneWiring.Child(pr.obj_item, "Gauge/Amount", typeof(Text));
            SceneWiring.Child(pr.obj_item, "Reward/Icon");
            SceneWiring.Child(pr.obj_item, "Reward/Text", typeof(Text));
            prm.playreward[i] = pr;
        }

        // RankingManager: ten rows of the top list (the server sends the top ten), each its own
        // Rank, with placeholder rankers in the default costume until the list arrives; the top
        // three stand as avatars on rects of the ranking canvas, each with its name.
        RankingManager rank = SceneWiring.Get<RankingManager>();
        rank.stage_rank = new Rank[10];
        rank.stage_rankers = new Ranker[10];
        for (int i = 0; i < 10; i++)
        {
            rank.stage_rank[i] = SceneWiring.Add<Rank>();
            rank.stage_rankers[i] = new Ranker { ranker_name = "", rankger_costume = "0/0/0/0/0" };
        }
        GameObject canvas = SceneWiring.Child(rank.gameObject, "Canvas", typeof(Canvas));
        canvas.GetComponent<Canvas>().worldCamera = gm.main_camera;
        rank.AvatarRootRects = new RectTransform[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject root = SceneWiring.Child(canvas, "AvatarRoot" + i);
            SceneWiring.Child(root, "Name", typeof(Text));
            rank.AvatarRootRects[i] = (RectTransform)root.transform;
        }
        // The ranking avatar prefab (Resources AvatarPrefab/AvatarForRanking): a display-only
        // PvpAvatar over its sprite, with the player parts its lookups find by name.
        var avatar = new GameObject("AvatarForRanking");
        avatar.AddComponent<SpriteRenderer>();
        avatar.AddComponent<PvpAvatar>().isForDisplayOnly = true;
        SceneWiring.Child(avatar, "Player/Img_Player", typeof(Animator));
        SceneWiring.Child(avatar, "Player/Img_Player/Helmet", typeof(Animator));
        SceneWiring.Child(avatar, "Player/Img_Player/Helmet/img_helmet", typeof(SpriteRenderer));
        SceneWiring.Child(avatar, "Player/Img_Player/Back", typeof(Animator));
        SceneWiring.Child(avatar, "Player/Img_Player/Back/img_back", typeof(SpriteRenderer));
        SceneWiring.Child(avatar, "Player/Sword", typeof(Animator));
        SceneWiring.Child(avatar, "Player/Sword/Sword_Ani", typeof(SpriteRenderer), typeof(Animator));
        SceneWiring.Child(avatar, "Player/Sword_sub", typeof(Animator));
        EngineHost.RegisterPrefab("AvatarPrefab/AvatarForRanking", avatar);

        // TutorialMessage: a slot per tip and per tool tip of their sheets, each tool tip with
        // its icon.
        TutorialMessage tm = SceneWiring.Get<TutorialMessage>();
        tm.tip = new string[5];
        string[] icons = { "Icon/soul", "Icon/ruby", "Icon/artifact_heart", "Icon/ms", "Icon/rift_ticket" };
        tm.data_tool_tip = new Tool_Tip[5];
        for (int i = 0; i < 5; i++)
        {
            tm.data_tool_tip[i] = new Tool_Tip { img_path = icons[i], tip = "" };
        }

        // Send_Item: the item codes the server's restore list uses, shorter codes before the
        // longer ones that contain them.
        SceneWiring.Get<Send_Item>().data_item_name = new string[] { "rp", "rfp", "us", "fire", "water", "earth", "hc",
            "sp", "sp_boost", "ruby", "food", "exp", "cash", "time", "gauntlet", "rpdun_0", "rpdun_1", "rpdun_2",
            "rpdun_3", "rpdun_4", "gemdun_1", "gemdun_2", "gemdun_3", "gemdun_4", "gemdun_5", "petdun_0",
            "petdun_1", "petdun_2", "petdun_3", "bless", "resetpackage", "hon" };

        // The scene's other managers, reached by its buttons: town, PvP, the temple counter, VIP.
        SceneWiring.Get<TownManager>();
        SceneWiring.Get<PvpManager>();
        SceneWiring.Get<TempleManager>();
        SceneWiring.Get<VipManager>();

        // Version_Check: the update window hidden until the server names a newer version.
        Version_Check version = SceneWiring.Get<Version_Check>();
        version.win_version = SceneWiring.Child(version.gameObject, "win_version");
        version.win_version.SetActive(false);

        // RubyChanger: the gem correction's claim button and window hidden until the server has
        // one.
        RubyChanger changer = SceneWiring.Get<RubyChanger>();
        changer.btn_get_ruby = SceneWiring.Child(changer.gameObject, "btn_get_ruby");
        changer.btn_get_ruby.SetActive(false);
        changer.win_get_ruby = SceneWiring.Child(changer.gameObject, "win_get_ruby");
        changer.win_get_ruby.SetActive(false);

        // DialogManager: the dialog window closed until a dialog starts; its typewriter types into
        // the dialog's line.
        gm.dm.obj_dialog.SetActive(false);
        gm.dm.texting.txt_line = gm.dm.txt_line;

        // Loading_Door: the loading door's first child, closed (inactive) until GoToMain turns it
        // on; its OnEnable resets the scene for the saved game type.
        var door = new GameObject("Door");
        door.transform.SetParent(gm.win_loading_door.transform);
        door.SetActive(false);
        door.AddComponent<Loading_Door>();

        // SpecialEventManager: the events dump pasted in the scene, kept as data in
        // StreamingAssets/SpecialEventDump.json; the event panel closed until an icon opens it,
        // with the parts the script finds by child index and name (child 0 holds the quest list).
        SpecialEventManager sem = SceneWiring.Get<SpecialEventManager>();
        sem.JsonDataForPreEventDump = System.IO.File.ReadAllText(System.IO.Path.Combine(Application.streamingAssetsPath,
            "SpecialEventDump.json"));
        SceneWiring.Child(sem.EventPanel, "Quests/Quest_Scroll_Panel");
        SceneWiring.Child(sem.EventPanel, "cur_item_panel/Item/cur_item_count", typeof(Text));
        SceneWiring.Child(sem.EventPanel, "event_title/title_text", typeof(Text));
        sem.EventPanel.SetActive(false);
        // Its prefabs (Resources SpecialEvent/ui_prefabs): the event icon, a button whose image
        // (child 0) holds the title, and the quest slot: condition, rewards, progress, claim button.
        var icon = new GameObject("icon_prefab");
        icon.AddComponent<Button>();
        SceneWiring.Child(icon, "Image", typeof(Image));
        SceneWiring.Child(icon, "Image/Title", typeof(Text));
        EngineHost.RegisterPrefab("SpecialEvent/ui_prefabs/icon_prefab", icon);
        var slot = new GameObject("quest_slot");
        SceneWiring.Child(slot, "condition_info/Icon", typeof(Image));
        SceneWiring.Child(slot, "condition_info/Icon/condition_text", typeof(Text));
        SceneWiring.Child(slot, "reward_info/Rewaord_Scroll");
        SceneWiring.Child(slot, "progress", typeof(Image));
        SceneWiring.Child(slot, "progress/complete");
        SceneWiring.Child(slot, "progress_base", typeof(Image));
        SceneWiring.Child(slot, "reward_btn", typeof(Button));
        EngineHost.RegisterPrefab("SpecialEvent/ui_prefabs/quest_slot", slot);

        // Event201902: the event shop's eight items (cost in event items, buy limit; chosen, the
        // dearer the rarer), and the
        // shop rows the script finds by child index: row i holds its info text (child 1) and its
        // cost text (child 2, child 1).
        Event201902 ev = SceneWiring.Get<Event201902>();
        int[] costs = { 300, 100, 100, 30, 50, 50, 20, 100 };
        int[] limits = { 5, 3, 3, 10, 10, 10, 10, 5 };
        ev.eventStore = new EventStore201902[8];
        SceneWiring.Child(ev.win_event, "Top");
        SceneWiring.Child(ev.win_event, "Shop/Title");
        GameObject rows = SceneWiring.Child(ev.win_event, "Shop/Scroll/Rows");
        for (int i = 0; i < 8; i++)
        {
            ev.eventStore[i] = new EventStore201902 { buyCountLimit = true, itemCost = costs[i], itemBuyCountMax = limits[i] };
            SceneWiring.Child(rows, "Row" + i + "/Icon");
            SceneWiring.Child(rows, "Row" + i + "/Info", typeof(Text));
            SceneWiring.Child(rows, "Row" + i + "/Cost/Icon");
            SceneWiring.Child(rows, "Row" + i + "/Cost/Text", typeof(Text));
        }
    }

    // n blank objects under the owner, named after the field as the wiring names them.
    static GameObject[] ModesObjects(Component owner, string field, int count)
    {
        var objs = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            objs[i] = new GameObject(field + i);
            objs[i].transform.SetParent(owner.transform);
        }
        return objs;
    }

    // n engine components, each on a blank object of its own under the owner.
    static T[] ModesParts<T>(Component owner, string field, int count) where T : Component
    {
        var parts = new T[count];
        for (int i = 0; i < count; i++)
        {
            parts[i] = ModesPart<T>(owner.gameObject, field + i);
        }
        return parts;
    }

    static T ModesPart<T>(GameObject owner, string name) where T : Component
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(owner.transform);
        return obj.AddComponent<T>();
    }

    // n save keys "<object>.<field><i>", as the wiring makes them.
    static string[] ModesKeys(Component owner, string field, int count)
    {
        var keys = new string[count];
        for (int i = 0; i < count; i++)
        {
            keys[i] = owner.name + "." + field + i;
        }
        return keys;
    }

    // A shop pack of the given amounts, in its items' order.
    static Shop_Items ModesPack(params int[] ea)
    {
        var pack = new Shop_Items { item = new Shop_Item[ea.Length] };
        for (int i = 0; i < ea.Length; i++)
        {
            pack.item[i] = new Shop_Item { ea = ea[i] };
        }
        return pack;
    }
}
