/*
 * Runs the one fought monster across every game mode: it picks the monster's kind, level, hit
 * points, scale and name, and reacts when the monster dies. The gt setter chooses the mode, Awake
 * restores saved field progress through Load, and Start calls Setting, which sends each mode to
 * its own Refresh variant or dungeon start. Every Refresh variant fills the shared mob reference,
 * and several pass hit points through Count_Mob_Hp_Debuff before copying them into hp. Mob_Dead
 * updates the per-mode counters and rewards, then points mob at the player's waiting monster and
 * refreshes that one, so the next foe is built on the other object. Field stage, best stage, kill
 * count and loop flag are saved to PlayerPrefs by the property setters and by Mob_Dead.
 */
using Keiwando.BigInteger;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SpawnManager : MonoBehaviour
{
	/// <summary>
	/// The current mode, read through gt. Setting, Count_World and Mob_Dead each branch on it.
	/// </summary>
	public enum game_type
	{
		field,
		dungeon,
		raid,
		rift,
		pvp,
		rp_dungeon,
		bounty_hunt,
		jewel_dungeon,
		pet_dungeon,
		food_dungeon,
		town,
		tower
	}
	private GameManager gm;
	public MobData mob_data;
	public BossInfo[] bossinfo;
	public string[] world_name;
	public Color[] world_color;
	public Color rift_color;
	/// <summary>
	/// Written only by the gt setter. It is true for the jewel, pet, food and rp dungeons and false
	/// for every other mode.
	/// </summary>
	public bool staticDmgZone;
	[SerializeField]
	private game_type _gt;
	[SerializeField]
	private int _kill_count;
	public Text txt_killcount;
	private int _rift_kill_count;
	/// <summary>
	/// Set to 30000 in Awake and used as the upper bound when monster_lv is clamped.
	/// </summary>
	public int monster_lv_max;
	private int _monster_lv;
	/// <summary>
	/// The best field stage reached. Load reads it from the "highest_lv" key, and Mob_Dead raises
	/// it and saves it. Stage jumps are only allowed while the current stage is more than one below
	/// it.
	/// </summary>
	public int highest_lv;
	/// <summary>
	/// The raw saved loop flag read in Load. A value of 1 turns spawn_loop on, and any other value
	/// turns it off.
	/// </summary>
	private int spawn_loop_save;
	private bool _spawn_loop;
	public GameObject btn_call_boss;
	public GameObject obj_ready;
	public string str_world_name;
	public Text txt_stage;
	public int world;
	private int current_world = 1;
	/// <summary>
	/// Recomputed from zero on every Count_Mob_Hp_Debuff call and then subtracted from
	/// mob.hp_origin.
	/// </summary>
	private BigInteger debuff_hp;
	/// <summary>
	/// These hold the same key strings that Load and Mob_Dead pass to PlayerPrefs as literals.
	/// </summary>
	public readonly string highestStage_savename = "highest_lv";
	public readonly string currentStage_savename = "monster_lv";
	/// <summary>
	/// The monster being configured. Setting takes it from Player.instace.mob, and the dungeon
	/// branches of Mob_Dead repoint it to Player.instace.wait_mob before refreshing it.
	/// </summary>
	public Monster mob;
	public world_mob_list rp_dun_mob_list;
	public world_mob_list rift_mob_list;
	public world_mob_list bounty_mob_list;
	public world_mob_list jewel_mob_list;
	public world_mob_list pet_fire_mob_list;
	public world_mob_list pet_water_mob_list;
	public world_mob_list pet_earth_mob_list;
	/// <summary>
	/// Indexed by world in Set_Mob_Info, so it needs an entry for every world value that
	/// Count_World or the food dungeon can produce.
	/// </summary>
	public world_mob_list[] wml;
	public mob_list current_mob;
	/// <summary>
	/// Set once the rift clear reward has been paid in Mob_Dead. After that, rift kills no longer
	/// spawn a new monster. Nothing in this class sets it back to false.
	/// </summary>
	public bool get_rift_reward;
	public Image img_cover;
	private int a;
	private int b;
	private int c;
	/// <summary>
	/// Set in Mob_Dead when the stage being left is a multiple of ten. It decides between the cover
	/// fade with a background reload and a plain update of the stage label.
	/// </summary>
	public bool change_world;
	/// <summary>
	/// Seconds counted by Cor_Dev_Timer, in steps of one.
	/// </summary>
	public float dev_time;
	/// <summary>
	/// Holds the most recently started timer step, so that Stop_Dev_Time can stop the one that is
	/// still waiting.
	/// </summary>
	private IEnumerator Cor_Current_Dev_Timer;
	/// <summary>
	/// monster_lv_max must be set before Load, because the monster_lv setter clamps against it. The
	/// rp dungeon cap is derived from it: 30000 - 100 = 29900.
	/// </summary>
	private void Awake()
	{
		gm = GameManager.instance;
		monster_lv_max = 30000;
		gm.rp_dun_mgr.rp_dun_max_lv = monster_lv_max - 100;
		Load();
	}
	public game_type gt
	{
		get
		{
			return _gt;
		}
		set
		{
			_gt = value;
			// Every mode not listed in the shared case falls to default. So field, raid, rift,
			// pvp, bounty_hunt, town and tower all clear the static damage zone.
			switch (gt)
			{
			default:
				staticDmgZone = false;
				break;
			case game_type.jewel_dungeon:
			case game_type.pet_dungeon:
			case game_type.food_dungeon:
			case game_type.rp_dungeon:
				staticDmgZone = true;
				break;
			}
		}
	}
	public int kill_count
	{
		get
		{
			return _kill_count;
		}
		set
		{
			// Clamped to 1..10, so 0 becomes 1 and 11 becomes 10. While spawn_loop is on, the
			// value is neither saved nor shown, so the training label written by spawn_loop stays
			// on screen.
			_kill_count = Mathf.Clamp(value, 1, 10);
			if (!spawn_loop)
			{
				PlayerPrefs.SetInt("kill_count", kill_count);
				txt_killcount.text = string.Format("{0} / 10", kill_count);
			}
		}
	}
	public int rift_kill_count
	{
		get
		{
			return _rift_kill_count;
		}
		set
		{
			// Clamped to 0..clear_num. The gauge fill is the ratio of kills to clear_num; for
			// example, 25 kills with a clear_num of 50 gives 0.5.
			_rift_kill_count = Mathf.Clamp(value, 0, gm.rift_mgr.clear_num);
			txt_killcount.text = string.Format("{0} / {1}", rift_kill_count, gm.rift_mgr.clear_num);
			gm.rift_mgr.img_kill_gauge.fillAmount = (float)rift_kill_count / (float)gm.rift_mgr.clear_num;
		}
	}
	public int monster_lv
	{
		get
		{
			return _monster_lv;
		}
		set
		{
			// Only the stored stage is clamped. The unlock checks below test the raw value, and
			// every assignment, including the ones in Load, also calls Refresh_Sleep_Stage.
			_monster_lv = Mathf.Clamp(value, 0, monster_lv_max);

			gm.mm.Refresh_Sleep_Stage();

            // Stages 901 and 1001 grant their artifact on every assignment with no saved lock, and
            // they return before the switch.
            if (value == 901)
            {
                gm.arti_stage_jump.Get_Arti();
                return;
            }

            if (value == 1001)
            {
                gm.arti_rpmult_2.Get_Arti();
                return;
            }
            // Each case fires when the stage reaches the first level after a hundred or a
            // half-hundred mark. The lockname key makes every unlock happen once per save: the
            // case writes the lock and save keys as 1, grants the artifact and opens its dialog.
            switch (value)
			{
			case 51:
				if (!PlayerPrefs.HasKey(gm.arti_slavepower.lockname))
				{
					PlayerPrefs.SetInt(gm.arti_slavepower.lockname, 1);
					PlayerPrefs.SetInt(gm.arti_slavepower.savename, 1);
					gm.arti_slavepower.Get_Arti();
					gm.dm.Start_Event(gm.ep.dialog_arti_belt, gm.Empty_Action);
				}
				break;
			case 101:
				if (!PlayerPrefs.HasKey(gm.arti_swordsmanship.lockname))
				{
					PlayerPrefs.SetInt(gm.arti_swordsmanship.lockname, 1);
					PlayerPrefs.SetInt(gm.arti_swordsmanship.savename, 1);
					gm.arti_swordsmanship.Get_Arti();
					gm.dm.Start_Event(gm.ep.dialog_arti_book, gm.Empty_Action);
				}
				break;
			case 151:
				if (!PlayerPrefs.HasKey(gm.arti_atkmult.lockname))
				{
					PlayerPrefs.SetInt(gm.arti_atkmult.lockname, 1);
					PlayerPrefs.SetInt(gm.arti_atkmult.savename, 1);
					gm.arti_atkmult.Get_Arti();
					// Unlike the other cases, this one passes the artifact's Get_Arti as the
					// dialog callback instead of gm.Empty_Action.
					gm.dm.Start_Event(gm.ep.dialog_arti_heart, gm.arti_atkmult.Get_Arti);
				}
				break;
			case 201:
				if (!PlayerPrefs.HasKey(gm.arti_understagepowerup.lockname))
				{
					PlayerPrefs.SetInt(gm.arti_understagepowerup.lockname, 1);
					PlayerPrefs.SetInt(gm.arti_understagepowerup.savename, 1);
					gm.arti_understagepowerup.Get_Arti();
					gm.dm.Start_Event(gm.ep.dialog_arti_eye, gm.Empty_Action);
				}
				break;
			case 251:
				if (!PlayerPrefs.HasKey(gm.arti_debuff.lockname))
				{
					PlayerPrefs.SetInt(gm.arti_debuff.lockname, 1);
					PlayerPrefs.SetInt(gm.arti_debuff.savename, 1);
					gm.arti_debuff.Get_Arti();
					gm.dm.Start_Event(gm.ep.dialog_arti_debuff, gm.Empty_Action);
				}
				break;
			case 301:
				if (!PlayerPrefs.HasKey(gm.arti_atkmult_2.lockname))
				{
					PlayerPrefs.SetInt(gm.arti_atkmult_2.lockname, 1);
					PlayerPrefs.SetInt(gm.arti_atkmult_2.savename, 1);
					gm.arti_atkmult_2.Get_Arti();
					gm.dm.Start_Event(gm.ep.dialog_arti_horn, gm.Empty_Action);
				}
				break;
			case 351:
				if (!PlayerPrefs.HasKey(gm.arti_soulmult.lockname))
				{
					PlayerPrefs.SetInt(gm.arti_soulmult.lockname, 1);
					PlayerPrefs.SetInt(gm.arti_soulmult.savename, 1);
					gm.arti_soulmult.Get_Arti();
					gm.dm.Start_Event(gm.ep.dialog_arti_soul, gm.Empty_Action);
				}
				break;
			case 401:
				if (!PlayerPrefs.HasKey(gm.arti_bosstime.lockname))
				{
					PlayerPrefs.SetInt(gm.arti_bosstime.lockname, 1);
					PlayerPrefs.SetInt(gm.arti_bosstime.savename, 1);
					gm.arti_bosstime.Get_Arti();
					gm.dm.Start_Event(gm.ep.dialog_arti_watch, gm.Empty_Action);
				}
				break;
			case 501:
				if (!PlayerPrefs.HasKey(gm.arti_rpmult.lockname))
				{
					PlayerPrefs.SetInt(gm.arti_rpmult.lockname, 1);
					PlayerPrefs.SetInt(gm.arti_rpmult.savename, 1);
					gm.arti_rpmult.Get_Arti();
					gm.dm.Start_Event(gm.ep.dialog_arti_phone, gm.Empty_Action);
				}
				break;
			case 601:
				if (!PlayerPrefs.HasKey(gm.arti_rpatk.lockname))
				{
					PlayerPrefs.SetInt(gm.arti_rpatk.lockname, 1);
					PlayerPrefs.SetInt(gm.arti_rpatk.savename, 1);
					gm.arti_rpatk.Get_Arti();
					gm.dm.Start_Event(gm.ep.dialog_arti_sword, gm.Empty_Action);
				}
				break;
			case 701:
				if (!PlayerPrefs.HasKey(gm.arti_stage_skip.lockname))
				{
					PlayerPrefs.SetInt(gm.arti_stage_skip.lockname, 1);
					PlayerPrefs.SetInt(gm.arti_stage_skip.savename, 1);
					gm.arti_stage_skip.Get_Arti();
					gm.dm.Start_Event(gm.ep.dialog_arti_stage_skip, gm.Empty_Action);
				}
				break;
			case 801:
				if (!PlayerPrefs.HasKey(gm.arti_atkmult_3.lockname))
				{
					PlayerPrefs.SetInt(gm.arti_atkmult_3.lockname, 1);
					PlayerPrefs.SetInt(gm.arti_atkmult_3.savename, 1);
					gm.arti_atkmult_3.Get_Arti();
					gm.dm.Start_Event(gm.ep.dialog_arti_atkmult_3, gm.Empty_Action);
				}
				break;
			}
		}
	}
	public bool spawn_loop
	{
		get
		{
			return _spawn_loop;
		}
		set
		{
			// flag is always true, so the else-if branch runs exactly when the new value is true.
			bool flag = true;
			_spawn_loop = value;
			bool flag2 = spawn_loop;
			if (!flag2)
			{
				PlayerPrefs.SetInt("spawn_loop", 0);
			}
			else if (flag2 == flag)
			{
				// Turning the loop on in the field shows the call-boss button and puts the
				// training text in the kill label. The kill_count = 0 below is clamped to 1 and,
				// because the loop is already on, is neither saved nor displayed. Only the field
				// saves the on state as 1.
				if (gt == game_type.field)
				{
					btn_call_boss.SetActive(true);
					txt_killcount.text = gm.lm.training;
					kill_count = 0;
					PlayerPrefs.SetInt("spawn_loop", 1);
				}
				else
				{
					btn_call_boss.SetActive(false);
				}
			}
			gm.mm.Refresh_Sleep_Stage();
		}
	}
	public void Make_Boss()
	{
		// The kill count is set before the loop is turned off, so while looping this 9 is not
		// saved. Once the zeroed monster reaches Mob_Dead with the loop off, 9 becomes 10 (or 11,
		// clamped to 10, on a skip), and Refresh then builds a boss.
		kill_count = 9;
		btn_call_boss.SetActive(false);
		spawn_loop = false;
		mob.hp = 0u;
	}
	public void Load()
	{
		// The stage is reset to 0 before the saved value is applied, and a missing key is created
		// as 0. Count_World then builds the stage label from that level, but only when gt is
		// field.
		monster_lv = 0;
		if (PlayerPrefs.HasKey("monster_lv"))
		{
			monster_lv = PlayerPrefs.GetInt("monster_lv");
		}
		else
		{
			PlayerPrefs.SetInt("monster_lv", 0);
			monster_lv = PlayerPrefs.GetInt("monster_lv");
		}
		Count_World();
		// The kill count is restored while spawn_loop still holds its field value. When that is
		// off, the setter saves the value and writes the label. A missing key starts the count at
		// 1.
		if (PlayerPrefs.HasKey("kill_count"))
		{
			kill_count = PlayerPrefs.GetInt("kill_count");
			txt_killcount.text = string.Format("{0} / 10", kill_count);
		}
		else
		{
			PlayerPrefs.SetInt("kill_count", 1);
			kill_count = PlayerPrefs.GetInt("kill_count");
		}
		if (PlayerPrefs.HasKey("spawn_loop"))
		{
			spawn_loop_save = PlayerPrefs.GetInt("spawn_loop");
		}
		else
		{
			PlayerPrefs.SetInt("spawn_loop", 0);
			spawn_loop_save = PlayerPrefs.GetInt("spawn_loop");
		}
		// The loop flag is restored after the kill count. Turning it on here replaces the kill
		// label with the training text.
		if (spawn_loop_save == 1)
		{
			spawn_loop = true;
		}
		else
		{
			spawn_loop = false;
		}
		if (PlayerPrefs.HasKey("highest_lv"))
		{
			highest_lv = PlayerPrefs.GetInt("highest_lv");
		}
		else
		{
			// A missing best stage is stored as 0, and highest_lv keeps whatever value the field
			// already held.
			PlayerPrefs.SetInt("highest_lv", 0);
		}
		gm.info.info_highest_stage.text = string.Format("{0}", highest_lv);
	}
	private void Start()
	{
		Setting();
	}
	public void Setting()
	{
		// The mob reference is always taken fresh from the player before the mode's monster is
		// built.
		mob = Player.instace.mob;
		switch (gt)
		{
		case game_type.field:
			Refresh();
			Player.instace.ps = player_state.battle;
			break;
		case game_type.raid:
			gm.raid.Refresh_Raid_Monster();
			break;
		case game_type.rift:
			// The rift stage comes from its saved key, the labels are filled, and the countdown
			// delays the rift timer and the battle state.
			gm.rift_mgr.rift_stage = PlayerPrefs.GetInt(gm.rift_mgr.rift_stage_savename);
			txt_stage.text = string.Format(gm.lm.rift + " {0}", gm.rift_mgr.rift_stage);
			txt_killcount.text = string.Format("{0} / {1}", rift_kill_count, gm.rift_mgr.clear_num);
			Refresh_Rift();
			StartCoroutine(Cor_Dungeon_Countdown(new UnityEngine.Events.UnityAction(gm.rift_mgr.Start_Rift_Timer)));
			break;
		case game_type.pvp:
			Refresh();
			break;
		case game_type.rp_dungeon:
			txt_stage.text = gm.lm.cave_of_essence;
			gm.rp_dun_mgr.rp_dun_kill_count = 0;
			gm.rp_dun_mgr.rewarded = false;
			gm.rp_dun_mgr.img_time_gauge.fillAmount = 0f;
			Dungeon_Battle_Start(Refresh_rp_dungeon);
			break;
		case game_type.bounty_hunt:
			// The bounty label is fixed at 0 / 1. The stage name is built after
			// Refresh_Bounty_Hunt, because it needs the name that refresh assigns.
			txt_killcount.text = string.Format("{0} / 1", 0);
			Refresh_Bounty_Hunt();
			txt_stage.text = mob.mob_name + " " + gm.lm.nest;
			StartCoroutine(Cor_Dungeon_Countdown(new UnityEngine.Events.UnityAction(gm.bhm.Bounty_Timer_Start)));
			break;
		case game_type.jewel_dungeon:
			txt_stage.text = gm.lm.ulti_stone_mine;
			txt_killcount.gameObject.SetActive(false);
			Dungeon_Battle_Start(Refresh_Jewel_Dungeon);
			break;
		case game_type.pet_dungeon:
			txt_stage.text = gm.lm.elemental_rift;
			txt_killcount.gameObject.SetActive(false);
			gm.pet_dun.Setting();
			Dungeon_Battle_Start(Refresh_Pet_Dungeon);
			break;
		case game_type.food_dungeon:
			// The food dungeon picks a random world index within world_name and stores it both in
			// world and, as a string, in gm.bm.current_world. Refresh_Food_Dungeon then draws the
			// monster from wml[world].
			world = int.Parse(gm.bm.current_world);
			gm.food_mgr.kill_count = 0;
			txt_killcount.text = string.Format("{0} / 10", gm.food_mgr.kill_count);
			txt_stage.text = string.Format(gm.lm.remain_enter_count + "{0} / 10", 10 - gm.food_mgr.dungeon_enter_count);
			int world2 = Random.Range(0, gm.sm.world_name.Length);
			gm.bm.current_world = world2.ToString();
            world = world2;
			Dungeon_Battle_Start(Refresh_Food_Dungeon);
			break;
		case game_type.town:
				RefreshTownMonster();
			Player.instace.ps = player_state.battle;
			break;
		case game_type.tower:
			// The tower mode hands setup and start to TowerDungeonManager. Its monsters come from
			// RefreshTowerDungeonMonster.
			TowerDungeonManager.instance.DungeonSetting();
			TowerDungeonManager.instance.ReadyAndStart();
			break;
		}
	}
	/// <summary>
	/// Builds the monster through the given refresh and enters battle at once, with no ready
	/// countdown.
	/// </summary>
	public void Dungeon_Battle_Start(UnityEngine.Events.UnityAction action)
	{
		action();
		Player.instace.ps = player_state.battle;
	}
	/// <summary>
	/// Shows the ready object for 2 × time_mult seconds (1 second when time_mult is 0.5), then
	/// starts the mode's timer and the battle and hides the object again.
	/// </summary>
	private IEnumerator Cor_Dungeon_Countdown(UnityEngine.Events.UnityAction timer_action)
	{
		obj_ready.SetActive(true);
		yield return new WaitForSeconds(2f * gm.time_mult);
		timer_action();
		Player.instace.ps = player_state.battle;
		obj_ready.SetActive(false);
	}
	public void Count_World()
	{
		if (gt == game_type.field)
		{
			// Integer division groups stages by tens: stages 1..10 give 0, 11..20 give 1, and
			// stage 0 gives (−1)/10 = 0. Any index past bossinfo is replaced by a random one.
			world = (monster_lv - 1) / 10;
			if (world >= bossinfo.Length)
			{
				world = Random.Range(0, bossinfo.Length);
			}
			// These fixed ranges override the computed world for the ten stages before 150, 200,
			// 250, 300 and 400.
			if (monster_lv >= 141 && monster_lv <= 150)
			{
				world = 4;
			}
			if (monster_lv >= 191 && monster_lv <= 200)
			{
				world = 0;
			}
			if (monster_lv >= 241 && monster_lv <= 250)
			{
				world = 8;
			}
			if (monster_lv >= 291 && monster_lv <= 300)
			{
				world = 7;
			}
			if (monster_lv >= 391 && monster_lv <= 400)
			{
				world = 1;
			}
			gm.Language_Changer(gm.ep.ld_map_field_name, world, ref str_world_name);
			txt_stage.text = string.Format(gm.lm.stage + " {0} {1}", monster_lv, str_world_name);
		}
	}
    public void Refresh()
    {
        Player.instace.wait_mob.god = true;
        // The level is read from the saved "monster_lv" key, not from monster_lv, and that level
        // indexes list_zip_data_monster.
        mob.lv = PlayerPrefs.GetInt("monster_lv");
        gm.player.encount = false;
        string drop_soul = GameManager.instance.ep.list_zip_data_monster[mob.lv].drop_soul;
        mob.drop_soul = new BigInteger(drop_soul);
        mob.size = Mob_Size.small;

        // A kill count of 10 builds a boss. On a stage that is a multiple of ten it is a named
        // boss from bossinfo[world] worth 50 times the soul drop; on any other stage it is a world
        // monster worth 20 times the soul drop.
        if (kill_count == 10)
        {
            mob.img.transform.localScale = new Vector3(15f, 15f, 1f);
            if (monster_lv % 10 == 0 && monster_lv > 0)
            {
                string hp_boss = GameManager.instance.ep.list_zip_data_monster[mob.lv].hp_boss;
                mob.hp_origin = new BigInteger(hp_boss);
                mob.hp = mob.hp_origin;
                mob.drop_soul *= 50;
                current_mob = bossinfo[world].mob_kind;
                mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
                mob.mob_name = bossinfo[world].mob_name;
                mob.size = bossinfo[world].size;
                mob.is_boss = true;
                mob.named = true;
                // Listed stages replace the world boss with a fixed kind, name and scale; 14 ×
                // 0.75 gives a scale of 10.5.
                switch (monster_lv)
                {
                    case 200:
                        current_mob = mob_list.dragon_red;
                        mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
                        mob.mob_name = gm.lm.named_mob_name[0];
                        mob.img.transform.localScale = new Vector3(14 * 0.75f, 14 * 0.75f, 1f);
                        break;
                    case 250:
                        current_mob = mob_list.king_skull;
                        mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
                        mob.mob_name = gm.lm.named_mob_name[1];
                        mob.img.transform.localScale = new Vector3(14 * 0.75f, 14 * 0.75f, 1f);
                        break;
                    case 300:
                        current_mob = mob_list.dragon_black;
                        mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
                        mob.mob_name = gm.lm.named_mob_name[2];
                        mob.img.transform.localScale = new Vector3(14 * 0.75f, 14 * 0.75f, 1f);
                        break;
                    case 400:
                        current_mob = mob_list.time_keeper;
                        mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
                        mob.mob_name = gm.lm.named_mob_name[3];
                        mob.img.transform.localScale = new Vector3(10f, 10f, 1f);
                        break;
                    case 500:
                        current_mob = mob_list.hunter;
                        mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
                        mob.mob_name = gm.lm.named_mob_name[4];
                        mob.img.transform.localScale = new Vector3(6f, 6f, 1f);
                        break;
                    case 600:
                        current_mob = mob_list.rp_golem;
                        mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
                        mob.mob_name = gm.lm.named_mob_name[5];
                        mob.img.transform.localScale = new Vector3(8f, 8f, 1f);
                        break;
                }
            }
            else
            {
                string hp_boss2 = GameManager.instance.ep.list_zip_data_monster[mob.lv].hp_boss;
                mob.hp_origin = new BigInteger(hp_boss2);
                mob.hp = mob.hp_origin;
                mob.drop_soul *= 20;
                Set_Mob_Info();
                mob.is_boss = true;
            }
        }
        else
        {
            // Ordinary monsters use the regular hit-point column and hide the boss timer.
            string hp = GameManager.instance.ep.list_zip_data_monster[mob.lv].hp;
            mob.hp_origin = new BigInteger(hp);
            mob.hp = mob.hp_origin;
            mob.txt_boss_time.gameObject.SetActive(false);
            Set_Mob_Info();
            mob.img.transform.localScale = new Vector3(10f, 10f, 1f);
        }
        if (mob.is_boss)
        {
            mob.txt_name.text = string.Format("Lv{0} " + gm.lm.boss + " " + mob.mob_name, mob.lv);
        }
        else
        {
            mob.txt_name.text = string.Format("Lv{0} " + mob.mob_name, mob.lv);
        }
        // The debuff lowers hp_origin after hp was first copied, so hp is copied again to start
        // the fight from the reduced value.
        Count_Mob_Hp_Debuff();
        mob.hp = mob.hp_origin;
        // A boss below the best stage may turn into the treasure monster.
        gm.event_mob_mgr.Count_Event_Mob_Appear();
    }
    public void Refresh_Rift()
	{
		Player.instace.wait_mob.god = true;
		gm.player.encount = false;
		mob.lv = gm.rift_mgr.rift_stage;
		// The last kill before the clear becomes the rift master. For example, with a clear_num of
		// 50, the monster spawned at 49 kills uses the boss hit points and a scale of 17.
		if (rift_kill_count == gm.rift_mgr.clear_num - 1)
		{
			mob.txt_name.text = string.Format("Lv{0} " + gm.lm.rift_master, mob.lv);
			mob.hp_origin = new BigInteger(gm.ep.list_zip_data_monster[gm.rift_mgr.rift_stage].rift_boss_hp);
			mob.img.transform.localScale = new Vector3(17f, 17f, 1f);
		}
		else
		{
			mob.txt_name.text = string.Format("Lv{0} " + gm.lm.rift_keeper, mob.lv);
			mob.hp_origin = new BigInteger(gm.ep.list_zip_data_monster[gm.rift_mgr.rift_stage].rift_mob_hp);
			mob.img.transform.localScale = new Vector3(10f, 10f, 1f);
		}
		// The kind is drawn at random from the whole rift list for both the keeper and the master.
		int num = Random.Range(0, rift_mob_list.mob.Length);
		current_mob = rift_mob_list.mob[num];
		mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
		Count_Mob_Hp_Debuff();
		mob.hp = mob.hp_origin;
	}
	public void Refresh_rp_dungeon()
	{
		Player.instace.wait_mob.god = true;
		gm.player.encount = false;
		// The int overload of Random.Range excludes its upper bound, so hit points fall in
		// 500..1499. This mode applies no hit-point debuff.
		mob.hp_origin = new BigInteger(Random.Range(500, 1500));
		mob.hp = mob.hp_origin;
		current_mob = rp_dun_mob_list.mob[Random.Range(0, rp_dun_mob_list.mob.Length)];
		mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
		mob.txt_name.text = mob_data.current_mob_name;
		// The monster that spawns after nine kills is drawn at scale 9 instead of 6.
		if (gm.rp_dun_mgr.rp_dun_kill_count == 9)
		{
			mob.img.transform.localScale = new Vector3(9f, 9f, 1f);
		}
		else
		{
			mob.img.transform.localScale = new Vector3(6f, 6f, 1f);
		}
	}
	public void Refresh_Bounty_Hunt()
	{
		Player.instace.wait_mob.god = true;
		gm.player.encount = false;
		current_mob = bounty_mob_list.mob[gm.bhm.current_lv];
		mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
		mob.txt_name.text = mob_data.current_mob_name;
		mob.img.transform.localScale = gm.bhm.mob_size[gm.bhm.current_lv];
		// The debuff is applied to the bounty's full hit points. Current hit points are then
		// restored from the saved string and capped at that reduced maximum, so damage dealt
		// earlier carries over.
		mob.hp_origin = new BigInteger(gm.ep.data_bounty[PlayerPrefs.GetInt(gm.bhm.current_lv_savename)].bounty_mob_hp);
		Count_Mob_Hp_Debuff();
		mob.hp = new BigInteger(PlayerPrefs.GetString(gm.bhm.bounty[PlayerPrefs.GetInt(gm.bhm.current_lv_savename)].mob_hp_savename));
		if (mob.hp > mob.hp_origin)
		{
			mob.hp = mob.hp_origin;
		}
	}
	public void Refresh_Jewel_Dungeon()
	{
		Player.instace.wait_mob.god = true;
		gm.player.encount = false;
		mob.hp_origin = new BigInteger(Random.Range(500, 1500));
		mob.hp = mob.hp_origin;
		// Only the first three entries of jewel_mob_list.mob are ever chosen.
		current_mob = jewel_mob_list.mob[Random.Range(0, 3)];
		mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
		mob.txt_name.text = mob_data.current_mob_name;
		mob.img.transform.localScale = new Vector3(9f, 9f, 1f);
	}
	public void Refresh_Pet_Dungeon()
	{
		Player.instace.wait_mob.god = true;
		gm.player.encount = false;
		mob.hp_origin = new BigInteger(Random.Range(150, 400));
		mob.hp = mob.hp_origin;
		// The values 0, 1 and 2 pick the fire, water or earth list. Any other value keeps the
		// previous current_mob.
		switch (gm.pet_dun.current_dungeon)
		{
		case 0:
			current_mob = pet_fire_mob_list.mob[Random.Range(0, pet_fire_mob_list.mob.Length)];
			break;
		case 1:
			current_mob = pet_water_mob_list.mob[Random.Range(0, pet_water_mob_list.mob.Length)];
			break;
		case 2:
			current_mob = pet_earth_mob_list.mob[Random.Range(0, pet_earth_mob_list.mob.Length)];
			break;
		}
		mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
		mob.txt_name.text = mob_data.current_mob_name;
		// Random.Range(11, 17) gives a scale from 11 to 16.
		int num = Random.Range(11, 17);
		mob.img.transform.localScale = new Vector3(num, num, 1f);
	}
	public void Refresh_Food_Dungeon()
	{
		Player.instace.wait_mob.god = true;
		gm.player.encount = false;
		mob.hp_origin = new BigInteger(Random.Range(100, 300));
		mob.hp = mob.hp_origin;
		// The kind is drawn from wml[world], using the world set in Setting.
		Set_Mob_Info();
		mob.txt_name.text = mob_data.current_mob_name;
		int num = Random.Range(11, 17);
		mob.img.transform.localScale = new Vector3(num, num, 1f);
	}
	public void RefreshTownMonster()
	{
		Player.instace.wait_mob.god = true;
		gm.player.encount = false;
		// Hit points are a fixed entry of gm.nc.NUM_K and receive no debuff.
		mob.hp_origin = gm.nc.NUM_K[25].number;
		mob.hp = mob.hp_origin;
		Set_Mob_Info();
		mob.txt_name.text = mob_data.current_mob_name;
		int num = Random.Range(11, 17);
		mob.img.transform.localScale = new Vector3(num, num, 1f);
	}
	public void RefreshTowerDungeonMonster()
	{
		Player.instace.wait_mob.god = true;
		gm.player.encount = false;
		mob.hp_origin = TowerDungeonManager.instance.CurMonsterHp();
		Count_Mob_Hp_Debuff();
		mob.hp = mob.hp_origin;
		current_mob = TowerDungeonManager.instance.towerDungeonMonsters[Random.Range(0, TowerDungeonManager.instance.towerDungeonMonsters.Length)];
		mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
		// The displayed name is always entry 73 of the name table, whatever kind is drawn.
		mob.txt_name.text = gm.LanguageChanger_v2(gm.ep.ld_mob_name, 73);
		// The default scale is 5. Only mimic_rp (4) and towerGuard (7) change it.
		int num = 5;
		switch (current_mob)
		{
		case mob_list.mimic_rp:
			num = 4;
			break;
		case mob_list.angel:
			num = 5;
			break;
		case mob_list.towerGuard:
			num = 7;
			break;
		}
		mob.img.transform.localScale = new Vector3(num, num, 1f);
	}
	private void Count_Mob_Hp_Debuff()
	{
		// Every term is taken from the undebuffed hp_origin, because this method only subtracts at
		// the end, so the cuts add up instead of compounding. Each Percent_Counter result is read
		// from percent_answer right after its own call.
		debuff_hp = new BigInteger("0");
		if (gm.arti_debuff.lv > 0)
		{
			gm.nc.Percent_Counter(mob.hp_origin, 1, gm.arti_debuff.lv);
			debuff_hp += gm.nc.percent_answer;
		}
		if (gm.pm.stat_mob_hp_decrease > 0f)
		{
			gm.nc.Percent_Counter(mob.hp_origin, 1, (int)gm.pm.stat_mob_hp_decrease);
			debuff_hp += gm.nc.percent_answer;
		}
		if (gm.perkSuperMgr.IsPerkActive(EPerkType.Global, 2))
		{
			gm.nc.Percent_Counter(mob.hp_origin, 1, gm.perkSuperMgr.GetAmount<int>(EPerkType.Global, 2));
			debuff_hp += gm.nc.percent_answer;
		}
		debuff_hp += StatValidater.Instance.GetValidatedIncrement(StatType.Field_Mob_Hp_Decrease, mob.hp_origin);
		mob.hp_origin -= debuff_hp;
	}
	private void Set_Mob_Info()
	{
		// The kind is drawn at random from the list for the current world.
		int num = Random.Range(0, wml[world].mob.Length);
		current_mob = wml[world].mob[num];
		mob_data.Chance_Mob_Data(current_mob, mob.m_ani);
	}
    public void Mob_Dead()
    {
        switch (gt)
        {
            case game_type.field:
                // The treasure monster pays while it is still the fought one.
                gm.event_mob_mgr.Get_Reward();
                // Only outside the loop does the kill count advance. The float roll is compared
                // with the skip chance: a roll at or below it adds 2, otherwise 1. For example, a
                // skip at 9 gives 11, which is clamped to 10.
                if (!spawn_loop)
                {
                    float num = Random.Range(0f, 100f);
                    gm.Count_Monster_Skip_Chance();
                    if (num <= gm.monster_skip_chance)
                    {
                        Debug.LogError(" 뛰어넘기 성공 !~~ 몬스터 ");
                        kill_count += 2;
                    }
                    else
                    {
                        Debug.LogError(" 뛰어넘기 실패 !~~ 몬스터 ");
                        kill_count++;
                    }
                }
                if (Player.instace.mob.is_boss)
                {
                    gm.perkSuperMgr.Add_exp();
                    // From best stage 750 on, an int roll of 50..99 (half of 0..99) adds 100 exp.
                    if (highest_lv >= 750)
                    {
                        float num3 = Random.Range(0, 100);
                        if (num3 >= 50)
                        {
                            gm.exp += 100;
                            gm.Effect_Get_Item("exp");
                        }
                    }
                    change_world = false;
                    // change_world is decided on the stage just beaten. Beating stage 10 moves
                    // play to 11, and Count_World then gives world index 1.
                    if (monster_lv > 0 && monster_lv % 10 == 0)
                    {
                        change_world = true;
                    }
                    monster_lv++;
                    // A jump needs a current stage more than one below the best stage. The int
                    // roll 0..99 passes at or below the chance; for example, a chance of 10 lets
                    // 11 of the 100 values through. A jump that passes a multiple of ten also
                    // changes the world.
                    if (monster_lv < highest_lv - 1 && gm.stage_jump_chance > 0f)
                    {
                        float num4 = Random.Range(0, 100);
                        if (num4 <= gm.stage_jump_chance)
                        {
                            if (monster_lv > 0 && monster_lv % 10 == 0)
                            {
                                change_world = true;
                            }
                            monster_lv++;
                            GameEventDetector.Instance.OnEventInvoke(GameEventType.OnStageJump);
                        }
                    }
                    PlayerPrefs.SetInt("monster_lv", monster_lv);
                    gm.info.total_boss_kill++;
                    gm.info.total_stage++;
                    gm.daily_quest.count[5]++;
                    gm.qc.Add_Clear_Stage_Count();
                    gm.daily_quest.count[2]++;
                    gm.qc.Add_Boss_Kill_Count();
                    // After a boss the count restarts at 1, so the next boss needs nine more
                    // ordinary kills.
                    kill_count = 1;
                    if (monster_lv > highest_lv)
                    {
                        highest_lv = monster_lv;
                        PlayerPrefs.SetInt("highest_lv", highest_lv);
                        gm.info.info_highest_stage.text = string.Format("{0}", highest_lv);
                        if (gm.qc.win_quest.activeSelf)
                        {
                            gm.qc.Open_Window();
                        }
                    }
                    // On a world change, the rebirth window is hidden and the cover fades in,
                    // reloads the background at full black and fades out. Count_World recomputes
                    // the world first, so the reload and the label use the new world.
                    if (change_world)
                    {
                        gm.mm.win_rebirth.SetActive(false);
                        img_cover.gameObject.SetActive(true);
                        Count_World();
                        StartCoroutine(Cor_Cover_On(gm.bm.Load_Background));
                        gm.king_reward.CheckKingsReward();
                    }
                    else
                    {
                        gm.Language_Changer(gm.ep.ld_map_field_name, world, ref str_world_name);
                        txt_stage.text = string.Format(gm.lm.stage + " {0} {1}", monster_lv, str_world_name);
                    }
                }
                // Every field kill, boss or not, rebuilds gm.sm's monster on the waiting object
                // with the kill count just updated. A count of 10 produces the boss.
                gm.sm.mob = Player.instace.wait_mob;
                gm.sm.Refresh();
                if (!gm.rebirth_mgr.rebirth_active)
                {
                    // Soul is paid only while rebirth is not active.
                    gm.Count_Drop_Soul();
                    gm.soul += gm.drop_soul;
                }
                gm.rebirth_mgr.RefreshInfo();
                break;
            case game_type.rift:
                rift_kill_count++;
                // The clear is tested against the literal 50. The reward is 5 + rift stage + the
                // job bonus; for example, stage 3 with a bonus of 2 gives 10.
                if (rift_kill_count >= 50 && !get_rift_reward)
                {
                    gm.dungeon_mgr.CloseExitWindow();
                    gm.rift_mgr.Stop_Timer();
                    gm.Effect_Get_Item("rfp");
                    gm.rift_mgr.win_rift_clear.SetActive(true);
                    gm.rift_mgr.txt_rift_stage_clear.text = string.Format("- {0} -", gm.rift_mgr.rift_stage);
                    gm.rift_mgr.txt_rift_reward.text = string.Format("+{0:N0}", 5 + gm.rift_mgr.rift_stage + gm.ep.data_job[gm.jobkind_wis.item[3].lv].job_wis_3);
                    gm.rift_mgr.rfp += 5 + gm.rift_mgr.rift_stage + gm.ep.data_job[gm.jobkind_wis.item[3].lv].job_wis_3;
                    gm.qc.Add_Dungeon_Count();
                    gm.qc.Add_Boss_Kill_Count();
                    gm.info.totalDungeonClear++;
                    gm.player.ps = player_state.idle;
                    mob.obj_monster_info.SetActive(false);
                    gm.rift_mgr.btn_rift_exit.SetActive(false);
                    gm.dungeon_over = true;
                    if (gm.rift_mgr.rift_stage > gm.rift_mgr.highest_rift_stage)
                    {
                        PlayerPrefs.SetInt(gm.rift_mgr.highest_rift_stage_savename, gm.rift_mgr.rift_stage);
                    }
                    if (gm.rift_mgr.rift_stage >= gm.rift_mgr.rift_stage_max)
                    {
                        gm.rift_mgr.btn_next_stage.SetActive(false);
                    }
                    get_rift_reward = true;
                    // When the dungeon loop is on, the player re-enters while tickets remain,
                    // otherwise returns to the main screen if auto-exit is set.
                    if (gm.dungeon_mgr.dungeon_loop)
                    {
                        if (gm.rift_mgr.rift_ticket > 0)
                        {
                            gm.dungeon_mgr.Wait_And_Enter(new UnityEngine.Events.UnityAction(gm.rift_mgr.Enter_Rift_Dungeon));
                        }
                        else if (gm.dungeon_mgr.auto_exit)
                        {
                            gm.dungeon_mgr.Wait_And_GotoMain(null);
                        }
                    }
                }
                // The next rift monster is built only while the clear reward has not yet been
                // paid.
                if (!get_rift_reward)
                {
                    gm.sm.mob = Player.instace.wait_mob;
                    gm.sm.Refresh_Rift();
                }
                break;
            case game_type.rp_dungeon:
                // Each dungeon branch counts the kill, lets its manager pay out, and builds a new
                // monster on the waiting object only while that manager is not finished.
                gm.rp_dun_mgr.rp_dun_kill_count++;
                gm.rp_dun_mgr.Reward_Check();
                if (!gm.rp_dun_mgr.rewarded)
                {
                    mob = Player.instace.wait_mob;
                    Refresh_rp_dungeon();
                }
                break;
            case game_type.bounty_hunt:
                gm.bhm.Bounty_Target_Kill();
                break;
            case game_type.jewel_dungeon:
                // A gauge step of 0.1 per kill fills the jewel gauge in ten kills. The pet gauge
                // below, at 0.05 per kill, fills in twenty.
                gm.jd.img_gauge.fillAmount += 0.1f;
                gm.jd.Get_Reward();
                if (!gm.jd.rewarded)
                {
                    mob = Player.instace.wait_mob;
                    Refresh_Jewel_Dungeon();
                }
                break;
            case game_type.pet_dungeon:
                gm.pet_dun.img_gauge.fillAmount += 0.05f;
                gm.pet_dun.Get_Reward();
                if (!gm.pet_dun.rewarded)
                {
                    mob = Player.instace.wait_mob;
                    Refresh_Pet_Dungeon();
                }
                break;
            case game_type.food_dungeon:
                gm.food_mgr.kill_count++;
                txt_killcount.text = string.Format("{0} / 10", gm.food_mgr.kill_count);
                gm.food_mgr.Get_Drop_Reward();
                if (!gm.food_mgr.is_rewarded)
                {
                    // The food dungeon spawns up to ten monsters. At the tenth kill it pays the
                    // clear reward instead of refreshing.
                    if (gm.food_mgr.kill_count < 10)
                    {
                        mob = Player.instace.wait_mob;
                        Refresh_Food_Dungeon();
                    }
                    else
                    {
                        gm.food_mgr.Get_Clear_Reward();
                    }
                }
                break;
            case game_type.tower:
                TowerDungeonManager.instance.killCount++;
                TowerDungeonManager.instance.CheckDungeonClear();
                if (!TowerDungeonManager.instance.isRewarded) 
                {
                    mob = Player.instace.wait_mob;
                    RefreshTowerDungeonMonster();
                }
                break;
        }
        // These counters run for every mode. The size tally reads Player.instace.mob.
        gm.daily_quest.count[1]++;
        gm.qc.Add_Mob_Kill_Count();
        switch (Player.instace.mob.size)
        {
            case Mob_Size.small:
                gm.qc.Add_Small_Mob_Count();
                break;
            case Mob_Size.medium:
                gm.qc.Add_Medium_Mob_Count();
                break;
            case Mob_Size.big:
                gm.qc.Add_Big_Mob_Count();
                break;
        }
        gm.info.total_mob_kill++;
        PlaySoundEffectDead();
        gm.mob.obj_monster_info.SetActive(false);
    }

    private void PlaySoundEffectDead()
    {
        // Rerolls until the index 0..2 differs from the previous one stored in b. For example,
        // with b at 1, a ends as 0 or 2. The clip "Sounds/Dead_" plus that index is loaded and
        // played.
        a = Random.Range(0, 3);
        while (a == b)
        {
            a = Random.Range(0, 3);
        }
        if (a != b)
        {
            c = a;
        }
        b = c;
        gm.as_dead[c].clip = Resources.Load<AudioClip>("Sounds/Dead_" + c);
        gm.as_dead[c].Play();
    }

    private IEnumerator Cor_Cover_On(System.Action callback)
	{
		// Each step raises the alpha by 0.1 and starts a new instance of itself, so the fade in
		// takes about ten short steps. The callback runs once the cover is fully opaque, before
		// the fade out begins.
		img_cover.color = new Color(0f, 0f, 0f, img_cover.color.a + 0.1f);
		yield return new WaitForSeconds(0.01f);
		if (img_cover.color.a >= 1f)
		{
			callback();
			StartCoroutine(Cor_Cover_Off());
		}
		else
		{
			StartCoroutine(Cor_Cover_On(callback));
		}
	}
	private IEnumerator Cor_Cover_Off()
	{
		// The fade out steps alpha down by 0.1 every 0.05 seconds and deactivates the cover once
		// alpha reaches zero or below.
		img_cover.color = new Color(0f, 0f, 0f, img_cover.color.a - 0.1f);
		yield return new WaitForSeconds(0.05f);
		if (img_cover.color.a <= 0f)
		{
			img_cover.gameObject.SetActive(false);
		}
		else
		{
			StartCoroutine(Cor_Cover_Off());
		}
	}
	public void RankingCheck()
	{
		// Reports highest_lv to the active Social platform under a fixed leaderboard identifier.
		UnityEngine.Social.Active.ReportScore(gm.sm.highest_lv, "LEADERBOARD_ID_PLACEHOLDER", delegate(bool success)
		{
			success = true;
		});
	}
	public void Add_Kill_Count()
	{
		// Only writes a log line.
		Debug.Log("KILL++");
	}
	private IEnumerator Cor_Dev_Timer()
	{
		// Uses real time, so the count ignores Time.timeScale. Each tick stores the next step in
		// Cor_Current_Dev_Timer so that Stop_Dev_Time can cancel the pending one.
		yield return new WaitForSecondsRealtime(1f);
		dev_time += 1f;
		Cor_Current_Dev_Timer = Cor_Dev_Timer();
		StartCoroutine(Cor_Current_Dev_Timer);
	}
	public void Start_Dev_Time()
	{
		// Resets the count to zero and starts the first one-second step.
		dev_time = 0f;
		Cor_Current_Dev_Timer = Cor_Dev_Timer();
		StartCoroutine(Cor_Current_Dev_Timer);
	}
	public void Stop_Dev_Time()
	{
		// Does nothing if no timer has been started.
		if (Cor_Current_Dev_Timer != null)
		{
			StopCoroutine(Cor_Current_Dev_Timer);
		}
	}
}
