/*
 * Central MonoBehaviour of the game scene. On Awake it loads currencies, language and experience
 * from PlayerPrefs, then reads a stored game-type number and shows only that mode's UI, music and
 * counters. A delayed First_Counter runs the Count_* methods, which rebuild attack power, critical
 * and soul-attack damage, dash power, soul gains and chances from levels, relics, helpers, perks,
 * pets and buffs, and store the results in shared public fields. OneClick, the auto-attack
 * coroutine and Draw_Damage read those fields to damage the current monster, play effects and
 * sounds, and feed quest counters. Count_Attack_Power must run before the dash, critical,
 * soul-attack and pet values, which are derived from its results, and several dungeon modes
 * overwrite those results with small fixed numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Keiwando.BigInteger;

public class GameManager : MonoBehaviour {
	
	public float camera_x_pos; // 카메라가 이동할 x 좌표량
    public bool push_attack; // 어택이 누르기 공격인지 정하는 곳
    public bool perfect_crit; // 퍼펙트 크리티컬이 발동하고 있는가? 라는 불 값
	/// <summary>
	/// Set by skill code outside this class; when true, Count_Attack_Power doubles Attack_power
	/// after the mode overrides and before the power-up potion factor.
	/// </summary>
	public bool skill_buff_atkmult;
	/// <summary>
	/// When true, OneClick plays no normal-hit motion or sound, never resets the soul gauge after a
	/// soul attack, and Count_SoulAtk_Crit_Chance can add the SoulCrit perk 2 amount.
	/// </summary>
	public bool skill_buff_soulgauge;
	/// <summary>
	/// When true, Count_Tap_Soul and Count_Drop_Soul double their results; no_buffed_drop_soul
	/// keeps the value from before the doubling.
	/// </summary>
	public bool skill_buff_soulmult;
	
	public Color clr_soulatk; // 일반공격 버튼 색
	public Color clr_skill; // 스킬버튼 색
	public Color clr_egoYellow; // 자아구현에고 활성화 버튼 색
	public Color clr_helper; // 헬퍼셋팅 오픈 버튼 색
	public Color clr_epicSword; // 에픽 검 버튼 색
	
	// 여기서 부터는 저장에 사용되는 string 값들 모음
	public string gt_savename; // 게임타입을 불러올 이름 해당 이름으로 playerprefs 를 가져와서 각 게임타입에 맞게 게임설정을 조정해줌
	/// <summary>
	/// PlayerPrefs key for the language index; Awake writes 1 under it when the key is missing, and
	/// Change_Language stores current_language back under the same key.
	/// </summary>
	public string language_savename;
	public string ultimate_stone_savename; // 배틀 젬을 불러올때 사용하는 key 값

	public int current_gt; // 현재 게임타입

	public float mob_skip_chance_lv;

	public int swordsmanship_lv; // 현재 검술의 레벨
	public int crit_chance_lv; // 크리티컬 확률 레벨
	public int atk_lv; // 공격력 레벨
	/// <summary>
	/// Passed as the repeat count to the percentage helper when Count_Critical_Damage adds its
	/// share of the attack power to critical damage.
	/// </summary>
	public BigInteger crit_mult_lv;
	public int tap_soul_lv; // 터치 시 받는 소울을 올려주는 곳
	public int drop_soul_lv; // 드랍 소울을 올려주는 곳
	public int rp_mult_lv; // Rp를 얼마나 높이 얻을 수 있는지 올려주는 곳
	public int atk_speed_lv; // 자동 공격 속도 레벨
	/// <summary>
	/// Recomputed on each Count_Attack_Power call as the sum of the melee and ranged helper
	/// managers' values, then applied in tenths as a percentage layer.
	/// </summary>
	public int helper_indie_atk;
	public int helper_lv_atk; // 헬퍼 레벨 올려서 생성된 퍼센트

	// 직업 시스템 중 스텟 관련.
	public JobKind jobkind_str; // job 시스템 강화 시 작동되는 곳
	public JobKind jobkind_dex; // job 시스템 강화 시 작동되는 곳
	public JobKind jobkind_wis; // job 시스템 강화 시 작동되는 곳

	/// <summary>
	/// Scene references assigned in the Inspector; Awake, Setting_Game_Type and the Count_* methods
	/// dereference many of them with no null checks, so they must all be linked before the scene
	/// starts.
	/// </summary>
	public CompleteProject.Purchaser purchaser;
	public ObjectPoolManager obj_pool_mgr;
	public Resetter resetter;
	public GpgsManager gpgs; // Gpgs 를 사용합니다.
	public BountyHuntManager bhm;
	public DungeonManager dungeon_mgr;
	public RelicInventory ri;
	public JobManager jm;
	public RankingManager rank_mgr; // 랭킹을 기능에 대한 ui 등이 존재하는 곳
	public ServerBehaviour server;
	public SkinManager skin_helmet; // 스킨 머리 에 대한 기능이 존재하는 곳
	public SkinManager skin_costume; // 스킨 몸통 에 대한 기능이 존재하는 곳
	public SkinManager skin_back; // 스킨 배경 에 대한 기능이 존재하는 곳
	public SkinManager skin_effect; // 스킨 효과 에 대한 기능이 존재하는 곳
	public RpDungeonManager rp_dun_mgr; // Rp 던전 매니저
	public RiftDungeonManager rift_mgr; // 균열 던전 매니저
	public TowerDungeonManager towerDungeonMgr;
	public Arti_RpMult_2 arti_rpmult_2; // Rp 획득량을 증가시켜주는 유물
	public Arti_StageJump arti_stage_jump; // 스테이지 점프 기회를 주는 유물
	public Arti_AtkMult_3 arti_atkmult_3; // 공격력 퍼센트를 올려주는 곳
	public Arti_StageSkip arti_stage_skip; // 스테이지를 건너 띄게 해주는 곳
	public Arti_RpAtk arti_rpatk; // Rp 에 비례해서 공격력을 증가시켜주는 유물
	public Arti_RpMult arti_rpmult; // Rp 획득량 퍼센트를 증가시켜주는 유물
	public Arti_BossTime arti_bosstime; // 보스전 입장시 보스 전투 시간을 증가시켜주는 유물
	public Arti_SoulMult arti_soulmult; // 소울 획득량을 증가시켜주는 유물
	public Arti_AtkMult_2 arti_atkmult_2; // 공격력 퍼센트를 증가시켜주는 유물
	public Arti_Debuff arti_debuff;
	public Arti_UnderStagePowerUp arti_understagepowerup; // 현재 스테이지보다 낮은 스테이지에서 작동하는 유물
	public Arti_Swordsmanship arti_swordsmanship; // 검술을 증가시켜주는 유물
	public Arti_AtkMult arti_atkmult; // 공격력을 퍼센트로 증가시켜줌.
	public Arti_SlavePower arti_slavepower; // 검술과 공격력을 레벨 비례하여 증가시켜줌.
	public ArtifactManager artifact_mgr;
	public KingReward king_reward;
	public RubyFly rubyfly;
	public CloudButton cloud;
	public DataManager data_mgr;
	public Buff_AtkSpeed buff_atkspeed; // 공격속도 증가 버프
	public Buff_Time100 buff_tm100;
	public Buff_PowerUp buff_pwup; // 일정시간 소울 획득량과 공격력이 올라가는 버프
	public CashManager cash_mgr;
	public DevManager dev_mgr;
	public Attack am;
    public RebirthManager rebirth_mgr;
	public InfoManager info; // 정보 관련된 텍스트 갱신
	public MailManager mail_mgr;
	public MainManager mm; // ui 메니저
    public SwordSkinManager skm;
	public QuestManager qm;
	public SwordManager swm;
    public SwordAbilityManager sam; // 검 고유 능력
    public RelicManager rm;
    public SpawnManager sm;
	
	public GameObject btn_atk; // 공격 버튼
    public GameObject img_cover;
	public GameObject obj_get_item; // 얻은 아이템을 보여주는 용도.
	public GameObject win_dungeon_giveup; // 던전 포기 다이얼로그 창
	public GameObject img_dungeon_loop_cover; // 던전 루프 커버
	
	// 주기적으로 소울 저장
	string savename; // 저장 명칭
	/// <summary>
	/// Handle of the periodic soul-saving coroutine that Awake starts and keeps for the object's
	/// lifetime.
	/// </summary>
	IEnumerator Cor_Current_Save_Soul;

	public Player player;
	/// <summary>
	/// Static access point to this manager, assigned in Awake.
	/// </summary>
	public static GameManager instance;
	/// <summary>
	/// Converts BigInteger values into display text for the soul label and the damage popups.
	/// </summary>
	private BigIntStringHolder bigIntHolder;

	public bool first_count; // 첫 카운트를 진입했는지에 대한 bool 값

	public InstantStatManager instant_stat_mgr;
	public PerkSuperManager perkSuperMgr;
	public UserStatus user_status;
	public EventMonsterManager event_mob_mgr;
	public HelperExchange helper_ex;
	public QuestControl qc;
	public HelperBoxManager helper_box_mgr;
	public StagePointManager stage_point_mgr;
	public HelperManager melee_helper_mgr;
	public HelperManager range_helper_mgr;
	public HelperBox helper_box;
	public FoodManager food_mgr;
	public Pet_Dungeon pet_dun;
	public PetManager pm;
	public DailyReward dr;
	public JewelDungeon jd;
	public LanguageManager lm;
	public SkinUpgradeManager skinUpgrade_mgr;
	public Raid raid;
	public DailyQuest daily_quest;
	public Cheat cheat;
	public DailyCheck daily_check;
	public BotChecker bc;
	public PlayRewardManager pr_mgr;
	public SkillManager buff_skill_mgr;
	public SkillManager skill_mgr;
	public ShopManager shop_mgr;
	public AdsManager ad_mgr;
	public OptionManager om;
	public AchievementManager ach_mgr;
	public SwordStatManager ssm;
	public Stat_Swordsmanship st_swordsmanship;
	public Stat_TapSoul st_tapsoul;
	public Stat_CritChance st_crit_chance;
	public Stat_CritMult st_crit_mult;
	public Stat_Atk st_atk_mult;
	public Stat_DropSoul st_drop_soul;
	public Stat_RpMult st_rp_mult;
	public Stat_AtkSpeed st_atk_speed;
	public Stat_MobSkip st_mob_skip;
	public Stat_AutoSoul st_auto_soul;
	public Stat_AtkMult st_atkmult;
	public Stat_Atk_3 st_atk_3;
	public Stat_Atk_4 st_atk_4;
	public Stat_Atk_5 st_atk_5;
	public Stat_Atk_6 st_atk_6;
	public Stat_Atk_7 st_atk_7;
	public Stat_Atk_8 st_atk_8;
	public Stat_Atk_9 st_atk_9;
	public Stat_Atk_10 st_atk_10;
	public Stat_Atk_11 st_atk_11;
	public Stat_Atk_12 st_atk_12;
	public Stat_Atk_13 st_atk_13;
	public Stat_Atk_14 st_atk_14;
	public Stat_Atk_15 st_atk_15;
	public Stat_SoulAtkMult st_soulatk_mult;
	public Stat_DropSoul_2 st_drop_soul_2;
	public Stat_DropSoul_3 st_drop_soul_3;
	public Stat_DropSoul_4 st_drop_soul_4;
	public Stat_DropSoul_5 st_drop_soul_5;
	public Stat_DropSoul_6 st_drop_soul_6;
	public Stat_DropSoul_7 st_drop_soul_7;
	public Stat_DropSoul_8 st_drop_soul_8;
	public Stat_DropSoul_9 st_drop_soul_9;
	public Stat_DropSoul_10 st_drop_soul_10;
	public Stat_DropSoul_11 st_drop_soul_11;
	public Stat_DropSoul_12 st_drop_soul_12;
	public Stage_Stat_Atk st_stage_point_atk;
	public Stage_Stat_Soul st_stage_point_soul;
	public Stage_Stat_Atk_2 st_stage_point_atk_2;
	public Stage_Stat_Atk_3 st_stage_point_atk_3;
	public Stage_Stat_Soul_2 st_stage_point_soul_2;
	public Stage_Stat_Soul_3 st_stage_point_soul_3;
	public Stage_Stat_CritAtk st_stage_point_crit_dmg;
	public Stage_Stat_SoulAtk st_stage_point_soulatk_dmg;
	public Stage_Stat_Atk_4 st_stage_point_atk_4;
	public Stage_Stat_Atk_5 st_stage_point_atk_5;
	public Stage_Stat_Atk_6 st_stage_point_atk_6;
	public Stage_Stat_Soul_4 st_stage_point_soul_4;
	public Stage_Stat_Soul_5 st_stage_point_soul_5;
	public Stage_Stat_Soul_6 st_stage_point_soul_6;
	public Stage_Stat_CritAtk_2 st_stage_point_crit_dmg_2;
	public Stage_Stat_CritAtk_3 st_stage_point_crit_dmg_3;
	public Stage_Stat_SoulAtk_2 st_stage_point_soulatk_dmg_2;
	public Stage_Stat_SoulAtk_3 st_stage_point_soulatk_dmg_3;
	public StatManager[] st_drop_souls;
	public Stat_AtkSpeed st_autoatk;
	public Stat_AutoSoul st_autosoul;
	public DialogManager dm;
	public BackGroundManager bm;
	public GameObject super_camera;
	public Camera main_camera;
	public GameObject eff_fire;
	public ExcelParser ep;
	public NumberChanger nc;
	public GameObject monster;
	public Shake camera_shake;
	public AudioSource as_bgm;
	public AudioSource[] as_slash;
	public AudioSource[] as_crit;
	public AudioSource[] as_dead;
	public AudioSource[] as_soulAtk;
	public AudioSource as_cash;
	public AudioSource as_sound_eff;
	public AudioSource as_sound_eff_2;
	public Animator p_ani;
	public Animator ani_helmet;
	public Animator m_ani;
	public Animator ani_back;
	public Animator ani_sword_position;
	public Animator ani_sword_sub_position;
	private Touch tempTouchs;
	public bool touchOn;
	public bool chain_click;
	/// <summary>
	/// Cleared every time Setting_Game_Type runs, before the chosen mode is set up.
	/// </summary>
	public bool dungeon_over;

	public BigIntStringfier bigIntStringfier = new BigIntStringfier();

	/// <summary>
	/// Runs before Start: loads persisted values, starts the soul-save loop and sets up the stored
	/// game type. Stat calculation is deferred to First_Counter.
	/// </summary>
	void Awake() {

		// Must be created before the soul assignment below, because the soul setter calls
		// Refresh_Soul, which uses this holder to write the label.
		bigIntHolder = new BigIntStringHolder();
		// Caps rendering at 40 frames per second; the following lines keep the device screen awake
		// and publish this object as the shared instance.
		Application.targetFrameRate = 40;
		instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		ep = ExcelParser.instance;
		
		// Assigning through the soul property already redraws the soul label; Attack_power starts
		// at 1 until Count_Attack_Power runs.
		soul = new BigInteger( "0" );
		Attack_power = new BigInteger( "1" );
		tap_soul = new BigInteger( "0" );

		ultimate_stone_savename = "ultimate_stone"; // 배틀 젬 세이브 이름
		ruby_log_cutline = 5000;
		ruby_log_savename = "ruby_log"; // 다이아 로그 저장 이름
		// The ruby log, language, battle gem and ruby values all follow one pattern: write a
		// default when the key is absent, then read it back, so the fields hold the default even
		// on a first launch.
		if (!PlayerPrefs.HasKey(ruby_log_savename)) {
			PlayerPrefs.SetString(ruby_log_savename, "_");
		}
		ruby_log = PlayerPrefs.GetString(ruby_log_savename);
		
		// A missing language key defaults the index to 1, which the Language methods map to the
		// kor column.
		if (!PlayerPrefs.HasKey(language_savename)) {
			PlayerPrefs.SetInt(language_savename, 1);
		}

		current_language = PlayerPrefs.GetInt(language_savename);

		if (!PlayerPrefs.HasKey(ultimate_stone_savename)) { // 배틀 젬 ~
			PlayerPrefs.SetInt(ultimate_stone_savename, 0);
		}

		// Goes through the ultimate_stone setter, which clamps to 0..9,999, saves the value again
		// and updates both jewel dungeon labels, so jd and its labels must already be assigned.
		ultimate_stone = PlayerPrefs.GetInt(ultimate_stone_savename); // 배틀 젬을 새로 불러옴

		// Soul is saved as a decimal string because it can exceed every built-in integer type;
		// with no saved value the soul stays 0 and the label is drawn once.
		if (PlayerPrefs.HasKey("soul")) {
			string a = PlayerPrefs.GetString("soul");
			soul = new BigInteger ( a );
		}

		else {
			Refresh_Soul();
		}

		// Keeping the handle lets the coroutine be identified later; it saves the soul at once and
		// then every 100 real-time seconds.
		Cor_Current_Save_Soul = Cor_Save_Soul();
		StartCoroutine(Cor_Current_Save_Soul);

		// The ruby setter clamps the value, writes it back to PlayerPrefs and refreshes txt_ruby,
		// so txt_ruby must be assigned before Awake.
		if (PlayerPrefs.HasKey("ruby")) {
			ruby = PlayerPrefs.GetInt("ruby");
		}
		else {
			PlayerPrefs.SetInt("ruby", 0);
			ruby = PlayerPrefs.GetInt("ruby");
		}

		// last_ruby starts equal to the loaded ruby count with a gap of 0.
		last_ruby = ruby; // 이하 last_ruby 및 gap_ruby, ruby_check
		gap_ruby = 0;
		ruby_check = true;			

		// Loads the experience counter into the backing field through ref, skipping the exp setter
		// and its clamp, so the label has to be written here by hand.
		Load_Int_v2(ref exp_savename, ref _exp, 0);
		txt_exp.text = string.Format("{0:N0}", exp);

		// Instant stats are set up before Setting_Game_Type switches UI and spawner state for the
		// stored game type.
		instant_stat_mgr.Setting();
		Setting_Game_Type(); // 맨 처음 게임타입을 정하고 게임 타입 초기 설정
	}
	
	void Start ()
	{
		// Language text is refreshed in Start, after the Awake of every object in the scene has
		// run.
		ep.Refresh_Language();
		
		// Delaying half a second runs the full stat calculation after the Start methods of all
		// components in this frame have run.
		Invoke ("First_Counter", 0.5f);
		
		// Reads the stored week, asking the server for it when none is saved yet.
		Setting_Week();
	}

	/// <summary>
	/// Resets the scene to a neutral state, then reads the stored game type and turns on only the
	/// UI, music and counters of that mode. Also called to switch modes without reloading.
	/// </summary>
	public void Setting_Game_Type()
	{
		// Every dungeon panel is hidden first, so each case below only has to enable its own
		// panel.
		rift_mgr.obj_rift_ui.SetActive(false); // 균열 던전 UI
		rp_dun_mgr.obj_rp_dun_ui.SetActive(false); // RP 던전 UI
		bhm.bounty_ui.SetActive(false); // 바운티 UI
		jd.obj_dungeon_ui.SetActive(false); // 보석 던전 UI
		pet_dun.obj_dungeon_ui.SetActive(false); // 펫 던전 UI
		food_mgr.food_dungeon_ui.SetActive(false); // 오리 던전 UI
		img_dungeon_loop_cover.SetActive(false); // 던전 루프 UI 에 대한 비활성화 상태
		towerDungeonMgr.towerDungeonUi.SetActive(false); // 타워 던전의 UI를 False
		
		sm.mob .gameObject.SetActive(true); // 스포너의 몬스터를 켬
		player.wait_mob.gameObject.SetActive(true);
		sm.mob.obj_monster_info.SetActive(true);
		dungeon_over = false;
		win_dungeon_giveup.SetActive(false);
		// Bounty HP saving and the rift timer are stopped for every mode; the bounty case restarts
		// HP saving when that mode is chosen.
		bhm.Hp_Save_Stop();

		rift_mgr.Stop_Timer();

		rebirth_mgr.img_cover.gameObject.SetActive(false); // 부활 이미지 커버
		dungeon_mgr.CheckDungeonAutoLoopIsOpen();

		// Stored values map 0 field, 1 rift, 3 RP dungeon, 4 bounty hunt, 6 jewel, 7 pet, 8
		// food_dungeon, 9 town and 10 tower; a value with no case leaves sm.gt as it was.
		switch (PlayerPrefs.GetInt(gt_savename)) // gt_savename
		{
			case 0: // Field
				sm.gt = SpawnManager.game_type.field;
				mm.obj_icons.SetActive(true);
				mm.obj_hide_icon.SetActive(true);
				sm.txt_stage.gameObject.SetActive(true);
				sm.txt_killcount.gameObject.SetActive(true);
				sm.mob.gameObject.SetActive(true);
				player.wait_mob.gameObject.SetActive(true);
				sm.mob.obj_monster_info.SetActive(true);
                dungeon_mgr.btn_dungeon_loop.SetActive(false);
				break;
			case 1: // 균열
				sm.gt = SpawnManager.game_type.rift;
                sm.rift_kill_count = 0;
                sm.get_rift_reward = false;
				rift_mgr.win_rift_fail.SetActive(false);
				rift_mgr.win_rift_clear.SetActive(false);
				rift_mgr.btn_rift_exit.SetActive(true);
                mm.obj_icons.SetActive(false);
				mm.obj_hide_icon.SetActive(false);
				rift_mgr.obj_rift_ui.SetActive(true);
				as_bgm.clip = Resources.Load<AudioClip>("Sounds/bgm_rift");
				as_bgm.Play();
				// Each non-field case writes 0 back, so the next load returns to the field unless
				// another game type is stored before it.
				PlayerPrefs.SetInt(gt_savename, 0);
				break;
			case 3: // RP 던전
				sm.gt = SpawnManager.game_type.rp_dungeon;
				rp_dun_mgr.obj_rp_dun_end.SetActive(false);
				mm.obj_icons.SetActive(false);
				mm.obj_hide_icon.SetActive(false);
				rp_dun_mgr.obj_rp_dun_ui.SetActive(true);
				as_bgm.clip = Resources.Load<AudioClip>("Sounds/bgm_rp_dun");
				as_bgm.volume = 1;
				as_bgm.Play();
				PlayerPrefs.SetInt(gt_savename, 0);
				break;
			case 4: // 바운티 헌트
				sm.gt = SpawnManager.game_type.bounty_hunt;
				bhm.win_over.SetActive(false);
				bhm.is_reward = false;
				mm.obj_icons.SetActive(false);
				mm.obj_hide_icon.SetActive(false);
				bhm.bounty_ui.SetActive(true);
				// Bounty time restarts from its original value on every entry.
				bhm.bounty_time = bhm.bounty_time_origin;
				bhm.Hp_Save_Start();
				PlayerPrefs.SetInt(gt_savename, 0);
				// The is_enter flag is also set by the food and tower cases; First_Counter saves
				// to the cloud and deletes the flag when the field is loaded again.
				PlayerPrefs.SetInt(bhm.is_enter_savename, 1);
				break;
			case 6: // Royal Jewel
				sm.gt = SpawnManager.game_type.jewel_dungeon;
				jd.win_clear.SetActive(false);
				jd.img_gauge.fillAmount = 0;
				jd.rewarded = false;
				mm.obj_icons.SetActive(false);
				mm.obj_hide_icon.SetActive(false);
				jd.obj_dungeon_ui.SetActive(true);
				PlayerPrefs.SetInt(gt_savename, 0);
				// Entering the jewel dungeon increases its entry counter and saves it at once.
				jd.dungeon_crawl_count ++;
                PlayerPrefs.SetInt(jd.crawl_count_savename, jd.dungeon_crawl_count);
				break;
			case 7: // 펫 던전
				sm.gt = SpawnManager.game_type.pet_dungeon;
				pet_dun.win_clear.SetActive(false);
				pet_dun.rewarded = false;
				pet_dun.img_gauge.fillAmount = 0;
                mm.obj_icons.SetActive(false);
				mm.obj_hide_icon.SetActive(false);
				pet_dun.obj_dungeon_ui.SetActive(true);
				PlayerPrefs.SetInt(gt_savename, 0);
				break;
			case 8: // 오리던전
				sm.gt = SpawnManager.game_type.food_dungeon;
				food_mgr.win_dungeon_clear.SetActive(false);
				food_mgr.is_rewarded = false;
				food_mgr.kill_count = 0;
                mm.obj_icons.SetActive(false);
				mm.obj_hide_icon.SetActive(false);
				food_mgr.food_dungeon_ui.SetActive(true);
				PlayerPrefs.SetInt(gt_savename, 0);
				PlayerPrefs.SetInt(bhm.is_enter_savename, 1);
				break;
			case 9: // Town
				sm.gt = SpawnManager.game_type.town;
				mm.obj_icons.SetActive(true);
				mm.obj_hide_icon.SetActive(true);
				sm.txt_stage.gameObject.SetActive(true);
				sm.txt_killcount.gameObject.SetActive(true);
				sm.mob.gameObject.SetActive(true);
				player.wait_mob.gameObject.SetActive(true);
				sm.mob.obj_monster_info.SetActive(true);
				dungeon_mgr.btn_dungeon_loop.SetActive(false);
				PlayerPrefs.SetInt(gt_savename, 0);
				break;
			case 10: // Tower of Time
				sm.gt = SpawnManager.game_type.tower;
				PlayerPrefs.SetInt(gt_savename, 0);
				PlayerPrefs.SetInt(bhm.is_enter_savename, 1);
				
				mm.obj_icons.SetActive(false);
				mm.obj_hide_icon.SetActive(false);
				TowerDungeonManager.instance.towerDungeonUi.SetActive(true);
				as_bgm.clip = towerDungeonMgr.audioClipBgm;
				as_bgm.volume = 1;
				as_bgm.Play();
				break;
		}
	}
	
	/// <summary>
	/// Computes all derived stats in a fixed order: chances and dash speed first, then
	/// Count_Attack_Power, which in turn derives dash, critical, soul-attack and pet values, then
	/// the gauge charge and drop chance, and finally auto attack.
	/// </summary>
	public void First_Counter(){
		Count_Stage_Jump_Chance(); // 스킵 확률 찾기
		Count_Monster_Skip_Chance();
		Count_Dash_Speed(); // 돌진 속도 찾기
		Count_Attack_Power(); /// 공격력
		Count_Critical_Chance(); /// 크리티컬 확률
        Count_SoulAtk_Crit_Chance(); /// 소울 공격 크리티컬 확률
        Count_Dash_Crit_Chance(); /// 돌진 크리티컬 확률
        Count_SoulAttack_Charge(); /// 소울 게이지 확인
        Count_Drop_Soul_Crit_Chance(); /// 드랍 소울 10배 확률
		st_swordsmanship.Refresh();
		// Restarts or stops the auto-attack coroutine to match the toggle, using atk_speed as set
		// by now.
		Run_Auto_Atk(); /// 자동이라면
		SpawnManager.game_type current = sm.gt;

		switch (current){
			case SpawnManager.game_type.field:
				// Only in the field: a flag left by entering bounty hunt, food dungeon or tower
				// triggers one cloud save, and the flag is deleted so the save is not repeated.
				if (PlayerPrefs.HasKey (bhm.is_enter_savename)) {
				cloud.SaveData();
                PlayerPrefs.DeleteKey(bhm.is_enter_savename);
              	}
			break;
		}

        // VIP buffs are refreshed only on the first run; later calls skip this because first_count
        // stays true.
        if (!first_count)
        {
            cash_mgr.Refresh_Vip_Buff();
        }


        // The sword is re-equipped unless the rage perk is active.
        if (!perkSuperMgr.perk_rage.is_rage_active)
        {
            swm.Sword_Change();
        }

		first_count = true;
	}
	
	private bool _is_click;
	public bool is_click {
		get {
			return _is_click;
		}
		set {
			_is_click = value;
		}
	}

	BigInteger _soul;
	/// <summary>
	/// Cache compared with soul by its two display strings in Refresh_Soul and Save_Soul; starts at
	/// zero.
	/// </summary>
	BigInteger soulBigIntCaching = new BigInteger( 0L );
	/// <summary>
	/// Every assignment redraws the soul label through Refresh_Soul; persisting happens separately
	/// in Save_Soul.
	/// </summary>
	public BigInteger soul {
		get {
			return _soul;
		}
		set {
			_soul = value;
			Refresh_Soul();
		}
	}
	
	private int _ruby;
	public Text txt_ruby;
	public int ruby{
		get {
			return _ruby;
		}
		set	{
			// Clamps to 0..999,999: setting 1,000,500 stores 999,999 and setting -5 stores 0; the
			// clamped value is saved and shown with thousands separators.
			_ruby = Mathf.Clamp(value , 0 , 999999); // Min 와 Max 사이로 제한
			PlayerPrefs.SetInt("ruby", ruby);
			txt_ruby.text = $"{ruby:N0}";
		}
	}

	public bool ruby_check;
	public int last_ruby;
	public int gap_ruby;

	public int ruby_log_cutline;
	public string ruby_log_savename;
	public string ruby_log;
	
	[SerializeField] int _ultimate_stone;
	public int ultimate_stone{
		get {
			return _ultimate_stone;
		}
		set	{
			// Clamps to 0..9,999, persists under ultimate_stone_savename and updates both jewel
			// dungeon labels.
			_ultimate_stone = Mathf.Clamp(value , 0 , 9999); // Min 와 Max 사이로 제한
			PlayerPrefs.SetInt(ultimate_stone_savename, ultimate_stone);
			jd.txt_ultimate_stone.text = $"{ultimate_stone:N0}";
			jd.txt_ultimate_stone_dungeon.text = $"{ultimate_stone:N0}";
		}
	}
	
	/// <summary>
	/// Final damage of a normal hit, written by Count_Attack_Power; attack_power_origin holds the
	/// base before the percentage layers.
	/// </summary>
	public BigInteger Attack_power;
	public BigInteger attack_power_origin; 
	public BigInteger tap_soul;
	public BigInteger tap_soul_origin;
	public BigInteger dash_attack_power_origin;
	public BigInteger dash_attack_power;
	public BigInteger autosoul_origin;

	public Text txt_big;

	/// <summary>
	/// Seconds of scaled time that Cor_Auto_Attack waits before each automatic hit.
	/// </summary>
	public float atk_speed;

	public Monster mob;
	private int a; // random 첫 번째 숫자
	/// <summary>
	/// b keeps the motion index of the previous call, which Atk_Motion uses to choose from the
	/// opposite pair.
	/// </summary>
	private int b; // random 두 번째 숫자
	private int c; // random 세 번째 숫자
	/// <summary>
	/// Random scale factor in 0.9..1.1 applied to the sword line of each motion.
	/// </summary>
	private float ran_size;
	public Eff_DmgPop dmgpop;
	
	private float ran_ciritical;
	private bool soul_crit;
	private bool is_crit;
	public string slash_sound_path;
	public string crit_sound_path;
	private string soulCritSoundPath;

	IEnumerator current_auto_atk;
	public Toggle tgl_auto_atk;

	/// <summary>
	/// Multiplier on the one-second wait between job wisdom 5 strikes.
	/// </summary>
	public float time_mult;
	public int powerup_amount; // 파워업 버프 사용 시 공격력 배율
	public int cheat_atk;
	private BigInteger add_atk;
	private BigInteger add_atk_c;
	private BigInteger add_atk_d;
	private BigInteger add_atk_e;
	private BigInteger add_atk_f;
	private BigInteger add_atk_g;
	private BigInteger add_atk_jewel_red;
	private BigInteger add_atk_relic;
	private BigInteger add_atk_pet;
	private BigInteger add_atk_7th;
	private BigInteger add_atk_8th;
	private BigInteger add_atk_food;
	private BigInteger add_atk_orge_belt;
	private BigInteger add_atk_stage_point;
	private BigInteger add_atk_melee_helper_1_perk_2;
	private BigInteger add_atk_melee_helper_4_perk_2;
	private BigInteger add_atk_helper_indie;
	private BigInteger add_atk_range_helper_5_perk_2;
	private BigInteger add_atk_range_helper_5_passive;
	private BigInteger add_atk_arti_rpatk;
	private BigInteger extra_atk;
	private BigInteger extra_atk2;
	private BigInteger extra_atk3;
	private BigInteger belt_atk;
	private BigInteger base_swordsmanship;
	private BigInteger no_buffed_attack_power;
	
	private BigInteger extra_tap_soul;
	private BigInteger add_tap_soul;
	private BigInteger base_tap_soul;
	public BigInteger non_buffed_crit_dmg; // 버프받지 않은 순수한 크리 데미지 값
	public BigInteger non_buffed_dash_crit_dmg; // 버프받지 않은 순수한 대시 크리 데미지 값
	public BigInteger player_crit_dmg; // 실제 크리티컬이 될때 쓰는 크리 데미지
	public BigInteger dash_crit_dmg; // 실제 돌진 크리티컬 데미지 값
	
	public BigInteger crit_dmg_a;
	public BigInteger crit_dmg_b;
	public BigInteger add_crit_dmg_a;
	public BigInteger add_crit_dmg_b;
	public BigInteger low_hp_extra_cirt_dmg;
    public BigInteger total_crit_multiply; // 크리티컬 배율
	public string str_crit_multiply;
    public BigInteger total_critdmg_percent;
	
	public float critical_chance; // 크리티컬 확률
	public float dash_crit_chacne; // 돌진 크리티컬 확률
	
	public float soul_gauge_charge;
	public float soul_gauge_charge_origin;
	public float add_soul_gauge_charge;
	
	private BigInteger origin_soulatk_dmg;
	public BigInteger soulatk_dmg; // 소울어택 기본 피해량
	private BigInteger add_soulatk_dmg;
	private BigInteger base_soulatk_dmg;
	private BigInteger extra_soulatk_dmg;
	
	private BigInteger soulatk_crit_dmg;
	private BigInteger soulatk_dmg_a;
	private BigInteger soulatk_dmg_b;
	private BigInteger add_soulatk_dmg_a;
	private BigInteger add_soulatk_dmg_b;
	private BigInteger total_soulatk_multiply;
	/// <summary>
	/// Added to the soul-crit perk's base factor; Count_SoulAtk sets it to 30 when melee helper
	/// perk 5 is on and to 0 otherwise.
	/// </summary>
	public int extra_soul_crit_mult;
	public ulong total_soulatk_percent;
	/// <summary>
	/// Percentage compared with an integer roll of 0..99 after a soul attack; the gauge is kept
	/// when the roll is at or below it. Count_Free_SoulAtk_Chance sets it to 0.
	/// </summary>
	public float free_soulatk_chance;
	
	private BigInteger drop_soul_a;
	private BigInteger drop_soul_b;
	private BigInteger drop_soul_c;
	private BigInteger drop_soul_d;
	private BigInteger drop_soul_e;
	private BigInteger drop_soul_f;
	private BigInteger drop_soul_jewel;
	private BigInteger drop_soul_badge;
	private BigInteger drop_soul_food;
	private BigInteger drop_soul_7;
	private BigInteger drop_soul_8;
	private BigInteger drop_soul_stage_point;
	private BigInteger drop_soul_range_helper_1;
	
	private BigInteger add_drop_soul_a;
	private BigInteger add_drop_soul_b;
	private BigInteger add_drop_soul_c;
	private BigInteger add_drop_soul_d;
	private BigInteger add_drop_soul_e;
	private BigInteger add_drop_soul_f;
	private BigInteger add_drop_soul_jewel;
	private BigInteger add_drop_soul_badge;
	private BigInteger add_drop_soul_food;
	private BigInteger add_drop_soul_7;
	private BigInteger add_drop_soul_8;
	private BigInteger add_drop_soul_stage_point;
	private BigInteger add_drop_soul_range_helper_1;
	
	public BigInteger start_soul;
	public BigInteger extra_drop_soul;
	public BigInteger drop_soul;
	public BigInteger base_drop_soul;
	public BigInteger new_base_drop_soul;
	public BigInteger no_buffed_drop_soul;
	private BigInteger buff_drop_soul;
	
	/// <summary>
	/// Percent chance that Count_Drop_Soul multiplies a drop by 10 or more.
	/// </summary>
	public float drop_soul_crit_chance;
	
	private BigInteger add_autosoul;
	private BigInteger extra_autosoul;
	public BigInteger autosoul;
	
	public BigInteger pet_atk;
	public BigInteger helper_atk;
	
	public float dash_speed_origin; // 돌진 스피드 원본
	public float soulatk_crit_chance;
	public float monster_skip_chance;
	private int total_skin_count;
	
	public float ani_speed;
	
	public GameObject win_loading_door;
	public Animator ani_loading_door_left;
	public Animator ani_loading_door_right;
	public string output;

	public GameObject eff_wis_5; // 정신 5번 스킬 이펙트
	BigInteger job_wis_5_dmg;
	/// <summary>
	/// Handle of the self-restarting job wisdom 5 strike coroutine, kept so Run_Job_Wis_5 can stop
	/// it.
	/// </summary>
	private IEnumerator Cor_Current_Job_Wis_5;
	
	public string current_week;
	public string current_week_savename;
	
	public Text txt_exp;
	public string exp_savename;
	public int _exp;
    public BigInteger result_rp;

	public float stage_jump_chance;

	/// <summary>
	/// Sword-line effects registered in these lists are recoloured together by
	/// ChangeSwordLineColor.
	/// </summary>
	public List<Eff_SwordLine> eff_sword_line_0 = new List<Eff_SwordLine>();
	public List<Eff_SwordLine1> eff_sword_line_1 = new List<Eff_SwordLine1>();
	public List<Eff_SwordLine2> eff_sword_line_2 = new List<Eff_SwordLine2>();
	public List<Eff_SwordLine3> eff_sword_line_3 = new List<Eff_SwordLine3>();

    /// <summary>
    /// Starts at zero so pet and helper damage can be summed before Count_SoulAtk first runs.
    /// </summary>
    public BigInteger no_buffed_soulatk_dmg = new BigInteger("0");

    /// <summary>
    /// Forwards to the quest manager's singleton instead of holding its own reference.
    /// </summary>
    public PerkQuestManager perk_quest_mgr
    {
        get
        {
            return PerkQuestManager.instance;
        }
    }
	
	/// <summary>
	/// Redraws the soul label unless soul is nonzero and matches the cache in both display strings;
	/// in that case only the cache is replaced and the label is left as it is. A soul of 0 is
	/// always redrawn.
	/// </summary>
	private void Refresh_Soul() {
        if (soulBigIntCaching.ToLhamedString() == soul.ToLhamedString() && soul != 0 && soulBigIntCaching.ToLhamedString_second() == soul.ToLhamedString_second()) {
            Debug.LogError(" 기존 소울 그대로 유아이에 그림 ");
            soulBigIntCaching = soul;
            return;
        }
        Debug.LogError(" 새로 소울 리프레시 1 ");
        txt_big.text = bigIntHolder.Convert("soul", soul);
    }

    /// <summary>
    /// Uses the same display-string check as Refresh_Soul to skip a write; otherwise the full
    /// decimal string of soul is stored under the soul key that Awake reads back.
    /// </summary>
    public void Save_Soul() {
        if (soulBigIntCaching.ToLhamedString() == soul.ToLhamedString() && soul != 0 && soulBigIntCaching.ToLhamedString_second() == soul.ToLhamedString_second()) {
            soulBigIntCaching = soul;
            return;
        }
        savename = soul.ToString() ?? "";
        PlayerPrefs.SetString("soul", savename);
    }
	
	/// <summary>
	/// Runs for the object's lifetime; waiting in real time means a changed Time.timeScale neither
	/// delays nor speeds up saving.
	/// </summary>
	IEnumerator Cor_Save_Soul() {
		for(;;) {
			Save_Soul();
			
			yield return new WaitForSecondsRealtime(100);
		}
	}

	/// <summary>
	/// Saves once more on quit so gains since the last periodic save are written.
	/// </summary>
	private void OnApplicationQuit() {
		Save_Soul();
	}

	public void MoveScene() {
		SceneManager.LoadScene("main");
	}

	IEnumerator Cor_Camera_Position() {
		for(;;) {
			yield return new WaitForSeconds(0.02f);
			super_camera.transform.position = new Vector3(player.transform.position.x + camera_x_pos, player.transform.position.y);
		}
	}

	private void Touch_Check() {
		touchOn = false;

		if (Input.touchCount > 0 && !is_click) {
			for (int i = 0; i < Input.touchCount; i++) {
				tempTouchs = Input.GetTouch(i);

				if (tempTouchs.phase == TouchPhase.Began && Input.touchCount < 2) {
					touchOn = true;
					OneClick();
				}
			}

			if (chain_click) {
				if (tempTouchs.phase == TouchPhase.Stationary && !is_click) {
					is_click = true;
					return;
				}

				if (tempTouchs.phase == TouchPhase.Ended && is_click) {
					is_click = false;
					return;
				}
			}
		}

		if (Input.touchCount == 0 && is_click) {
			is_click = false;
		}
	}

	/// <summary>
	/// Picks one of four attack motions, alternating between the pair 0–1 and the pair 2–3: after
	/// motion 0 or 1 the next is 2 or 3, and otherwise 0 or 1. With b = 3 the roll is Range(0, 2),
	/// giving 0 or 1. The index selects the sword-line effect, then the slash and touch effects
	/// follow.
	/// </summary>
	public void Atk_Motion() {
		a = UnityEngine.Random.Range(0, 4);

		if (b == 0 || b == 1) {
			a = UnityEngine.Random.Range(2, 4);
		}
		else {
			a = UnityEngine.Random.Range(0, 2);
		}

		// a always comes from the pair opposite b, so it never equals b and c takes the new index.
		if (a != b) {
			c = a;
		}

		b = c;
		string motion_name = "Attack_" + c;
		AttackMotion.PlayAttackMotion(motion_name);
		// One scale factor per attack, shared by whichever sword line is spawned below.
		ran_size = UnityEngine.Random.Range(0.9f, 1.1f);

		switch (c) {
			case 0:
				Atk_Motion_0();
			break;
			case 1:
				Atk_Motion_1();
			break;
			case 2:
				Atk_Motion_2();
			break;
			case 3:
				Atk_Motion_3();
			break;
		}

		PlayAttackEffect();
	}

	/// <summary>
	/// Both effects come from object pools and appear 1.5 units in front of the player at a fixed
	/// height, with up to 0.5 units of random jitter on x and y.
	/// </summary>
	public void PlayAttackEffect() {
		Eff_Slash slash = ObjectPoolManager.GetInstance().slash_pool.PopObject() as Eff_Slash;
		slash.transform.position = new Vector3(Player.instace.transform.position.x + 1.5f + UnityEngine.Random.Range(-0.5f, 0.5f), -2.18f + UnityEngine.Random.Range(-0.5f, 0.5f), 0f);

		Eff_Touch touch = ObjectPoolManager.GetInstance().touch_pool.PopObject() as Eff_Touch;
		touch.transform.position = new Vector3(Player.instace.transform.position.x + 1.5f + UnityEngine.Random.Range(-0.5f, 0.5f), -2.18f + UnityEngine.Random.Range(-0.5f, 0.5f), 0f);
	}

	/// <summary>
	/// Each Atk_Motion_n takes its pooled sword line, places it at a fixed offset from the player
	/// and multiplies its current scale by ran_size.
	/// </summary>
	public void Atk_Motion_0() {
		Eff_SwordLine sword_line = ObjectPoolManager.GetInstance().swordline_pool.PopObject() as Eff_SwordLine;
		sword_line.transform.position = new Vector3(Player.instace.transform.position.x - 1.5f, -2.48f, 0f);
		sword_line.transform.eulerAngles = new Vector3(0f, 180f, 30f);
		sword_line.transform.localScale = new Vector3(sword_line.transform.localScale.x * ran_size, sword_line.transform.localScale.y * ran_size, 1f);
		// Motion 0 also moves the helmet to a fixed local position.
		player.obj_helmet.transform.localPosition = new Vector3(0.006f, -0.09f, 0f);
	}

	public void Atk_Motion_1() {
		Eff_SwordLine1 sword_line = ObjectPoolManager.GetInstance().swordline1_pool.PopObject() as Eff_SwordLine1;
		sword_line.transform.position = new Vector3(Player.instace.transform.position.x - 1f, -1.75f, 0f);
		sword_line.transform.localScale = new Vector3(sword_line.transform.localScale.x * ran_size, sword_line.transform.localScale.y * ran_size, 1f);
	}

	public void Atk_Motion_2() {
		Eff_SwordLine2 sword_line = ObjectPoolManager.GetInstance().swordline2_pool.PopObject() as Eff_SwordLine2;
		sword_line.transform.position = new Vector3(Player.instace.transform.position.x - 2.31f, -1.07f, 0f);
		sword_line.transform.localScale = new Vector3(sword_line.transform.localScale.x * ran_size, sword_line.transform.localScale.y * ran_size, 1f);
	}

	public void Atk_Motion_3() {
		Eff_SwordLine3 sword_line = ObjectPoolManager.GetInstance().swordline3_pool.PopObject() as Eff_SwordLine3;
		sword_line.transform.position = new Vector3(Player.instace.transform.position.x - 2.78f, -2.7f, 0f);
		sword_line.transform.eulerAngles = new Vector3(0f, 0f, 0f);
		sword_line.transform.localScale = new Vector3(sword_line.transform.localScale.x * ran_size, sword_line.transform.localScale.y * ran_size, 1f);
	}

	// 터치 공격
	public void OneClick ()
	{
		// Resolves one tap: charges the soul gauge in modes that use it, applies a normal or
		// critical hit, adds a soul attack when the gauge is ready, and counts the hit for quests
		// and stats. Nothing happens outside battle or once dev_mgr's touch count reaches its
		// maximum.
		soul_crit = false;
		is_crit = false;

		if (Player.instace.ps == player_state.battle && dev_mgr.touch_count_max > dev_mgr.touch_count) {

			// Only field, rift, bounty hunt, town and tower charge the gauge per tap; the
			// fixed-damage dungeons never fill it this way.
			switch (sm.gt) {
				case SpawnManager.game_type.field:
					SoulAttack.instace.percent_current += soul_gauge_charge;
					break;
				case SpawnManager.game_type.rift:
					SoulAttack.instace.percent_current += soul_gauge_charge;
					break;
				case SpawnManager.game_type.bounty_hunt:
					SoulAttack.instace.percent_current += soul_gauge_charge;
					break;
				case SpawnManager.game_type.town:
					SoulAttack.instace.percent_current += soul_gauge_charge;
					break;
				case SpawnManager.game_type.tower:
					SoulAttack.instace.percent_current += soul_gauge_charge;
					break;
			}

			// Cor_Auto_Attack subtracts one again after calling this method, so only real taps
			// count toward the touch limit.
			dev_mgr.touch_count ++;

			// A monster flagged god takes no damage and triggers no motion or sound, but the shake
			// and hit counters below still run.
			if (!player.mob.god) {
				ran_ciritical = UnityEngine.Random.Range(0f, 100f);

				// Float roll in 0..100 compared with critical_chance: at 25 roughly one hit in
				// four is critical, while fixed dungeons set the chance to 0.
				if (ran_ciritical <= (float)critical_chance){
					is_crit = true;
					Player.instace.mob.hp -= player_crit_dmg;

					if (mm.obj_main_canvas.activeSelf && om.tgl_dmg_info.isOn) {
						dmgpop = ObjectPoolManager.GetInstance().dmgpop_pool.PopObject() as Eff_DmgPop;
						dmgpop.txt_dmg.text = bigIntHolder.Convert("player_crit_dmg", player_crit_dmg);
						dmgpop.txt_dmg.color = Color.yellow;
						dmgpop.shake.shake = 0.2f;

						if (om.tgl_crit_bubble.isOn) {
							dmgpop.img_critical.SetActive(true);
						}
					}
				}
				else {
					Player.instace.mob.hp -= Attack_power;
					
					if (mm.obj_main_canvas.activeSelf && om.tgl_dmg_info.isOn) {
						dmgpop = ObjectPoolManager.GetInstance().dmgpop_pool.PopObject() as Eff_DmgPop;
						dmgpop.txt_dmg.text = bigIntHolder.Convert("Attack_power", Attack_power);
					}				
				}

				// Normal motion and slash or crit sound play only when the gauge is not ready and
				// the gauge buff is off; a ready gauge plays the soul-attack motion further down
				// instead.
				if (!skill_buff_soulgauge && !SoulAttack.instace.is_ready) {
					Atk_Motion();

					// Sound index is 0..2, so the slash, crit and soul-attack source arrays need
					// at least three entries each.
					int sound_num = UnityEngine.Random.Range (0,3);

					switch (is_crit) {
						case false:
							as_slash[sound_num].clip = Resources.Load<AudioClip> ( slash_sound_path + sound_num );
							as_slash[sound_num].Play(); 
							break;
						case true:
							as_crit[sound_num].clip = Resources.Load<AudioClip> ( crit_sound_path + sound_num );
							as_crit[sound_num].Play(); 
							break;
					}
				}

				// A ready gauge adds a soul attack on top of the normal or critical hit already
				// applied above, so a single tap deals both.
				if (SoulAttack.instace.is_ready) {
					// Both soul-crit perk states deal soulatk_crit_dmg and restart the perk effect
					// by switching it off and on; otherwise the plain soulatk_dmg is dealt.
					if (perkSuperMgr.perk_soulcrit.Is_soulcrit_perfect_crit) {
						perkSuperMgr.perk_soulcrit.Check_When_Soul_Crit();
						perkSuperMgr.perk_soulcrit.eff_perk_0_soulcrit.SetActive(false);
						perkSuperMgr.perk_soulcrit.eff_perk_0_soulcrit.SetActive(true);
						Player.instace.mob.hp -= soulatk_crit_dmg;
						soul_crit = true;
					}
					
					else if (perkSuperMgr.perk_soulcrit.Is_soulcrit_dam_on) {
						perkSuperMgr.perk_soulcrit.Check_When_Soul_Crit();
						Player.instace.mob.hp -= soulatk_crit_dmg;
						perkSuperMgr.perk_soulcrit.eff_perk_0_soulcrit.SetActive(false);
						perkSuperMgr.perk_soulcrit.eff_perk_0_soulcrit.SetActive(true);
						soul_crit = true;
					}

					else {
						Player.instace.mob.hp -= soulatk_dmg;
					}
					
					perkSuperMgr.perk_shadow.Activate_Perk_1();
					
					if (mm.obj_main_canvas.activeSelf && om.tgl_dmg_info.isOn) {
						dmgpop = ObjectPoolManager.GetInstance().dmgpop_pool.PopObject() as Eff_DmgPop;
						// The popup shows the plain soul damage first and is switched to the
						// critical value when the soul attack was critical.
						dmgpop.txt_dmg.text = bigIntHolder.Convert("soulatk_dmg", soulatk_dmg);
						dmgpop.txt_dmg.color = new Color ( 0.63f, 0.25f, 0.83f );
						dmgpop.img_critical.SetActive(false);

						if (soul_crit) {
							if (om.tgl_crit_bubble.isOn) {
								dmgpop.img_critical.SetActive(true);
							}

							dmgpop.txt_dmg.text = bigIntHolder.Convert("soulatk_crit_dmg", soulatk_crit_dmg);
						}
					}

					if (!skill_buff_soulgauge) {

						// Integer roll 0..99: the gauge resets unless the roll is at or below
						// free_soulatk_chance, so a chance of 30 keeps the gauge on rolls 0
						// through 30.
						float ran_free_atk = UnityEngine.Random.Range( 0, 100 );

						if (ran_free_atk > free_soulatk_chance) {
							SoulAttack.instace.Reset_Soul_Gauge();
						}

						Atk_Motion();

						// Switching the effect off then on restarts it; its local y is set to -0.5
						// with up to 0.25 jitter either way.
						player.eff_soul_atk.SetActive(false);
						player.eff_soul_atk.SetActive(true);
						player.eff_soul_atk.transform.localPosition = new Vector3 (player.eff_soul_atk.transform.localPosition.x , -0.5f + UnityEngine.Random.Range( -0.25f, 0.25f ) );
						int sound_num = UnityEngine.Random.Range (0,3);

						switch (soul_crit) {
							case false:
								as_slash[sound_num].clip = Resources.Load<AudioClip> ( slash_sound_path + sound_num );
								as_slash[sound_num].Play(); 
								break;
							case true:
								// Soul-crit sounds pick between two clips with equal odds.
								soulCritSoundPath = "Sounds/SoulAtk";
								int ran_sound = UnityEngine.Random.Range(0, 2);
								if (ran_sound == 1) {
									soulCritSoundPath = "Sounds/soulcrit";
								}
								as_soulAtk[sound_num].clip = Resources.Load<AudioClip> ( soulCritSoundPath );
								as_soulAtk[sound_num].Play(); 
								break;
						}

					}
					
					else {
						
						// With the gauge buff on, no gauge reset happens here; only the sound
						// depends on whether the soul attack was critical.
						if (soul_crit) {
							int sound_num = UnityEngine.Random.Range (0,3);
							soulCritSoundPath = "Sounds/SoulAtk";
							int ran_sound = UnityEngine.Random.Range(0, 2);
							if (ran_sound == 1) {
								soulCritSoundPath = "Sounds/soulcrit";
							}
							as_soulAtk[sound_num].clip = Resources.Load<AudioClip> ( soulCritSoundPath );
							as_soulAtk[sound_num].Play(); 
						}
						
						else {
							int sound_num = UnityEngine.Random.Range (0,3);
							string slash_sound_path_2 = string.Concat(slash_sound_path, sound_num);
							as_slash[sound_num].clip = Resources.Load<AudioClip> ( slash_sound_path_2 );
							as_slash[sound_num].Play();
						}

						Atk_Motion();
					}
				}
			}

			// Shakes and counters run for every accepted tap, including taps on god monsters.
			if (om.tgl_camera_shake.isOn) {
				camera_shake.shake = 0.3f;
			}
			
			Player.instace.mob.m_shake.shake = 0.2f;
			// Feeds the quest counter, daily quest slot 0, the monster's hit count and the
			// lifetime touch total; the info label only updates while its window is open.
			qc.Add_Count_Atk_Count();
			daily_quest.count[0]++;
			player.mob.hit_count++;
			info.total_touch ++;

			if (info.win_info.activeSelf) {
				info.info_total_touch.text = string.Format("{0:N0}", info.total_touch);
			}
		}
	}

	/// <summary>
	/// Stops any running auto-attack coroutine before starting a new one, so repeated calls never
	/// leave two loops hitting at once; with the toggle off it only stops.
	/// </summary>
	public void Run_Auto_Atk () {
		if (tgl_auto_atk.isOn){
			if (current_auto_atk != null) {
				StopCoroutine(current_auto_atk);
			}
			current_auto_atk = Cor_Auto_Attack();
			StartCoroutine(current_auto_atk);
		}
		else {
			if (current_auto_atk != null) {
				StopCoroutine(current_auto_atk);
			}
		}
	}
	
	public void Stop_Auto_Atk() {
		if ( current_auto_atk != null ) {
			StopCoroutine( current_auto_atk );
		}
	}
	
	/// <summary>
	/// Waits atk_speed seconds of scaled time, then performs a tap; atk_speed is read on each pass,
	/// so a changed value applies from the next wait.
	/// </summary>
	IEnumerator Cor_Auto_Attack (){
		for(;;) {
			yield return new WaitForSeconds ( atk_speed );
			OneClick();
			dev_mgr.touch_count --;
		}
	}
	
	/// <summary>
	/// Handler for the auto-attack toggle; both branches defer to the methods above.
	/// </summary>
	public void Auto_Atk_Control () {
		switch (tgl_auto_atk.isOn) {
			case false:
				Stop_Auto_Atk();
			break;
			case true:
				Run_Auto_Atk();
			break;
		}
	}
	
	/// <summary>
	/// Wipes every PlayerPrefs key, then restores flags so the reset player skips the tutorials,
	/// keeps boss_failed at 10 and has sound option 0, and loads the title scene. Soul and RP are
	/// zeroed in memory before the wipe.
	/// </summary>
	public void Clear_Data () {
		soul = new BigInteger( 0 );
		rm.rp = new BigInteger( 0 );
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("return_user", 1);
		PlayerPrefs.SetInt("sword_stat_tutorial", 1);
		PlayerPrefs.SetInt("magic_stone_tutorial", 1);
		PlayerPrefs.SetInt("rebirth_tutorial", 1);
		PlayerPrefs.SetInt("boss_failed", 10);
		PlayerPrefs.SetInt(om.sound_savename, 0);
		SceneManager.LoadScene ("title");
	}
	
	/// <summary>
	/// Builds Attack_power in stages: a base from the swordsmanship table plus flat bonuses, a long
	/// chain of percentage layers, extra bonuses on that result, then mode overrides and buffs. It
	/// ends by deriving dash, critical, soul-attack and pet damage, so call it after any change to
	/// levels, items or buffs.
	/// </summary>
	public void Count_Attack_Power() { // 공격력 계산
		// Every accumulator is reset to zero because each one is built with += below.
		base_swordsmanship = new BigInteger("0");
		add_atk = new BigInteger("0");
		add_atk_c = new BigInteger("0");
		add_atk_d = new BigInteger("0");
		add_atk_e = new BigInteger("0");
		add_atk_f = new BigInteger("0");
		add_atk_g = new BigInteger("0");
		add_atk_jewel_red = new BigInteger("0");
		add_atk_relic = new BigInteger("0");
		add_atk_pet = new BigInteger("0");
		add_atk_7th = new BigInteger("0");
		add_atk_8th = new BigInteger("0");
		add_atk_food = new BigInteger("0");
		add_atk_orge_belt = new BigInteger("0");
		add_atk_stage_point = new BigInteger("0");
		add_atk_melee_helper_1_perk_2 = new BigInteger("0");
		add_atk_melee_helper_4_perk_2 = new BigInteger("0");
		add_atk_helper_indie = new BigInteger("0");
		add_atk_range_helper_5_perk_2 = new BigInteger("0");
		add_atk_range_helper_5_passive = new BigInteger("0");
		add_atk_arti_rpatk = new BigInteger("0");
		extra_atk = new BigInteger("0");
		extra_atk2 = new BigInteger("0");
		extra_atk3 = new BigInteger("0");

		// Field, tower and any mode without its own case use the sword table; the listed dungeon
		// and town modes start from a flat 10.
		switch (sm.gt) {
			default:
				// Field reads the current swordsmanship level and tower the highest level reached;
				// any other mode reaching this branch reads row 1.
				int ego_sword_lv = 1;
				switch (sm.gt) {
					case SpawnManager.game_type.field:
						ego_sword_lv = st_swordsmanship.lv;
					break;
					case SpawnManager.game_type.tower:
						ego_sword_lv = st_swordsmanship.highest_lv;
					break;
				}
				attack_power_origin = new BigInteger( ep.list_zip_data_sword[ego_sword_lv].swordsmanship_amount );
				// The relic, pet, helper and global perk bonuses below all take their share of
				// this unmodified base, so they add up instead of compounding; the badge and melee
				// helper perk that follow use the running total.
				base_swordsmanship = attack_power_origin;
				
				if (arti_swordsmanship.lv > 0) {
					nc.Percent_Counter (base_swordsmanship, arti_swordsmanship.arti_amount, arti_swordsmanship.lv);
					attack_power_origin += nc.percent_answer;
				}

				if (pm.stat_swordsmanship_dmg > 0) {
					nc.Percent_Counter (base_swordsmanship, 10, (int)pm.stat_swordsmanship_dmg / 10);
					attack_power_origin += nc.percent_answer;
				}
				
				if (melee_helper_mgr.helper[5].grade > 0) {
					nc.Percent_Counter (base_swordsmanship, 10, melee_helper_mgr.helper[5].global_skill / 10);
					attack_power_origin += nc.percent_answer;
				}
				
						
				if (perkSuperMgr.IsPerkActive(EPerkType.Global, 5)) {
					nc.Percent_Counter (base_swordsmanship, 10, perkSuperMgr.GetAmount<int>(EPerkType.Global, 5) / 10);
					attack_power_origin += nc.percent_answer;
				}
				
				if (bhm.store.badge[3].badge_lv > 0) {
					nc.Percent_Counter (attack_power_origin, 10, ep.data_bounty[bhm.store.badge[3].badge_lv].bounty_badge_stat_3 / 10);
					attack_power_origin += nc.percent_answer;
				}
				
				if (melee_helper_mgr.IsPerk2_On(2)) {
					attack_power_origin += nc.BigIntPercent(attack_power_origin, 100, 1);
				}        

				// The validator may adjust the base before it is shown in the swordsmanship menu
				// after a plus sign.
				attack_power_origin = StatValidater.Instance.GetValidatedResult(StatType.Field_Swordsmanship_Dmg, attack_power_origin);
				
				nc.Changer(st_swordsmanship.item_info + "+"
				, attack_power_origin, st_swordsmanship.menu.txt_info);
			break;
			case SpawnManager.game_type.rift: // 균열에서 공격력 계산하는 곳
				attack_power_origin = new BigInteger( 10 );
			break;
			case SpawnManager.game_type.rp_dungeon: // RP 던전에서 공격력 계산하는 곳
				attack_power_origin = new BigInteger( 10 );
			break;
			case SpawnManager.game_type.bounty_hunt: // 바운티 헌팅 에서 공격력 계산하는 곳
				attack_power_origin = new BigInteger( 10 );
			break;
			case SpawnManager.game_type.raid: // 레이드 던전에서 공격력 계산하는 곳
				attack_power_origin = new BigInteger( 10 );
			break;
			case SpawnManager.game_type.jewel_dungeon: // 보석 던전에서 공격력 계산하는 곳
				attack_power_origin = new BigInteger( 10 );
			break;
			case SpawnManager.game_type.pet_dungeon: // 펫 던전에서 공격력 계산하는 곳
				attack_power_origin = new BigInteger( 10 );
			break;
			case SpawnManager.game_type.food_dungeon: // 오리 던전에서 공격력 계산하는 곳
				attack_power_origin = new BigInteger( 10 );
			break;
			case SpawnManager.game_type.town: // town 에서 공격력 계산하는 곳
				attack_power_origin = new BigInteger( 10 );
			break;
		}
		
		// Flat bonuses are added before any percentage layer, so every layer also scales them.
		if (rm.atk_bonus > 0) {
			attack_power_origin += rm.atk_bonus;
		}
		
		attack_power_origin += sam.atk_bonus;
		
		// Each layer takes a share of the base plus all earlier layer shares and keeps it in its
		// own variable: st_atkmult is computed on origin + add_atk, st_atk_3 on origin + add_atk +
		// add_atk_c, and so on. Reordering blocks changes the result.
		if (st_atk_mult.lv > 0) {
			nc.Percent_Counter_v3(attack_power_origin , 10 , st_atk_mult.atk_amount);
			add_atk += nc.percent_answer;
		}
		BigInteger temp_Attack_power = attack_power_origin + add_atk;

		if (st_atkmult.lv > 0) {
			// The repeat count is total_amount divided by increase_amount, so increase_amount must
			// be nonzero here and in the matching layers below.
			nc.Percent_Counter_v3(temp_Attack_power , st_atkmult.increase_amount , st_atkmult.total_amount / (ulong)st_atkmult.increase_amount);
			add_atk_c += nc.percent_answer;
		}
		BigInteger temp_Attack_power_2 = attack_power_origin + add_atk + add_atk_c;

		if (st_atk_3.lv > 0) {
			nc.Percent_Counter_v3(temp_Attack_power_2 , st_atk_3.increase_amount , st_atk_3.total_amount / (ulong)st_atk_3.increase_amount);
			add_atk_d += nc.percent_answer;
		}
		BigInteger temp_Attack_power_3 = attack_power_origin + add_atk + add_atk_c + add_atk_d;

		if (st_atk_4.lv > 0) {
			nc.Percent_Counter_v3( temp_Attack_power_3, st_atk_4.increase_amount, st_atk_4.total_amount / (ulong)st_atk_4.increase_amount );
			add_atk_e += nc.percent_answer;
		}
		BigInteger temp_Attack_power_4 = attack_power_origin + add_atk + add_atk_c + add_atk_d + add_atk_e;

		if (st_atk_5.lv > 0) {
			nc.Percent_Counter_v3( temp_Attack_power_4, st_atk_5.increase_amount, st_atk_5.total_amount / (ulong)st_atk_5.increase_amount );
			add_atk_f += nc.percent_answer;
		}
		BigInteger temp_Attack_power_5 = attack_power_origin + add_atk + add_atk_c + add_atk_d + add_atk_e + add_atk_f;

		if (st_atk_6.lv > 0) {
			nc.Percent_Counter_v3( temp_Attack_power_5, st_atk_6.increase_amount, st_atk_6.total_amount / (ulong)st_atk_6.increase_amount );
			add_atk_g += nc.percent_answer;
		}
		BigInteger temp_Attack_power_6 = attack_power_origin + add_atk + add_atk_c + add_atk_d + add_atk_e + add_atk_f + add_atk_g;
		
		// Applied with no level check; the jewel multiplier is passed to the helper as it is.
		nc.Percent_Counter_v4(temp_Attack_power_6, 10, rm.atk_mult); // 유물의 공격력 퍼센트를 더해줌.
		add_atk_jewel_red += nc.percent_answer;
		BigInteger temp_Attack_power_7 = attack_power_origin + add_atk + add_atk_c + add_atk_d + add_atk_e + add_atk_f + add_atk_g + add_atk_jewel_red;

		if (arti_atkmult.lv > 0) {
			add_atk_relic += temp_Attack_power_7 * (arti_atkmult.arti_amount / 100 * arti_atkmult.lv);
		}

		if (arti_atkmult_2.lv > 0) {
			add_atk_relic += temp_Attack_power_7 * (arti_atkmult_2.arti_amount / 100 * arti_atkmult_2.lv);
		}
		BigInteger temp_Attack_power_8 = attack_power_origin + add_atk + add_atk_c + add_atk_d + add_atk_e + add_atk_f + add_atk_g + add_atk_jewel_red + add_atk_relic;

		if (pm.stat_pet_atk > 0) {
			nc.Percent_Counter (temp_Attack_power_8, 10, (int)pm.stat_pet_atk / 10);
			add_atk_pet += nc.percent_answer;
		}
		BigInteger temp_Attack_power_9 = attack_power_origin + add_atk + add_atk_c + add_atk_d + add_atk_e + add_atk_f + add_atk_g + add_atk_jewel_red + add_atk_relic + add_atk_pet;

		if (st_atk_7.lv > 0) {
			nc.Percent_Counter_v3(temp_Attack_power_9 , st_atk_7.increase_amount , st_atk_7.total_amount / (ulong)st_atk_7.increase_amount);
			add_atk_7th += nc.percent_answer;
		}
		BigInteger temp_Attack_power_t = attack_power_origin + add_atk + add_atk_c + add_atk_d + add_atk_e + add_atk_f + add_atk_g + add_atk_jewel_red + add_atk_relic + add_atk_pet + add_atk_7th;

		if (st_atk_8.lv > 0) {
			nc.Percent_Counter_v3(temp_Attack_power_t , st_atk_8.increase_amount , st_atk_8.total_amount / (ulong)st_atk_8.increase_amount);
			add_atk_8th += nc.percent_answer;
		}
		BigInteger temp_Attack_power_a = attack_power_origin + add_atk + add_atk_c + add_atk_d + add_atk_e + add_atk_f + add_atk_g + add_atk_jewel_red + add_atk_relic + add_atk_pet + add_atk_7th + add_atk_8th;
		
		if (food_mgr.food[3].buff_time > 0) { // 음식 버프
			nc.Percent_Counter_v3 ( temp_Attack_power_a, 10, (ulong)food_mgr.food[3].stat / 10 );
			add_atk_food += nc.percent_answer;
		}
		// Scratch value that stays zero when the relic is absent.
		BigInteger temp_Attack_power_d = new BigInteger("0");

		if (arti_slavepower.lv > 0) {
			temp_Attack_power_d = attack_power_origin + add_atk + add_atk_c + add_atk_d + add_atk_e + add_atk_f + add_atk_g + add_atk_jewel_red + add_atk_relic + add_atk_pet + add_atk_7th + add_atk_8th + add_atk_food;
			nc.Percent_Counter_v3(temp_Attack_power_d , 1 , arti_slavepower.stat_amount);
			add_atk_orge_belt += nc.percent_answer;
		}
		BigInteger temp_Attack_power_f = new BigInteger("0");

		if (st_stage_point_atk.lv > 0) {
			temp_Attack_power_f = attack_power_origin + add_atk + add_atk_c + add_atk_d + add_atk_e + add_atk_f + add_atk_g + add_atk_jewel_red + add_atk_relic + add_atk_pet + add_atk_7th + add_atk_8th + add_atk_food + add_atk_orge_belt;
			nc.Percent_Counter_v4(temp_Attack_power_f , 10 , st_stage_point_atk.total_amount / 10);
			add_atk_stage_point += nc.percent_answer;
		}
		BigInteger temp_Attack_power_g = attack_power_origin + add_atk + add_atk_c + add_atk_d + add_atk_e + add_atk_f + add_atk_g + add_atk_jewel_red + add_atk_relic + add_atk_pet + add_atk_7th + add_atk_8th + add_atk_food + add_atk_orge_belt + add_atk_stage_point;

		// From here on each bonus is added straight into temp_Attack_power_g, so every later
		// percentage sees all earlier ones. Melee helpers 1 and 4 give their bonus only as the
		// active helper at grade 10 or more.
		if (melee_helper_mgr.helper[1].grade >= 10 && melee_helper_mgr.current_helper_num == 1) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , 10 );
			add_atk_melee_helper_1_perk_2 += nc.percent_answer;
			temp_Attack_power_g += add_atk_melee_helper_1_perk_2;
		}

		if (melee_helper_mgr.helper[4].grade >= 10 && melee_helper_mgr.current_helper_num == 4) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , 10 );
			add_atk_melee_helper_4_perk_2 += nc.percent_answer;
			temp_Attack_power_g += add_atk_melee_helper_4_perk_2;
		}
		
		helper_indie_atk = melee_helper_mgr.helper_indie_atk + range_helper_mgr.helper_indie_atk;
		if (helper_indie_atk > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g, 10, helper_indie_atk / 10 );
			add_atk_helper_indie += nc.percent_answer;
			temp_Attack_power_g += add_atk_helper_indie;
		}

		if (range_helper_mgr.helper[5].grade >= 10 && range_helper_mgr.current_helper_num == 5) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , 10 );
			add_atk_range_helper_5_perk_2 += nc.percent_answer;
			temp_Attack_power_g += add_atk_range_helper_5_perk_2;
		}

		// Ranged helper 5 scales with the total of all artifact levels times its per-grade value;
		// the total is recounted first.
		if (range_helper_mgr.helper[5].grade > 0) {
			artifact_mgr.Count_Total_Arti_Lv();
			if (artifact_mgr.total_lv > 0) {
				nc.Percent_Counter_v4 ( temp_Attack_power_g , 1 , artifact_mgr.total_lv * range_helper_mgr.helper[5].data_global_skill[range_helper_mgr.helper[5].grade] );
				add_atk_range_helper_5_passive += nc.percent_answer;
				temp_Attack_power_g += add_atk_range_helper_5_passive;
			}
		}

		if (arti_rpatk.lv > 0) {
			// The RP relic bonus grows with its level, its amount and the RP multiplier stat level
			// multiplied together.
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 1 , arti_rpatk.lv * arti_rpatk.arti_amount * st_rp_mult.lv );
			add_atk_arti_rpatk += nc.percent_answer;
			temp_Attack_power_g += add_atk_arti_rpatk;
		}

		if (st_atk_9.lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , st_atk_9.total_amount / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (st_atk_10.lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , st_atk_10.total_amount / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (st_atk_11.lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , st_atk_11.total_amount / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (st_atk_12.lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , st_atk_12.total_amount / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (st_atk_13.lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , st_atk_13.total_amount / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (st_atk_14.lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , st_atk_14.total_amount / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (st_atk_15.lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , st_atk_15.total_amount / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (helper_lv_atk > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , (ulong)(helper_lv_atk / 10) );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (melee_helper_mgr.current_helper_num == 6 && melee_helper_mgr.current_helper.skill.skill_on) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , melee_helper_mgr.current_helper.lv );
			temp_Attack_power_g += nc.percent_answer;
		}
		
		if (st_stage_point_atk_2.lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , st_stage_point_atk_2.total_amount / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (st_stage_point_atk_3.lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , st_stage_point_atk_3.total_amount / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (perkSuperMgr.IsPerkActive(EPerkType.Global, 0)) {
			// The global perk 0 amount is stored as text and parsed here, so it must be a plain
			// integer string.
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , (ulong)int.Parse( perkSuperMgr.global_perk_mgr.perk[0].amount ) / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (ssm.stat_atk[15].lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , (ulong)ssm.stat_atk[15].stat );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (ssm.stat_atk[16].lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , (ulong)ssm.stat_atk[16].stat );
			temp_Attack_power_g += nc.percent_answer;
		}	

		if (ssm.stat_atk[17].lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , (ulong)ssm.stat_atk[17].stat );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (ssm.stat_atk[18].lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , (ulong)ssm.stat_atk[18].stat );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (ssm.stat_atk[19].lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , (ulong)ssm.stat_atk[19].stat );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (st_stage_point_atk_4.lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , st_stage_point_atk_4.total_amount / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (st_stage_point_atk_5.lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , st_stage_point_atk_5.total_amount / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		if (st_stage_point_atk_6.lv > 0) {
			nc.Percent_Counter_v4 ( temp_Attack_power_g , 10 , st_stage_point_atk_6.total_amount / 10 );
			temp_Attack_power_g += nc.percent_answer;
		}

		// Sword stat entries from index 20 to the end share the COUNT_AMOUNT step; entries 15 to
		// 19 above are applied one by one.
		for (int i=20; i<ssm.stat_atk.Length; i++) {
			if (ssm.stat_atk[i].lv > 0) {
				temp_Attack_power_g += nc.BigIntPercent ( temp_Attack_power_g, ssm.COUNT_AMOUNT, (ulong)ssm.stat_atk[i].stat );
			}
		}
		// The extra bonuses below are shares of this finished chain value and are summed
		// separately instead of compounding.
		BigInteger temp_Attack_power_h = temp_Attack_power_g;

		if (sam.atk_boost > 0) {
			nc.Percent_Counter ( temp_Attack_power_h , 10 , sam.atk_boost );
			extra_atk += nc.percent_answer;
		}

		nc.Percent_Counter ( temp_Attack_power_h , 10 , swm.ego_sword_lv_atk_repeat );
		extra_atk += nc.percent_answer;

		if (skm.skin_stat_repeat > 0) {
			nc.Percent_Counter ( temp_Attack_power_h , skm.skin_stat_amount , skm.skin_stat_repeat );
			extra_atk += nc.percent_answer;
		}

		// Bounty badge 0 scales only the extra bonus, not the whole attack, and the third attack
		// relic scales extra_atk plus extra_atk2.
		if (bhm.store.badge[0].badge_lv > 0) {
			nc.Percent_Counter ( extra_atk , 10 , ep.data_bounty[bhm.store.badge[0].badge_lv].bounty_badge_stat_0 / 10 );
			extra_atk2 += nc.percent_answer;
		}
		BigInteger temp_Attack_power_i = extra_atk + extra_atk2;

		if (arti_atkmult_3.lv > 0) {
			nc.Percent_Counter ( temp_Attack_power_i , 10 , arti_atkmult_3.stat_repeat );
			extra_atk3 += nc.percent_answer;
		}

		Attack_power = temp_Attack_power_h + extra_atk + extra_atk2 + extra_atk3;
		Attack_power = StatValidater.Instance.GetValidatedResult(StatType.Field_Atk, Attack_power); // Attack_power
		// Recorded after validation but before mode overrides and buffs.
		no_buffed_attack_power = Attack_power;

		switch (sm.gt) { // 특정 게임 타입 Attack_power 를 10으로 고정 시켜주는 곳
			case SpawnManager.game_type.jewel_dungeon:
				Attack_power = new BigInteger(10);
			break;
			case SpawnManager.game_type.pet_dungeon:
				Attack_power = new BigInteger(10);
			break;
			case SpawnManager.game_type.food_dungeon:
				Attack_power = new BigInteger(10);
			break;
			case SpawnManager.game_type.rp_dungeon:
				Attack_power = new BigInteger(10);
			break;
		}

		// Buffs multiply last: an Attack_power of 1,000 with the skill buff becomes 2,000, with
		// the power-up potion as well 6,000, or 10,000 when ranged helper 4 of grade 10 or more is
		// active, unless the validator changes the potion factor.
		if (skill_buff_atkmult) {
			Attack_power *= 2;
		}

		// powerup_amount is also read by Count_Tap_Soul, so tap soul uses the factor from the
		// latest attack calculation.
		powerup_amount = 1;
		if (buff_pwup.is_on) {
			powerup_amount = 3;
			if (range_helper_mgr.current_helper_num == 4 && range_helper_mgr.helper[4].grade >= 10) {
				powerup_amount = 5;
			}
			powerup_amount = StatValidater.Instance.GetValidatedResult(StatType.Field_Ogre_Potion_Eff, powerup_amount);
		}

		Attack_power *= powerup_amount;

		// Order matters: dash power comes from Attack_power, its critical damage from the new dash
		// power, and Count_SoulAtk recomputes pet and helper damage with the fresh critical
		// damage.
		Count_Dash_Attack_Power();
		Count_Critical_Damage(Attack_power, ref player_crit_dmg, ref non_buffed_crit_dmg);
		Count_Critical_Damage(dash_attack_power, ref dash_crit_dmg, ref non_buffed_dash_crit_dmg);
		Count_SoulAtk();

		nc.Changer(null, Attack_power, info.info_atk_power);
	}

	public void Count_Get_Soul () {
		Count_AutoSoul();
	}

	/// <summary>
	/// Computes soul per tap from the swordsmanship table at swordsmanship_lv, adds relic, level
	/// and sword-ability shares to that base, then skin, jewel, relic and job bonuses on the sum,
	/// and finally the buffs.
	/// </summary>
	public void Count_Tap_Soul () {
		extra_tap_soul = new BigInteger("0");
		add_tap_soul = new BigInteger("0");

		tap_soul_origin = new BigInteger( ep.list_zip_data_sword[swordsmanship_lv].swordsmanship_amount );

		if (arti_swordsmanship.lv > 0) {
			nc.Percent_Counter (tap_soul_origin, arti_swordsmanship.arti_amount, arti_swordsmanship.lv);
			tap_soul_origin += nc.percent_answer;
		}
		
		if (arti_slavepower.lv > 0) {
			// The slave-power relic adds a whole table row, chosen by its level times its amount,
			// as a flat value.
			tap_soul_origin += new BigInteger ( ep.list_zip_data_sword[arti_slavepower.lv * arti_slavepower.arti_amount].swordsmanship_amount );
		}

		nc.Percent_Counter ( tap_soul_origin , 20 , tap_soul_lv );
		add_tap_soul += nc.percent_answer;
		
		nc.Percent_Counter ( tap_soul_origin , 10 , sam.tap_soul );
		add_tap_soul += nc.percent_answer;

		base_tap_soul = tap_soul_origin + add_tap_soul;

		if (skin_back.skin_stat_repeat > 0) {
			nc.Percent_Counter( base_tap_soul , skin_back.skin_stat_amount , skin_back.skin_stat_repeat / 10 );
			extra_tap_soul += nc.percent_answer;
		}

		if (rm.soul_mult > 0) {
			nc.Percent_Counter_v4 ( base_tap_soul , 1 , rm.soul_mult );
			extra_tap_soul += nc.percent_answer;
		}

		if (arti_soulmult.lv > 0) {
			// Adds a whole multiple of the base: at relic level 2 the extra is base_tap_soul × 10.
			extra_tap_soul += base_tap_soul * (arti_soulmult.lv * 5);
		}

		if (jobkind_wis.item[1].lv > 0) {
			extra_tap_soul += base_tap_soul * (ep.data_job[jobkind_wis.item[1].lv].job_wis_1 / 100);
		}

		tap_soul = base_tap_soul + extra_tap_soul;

		if (skill_buff_soulmult) {
			tap_soul *= 2;
		}

		// Uses powerup_amount left by the last Count_Attack_Power, so that should run first after
		// the potion changes.
		tap_soul *= powerup_amount;

		nc.Changer(null, tap_soul, info.info_tap_soul);
	}
	
	/// <summary>
	/// Wrappers that refresh one critical value without rerunning the attack chain.
	/// </summary>
	public void Count_Critical_Damage_Atk() {
		Count_Critical_Damage(Attack_power, ref player_crit_dmg, ref non_buffed_crit_dmg);
	}
	
	public void Count_Critical_Damage_Dash() {
		Count_Critical_Damage(dash_attack_power, ref dash_crit_dmg, ref non_buffed_dash_crit_dmg);
	}
	
	/// <summary>
	/// Writes the critical damage for the given power into the two ref fields: crit_dmg with
	/// situational perks, non_buffed_crit_dmg without them. It also recomputes pet and helper
	/// damage and refreshes the crit percentage label.
	/// </summary>
	public void Count_Critical_Damage(BigInteger attack_power, ref BigInteger crit_dmg, ref BigInteger non_buffed_crit_dmg) {
		// Fixed dungeons set only crit_dmg to 20 and leave the non-buffed value and scratch fields
		// as they were.
		switch (sm.gt) { // 던전에서는 크리 데미지를 20으로 고정
			case SpawnManager.game_type.jewel_dungeon:
			crit_dmg = new BigInteger( 20 );
			break;
			case SpawnManager.game_type.pet_dungeon:
			crit_dmg = new BigInteger( 20 );
			break;
			case SpawnManager.game_type.food_dungeon:
			crit_dmg = new BigInteger( 20 );
			break;
			case SpawnManager.game_type.rp_dungeon:
			crit_dmg = new BigInteger( 20 );
			break;
			default:
				crit_dmg = new BigInteger("0");
				crit_dmg_a = new BigInteger("0");
				crit_dmg_b = new BigInteger("0");
				add_crit_dmg_a = new BigInteger("0");
				add_crit_dmg_b = new BigInteger("0");
				total_crit_multiply = new BigInteger("0");
				total_critdmg_percent = new BigInteger("0");
				BigInteger non_buffed_final_crit_dmg = new BigInteger("0");
				non_buffed_crit_dmg = new BigInteger("0");
				
				// Critical damage starts at twice the attack, then adds level, sword ability,
				// helmet skin and job strength shares of that same attack; job strength 7 only
				// counts while the monster is at low HP.
				add_crit_dmg_a += attack_power * 2;
				nc.Percent_Counter_v4 ( attack_power, 10, crit_mult_lv );
				add_crit_dmg_a += nc.percent_answer;
				nc.Percent_Counter ( attack_power , 10 , sam.crit_mult );
				add_crit_dmg_a += nc.percent_answer;
				
				if (skin_helmet.skin_stat_repeat > 0) {
					nc.Percent_Counter ( attack_power , skin_helmet.skin_stat_amount , skin_helmet.skin_stat_repeat );
					add_crit_dmg_a += nc.percent_answer;
				}
				
				if (jobkind_str.item[2].lv > 0) {
					add_crit_dmg_a += attack_power * (ep.data_job[jobkind_str.item[2].lv].job_str_2 / 100);
				}

				if (jobkind_str.item[7].lv > 0 && player.mob.low_hp) {
					add_crit_dmg_a += attack_power * (ep.data_job[jobkind_str.item[7].lv].job_str_7 / 100);
				}

				crit_dmg_a = add_crit_dmg_a;

				// The jewel multiplier takes its share of the summed critical damage, not of the
				// attack.
				if (rm.crit_mult > 0) {
					nc.Percent_Counter_v4 ( crit_dmg_a, 10, rm.crit_mult );
					add_crit_dmg_b = nc.percent_answer;
				}

				crit_dmg_b = add_crit_dmg_a + add_crit_dmg_b;
				non_buffed_final_crit_dmg = crit_dmg_b;

				if (st_stage_point_crit_dmg.lv > 0) {
					nc.Percent_Counter_v4( non_buffed_final_crit_dmg, 1, st_stage_point_crit_dmg.total_amount );
					non_buffed_final_crit_dmg += nc.percent_answer;
				}
				
				if (range_helper_mgr.IsPerk2_On(3)) {
					nc.Percent_Counter (non_buffed_final_crit_dmg, 100, 1);
					non_buffed_final_crit_dmg += nc.percent_answer;
				}
				if (st_stage_point_crit_dmg_2.lv > 0) {
					nc.Percent_Counter_v4( non_buffed_final_crit_dmg, 1, st_stage_point_crit_dmg_2.total_amount );
					non_buffed_final_crit_dmg += nc.percent_answer;
				}

				if (st_stage_point_crit_dmg_3.lv > 0) {
					nc.Percent_Counter_v4( non_buffed_final_crit_dmg, 1, st_stage_point_crit_dmg_3.total_amount );
					non_buffed_final_crit_dmg += nc.percent_answer;
				}

				// Everything up to here is permanent and stored as non-buffed; execute, rage and
				// DuelBlade bonuses after it apply only to crit_dmg.
				non_buffed_final_crit_dmg = StatValidater.Instance.GetValidatedResult(StatType.Field_Crit_Dmg, non_buffed_final_crit_dmg);
				non_buffed_crit_dmg = non_buffed_final_crit_dmg;

				if (perkSuperMgr.perk_execute.is_execute_avtive) {
					int execute_ap = perkSuperMgr.GetAmount<int>(EPerkType.Execute, 0);

					nc.Percent_Counter(non_buffed_final_crit_dmg, 10, execute_ap / 10);
					non_buffed_final_crit_dmg += nc.percent_answer;

					// Final execute compounds on top of the value that already includes the
					// execute bonus.
					if (perkSuperMgr.perk_execute.is_final_execute_active) {
						int final_execute_ap = perkSuperMgr.GetAmount<int>(EPerkType.Execute, 5);

						nc.Percent_Counter(non_buffed_final_crit_dmg, 10, final_execute_ap / 10);
						non_buffed_final_crit_dmg += nc.percent_answer;
					}
				}

				if (perkSuperMgr.perk_rage.is_rage_active) {
					int rage_ap = perkSuperMgr.GetAmount<int>(EPerkType.Rage, 0);
					nc.Percent_Counter (non_buffed_final_crit_dmg, 10, rage_ap / 10);
					non_buffed_final_crit_dmg += nc.percent_answer;
				}

				if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 4) && perkSuperMgr.perk_DuelBlade.stack_cur > 0) {
					non_buffed_final_crit_dmg += nc.BigIntPercent (non_buffed_final_crit_dmg, 10, perkSuperMgr.perk_DuelBlade.atkStatMult / 10);
				}

				crit_dmg = non_buffed_final_crit_dmg;
				
				// Pet and helper damage depend on the critical damage just written, so they are
				// recomputed here.
				Count_Pet_Atk();

				if (melee_helper_mgr.current_helper_num != 0) {
					melee_helper_mgr.Count_Dmg(melee_helper_mgr.current_helper);
				}
				
				if (range_helper_mgr.current_helper_num != 0) {
					range_helper_mgr.Count_Dmg(range_helper_mgr.current_helper);
				}
				
				// The label shows critical damage as a percentage of attack, rounded down to a
				// multiple of 100 once attack reaches 100: attack 1,234 counts as 1,200, so a
				// non-buffed crit of 3,600 shows 300%. Below 100 the exact attack is used.
				if (attack_power == Attack_power) {
					BigInteger value = 1;
					if (Attack_power >= 100) {
						value = attack_power / 100 * 100;
					} else {
						value = attack_power;
					}
					BigInteger answer = (non_buffed_crit_dmg * 100) / (value);
					nc.Changer(null, answer, info.info_crit_dmg);

					info.info_crit_dmg.text += "%";
				}
				
				// When dash power equals Attack_power, both blocks run and write the same label.
				if (attack_power == dash_attack_power) {
					BigInteger value = 1;
					if (dash_attack_power >= 100) {
						value = dash_attack_power / 100 * 100;
					} else {
						value = dash_attack_power;
					}
					BigInteger answer = (non_buffed_crit_dmg * 100) / (value);
					nc.Changer(null, answer, info.info_crit_dmg);

					info.info_crit_dmg.text += "%";
				}
			break;
		}
	}

	/// <summary>
	/// Adds percentage points: a base of 1, jewel chance, 0.5 per level, job dexterity 6, a low-HP
	/// bonus, and food, pet and perk chances; crit_chance_lv 10 alone gives 1 + 5 = 6. perfect_crit
	/// replaces the sum with 100, and fixed dungeons force 0 after validation.
	/// </summary>
	public void Count_Critical_Chance() {
		if (perfect_crit) {
			critical_chance = 100;
		}
		else {
			critical_chance = 1; // 1퍼
			critical_chance += rm.crit_chance; // 기본공격 x% 추가
			critical_chance += crit_chance_lv * 0.5f;
			// Row 0 of the job table is read when the skill is unlearned, so that row's value
			// applies at level 0.
			critical_chance += ep.data_job[jobkind_dex.item[6].lv].job_dex_6;

			if (sm.mob.low_hp && jobkind_dex.item[7].lv > 0) {
				critical_chance += ep.data_job[jobkind_dex.item[7].lv].job_dex_7;
			}

			if (food_mgr.food[1].buff_time > 0) {
				critical_chance += food_mgr.food[1].stat;
			}

			if (pm.stat_crit_chance > 0) {
				critical_chance += pm.stat_crit_chance;
			}

			if (perkSuperMgr.IsPerkActive(EPerkType.Global, 3)) {
				critical_chance += perkSuperMgr.GetAmount<float>(EPerkType.Global, 3);
			}
		}

		critical_chance = StatValidater.Instance.GetValidatedResult(StatType.Field_Crit_Chance, critical_chance);

		switch (sm.gt) { // 특정 게임 타입에서 크리 확률을 0으로 고정 시켜주는 곳
			case SpawnManager.game_type.jewel_dungeon:
			critical_chance = 0;
			break;
			case SpawnManager.game_type.pet_dungeon:
			critical_chance = 0;
			break;
			case SpawnManager.game_type.food_dungeon:
			critical_chance = 0;
			break;
			case SpawnManager.game_type.rp_dungeon:
			critical_chance = 0;
			break;
		}

		// Shown with one decimal, for example 6.5%.
		info.info_crit_chance.text = $"{ critical_chance:N1}%";
	}
	
	/// <summary>
	/// Only the active melee helper 3 at grade 10 or more gives 30 points; the validator may adjust
	/// the result.
	/// </summary>
	public void Count_Dash_Crit_Chance() { // 돌진 크리 확률 계산
		dash_crit_chacne = 0;

		if ( melee_helper_mgr.current_helper_num == 3 && melee_helper_mgr.helper[3].grade >= 10 ) {
			dash_crit_chacne += 30;
		}

		dash_crit_chacne = StatValidater.Instance.GetValidatedResult(StatType.Field_Dash_Crit_Chance, dash_crit_chacne);
		info.txt_dash_crit_chance.text = $"{dash_crit_chacne}%";
	}
	
	/// <summary>
	/// Gauge charge per tap starts at 5, and pet and perk bonuses add percentages of that base: a
	/// pet stat of 20 adds 5 × 0.20 = 1, for a charge of 6.
	/// </summary>
	public void Count_SoulAttack_Charge() {
		add_soul_gauge_charge = 0;
		soul_gauge_charge_origin = 5;	// 기본 5프로		
		if (pm.stat_soulatk_gauge_charge > 0) {
			add_soul_gauge_charge += soul_gauge_charge_origin * (pm.stat_soulatk_gauge_charge * 0.01f);
		}

		if (perkSuperMgr.IsPerkActive(EPerkType.Global, 8)) {
			add_soul_gauge_charge += soul_gauge_charge_origin * (perkSuperMgr.GetAmount<float>(EPerkType.Global, 8) * 0.01f);
		}
		
		soul_gauge_charge = soul_gauge_charge_origin + add_soul_gauge_charge;
		soul_gauge_charge = StatValidater.Instance.GetValidatedResult(StatType.Field_SoulAtk_Gauge_Charge, soul_gauge_charge);
	}
	
	/// <summary>
	/// Derives soul-attack damage from Attack_power, so it must run after Attack_power is final; it
	/// also sets the soul critical damage and refreshes pet, helper and shadow-perk damage.
	/// </summary>
	public void Count_SoulAtk()
	{
		add_soulatk_dmg = new BigInteger("0");
		base_soulatk_dmg = new BigInteger("0");
		extra_soulatk_dmg = new BigInteger("0");
		soulatk_dmg_a = new BigInteger("0");
		soulatk_dmg_b = new BigInteger("0");
		add_soulatk_dmg_a = new BigInteger("0");
		add_soulatk_dmg_b = new BigInteger("0");
		BigInteger final_soulatk_dmg = new BigInteger("0");
		total_soulatk_percent = 0;

		BigInteger no_bufcheck_soulatk_dmg = new BigInteger("0");

		switch (sm.gt) {
			default:
				// Base is twice Attack_power; sword ability, job wisdom 0 and the soul-attack stat
				// add further shares of Attack_power, and the jewel charge bonus then scales their
				// sum.
				add_soulatk_dmg_a = Attack_power * ( 2 );
				no_bufcheck_soulatk_dmg = 200;

				if (sam.soul_atk > 0) {
					nc.Percent_Counter ( Attack_power , 10 , sam.soul_atk );
					add_soulatk_dmg_a += nc.percent_answer;
					no_bufcheck_soulatk_dmg += sam.soul_atk * 10;
				}
				
				if (jobkind_wis.item[0].lv > 0) {
					add_soulatk_dmg_a += Attack_power * (ep.data_job[jobkind_wis.item[0].lv].job_wis_0 / 100);
					no_bufcheck_soulatk_dmg += ep.data_job[jobkind_wis.item[0].lv].job_wis_0;
				}

				if (st_soulatk_mult.lv > 0) {
					nc.Percent_Counter_v4 ( Attack_power , 10 , st_soulatk_mult.repeat_count );
					add_soulatk_dmg_a += nc.percent_answer;
					no_bufcheck_soulatk_dmg += st_soulatk_mult.repeat_count * 10;
				}

				soulatk_dmg_a = add_soulatk_dmg_a;

				if (rm.soul_atk_charge > 0) {
					nc.Percent_Counter_v4 ( soulatk_dmg_a , 10 , rm.soul_atk_charge / 10 );
					add_soulatk_dmg_b = nc.percent_answer;
				}

				soulatk_dmg_b = add_soulatk_dmg_a + add_soulatk_dmg_b;
				final_soulatk_dmg = soulatk_dmg_b;

				// Stage point, helper perk and later stage point bonuses compound on the running
				// value before validation.
				if (st_stage_point_soulatk_dmg.lv > 0) {
					nc.Percent_Counter_v4( final_soulatk_dmg, 1, st_stage_point_soulatk_dmg.total_amount );
					final_soulatk_dmg += nc.percent_answer;

					nc.Percent_Counter_v4( no_bufcheck_soulatk_dmg, 1, st_stage_point_soulatk_dmg.total_amount );
					no_bufcheck_soulatk_dmg += nc.percent_answer;
				}
				
				if (range_helper_mgr.IsPerk2_On(2)) {
					nc.Percent_Counter_v4 ( final_soulatk_dmg, 100, 1 );
					final_soulatk_dmg += nc.percent_answer;
					
					nc.Percent_Counter_v4 ( no_bufcheck_soulatk_dmg, 100, 1 );
					no_bufcheck_soulatk_dmg += nc.percent_answer;					
				}

				if (st_stage_point_soulatk_dmg_2.lv > 0) {
					nc.Percent_Counter_v4( final_soulatk_dmg, 1, st_stage_point_soulatk_dmg_2.total_amount );
					final_soulatk_dmg += nc.percent_answer;

					nc.Percent_Counter_v4( no_bufcheck_soulatk_dmg, 1, st_stage_point_soulatk_dmg_2.total_amount );
					no_bufcheck_soulatk_dmg += nc.percent_answer;
				}

				if (st_stage_point_soulatk_dmg_3.lv > 0) {
					nc.Percent_Counter_v4( final_soulatk_dmg, 1, st_stage_point_soulatk_dmg_3.total_amount );
					final_soulatk_dmg += nc.percent_answer;

					nc.Percent_Counter_v4( no_bufcheck_soulatk_dmg, 1, st_stage_point_soulatk_dmg_3.total_amount );
					no_bufcheck_soulatk_dmg += nc.percent_answer;
				}

				final_soulatk_dmg = StatValidater.Instance.GetValidatedResult(StatType.Field_SoulAtk_Dmg, final_soulatk_dmg);
				soulatk_dmg = final_soulatk_dmg;
				no_buffed_soulatk_dmg = soulatk_dmg;
				// The label uses the same rounding as the crit label: attack 1,234 counts as
				// 1,200, so a soul attack of 2,400 shows 200%.
				BigInteger value = 1;
				if (Attack_power >= 100) {
					value = Attack_power / 100 * 100;
				} else {
					value = Attack_power;
				}
				BigInteger answer = (no_buffed_soulatk_dmg * 100) / (value);
				nc.Changer(null, answer, info.txt_soulatk_dmg);

				info.txt_soulatk_dmg.text += "%";

				// DuelBlade is added after the label and after no_buffed_soulatk_dmg is recorded,
				// so neither of them includes it.
				if (perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 4) && perkSuperMgr.perk_DuelBlade.stack_cur > 0) {
					soulatk_dmg += nc.BigIntPercent (soulatk_dmg, 10, perkSuperMgr.perk_DuelBlade.atkStatMult / 10);
				}
			break;
			case SpawnManager.game_type.jewel_dungeon:
				soulatk_dmg = new BigInteger( 20 );
			break;
			case SpawnManager.game_type.pet_dungeon:
				soulatk_dmg = new BigInteger( 20 );
			break;
			case SpawnManager.game_type.food_dungeon:
				soulatk_dmg = new BigInteger( 20 );
			break;
			case SpawnManager.game_type.rp_dungeon:
				soulatk_dmg = new BigInteger( 20 );
			break;
		}

		extra_soul_crit_mult = 0;

		if (melee_helper_mgr.IsPerk2_On(5)) {
			extra_soul_crit_mult += 30;
		}

		// Soul critical damage multiplies soulatk_dmg by the perk's base factor plus
		// extra_soul_crit_mult; with a soul attack of 2,000, a base factor of 5 and melee perk 5
		// on, it is 2,000 × 35 = 70,000. Fixed dungeons use their 20 here too.
		soulatk_crit_dmg = soulatk_dmg * (perkSuperMgr.perk_soulcrit.base_soul_crit_mult + extra_soul_crit_mult);
		
		Count_Pet_Atk();
		
		if (melee_helper_mgr.current_helper_num != 0) {
			melee_helper_mgr.Count_Dmg(melee_helper_mgr.current_helper);
		}
		
		if (range_helper_mgr.current_helper_num != 0) {
			range_helper_mgr.Count_Dmg(range_helper_mgr.current_helper);
		}

		perkSuperMgr.perk_shadow.CountAttackDamage();
	}
	
	public void Count_Free_SoulAtk_Chance() {
		free_soulatk_chance = 0;
	}
	
	/// <summary>
	/// Builds drop_soul for one kill. The start value is the monster table row at sm.monster_lv, or
	/// the current monster's drop in the field; percentage layers compound on it, validation and a
	/// skin bonus follow, and buffs and a random multiplier come last. Each call rolls again, so
	/// call it once per drop.
	/// </summary>
	public void Count_Drop_Soul () {
		start_soul = new BigInteger("0");
		extra_drop_soul = new BigInteger("0");
		drop_soul = new BigInteger("0");
		drop_soul_a = new BigInteger("0");
		drop_soul_b = new BigInteger("0");
		drop_soul_c = new BigInteger("0");
		drop_soul_d = new BigInteger("0");
		drop_soul_e = new BigInteger("0");
		drop_soul_f = new BigInteger("0");
		drop_soul_jewel = new BigInteger("0");
		drop_soul_badge = new BigInteger("0");
		drop_soul_food = new BigInteger("0");
		drop_soul_7 = new BigInteger("0");
		drop_soul_8 = new BigInteger("0");
		drop_soul_stage_point = new BigInteger("0");
		drop_soul_range_helper_1 = new BigInteger("0");
		
		add_drop_soul_a = new BigInteger("0");
		add_drop_soul_b = new BigInteger("0");
		add_drop_soul_c = new BigInteger("0");
		add_drop_soul_d = new BigInteger("0");
		add_drop_soul_e = new BigInteger("0");
		add_drop_soul_f = new BigInteger("0");
		add_drop_soul_jewel = new BigInteger("0");
		add_drop_soul_badge = new BigInteger("0");
		add_drop_soul_food = new BigInteger("0");
		add_drop_soul_7 = new BigInteger("0");
		add_drop_soul_8 = new BigInteger("0");
		add_drop_soul_stage_point = new BigInteger("0");
		add_drop_soul_range_helper_1 = new BigInteger("0");

		buff_drop_soul = new BigInteger("0");
		new_base_drop_soul = new BigInteger("0");
		
		switch (sm.gt) {
			default: // 몬스터 레벨 테이블의 드랍 소울
				start_soul = new BigInteger( ep.list_zip_data_monster[sm.monster_lv].drop_soul );
			break;
			case SpawnManager.game_type.field: // 현재 몬스터의 드랍 소울
				start_soul = Player.instace.mob.drop_soul;
			break;
		}

		if (drop_soul_lv > 0) {
			// The first stat is gated by drop_soul_lv; each later stat by its own lv.
			nc.Percent_Counter_v3 ( start_soul , st_drop_soul.increase_amount, st_drop_soul.amount  );
			add_drop_soul_a += nc.percent_answer;
		}

		if (sam.drop_soul > 0) {
			nc.Percent_Counter ( start_soul , 10 , sam.drop_soul );
			add_drop_soul_a += nc.percent_answer;
		}

		// As in the attack chain, each layer below takes its share of the start value plus all
		// earlier shares.
		drop_soul_a = start_soul + add_drop_soul_a;

		if (st_drop_soul_2.lv > 0) {
			nc.Percent_Counter_v3 ( drop_soul_a , st_drop_soul_2.increase_amount , st_drop_soul_2.amount );
			add_drop_soul_b += nc.percent_answer;
		}

		drop_soul_b = start_soul + add_drop_soul_a + add_drop_soul_b;
		
		if (st_drop_soul_3.lv > 0) {
			nc.Percent_Counter_v3 ( drop_soul_b , st_drop_soul_3.increase_amount , st_drop_soul_3.amount );
			add_drop_soul_c += nc.percent_answer;
		}

		drop_soul_c = start_soul + add_drop_soul_a + add_drop_soul_b + add_drop_soul_c;
		
		if (st_drop_soul_4.lv > 0) {
			nc.Percent_Counter_v3 ( drop_soul_c , st_drop_soul_4.increase_amount , st_drop_soul_4.amount );
			add_drop_soul_d += nc.percent_answer;
		}

		drop_soul_d = start_soul + add_drop_soul_a + add_drop_soul_b + add_drop_soul_c + add_drop_soul_d;
		
		if (st_drop_soul_5.lv > 0) {
			nc.Percent_Counter_v3 ( drop_soul_d , st_drop_soul_5.increase_amount , st_drop_soul_5.amount );
			add_drop_soul_e += nc.percent_answer;
		}

		drop_soul_e = start_soul + add_drop_soul_a + add_drop_soul_b + add_drop_soul_c + add_drop_soul_d + add_drop_soul_e;
		
		if (st_drop_soul_6.lv > 0) {
			nc.Percent_Counter_v3 ( drop_soul_e , st_drop_soul_6.increase_amount , st_drop_soul_6.amount );
			add_drop_soul_f += nc.percent_answer;
		}

		drop_soul_f = start_soul + add_drop_soul_a + add_drop_soul_b + add_drop_soul_c + add_drop_soul_d + add_drop_soul_e + add_drop_soul_f;
		
		if (rm.soul_mult > 0) {
			nc.Percent_Counter_v4 ( drop_soul_f, 10, rm.soul_mult / 10 ); 
			add_drop_soul_jewel += nc.percent_answer;
		}

		drop_soul_jewel = start_soul + add_drop_soul_a + add_drop_soul_b + add_drop_soul_c + add_drop_soul_d + add_drop_soul_e + add_drop_soul_f + add_drop_soul_jewel;
		
		if (bhm.store.badge[5].badge_lv > 0) {
			nc.Percent_Counter ( drop_soul_jewel , 10 , ep.data_bounty[bhm.store.badge[5].badge_lv].bounty_badge_stat_5 / 10 );
			add_drop_soul_badge += nc.percent_answer;
		}

		drop_soul_badge = start_soul + add_drop_soul_a + add_drop_soul_b + add_drop_soul_c + add_drop_soul_d + add_drop_soul_e + add_drop_soul_f + add_drop_soul_jewel + add_drop_soul_badge;
		
		if (food_mgr.food[2].buff_time > 0) {
			nc.Percent_Counter ( drop_soul_badge, 10, (int)food_mgr.food[2].stat / 10 );
			add_drop_soul_food += nc.percent_answer;
		}

		drop_soul_food = start_soul + add_drop_soul_a + add_drop_soul_b + add_drop_soul_c + add_drop_soul_d + add_drop_soul_e + add_drop_soul_f + add_drop_soul_jewel + add_drop_soul_badge + add_drop_soul_food;
		
		if (st_drop_soul_7.lv > 0) {
			nc.Percent_Counter_v3 ( drop_soul_food , st_drop_soul_7.increase_amount , st_drop_soul_7.amount );
			add_drop_soul_7 += nc.percent_answer;
		}

		drop_soul_7 = start_soul + add_drop_soul_a + add_drop_soul_b + add_drop_soul_c + add_drop_soul_d + add_drop_soul_e + add_drop_soul_f + add_drop_soul_jewel + add_drop_soul_badge + add_drop_soul_food + add_drop_soul_7;
		
		if (st_drop_soul_8.lv > 0) {
			nc.Percent_Counter_v3 ( drop_soul_7 , st_drop_soul_8.increase_amount , st_drop_soul_8.amount );
			add_drop_soul_8 += nc.percent_answer;
		}

		drop_soul_8 = start_soul + add_drop_soul_a + add_drop_soul_b + add_drop_soul_c + add_drop_soul_d + add_drop_soul_e + add_drop_soul_f + add_drop_soul_jewel + add_drop_soul_badge + add_drop_soul_food + add_drop_soul_7 + add_drop_soul_8;

		if (st_stage_point_soul.lv > 0) {
			nc.Percent_Counter_v4 ( drop_soul_8 , 10 , st_stage_point_soul.total_amount / 10 );
			add_drop_soul_stage_point += nc.percent_answer;
		}

		// From the stage point layer on, each step builds on the previous total directly, and
		// after the helper layer on new_base_drop_soul.
		drop_soul_stage_point = drop_soul_8 + add_drop_soul_stage_point;

		if (range_helper_mgr.helper[1].grade > 0) {
			nc.Percent_Counter_v4( drop_soul_stage_point , 10 , range_helper_mgr.helper[1].global_skill / 10 );
			add_drop_soul_range_helper_1 += nc.percent_answer;
		}

		drop_soul_range_helper_1 = drop_soul_stage_point + add_drop_soul_range_helper_1;

		new_base_drop_soul = drop_soul_range_helper_1;

		if (st_drop_soul_9.lv > 0) {
			nc.Percent_Counter_v4( new_base_drop_soul, 10, st_drop_soul_9.amount );
			new_base_drop_soul += nc.percent_answer;
		}

		if (st_drop_soul_10.lv > 0) {
			nc.Percent_Counter_v4( new_base_drop_soul, 10, st_drop_soul_10.amount );
			new_base_drop_soul += nc.percent_answer;
		}

		if (st_drop_soul_11.lv > 0) {
			nc.Percent_Counter_v4( new_base_drop_soul, 10, st_drop_soul_11.amount );
			new_base_drop_soul += nc.percent_answer;
		}

		if (st_drop_soul_12.lv > 0) {
			nc.Percent_Counter_v4( new_base_drop_soul, 10, st_drop_soul_12.amount );
			new_base_drop_soul += nc.percent_answer;
		}

		if (melee_helper_mgr.helper[6].grade > 0) {
			nc.Percent_Counter_v4 ( new_base_drop_soul, 10, melee_helper_mgr.helper[6].global_skill / 10 );
			new_base_drop_soul += nc.percent_answer;
		}

		if (st_stage_point_soul_2.lv > 0) {
			nc.Percent_Counter_v4 ( new_base_drop_soul , 10 , st_stage_point_soul_2.total_amount / 10 );
			new_base_drop_soul += nc.percent_answer;
		}

		if (st_stage_point_soul_3.lv > 0) {
			nc.Percent_Counter_v4 ( new_base_drop_soul , 10 , st_stage_point_soul_3.total_amount / 10 );
			new_base_drop_soul += nc.percent_answer;
		}

		if (arti_soulmult.lv > 0) {
			nc.Percent_Counter_v4( new_base_drop_soul , 10 , (ulong)(arti_soulmult.total_amount / 10) );
			new_base_drop_soul += nc.percent_answer;
		}

		if (perkSuperMgr.IsPerkActive(EPerkType.Global, 0)) {
			nc.Percent_Counter_v4( new_base_drop_soul, 10, (ulong)(int.Parse( perkSuperMgr.global_perk_mgr.perk[0].amount ) / 10 ) );
			new_base_drop_soul += nc.percent_answer;
		}
		
		if (range_helper_mgr.IsPerk2_On(1)) {
			nc.Percent_Counter_v4( new_base_drop_soul, 100, 1 );
			new_base_drop_soul += nc.percent_answer;
		}

		if (ssm.stat_drop_soul[12].lv > 0) {
			nc.Percent_Counter_v4( new_base_drop_soul, 10, (ulong)ssm.stat_drop_soul[12].stat );
			new_base_drop_soul += nc.percent_answer;
		}

		if (ssm.stat_drop_soul[13].lv > 0) {
			nc.Percent_Counter_v4( new_base_drop_soul, 10, (ulong)ssm.stat_drop_soul[13].stat );
			new_base_drop_soul += nc.percent_answer;
		}

		if (ssm.stat_drop_soul[14].lv > 0) {
			nc.Percent_Counter_v4( new_base_drop_soul, 10, (ulong)ssm.stat_drop_soul[14].stat );
			new_base_drop_soul += nc.percent_answer;
		}
		
		if (st_stage_point_soul_4.lv > 0) {
			nc.Percent_Counter_v4 ( new_base_drop_soul , 10 , st_stage_point_soul_4.total_amount / 10 );
			new_base_drop_soul += nc.percent_answer;
		}

		if (st_stage_point_soul_5.lv > 0) {
			nc.Percent_Counter_v4 ( new_base_drop_soul , 10 , st_stage_point_soul_5.total_amount / 10 );
			new_base_drop_soul += nc.percent_answer;
		}

		if (st_stage_point_soul_6.lv > 0) {
			nc.Percent_Counter_v4 ( new_base_drop_soul , 10 , st_stage_point_soul_6.total_amount / 10 );
			new_base_drop_soul += nc.percent_answer;
		}

		// Sword stat drop entries from index 15 to the end share the COUNT_AMOUNT step; 12 to 14
		// are applied one by one above.
		for (int i=15; i<ssm.stat_drop_soul.Length; i++) {
			if (ssm.stat_drop_soul[i].lv > 0) {
				nc.Percent_Counter_v4( new_base_drop_soul, ssm.COUNT_AMOUNT, (ulong)ssm.stat_drop_soul[i].stat );
				new_base_drop_soul += nc.percent_answer;
			}
		}
		new_base_drop_soul = StatValidater.Instance.GetValidatedResult(StatType.Field_Soul_Gain, new_base_drop_soul);
		base_drop_soul = new_base_drop_soul;

		if (skin_back.skin_stat_repeat > 0) {
			nc.Percent_Counter ( base_drop_soul , skin_back.skin_stat_amount , skin_back.skin_stat_repeat );
			extra_drop_soul += nc.percent_answer;
		}

		drop_soul = base_drop_soul + extra_drop_soul;

		// Recorded before the skill doubling and the random multiplier.
		no_buffed_drop_soul = drop_soul;

		if (skill_buff_soulmult) {
			drop_soul *= 2;
		}

		// Roll in 0..100 against drop_soul_crit_chance: a drop of 500 becomes 5,000, or 10,000
		// when ranged helper 1 is active at grade 5 or more, unless the validator changes the
		// factor.
		float ran_x10 = UnityEngine.Random.Range( 0f, 100f );

		if ( ran_x10 <= drop_soul_crit_chance ) {
			int extra_mult = 10;

			if (range_helper_mgr.current_helper_num == 1 && range_helper_mgr.helper[1].grade >= 5) {
				extra_mult += 10;
			}

			extra_mult = StatValidater.Instance.GetValidatedResult(StatType.Field_Drop_Soul_X10_Mult, extra_mult);

			drop_soul *= extra_mult;
		}		
	}
	
	/// <summary>
	/// Sums the pet and global perk 6 chances in percentage points before validation.
	/// </summary>
	public void Count_Drop_Soul_Crit_Chance() {
		drop_soul_crit_chance = 0;
		if (pm.stat_drop_soul_x10_chance > 0) {
			drop_soul_crit_chance += pm.stat_drop_soul_x10_chance;
		}

		if (perkSuperMgr.IsPerkActive(EPerkType.Global, 6)) {
			drop_soul_crit_chance += perkSuperMgr.GetAmount<float>(EPerkType.Global, 6);
		}

		drop_soul_crit_chance = StatValidater.Instance.GetValidatedResult(StatType.Field_Drop_Soul_X10_Chance, drop_soul_crit_chance);
	}
	
	/// <summary>
	/// Dash power is half of Attack_power plus shares of the full Attack_power from sword ability,
	/// pet, global perk 7 and a validator-supplied amount, which is used whenever it is 0 or more.
	/// </summary>
	public void Count_Dash_Attack_Power(){
		BigInteger add_dash_attack_power = new BigInteger("0");
		dash_attack_power_origin = Attack_power / 2;
		nc.Percent_Counter(Attack_power, 1, sam.dash_atk);
		add_dash_attack_power += nc.percent_answer;
		
		if (pm.stat_dash_atk > 0) {
			nc.Percent_Counter(Attack_power , 1 , (int)pm.stat_dash_atk);
			add_dash_attack_power += nc.percent_answer;
		}

		if (perkSuperMgr.IsPerkActive(EPerkType.Global, 7)) {
			nc.Percent_Counter (Attack_power, 1, perkSuperMgr.GetAmount<int>(EPerkType.Global, 7));
			add_dash_attack_power += nc.percent_answer;
		}

		int dash_atk_mgr = StatValidater.Instance.GetValidatedResult(StatType.Field_Dash_Atk, 0);
		if (dash_atk_mgr >=0 ) {
			nc.Percent_Counter(Attack_power, 1, dash_atk_mgr);
			add_dash_attack_power += nc.percent_answer;
		}

		dash_attack_power = dash_attack_power_origin + add_dash_attack_power;

		BigInteger temp_dash_atk = dash_attack_power * 100;

		if (Attack_power >= 100) {
			temp_dash_atk = (dash_attack_power * 100) / (Attack_power / 100 * 100);
		}

		// The shown value is dash power × 100 / Attack_power + 1: attack 1,000 with dash 500 shows
		// 51%.
		temp_dash_atk = dash_attack_power * 100 / Attack_power + 1;
		info.info_dash_atk.text = $"{temp_dash_atk}%";

		// Before the first full count, Count_Attack_Power computes the dash critical damage itself
		// right after calling this method.
		if (first_count) {
			Count_Critical_Damage(dash_attack_power, ref dash_crit_dmg, ref non_buffed_dash_crit_dmg);
		}
	}
	
	/// <summary>
	/// Auto soul starts from the auto-soul table at st_autosoul.lv; skin, jewel and relic bonuses
	/// all take their share of that base, so they add up. Relic level 3 alone adds origin × 15.
	/// </summary>
	public void Count_AutoSoul(){
		add_autosoul = new BigInteger("0");
		extra_autosoul = new BigInteger("0");
		autosoul_origin = new BigInteger("0");

		autosoul_origin = new BigInteger( ep.data_auto_soul[st_autosoul.lv].auto_soul_produce );

		if (skin_back.skin_stat_repeat > 0) {
			nc.Percent_Counter(autosoul_origin, skin_back.skin_stat_amount, skin_back.skin_stat_repeat);
			extra_autosoul += nc.percent_answer;
		}

		if (rm.soul_mult > 0) {
			nc.Percent_Counter_v4(autosoul_origin, 1, rm.soul_mult);
			extra_autosoul += nc.percent_answer;
		}

		if (arti_soulmult.lv > 0) {
			extra_autosoul += autosoul_origin * (arti_soulmult.lv * 5);
		}

		autosoul = autosoul_origin + extra_autosoul;
	}
	
	/// <summary>
	/// Pet damage is critical damage plus non-buffed soul damage, raised by the pet strike stat;
	/// fixed dungeons use 100.
	/// </summary>
	public void Count_Pet_Atk() {
		switch (sm.gt) {
			default:
				BigInteger add_attack_power = player_crit_dmg + no_buffed_soulatk_dmg;
				BigInteger add_pet_atk = new BigInteger("0");

				if (pm.stat_pet_strike_power > 0) {
					nc.Percent_Counter (add_attack_power, 1, (int)pm.stat_pet_strike_power);
					add_pet_atk += nc.percent_answer;
				}

				pet_atk = add_attack_power + add_pet_atk;
			break;
			case SpawnManager.game_type.jewel_dungeon:
				pet_atk = new BigInteger( 100 );
			break;
			case SpawnManager.game_type.pet_dungeon:
				pet_atk = new BigInteger( 100 );
			break;
			case SpawnManager.game_type.food_dungeon:
				pet_atk = new BigInteger( 100 );
			break;
			case SpawnManager.game_type.rp_dungeon:
				pet_atk = new BigInteger( 100 );
			break;
		}
	}
	
	/// <summary>
	/// Same sum as Count_Pet_Atk without the strike bonus, also written into pet_atk; fixed
	/// dungeons use 100.
	/// </summary>
	public void Count_Helper_Atk() {
		switch (sm.gt) {
			default:
				BigInteger add_attack_power = player_crit_dmg + no_buffed_soulatk_dmg;
				pet_atk = add_attack_power;
			break;
			case SpawnManager.game_type.jewel_dungeon:
				pet_atk = new BigInteger( 100 );
			break;
			case SpawnManager.game_type.pet_dungeon:
				pet_atk = new BigInteger( 100 );
			break;
			case SpawnManager.game_type.food_dungeon:
				pet_atk = new BigInteger( 100 );
			break;
			case SpawnManager.game_type.rp_dungeon:
				pet_atk = new BigInteger( 100 );
			break;
		}
	}
	
	/// <summary>
	/// Dash speed starts at 45, and food 0 and the active melee helper 3 at grade 5 or more add
	/// percentages of 45: a food stat of 20 adds 9, giving 54. add_time_speed is reset to 0 on each
	/// call.
	/// </summary>
	public void Count_Dash_Speed() {
		player.add_time_speed = 0;
		dash_speed_origin = 45;
		float food_dash_speed = 0;

		if ( food_mgr.food[0].buff_time > 0 ) {
			float food_get_dash_speed = dash_speed_origin * (food_mgr.food[0].stat * 0.01f);
			food_dash_speed += food_get_dash_speed;
		}

		if ( melee_helper_mgr.current_helper_num == 3 && melee_helper_mgr.helper[3].grade >= 5 ) {
			float perk_get_dash_speed = dash_speed_origin * ( ( melee_helper_mgr.helper[3].skill.GetComponent<HelperSkill_Melee_3>().data_dash_speed * 0.01f) );
			food_dash_speed += perk_get_dash_speed;
		}

		player.dash_speed = dash_speed_origin + food_dash_speed;
		info.info_dash_speed.text = string.Format ("{0:N1}", player.dash_speed);
	}
	
	/// <summary>
	/// Stays 0 unless SoulCrit perk 0 is active; the helper and gauge-buff bonuses only add on top
	/// of that perk.
	/// </summary>
	public void Count_SoulAtk_Crit_Chance() {
		soulatk_crit_chance = 0;

		if (perkSuperMgr.IsPerkActive(EPerkType.SoulCrit, 0)) {
			soulatk_crit_chance += perkSuperMgr.GetAmount<float>(EPerkType.SoulCrit, 0);

			if (melee_helper_mgr.current_helper_num == 5 && melee_helper_mgr.helper[5].grade >= 10) {
				soulatk_crit_chance += 15;
			}

			if (skill_buff_soulgauge && perkSuperMgr.IsPerkActive(EPerkType.SoulCrit, 2)) {
				soulatk_crit_chance += perkSuperMgr.GetAmount<int>(EPerkType.SoulCrit, 2);
			}
		}
	}
	
	/// <summary>
	/// Each mob-skip level adds one point, plus pet and global perk 1 points, before validation.
	/// </summary>
	public void Count_Monster_Skip_Chance() {
		monster_skip_chance = 0f;
		if (st_mob_skip.lv > 0) {
			monster_skip_chance += st_mob_skip.lv;
		}

		if (pm.stat_mob_skip > 0) {
			monster_skip_chance += pm.stat_mob_skip;
		}

		if (perkSuperMgr.IsPerkActive(EPerkType.Global, 1)) {
			monster_skip_chance += perkSuperMgr.GetAmount<float>(EPerkType.Global, 1);
		}

		monster_skip_chance = StatValidater.Instance.GetValidatedResult(StatType.Field_Mob_Skip_V2, monster_skip_chance);
	}
	
	public void Count_Skin()
	{
	}
	
	IEnumerator HitStop () {
        Time.timeScale = 0.1f;
        yield return new WaitForSeconds (0.02f);
        Time.timeScale = 1f;
    }
	
	/// <summary>
	/// Loads the clip by name from Resources/Sounds on every call and plays it on the shared effect
	/// source, replacing any clip already playing there.
	/// </summary>
	public void Play_SoundEff (string sound_name) {
		as_sound_eff.clip = Resources.Load<AudioClip> ( string.Concat("Sounds/", sound_name) );
		as_sound_eff.Play();
	}
	
	public void Empty_Action () {
	}
	
	/// <summary>
	/// Setting the state to none stops OneClick and the job wisdom strike from dealing damage;
	/// progress counters are saved and both door animators get the close trigger. Rift, RP dungeon
	/// and tower switch the music back to the main track.
	/// </summary>
	public void GoToMain ()
	{
		player.ps = player_state.none;
		info.Save();
		daily_quest.Save_Count();
		win_loading_door.transform.GetChild(0).gameObject.SetActive(true);
		ani_loading_door_left.SetTrigger("close");
		ani_loading_door_right.SetTrigger("close");
		
		switch ( sm.gt ) {
			case SpawnManager.game_type.rift:
				as_bgm.clip = Resources.Load<AudioClip> ( "Sounds/BGM" );
				as_bgm.volume = 1;
				as_bgm.Play();
			break;
			case SpawnManager.game_type.rp_dungeon:
				as_bgm.clip = Resources.Load<AudioClip> ( "Sounds/BGM" );
				as_bgm.volume = 1;
				as_bgm.Play();
			break;
			case SpawnManager.game_type.tower:
				as_bgm.clip = Resources.Load<AudioClip>( "Sounds/BGM" );
				as_bgm.volume = 1;
				as_bgm.Play();
			break;
		}
	}
	
	/// <summary>
	/// Saves soul, info and daily quest counts before loading main, so nothing since the last
	/// periodic save is dropped.
	/// </summary>
	public void Reload_Scene()
	{
		Save_Soul();
		info.Save();
		daily_quest.Save_Count();
		LoadingSceneManager.LoadScene("main");
	}
	
	public void Load_Int ( string loadname, int num, int default_num ) {
		if (!PlayerPrefs.HasKey( loadname )) {
			PlayerPrefs.SetInt ( loadname, default_num );
		}
		
		num = PlayerPrefs.GetInt ( loadname );
	}

	/// <summary>
	/// Writes default_num when the key is missing, then reads the stored value into num through
	/// ref.
	/// </summary>
	public void Load_Int_v2 ( ref string loadname, ref int num, int default_num = 0 ) {
		if (!PlayerPrefs.HasKey( loadname )) {
			PlayerPrefs.SetInt ( loadname, default_num );
		}
		
		num = PlayerPrefs.GetInt ( loadname );
	}
	
	/// <summary>
	/// Same pattern as Load_Int_v2, returning the value instead of writing through ref.
	/// </summary>
	public int Load_Int_v3 ( string load_name, int default_num ) {
		if (!PlayerPrefs.HasKey( load_name )) {
			PlayerPrefs.SetInt ( load_name, default_num );
		}

		return PlayerPrefs.GetInt ( load_name );
	}
	
	/// <summary>
	/// Index of the language column, 0 eng, 1 kor and so on up to 15, as mapped by the switch
	/// statements below.
	/// </summary>
	public int current_language {
		get;
		set;
	}
	
	/// <summary>
	/// Stores the chosen column in output; an index outside 0..15 leaves output as the previous
	/// call left it.
	/// </summary>
	public void Language (List<Language_Data> data, int content) {
		switch (current_language){
			case 0:
				output = data[content].eng;
			break;
			case 1:
				output = data[content].kor;
			break;
			case 2:
				output = data[content].port;
			break;
			case 3:
				output = data[content].french;
			break;
			case 4:
				output = data[content].german;
			break;
			case 5:
				output = data[content].china;
			break;
			case 6:
				output = data[content].taiwan;
			break;
			case 7:
				output = data[content].japan;
			break;
			case 8:
				output = data[content].russia;
			break;
			case 9:
				output = data[content].spain;
			break;
			case 10:
				output = data[content].itallia;
			break;
			case 11:
				output = data[content].dansk;
			break;
			case 12:
				output = data[content].dutch;
			break;
			case 13:
				output = data[content].norsk;
			break;
			case 14:
				output = data[content].svenska;
			break;
			case 15:
				output = data[content].turky;
			break;
		}
	}
	
	/// <summary>
	/// Same mapping, with output also copied into result_string; an unknown index copies the
	/// previous output.
	/// </summary>
	public void Language_Changer (List<Language_Data> data, int content, ref string result_string) {
		switch (current_language){
			case 0:
				output = data[content].eng;
			break;
			case 1:
				output = data[content].kor;
			break;
			case 2:
				output = data[content].port;
			break;
			case 3:
				output = data[content].french;
			break;
			case 4:
				output = data[content].german;
			break;
			case 5:
				output = data[content].china;
			break;
			case 6:
				output = data[content].taiwan;
			break;
			case 7:
				output = data[content].japan;
			break;
			case 8:
				output = data[content].russia;
			break;
			case 9:
				output = data[content].spain;
			break;
			case 10:
				output = data[content].itallia;
			break;
			case 11:
				output = data[content].dansk;
			break;
			case 12:
				output = data[content].dutch;
			break;
			case 13:
				output = data[content].norsk;
			break;
			case 14:
				output = data[content].svenska;
			break;
			case 15:
				output = data[content].turky;
			break;
		}
		result_string = output;
	}
	
	/// <summary>
	/// Same mapping, returning null for an index outside 0..15.
	/// </summary>
	public string LanguageChanger_v2(List<Language_Data> data, int content){
		switch (current_language)
		{
			default:
				return null;
			case 0:
				output = data[content].eng;
				break;
			case 1:
				output = data[content].kor;
				break;
			case 2:
				output = data[content].port;
				break;
			case 3:
				output = data[content].french;
				break;
			case 4:
				output = data[content].german;
				break;
			case 5:
				output = data[content].china;
				break;
			case 6:
				output = data[content].taiwan;
				break;
			case 7:
				output = data[content].japan;
				break;
			case 8:
				output = data[content].russia;
				break;
			case 9:
				output = data[content].spain;
				break;
			case 10:
				output = data[content].itallia;
				break;
			case 11:
				output = data[content].dansk;
				break;
			case 12:
				output = data[content].dutch;
				break;
			case 13:
				output = data[content].norsk;
				break;
			case 14:
				output = data[content].svenska;
				break;
			case 15:
				output = data[content].turky;
				break;
		}
		return output;
	}
	
    /// <summary>
    /// Saves the index, refreshes parsed text and reloads the scene so every label is rebuilt in
    /// the new language.
    /// </summary>
    public void Change_Language() {
        PlayerPrefs.SetInt(language_savename, current_language);
        ep.Refresh_Language();
        Reload_Scene();
    }

    /// <summary>
    /// Stores the mode index under ScreenMode, then reloads the scene.
    /// </summary>
    public void Change_ScreenMode(int index) {
        PlayerPrefs.SetInt("ScreenMode", index);
        Reload_Scene();
    }
	
	/// <summary>
	/// Strike damage is a percentage of soulatk_dmg set by the job table row for the skill level,
	/// so call it after Count_SoulAtk.
	/// </summary>
	public void Count_Job_Wis_5(){
		nc.Percent_Counter ( soulatk_dmg, 1, ep.data_job[jobkind_wis.item[5].lv].job_wis_5 );
		job_wis_5_dmg = nc.percent_answer;
	}
	
	/// <summary>
	/// Always stops the current strike loop first; it restarts only while auto attack is on and the
	/// skill is learned, which is also how the loop ends.
	/// </summary>
	public void Run_Job_Wis_5 () {
		if (Cor_Current_Job_Wis_5 != null) {
			StopCoroutine(Cor_Current_Job_Wis_5);
		}
		
		if (tgl_auto_atk.isOn && jobkind_wis.item[5].lv > 0) {
			Cor_Current_Job_Wis_5 = Cor_Job_Wis_5();
			StartCoroutine(Cor_Current_Job_Wis_5);
		}
	}
	
	IEnumerator Cor_Job_Wis_5 () {
		// Waits time_mult seconds of scaled time, strikes once, then calls Run_Job_Wis_5, which
		// starts the next wait or ends the loop.
		yield return new WaitForSeconds ( 1 * time_mult );
		
		eff_wis_5.SetActive(true);
		
		// The effect shows every time; damage and the popup happen only in battle state.
		if (player.ps == player_state.battle) {
			player.mob.hp -= job_wis_5_dmg;
			
			if (mm.obj_main_canvas.activeSelf && om.tgl_dmg_info.isOn) {
				dmgpop = ObjectPoolManager.GetInstance().dmgpop_pool.PopObject() as Eff_DmgPop;
				nc.Changer(null, job_wis_5_dmg, dmgpop.txt_dmg);
				dmgpop.txt_dmg.color = new Color ( 0.63f, 0.25f, 0.83f );
				dmgpop.img_critical.SetActive(false);
			}
		}
		
		Run_Job_Wis_5();
	}
	
	/// <summary>
	/// Does nothing while the main canvas is hidden; switching the object off and on restarts its
	/// animation, and the icon loads from Resources/Icon.
	/// </summary>
	public void Effect_Get_Item(string img_path, string sound_path = null) {
		if (mm.obj_main_canvas.activeSelf) {
			obj_get_item.SetActive(false);
			obj_get_item.SetActive(true);
			obj_get_item.GetComponent<Image>().sprite = Resources.Load<Sprite> ( "Icon/" + img_path );	
			
			if (sound_path != null) {
				Play_SoundEff( sound_path );
			}
		}
	}
	
	/// <summary>
	/// When no week is stored, daily_check is asked to fetch it from the server; the read below
	/// returns whatever is stored at that moment.
	/// </summary>
	public void Setting_Week() {
		if (!PlayerPrefs.HasKey(current_week_savename)) {
			daily_check.first_week_request = true;
			daily_check.Get_Server_Week(); // 서버에서 주차를 받아옴
		}

		current_week = PlayerPrefs.GetString(current_week_savename);
	}
	
	public void Close_Buy_Message() {
		mm.win_buymsg.SetActive(false);
	}

	public int exp {
		get {
			return _exp;
		}
		set {
			// Clamps to 0..200,000,000 before saving and showing with thousands separators.
			_exp = Mathf.Clamp(value , 0 , 200000000); // Min 와 Max 사이로 제한
			PlayerPrefs.SetInt( exp_savename, exp );
			txt_exp.text = string.Format ( "{0:N0}", exp );
		}
	}

	/// <summary>
	/// Shared damage entry for other attackers: skips god monsters, shows the popup in the given
	/// colour, and shakes camera and monster. With the crit-bubble option off the bubble is hidden;
	/// with it on it is shown for crits and otherwise left as the popup had it.
	/// </summary>
	public void Draw_Damage (BigInteger current_dmg, bool is_crit, Color dmg_txt_color) {
		if (!player.mob.god) {
			player.mob.hp -= current_dmg;
			
			if (mm.obj_main_canvas.activeSelf && om.tgl_dmg_info.isOn) {
				dmgpop = ObjectPoolManager.GetInstance().dmgpop_pool.PopObject() as Eff_DmgPop;
				dmgpop.txt_dmg.text = bigIntHolder.Convert("draw_dmg", current_dmg);
				dmgpop.txt_dmg.color = dmg_txt_color;

				if (om.tgl_crit_bubble.isOn) {
					if (is_crit) {
						dmgpop.img_critical.SetActive(true);
					}
				}
				else {
					dmgpop.img_critical.SetActive(false);
				}
			}
		
			if (om.tgl_camera_shake.isOn) {
				camera_shake.shake = 0.3f;
			}
			player.mob.m_shake.shake = 0.2f;
		}
	}
	
	/// <summary>
	/// Stat, skin and badge bonuses are shares of the original reward_rp and add up; relic and pet
	/// bonuses then compound on that sum, which is validated and left in result_rp rather than
	/// returned.
	/// </summary>
	public void Count_Rp_Reward(BigInteger reward_rp) {
		BigInteger extra_rp = new BigInteger("0");
		result_rp = new BigInteger("0");

		if (st_rp_mult.lv > 0) {
			nc.Percent_Counter ( reward_rp, 10, st_rp_mult.repeat_time );
			extra_rp += nc.percent_answer;
		}
		
		if (skin_costume.skin_stat_repeat > 0) {
			nc.Percent_Counter(reward_rp, skin_costume.skin_stat_amount, skin_costume.skin_stat_repeat);
			extra_rp += nc.percent_answer;
		}

		if (bhm.store.badge[4].badge_lv > 0) {
			nc.Percent_Counter(reward_rp, 10, ep.data_bounty[bhm.store.badge[4].badge_lv].bounty_badge_stat_4 / 10);
			extra_rp += nc.percent_answer;
		}

		result_rp = reward_rp + extra_rp;

		if (arti_rpmult_2.lv > 0) {
			nc.Percent_Counter( result_rp, 1, arti_rpmult_2.total_amount );
			result_rp += nc.percent_answer;
		}

		if (pm.stat_pet_rp_mult > 0) {
			nc.Percent_Counter ( result_rp, 1, pm.stat_pet_rp_mult );
			result_rp += nc.percent_answer;
		}

		result_rp = StatValidater.Instance.GetValidatedResult(StatType.Field_Rp_Mult, result_rp);
	}
	
	/// <summary>
	/// Sums the helper 6 perk, one point per relic level and the pet chance, validates the total
	/// and shows it as a percentage.
	/// </summary>
	public void Count_Stage_Jump_Chance() {
		stage_jump_chance = 0;

		if (melee_helper_mgr.current_helper_num == 6 && melee_helper_mgr.helper[6].grade >= 10) {
			stage_jump_chance += melee_helper_mgr.helper[6].skill.GetComponent<HelperSkill_Melee_6>().perk_2_stat;
		}
		
		if (arti_stage_jump.lv > 0) {
			stage_jump_chance += arti_stage_jump.lv;
		}

		if (pm.stat_pet_stage_jump_chance > 0) {
			stage_jump_chance += pm.stat_pet_stage_jump_chance;
		}

		stage_jump_chance = StatValidater.Instance.GetValidatedResult(StatType.Field_Stage_Jump_Chance, stage_jump_chance);
		info.txt_stage_jump_chance.text = $"{stage_jump_chance}%";
	}
	
	
	/// <summary>
	/// Applies the given shake only when the camera-shake option is on.
	/// </summary>
	public void DoCameraShake(float shakeTime) {
		if (om.tgl_camera_shake.isOn) {
			camera_shake.shake = shakeTime;
		}
	}


	/// <summary>
	/// Recolours every registered sword line in all four lists, keeping the hue of color but fixing
	/// alpha at 0.78.
	/// </summary>
	public void ChangeSwordLineColor(Color color) {
		for ( int i = 0; i < eff_sword_line_0.Count; i++ ) {
			eff_sword_line_0[i].spriterenderer.color = new Color( color.r, color.g, color.b, 0.78f );
		}

		for ( int i = 0; i < eff_sword_line_1.Count; i++ ) {
			eff_sword_line_1[i].spriterenderer.color = new Color( color.r, color.g, color.b, 0.78f );
		}

		for ( int i = 0; i < eff_sword_line_2.Count; i++ ) {
			eff_sword_line_2[i].spriterenderer.color = new Color( color.r, color.g, color.b, 0.78f );
		}

		for ( int i = 0; i < eff_sword_line_3.Count; i++ ) {
			eff_sword_line_3[i].spriterenderer.color = new Color( color.r, color.g, color.b, 0.78f );
		}
	}
}
