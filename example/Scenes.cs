using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes the scripts load, as the scene files would build them: the game's components,
/// wired by SceneWiring, then what the editor set beyond that, grouped per component type.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene("title", TitleScene);
        EngineHost.RegisterScene("opening", OpeningScene);
        EngineHost.RegisterScene("LoadingScene", LoadingScene);
        EngineHost.RegisterScene("main", MainScene);
    }

    static void TitleScene()
    {
        SceneWiring.Clear();
        SceneWiring.Add<TitleManager>();
        SceneWiring.WireAll();
    }

    static void OpeningScene()
    {
        SceneWiring.Clear();
        var opening = SceneWiring.Add<OpeningManager_v2>();
        SceneWiring.Add<ExcelParser_Cartoon>();
        // OpeningManager_v2: eight cartoon pages with a line each; each page clears the last.
        opening.cut = new GameObject[8];
        opening.page_reset = new bool[] { true, true, true, true, true, true, true, true };
        opening.str_line = new string[8];
        opening.txt_line = new Text[8];
        SceneWiring.WireAll();
    }

    static void LoadingScene()
    {
        SceneWiring.Clear();
        var loading = SceneWiring.Add<LoadingSceneManager>();
        SceneWiring.Add<ExcelParser_loading>();
        // LoadingSceneManager: a slot per tip of the loading_tip sheet, and the monsters drawn.
        loading.tip = new string[10];
        loading.monster_code = new string[] { "dragon_red", "king_skull", "hunter" };
        SceneWiring.WireAll();
    }

    static void MainScene()
    {
        SceneWiring.Clear();
        // Awake runs in the order the objects are made: the data first, then GameManager, whose
        // instance the other components read in their Awake.
        var ep = SceneWiring.Add<ExcelParser>();
        var gm = SceneWiring.Add<GameManager>();
        // LanguageManager: the other components read its texts in their Awake, so it wakes next.
        SceneWiring.Get<LanguageManager>();
        foreach (Type type in MainSingletons)
        {
            SceneWiring.Get(type);
        }
        // EpicSwordManager finds its UI system on its own object.
        SceneWiring.AddTo<EpicSwordUISystem>(SceneWiring.Get<EpicSwordManager>().gameObject);
        var player = SceneWiring.Get<Player>();
        // Monster: the one fought, the one waiting ahead and a spare.
        player.mob = SceneWiring.Add<Monster>();
        player.wait_mob = SceneWiring.Add<Monster>();
        player.void_mob = SceneWiring.Add<Monster>();
        SceneWiring.WireAll();

        SetupCore(gm);
        SetupStatsAndGear(gm);
        SetupModesAndMeta(gm);
        // Components the setups added get their empty fields filled too.
        SceneWiring.WireAll();
    }

    // The setups of the main scene's components, per area; each runs after the wiring.
    static partial void SetupStatsAndGear(GameManager gm);
    static partial void SetupModesAndMeta(GameManager gm);

    static void SetupCore(GameManager gm)
    {
        Player player = gm.player;

        // ExcelParser: loads the data and the texts.
        gm.ep.excel_mgr.load_data = true;
        gm.ep.excel_mgr.load_language = true;

        // GameManager: the language key the parsers read; three slash, crit, soul attack and
        // death sounds; the monster whose info panel shows.
        gm.language_savename = "current_language";
        gm.as_slash = Sources(3, gm.gameObject);
        gm.as_crit = Sources(3, gm.gameObject);
        gm.as_soulAtk = Sources(3, gm.gameObject);
        gm.as_dead = Sources(3, gm.gameObject);
        gm.mob = player.mob;

        // GameManager: normal game speed (the speed potion doubles these).
        gm.time_mult = 1f;
        gm.ani_speed = 1f;

        // GameManager's got-item effect shows the item's icon.
        gm.obj_get_item.AddComponent<Image>();

        // OptionManager: the same language key.
        gm.om.language_savename = "current_language";

        // MainManager: the notice, review, message, confirm and reward windows, the sleep screen
        // and the bag list are closed until the scripts open them.
        MainManager mm = gm.mm;
        foreach (GameObject window in new[] { mm.win_current_ad, mm.win_review, mm.win_instance_message, mm.win_message,
            mm.win_get_msg, mm.win_buymsg, mm.win_get_item_list, mm.obj_sleep_screen, mm.obj_baglist })
        {
            window.SetActive(false);
        }
        // MainManager: the got-message window's own timer closes it, and drops its Escape close.
        mm.timer_get_msg = mm.win_get_msg.AddComponent<ObjectTimer>();
        mm.timer_get_msg.Stacked = true;

        // Player: the dash speed and the two dash slash effects.
        player.dash_speed = 10f;
        player.eff_dash_slash = new GameObject[] { new GameObject("eff_dash_slash0"), new GameObject("eff_dash_slash1") };
        player.eff_dash_slash_size_origin = new Vector3[2];

        // Monster: one info panel for whichever monster is fought.
        player.wait_mob.obj_monster_info = player.mob.obj_monster_info;
        player.void_mob.obj_monster_info = player.mob.obj_monster_info;

        // Resetter: the two monsters that take turns.
        gm.resetter.mob = new Monster[] { player.mob, player.wait_mob };

        // SpawnManager: thirteen worlds, each with its boss and its monsters, of the field's kinds
        // (not the treasure monster nor the tower's guards, which their own scripts bring in); the
        // world bosses are medium and big by turns (chosen; Refresh makes the other monsters small).
        SpawnManager sm = gm.sm;
        sm.mob = player.mob;
        sm.bossinfo = new BossInfo[13];
        sm.world_name = new string[13];
        sm.world_color = new Color[13];
        sm.wml = new world_mob_list[13];
        var kinds = (mob_list[])Enum.GetValues(typeof(mob_list));
        mob_list[] field = { mob_list.dragon_red, mob_list.king_skull, mob_list.dragon_black, mob_list.time_keeper,
            mob_list.hunter, mob_list.rp_golem };
        for (int i = 0; i < 13; i++)
        {
            sm.bossinfo[i] = new BossInfo { mob_kind = field[i % field.Length],
                size = i % 2 == 0 ? Mob_Size.medium : Mob_Size.big };
            sm.wml[i] = new world_mob_list { mob = new mob_list[] { field[i % field.Length], field[(i + 1) % field.Length] } };
        }
        foreach (world_mob_list list in new[] { sm.rp_dun_mob_list, sm.rift_mob_list, sm.bounty_mob_list, sm.jewel_mob_list,
            sm.pet_fire_mob_list, sm.pet_water_mob_list, sm.pet_earth_mob_list })
        {
            list.mob = kinds;
        }

        // NumberChanger: the tiers' letters.
        SetNumberTails(gm.nc);

        // Attack: up to two fingers tap at once (the code sets it only once hold-to-attack is owned);
        // the hold-to-attack switch is hidden until it is owned.
        gm.am.touch_limit = 2;
        gm.am.btn_push_atk.SetActive(false);

        // SoulAttack: the gauge fills to 100 percent.
        SceneWiring.Get<SoulAttack>().percent_origin = 100f;

        // Eff_DmgPop: the damage number flies off with a body.
        gm.obj_pool_mgr.dmgpop_prefab.gameObject.AddComponent<Rigidbody>();
    }

    // The main scene's components that others reach through a static instance rather than a field.
    static readonly Type[] MainSingletons =
    {
        typeof(EscapeKeyHandler), typeof(MonthCheck), typeof(ObjectPoolManager), typeof(EpicSwordManager),
        typeof(EpicSwordGachaManager), typeof(EpicSwordGachaShop), typeof(EpicSwordGachaPercentSheet),
        typeof(EpicSwordUiEffect), typeof(EpicSwordPerkEffectManager), typeof(EpicSwordAutoSkinChanger),
        typeof(TowerDungeonManager), typeof(TowerUISystem), typeof(AudioManager), typeof(SoulAttack), typeof(WorldEffect),
        typeof(Event201902), typeof(SpecialEventManager), typeof(PerkQuestManager), typeof(PlayCloudDataManager),
        typeof(RandomSeedManager), typeof(FCM), typeof(NumberChanger)
    };

    // NumberChanger as the editor set it: 26 steps in each built tier, the letters of the tiers C to O.
    public static void SetNumberTails(NumberChanger nc)
    {
        foreach (string tier in new[] { "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O" })
        {
            var nums = new BIG_NUM[26];
            for (int i = 0; i < 26; i++)
            {
                nums[i] = new BIG_NUM { tail = tier + (char)('A' + i) };
            }
            typeof(NumberChanger).GetField("NUM_" + tier).SetValue(nc, nums);
        }
    }

    static AudioSource[] Sources(int count, GameObject owner)
    {
        var sources = new AudioSource[count];
        for (int i = 0; i < count; i++)
        {
            sources[i] = owner.AddComponent<AudioSource>();
        }
        return sources;
    }
}
