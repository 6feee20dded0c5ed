/*
 * Runs one group of helper companions, melee or range as chosen by helper_type, from loading their
 * data to attacking and upgrading. Awake calls Setting, which reads the "helper_data" CSV, fills
 * localized text, wires each helper to its card UI, restores saved piece, grade and level, and
 * computes stats before Start equips the saved helper. After equipping, a self-restarting
 * coroutine calls Do_Atk every atk_speed seconds while the player is in battle. The info window
 * reads and changes select_helper, which is separate from current_helper, the equipped one. Grade
 * (0 to 10) picks stat rows and unlocks skills, and level (0 to 100) picks inheritance rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class HelperManager : MonoBehaviour {

	public Helper_Type helper_type;
	public Helper current_helper;
	public Helper select_helper;
	public Animator ani_helper;  

	public GameObject win_info;
	public GameObject eff_skill_base;  //스킬 발동 시 기판 이펙트

	public Color color_helper_dmg;
	public GameObject eff_touch;
	public GameObject eff_slash;
	public GameObject obj_active_skill;  //액티브 스킬 사용할 수 있다면 활성화
	public Image gauge_skill_cool;  //액티브 스킬 쿨타임 게이지
	public Image img_active_skill;  //액티브 스킬 아이콘

	string info_img_path; 
	public Text txt_name;  //이름
	public Text txt_class;  //종류
	public Text txt_dmg;  //데미지
	public Text txt_crit_dmg;  //치명타 데미지
	public Text txt_crit_chance;  //치명타 확률
	public Text txt_atk_speed;  //공격 속도

	public Text txt_current_crit_chance;  //현재 치명타 확률
	public Text txt_current_crit_mult;  //현재 치명타 데미지 배율
	public Text txt_current_atk_speed;  //현재 공격속도
	public Text txt_current_global_passive;  //현재 패시브 퍼센트
	public Text txt_current_skill_cooltime;  //현재 스킬 쿨타임
	public Text txt_current_indie_atk;  //현재 독립 공격력
	public Text txt_current_max_lv;  //현재 레벨 한도

	public Text txt_next_crit_chance;   //다음 치명타 확률
	public Text txt_next_crit_mult;  //다음 치명타 배율
	public Text txt_next_atk_speed;  // 다음 공격속도
	public Text txt_next_global_passive;  //다음 패시브 퍼센트
	public Text txt_next_skill_cooltime;  //다음 스킬쿨타임
	public Text txt_next_indie_atk;  //다음 독립공격력
	public Text txt_next_max_lv;  //다음 레벨 한도

	public Text txt_current_crit_inherit;  //현재 치명타 데미지 상속%
	public Text txt_current_soul_inherit;  //현재 소울어택 데미지 상속%

	public Text txt_next_crit_inherit; //다음 치명타 데미지 상속%
	public Text txt_next_soul_inherit;  //다음 소울어택 데미지 상속%

	public Text txt_lv_atk;

	public Image img_helper;  //이미지
	public Image[] star;  //별
	public Image piece_gauge;  //조각 게이지
	public Text txt_piece;  //조각 갯수 텍스트
	public Text txt_stage_point;  //스탯 포인트 갯수
	public Image stage_point_gauge;  //스탯 포인트 게이지
	public Text txt_lvup_cost;  //비용 텍스트
	public Text txt_upgrade_cost;  //비용 텍스트
	public Button btn_upgrade;
	public Button btn_lvup;
	public Button btn_next_helper;  //다음 헬퍼로
	public Button btn_prev_helper;  //이전 헬퍼로
	public Image img_piece;  //조각 이미지

	public GameObject obj_chat_bubble;
	public Text txt_chat_bubble;

	public Button[] btn_skill;
	public GameObject[] skill_locker;

	public GameObject obj_check_mark;
	public GameObject eff_lvup;

	public AudioSource[] helper_audio;
	public AudioSource skill_audio;

	public Text txt_skill_name;
	public Text txt_skill_type;
	public Text txt_skill_info;

	public Button btn_portrait;

	/// <summary>
	/// Index 0 is a special slot: Setting and the language loop start at 1, Set_Current_Helper
	/// gives it no sprite, skill or attack, and the info pages skip it.
	/// </summary>
	public Helper[] helper;
	public GameObject[] ui_helper;

	/// <summary>
	/// Piece cost per grade, indexed by the helper's current grade, so it needs at least 10
	/// entries. Entry 0 is also the unlock price used by Unlock_Helper.
	/// </summary>
	public int[] upgrade_cost;
	public int[] upgrade_exp;

	/// <summary>
	/// Indexed by grade, 0 to 10; Setting fills only the first upgrade_exp.Length rows from the
	/// CSV.
	/// </summary>
	public int[] data_helper_indie_atk;
	public ulong[] data_helper_lv_atk;
   	
	/// <summary>
	/// Sum over every helper of data_helper_indie_atk at that helper's grade, rebuilt by
	/// Count_Indie_Atk.
	/// </summary>
	public int helper_indie_atk;
	/// <summary>
	/// Sum of lv_atk over this manager's helpers; Count_Lv_Atk adds it to the other manager's sum.
	/// </summary>
	public int helper_lv_atk;

	public string[] data_active_skill_name;  //패시브 스킬
	public string[] data_global_skill_name;  //글로벌 패시브 스킬

	public string[] data_perk_1_name;
	public string[] data_perk_2_name;

	public string[] data_helper_name;
	public string[] data_class_name;

	/// <summary>
	/// PlayerPrefs key holding the equipped helper index; Setting and Equip_Helper write it.
	/// </summary>
	public string current_helper_savename;
	string helper_piece_savename_origin;
	string helper_grade_savename_origin;
	string helper_lv_savename_origin;

	string csv_data_inherit_path;
	string csv_data_stat_path;
	string piece_icon_path;

	public string str_active_skill;
	public string str_active_skill_info;
	public string str_passive;
	public string str_passive_info;
	public string str_perk_1;
	public string str_perk_2;
	public string str_perk_info;

	/// <summary>
	/// Parsed "helper_data" rows; rows are indexed by grade or level and columns are named by kind
	/// plus helper index.
	/// </summary>
	private List<Dictionary<string,object>> csv_data;

	private GameManager gm;

	private BigInteger helper_dmg_origin;
	private BigInteger helper_dmg;
	private BigInteger helper_crit_dmg;

	string animation_path;

	/// <summary>
	/// Index into helper of the equipped helper; 0 means the special slot with no attack.
	/// </summary>
	public int current_helper_num;
	string skill_icon_path;

	/// <summary>
	/// Setting runs in Awake so every table and saved value is loaded before Start equips a helper.
	/// </summary>
	void Awake () {
		gm = GameManager.instance;
		Setting ();
	}
	void Start () {
		// true restarts the active skill cooldown from the beginning on scene start.
		Set_Current_Helper (true);
	}
	void Setting () {
		// Builds the name prefixes used below. For melee helper 3 the piece save key becomes
		// "melee_helper_piece_3" and the stat column "atk_spd_m3".
		switch (helper_type) {
		case Helper_Type.melee:
			current_helper_savename = "current_helper_melee";
			helper_piece_savename_origin = "melee_helper_piece_";
			helper_grade_savename_origin = "melee_helper_grade_";
			helper_lv_savename_origin = "melee_helper_lv_";
			csv_data_inherit_path = "melee_";
			csv_data_stat_path = "m";
			skill_icon_path = "Icon/_helper_skill/meele_";
			piece_icon_path = "Icon/melee_helper";
			break;

		case Helper_Type.range:
			current_helper_savename = "current_helper_range";
			helper_piece_savename_origin = "range_helper_piece_";
			helper_grade_savename_origin = "range_helper_grade_";
			helper_lv_savename_origin = "range_helper_lv_";
			csv_data_inherit_path = "range_";
			csv_data_stat_path = "r";
			skill_icon_path = "Icon/_helper_skill/range_";
			piece_icon_path = "Icon/range_helper";
			break;
		}

		csv_data = CSVReader.Read("helper_data");
		//노가다로 최대까지 하나하나 테이블 받아올 필요 없이, 그레이드 별로 0~10까지만 받아오면 됨.
		for (int i = 0; i < upgrade_exp.Length; i++) {
			upgrade_exp[i] = (int)csv_data [i] ["upgrade_exp"];		//업그레이드에 필요한 경험치
			data_helper_indie_atk [i] = (int)csv_data [i] ["upgrade_power"];  //독립 공격력 퍼센트
		}

		gm.Language_Changer (gm.ep.ld_helper, 26, ref str_active_skill);
		gm.Language_Changer (gm.ep.ld_helper, 27, ref str_active_skill_info);
		gm.Language_Changer (gm.ep.ld_helper, 28, ref str_passive);
		gm.Language_Changer (gm.ep.ld_helper, 29, ref str_passive_info);
		gm.Language_Changer (gm.ep.ld_helper, 30, ref str_perk_1);
		gm.Language_Changer (gm.ep.ld_helper, 31, ref str_perk_2);
		gm.Language_Changer (gm.ep.ld_helper, 32, ref str_perk_info);

		// Index 0 gets no localized name or skill text because the loop starts at 1.
		for (int i = 1; i < helper.Length; i++) {  //helper class에 하나하나 직접 지정해주기 귀찮으니까 그때마다 랭귀지체인저 호출
			// The local copy shadows the helper array field, so inside this loop "helper" is the
			// single entry at i.
			Helper helper = this.helper [i];
			switch (helper_type) {
			case Helper_Type.melee:
				gm.Language_Changer (gm.ep.ld_helper_melee_name, i, ref data_helper_name [i]);
				gm.Language_Changer (gm.ep.ld_helper_melee_class, i, ref data_class_name [i]);

				gm.Language_Changer (gm.ep.ld_helper_melee_skill_name, i, ref data_active_skill_name [i]);  //패시브 스킬
				gm.Language_Changer (gm.ep.ld_helper_melee_passive_name, i, ref data_global_skill_name [i]);	//글로벌 스킬
				gm.Language_Changer (gm.ep.ld_helper_melee_perk_1_name, i, ref data_perk_1_name [i]);  //특성 1
				gm.Language_Changer (gm.ep.ld_helper_melee_perk_2_name, i, ref data_perk_2_name [i]);  //특성 2

				gm.Language_Changer (gm.ep.ld_helper_melee_skill_info, i, ref helper.skill.active_skill_info);  //패시브 스킬
				gm.Language_Changer (gm.ep.ld_helper_melee_passive_info, i, ref helper.skill.global_skill_info);	//글로벌 스킬
				gm.Language_Changer (gm.ep.ld_helper_melee_perk_1_info, i, ref helper.skill.perk_1_info);  //특성 1
				gm.Language_Changer (gm.ep.ld_helper_melee_perk_2_info, i, ref helper.skill.perk_2_info);  //특성 2
				break;

			case Helper_Type.range:
				gm.Language_Changer (gm.ep.ld_helper_range_name, i, ref data_helper_name [i]);
				gm.Language_Changer (gm.ep.ld_helper_range_class, i, ref data_class_name [i]);

				gm.Language_Changer (gm.ep.ld_helper_range_skill_name, i, ref data_active_skill_name [i]);  //패시브 스킬
				gm.Language_Changer (gm.ep.ld_helper_range_passive_name, i, ref data_global_skill_name [i]);	//글로벌 스킬
				gm.Language_Changer (gm.ep.ld_helper_range_perk_1_name, i, ref data_perk_1_name [i]);  //특성 1
				gm.Language_Changer (gm.ep.ld_helper_range_perk_2_name, i, ref data_perk_2_name [i]);  //특성 2

				gm.Language_Changer (gm.ep.ld_helper_range_skill_info, i, ref helper.skill.active_skill_info);  //패시브 스킬
				gm.Language_Changer (gm.ep.ld_helper_range_passive_info, i, ref helper.skill.global_skill_info);	//글로벌 스킬
				gm.Language_Changer (gm.ep.ld_helper_range_perk_1_info, i, ref helper.skill.perk_1_info);  //특성 1
				gm.Language_Changer (gm.ep.ld_helper_range_perk_2_info, i, ref helper.skill.perk_2_info);  //특성 2
				break;
			}

		}


		// Wires each helper to its card under ui_helper[i] by child position: child 3 is the piece
		// gauge, 4 the piece text, 5's first child the equip label, and 7 onward the stars.
		// Reordering those children breaks this mapping.
		for (int i = 1; i < helper.Length; i++) {
			helper [i].helper_mgr = this;
			helper [i].num = i;
			helper [i].img_piece = Resources.Load<Sprite> (piece_icon_path + i);
			helper [i].piece_gauge = ui_helper [i].transform.GetChild (3).GetComponent<Image> ();
			helper [i].txt_piece = ui_helper [i].transform.GetChild (4).GetComponent<Text> ();



			for (int j = 0; j < helper [i].star.Length; j++) {
				helper [i].star [j] = ui_helper [i].transform.GetChild (j + 7).GetComponent<Image> ();
			}
			// Every card starts labelled with the summon text; Set_Current_Helper later relabels
			// the equipped one.
			helper [i].txt_equip = ui_helper [i].transform.GetChild (5).transform.GetChild (0).GetComponent<Text> ();
			helper [i].txt_equip.text = gm.lm.summon;  //두 줄로 사용할 수 없음.

			if (helper [i].skill != null) {
				helper [i].skill.helper = helper [i];
			}
			// 101 entries, so levels 0 through 100 each have a row. For melee helper 2 this reads
			// columns "crit_inherit_melee_2" and "soul_inherit_melee_2".
			helper [i].crit_inherit = new int[101];
			helper [i].soul_inherit = new int[101];
			for (int j = 0; j < 101; j++) {
				helper [i].crit_inherit [j] = (int)csv_data [j] ["crit_inherit_" + csv_data_inherit_path + i];
				helper [i].soul_inherit [j] = (int)csv_data [j] ["soul_inherit_" + csv_data_inherit_path + i];
			}	
			//헬퍼 스테이터스 세팅
			for (int j = 0; j < 11; j++) {
				helper [i].data_atk_speed [j] = (float)csv_data [j] ["atk_spd_" + csv_data_stat_path + i];
				helper [i].data_crit_chance [j] = (int)csv_data [j] ["crit_chance_" + csv_data_stat_path + i]; 
				helper [i].data_crit_mult [j] = (int)csv_data [j] ["crit_mult_" + csv_data_stat_path + i]; 
				helper [i].data_global_skill [j] = (int)csv_data [j] ["global_skill_" + csv_data_stat_path + i]; 
				helper [i].data_skill_cool [j] = (float)csv_data [j] ["skill_cool_" + csv_data_stat_path + i]; 
			}

			//세이브로드
			helper [i].piece_savename = helper_piece_savename_origin + i;
			// Missing saves start at 0 pieces, grade 0 (locked) and level 0.
			gm.Load_Int_v2 (ref helper [i].piece_savename, ref helper [i]._piece, 0);
			helper [i].grade_savename = helper_grade_savename_origin + i;
			gm.Load_Int_v2 (ref helper [i].grade_savename, ref helper [i]._grade, 0);  
			helper [i].lv_savename = helper_lv_savename_origin + i;
			gm.Load_Int_v2 (ref helper [i].lv_savename, ref helper [i]._lv, 0);   

			// Order matters: inheritance depends on the loaded level, stats on the loaded grade,
			// and the card and gauge read the values these calls set.
			Count_Inherit (helper [i]);  //상속관련 어차피 초기화할 때 한번씩 해야 하니까 이렇게 한 번에 처리

			Count_Stat (helper [i]);
			helper [i].Refresh_Card ();

			// Must run before the gauge refresh, which shows pieces against the upgrade_cost set
			// here.
			Count_Upgrade_Cost (helper [i]);
			Refresh_Piece_Gauge (helper [i].txt_piece, helper [i].piece_gauge, ref helper [i]._piece, ref helper [i].upgrade_cost);
		}

		// Both totals sum over all helpers, so they can only be built once the loop has loaded
		// every grade and level.
		Count_Indie_Atk ();  //독립 공격력은 모든 헬퍼 강화한 후 합쳐줌. 따라서 따로 선언
		Count_Lv_Atk ();  //레벨 공격력

		// With no saved choice, slot 0 is equipped.
		if (!PlayerPrefs.HasKey (current_helper_savename)) {  //현재 헬퍼가 세이브되어 있지 않다면 0 저장
			PlayerPrefs.SetInt (current_helper_savename, 0);  
		}
		current_helper_num = PlayerPrefs.GetInt (current_helper_savename);
		current_helper = helper [current_helper_num];

	}

	/// <summary>
	/// The loop starts at 0, so slot 0 also adds its grade's entry. Attack power is recalculated
	/// only once gm.first_count is set.
	/// </summary>
	public void Count_Indie_Atk () { 
		helper_indie_atk = 0;
		for (int i = 0; i < helper.Length; i++) {
			helper_indie_atk += data_helper_indie_atk [helper [i].grade];
		}
		if (gm.first_count) {
			gm.Count_Attack_Power ();
		}
	}
	/// <summary>
	/// Builds three values on the helper: origin (the inherited share), normal damage and crit
	/// damage. The skill's Count_Extra_Dmg runs last so it can adjust the finished numbers.
	/// </summary>
	public void Count_Dmg (Helper helper) {
		helper.helper_dmg_origin = new BigInteger ("0");
		helper.helper_dmg = new BigInteger ("0");
		helper.helper_crit_dmg = new BigInteger ("0");
		switch (gm.sm.gt) {
		// On normal stages damage is inherited from the player. Percent_Counter_v3 leaves its
		// result in gm.nc.percent_answer, which is added to origin for the crit share and for the
		// soul-attack share. A zero percent skips that share.
		default:  //일반 스테이지
			if (helper.crit_dmg_percent > 0) {  //공격력 보정을 받은 치명타 데미지
				gm.nc.Percent_Counter_v3 (gm.non_buffed_crit_dmg, 1, helper.crit_dmg_percent);
				helper.helper_dmg_origin += gm.nc.percent_answer;
			}
			if (helper.soul_dmg_percent > 0) {  //공격력 보정을 받은 소울 데미지
				gm.nc.Percent_Counter_v3 (gm.no_buffed_soulatk_dmg, 1, helper.soul_dmg_percent);
				helper.helper_dmg_origin += gm.nc.percent_answer;
			}


			helper.helper_dmg = helper.helper_dmg_origin;  //일반데미지(치명타 데미지)
			// crit_mult_percent / 10 is integer division, so 255 becomes 25. The crit bonus is
			// then added on top of normal damage, which makes crit damage at least normal damage.
			gm.nc.Percent_Counter_v3 (helper.helper_dmg, 10, helper.crit_mult_percent/10);  //치명타 계산 배율 할인
			helper.helper_crit_dmg = gm.nc.percent_answer + helper.helper_dmg;  //치명타 데미지(일반데미지)

			break;

		// In these dungeon types damage ignores level and grade: 50 normal, 100 on crit.
		case SpawnManager.game_type.pet_dungeon:
			helper.helper_dmg_origin = 50;  
			helper.helper_dmg = 50;
			helper.helper_crit_dmg = 100;
			break;
		case SpawnManager.game_type.food_dungeon:
			helper.helper_dmg_origin = 50;  
			helper.helper_dmg = 50;
			helper.helper_crit_dmg = 100;
			break;
		case SpawnManager.game_type.jewel_dungeon:
			helper.helper_dmg_origin = 50;  
			helper.helper_dmg = 50;
			helper.helper_crit_dmg = 100;
			break;
		case SpawnManager.game_type.rp_dungeon:
			helper.helper_dmg_origin = 50;  
			helper.helper_dmg = 50;
			helper.helper_crit_dmg = 100;
			break;


		}

		if (helper.skill != null) {
			helper.skill.Count_Extra_Dmg ();
		}
	}

	/// <summary>
	/// Equips the helper at current_helper_num. reset_skill_cool chooses between a fresh cooldown
	/// and resuming the saved skill state.
	/// </summary>
	public void Set_Current_Helper (bool reset_skill_cool) {
		// Stops the running attack loop first so that switching helpers never leaves two loops
		// running.
		Stop_Atk ();
		switch (helper_type) {
		case Helper_Type.melee:
			animation_path = "helper/melee_";
			break;

		case Helper_Type.range:
			animation_path = "helper/range_";
			break;
		}
		ani_helper.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController> (animation_path + current_helper_num);
		// current_helper still points to the previous helper here, because it is reassigned below,
		// so this refreshes and stops the outgoing helper's skill.
		if (current_helper.skill != null) {
			current_helper.skill.Refresh_Grade_5_Skill ();
			current_helper.skill.Refresh_Grade_10_Skill ();
			current_helper.skill.Stop_Skill ();
		}
		if (current_helper_num == 0) {  //전사 헬퍼라면
			// Slot 0 shows no sprite and hides the active skill button, and no attack coroutine is
			// started for it.
			ani_helper.gameObject.GetComponent<SpriteRenderer> ().sprite = null;
			obj_active_skill.SetActive (false);
			current_helper = helper [current_helper_num];
		} else {
			current_helper = helper [current_helper_num];  //0이 아니라면?
			if (current_helper.skill != null) {
				current_helper.skill.Refresh_Grade_5_Skill ();
				current_helper.skill.Refresh_Grade_10_Skill ();
			}
			Count_Dmg (current_helper);
			// Count_Dmg must run before the attack loop starts, because Do_Atk reads helper_dmg
			// and helper_crit_dmg.
			current_helper.txt_equip.text = gm.lm.unsummon;

			obj_active_skill.SetActive (true);
			img_active_skill.sprite = Resources.Load<Sprite> (skill_icon_path + current_helper_num + "_0");
			Cor_Current_Atk = Cor_Atk ();
			StartCoroutine (Cor_Current_Atk);

			if (reset_skill_cool) {
				if (current_helper.skill != null) {
					current_helper.skill.Start_Cool_Timer ();
				}
			} else {  //씬을 넘겼다 돌아오거나 인터미션을 갔다왔을 때
				if (current_helper.skill != null) {
					if (current_helper.skill.skill_type == helper_skill_type.buff) {  //버프형 액티브 스킬이 발동 중일 경우, 발동중인 버프를 저장해서 꺼지지 않도록 구현
						if (current_helper.skill.cooltime <= 0) {   //조건 중복
							current_helper.skill.Resume_Skill ();
						} else {
							current_helper.skill.Resume_Cool_Timer ();
						}	
					} else {
						current_helper.skill.Resume_Cool_Timer ();
					}
				}
			}

		}

	}

	/// <summary>
	/// Always holds the newest attack coroutine, so Stop_Atk and Start_Atk can stop it.
	/// </summary>
	IEnumerator Cor_Current_Atk;
	/// <summary>
	/// Each cycle waits, attacks, then starts a new instance of itself. atk_speed is read again on
	/// every cycle, so a stat change takes effect on the next wait.
	/// </summary>
	IEnumerator Cor_Atk () {
		yield return new WaitForSeconds (current_helper.atk_speed);
		Do_Atk ();
		Cor_Current_Atk = Cor_Atk ();
		StartCoroutine (Cor_Current_Atk);
	}
	int last_atk_num;
	bool is_crit;
	/// <summary>
	/// Damage of the most recent hit: either the helper's crit damage or its normal damage.
	/// </summary>
	public BigInteger current_dmg;
	public void Do_Atk () {
		// Outside battle the loop keeps running but each tick does nothing.
		if (gm.player.ps == player_state.battle) {  //플레이어가 전투 중일 때에만 공격 가능

			current_dmg = new BigInteger ("0");
			// Random.Range with int arguments gives 0 to 99. With crit_chance 30, any roll from 0
			// to 30 is a crit.
			float crit_num = Random.Range (0, 100);
			if (crit_num <= current_helper.crit_chance) {
				is_crit = true;
				current_dmg = current_helper.helper_crit_dmg; 
			} else {
				is_crit = false;
				current_dmg = current_helper.helper_dmg; 
			}

			gm.Draw_Damage (current_dmg, is_crit, color_helper_dmg);

			//애니메이션 랜덤 재생(연속으로 같은 모션 나오지 않도록 구현)
			int atk_num;
			atk_num = Random.Range (0, current_helper.swing.Length);
			// The reroll runs only with more than two swing animations. With one or two, the same
			// swing can repeat.
			if (current_helper.swing.Length > 2) {
				while (atk_num == last_atk_num) {
					atk_num = Random.Range (0, current_helper.swing.Length);
				}
			}
			last_atk_num = atk_num;
			ani_helper.SetTrigger ("atk_" + atk_num);
			// Turning the effect off and on restarts it even while it is still playing.
			eff_touch.SetActive (false);
			eff_touch.SetActive (true);
			eff_touch.transform.localPosition = new Vector2 (Random.Range (1f, 2f), Random.Range (-3f, -1f)); 
			eff_slash.transform.eulerAngles = new Vector3 (0f, 0f, Random.Range (-360, 360)); 
			//사운드
			if (current_helper.sound_atk.Length > 0) {
				int atk_sound_num = Random.Range (0, current_helper.sound_atk.Length);
				// Two audio sources let attack sounds overlap. The first idle one is used, and
				// when both are busy source 0 is cut off and restarted.
				if (!helper_audio [0].isPlaying) {
					helper_audio [0].clip = current_helper.sound_atk [atk_sound_num];
					helper_audio [0].Play ();
				} else if (!helper_audio [1].isPlaying) {
					helper_audio [1].clip = current_helper.sound_atk [atk_sound_num];
					helper_audio [1].Play ();
				} else {
					helper_audio [0].clip = current_helper.sound_atk [atk_sound_num];
					helper_audio [0].Play ();
				}

			}
		}
	}
	/// <summary>
	/// Stops any running loop before starting a new one, so calling this twice never leaves two
	/// loops.
	/// </summary>
	public void Start_Atk () {
		if (Cor_Current_Atk != null) {
			StopCoroutine (Cor_Current_Atk);
		}
		Cor_Current_Atk = Cor_Atk ();
		StartCoroutine (Cor_Current_Atk);
	}
	public void Stop_Atk () {
		if (Cor_Current_Atk != null) {
			StopCoroutine (Cor_Current_Atk);
		}
	}
	int dash_num;
	/// <summary>
	/// Alternates triggers dash_0 and dash_1 on each call; slot 0 has no animation.
	/// </summary>
	public void Dash () {
		if (current_helper_num != 0) {

			ani_helper.SetTrigger ("dash_" + dash_num);
			switch (dash_num) {
			case 0: 
				dash_num = 1;
				break;
			case 1: 
				dash_num = 0;
				break;
			}
		}
	}
	public void Stand () {
		if (current_helper_num != 0) {

			ani_helper.SetTrigger ("stand");
		}
	}
	public int select_helper_num { get; set; }
	//ㅡㅡ인포ㅡㅡㅡㅡ
	public void Open_Info (int select_num) {
		select_helper_num = select_num;
		select_helper = helper [select_helper_num];

		// The Escape handler is registered only when the window opens from closed, so paging
		// between helpers does not stack handlers.
		if (!win_info.activeSelf) {  //ESC키 delegate 생성
			OnEsc escapeDelegate = new OnEsc ();
			escapeDelegate.AddListener (() => {
				win_info.SetActive (false);
			});
			EscapeKeyHandler.instance.AddEscDelgate (escapeDelegate); //esc 키 delegate 생성
		}
		win_info.SetActive (true);
		//이미지
		switch (helper_type) {
		case Helper_Type.melee:
			info_img_path = "helper/melee_";
			img_piece.sprite = Resources.Load<Sprite> ("Icon/melee_helper" + select_helper_num);
			break;
		case Helper_Type.range:
			info_img_path = "helper/range_";
			img_piece.sprite = Resources.Load<Sprite> ("Icon/range_helper" + select_helper_num);
			break;
		}
		img_helper.sprite = Resources.Load<Sprite> (info_img_path + select_helper_num);
		//텍스트
		txt_name.text = data_helper_name [select_helper_num];
		txt_class.text = data_class_name [select_helper_num];
		Refresh_Info_Page ();
		Refresh_Upgrade_Page ();
		Refresh_LvUp_Page ();
		//버튼
		//업그레이드 버튼
		btn_upgrade.onClick.RemoveAllListeners ();
		btn_upgrade.onClick.AddListener (Upgrade_Helper);
		//레벨업 버튼
		btn_lvup.onClick.RemoveAllListeners ();
		btn_lvup.onClick.AddListener (LvUp_Helper);
		//다음 헬퍼로 넘어감 버튼
		btn_next_helper.onClick.RemoveAllListeners ();
		btn_next_helper.onClick.AddListener (Open_Info_Next);
		//이전 헬퍼로 돌아감 버튼
		btn_prev_helper.onClick.RemoveAllListeners ();
		btn_prev_helper.onClick.AddListener (Open_Info_Prev);


		//스킬 버튼
		for (int i = 0; i < btn_skill.Length; i++) {
			btn_skill [i].onClick.RemoveAllListeners ();
		}
		// Skill buttons are bound to the selected helper's skill object, so opening the info
		// window needs helper.skill set.
		btn_skill [0].onClick.AddListener (select_helper.skill.Select_Skill_Active);  //패시브
		btn_skill [1].onClick.AddListener (select_helper.skill.Select_Skill_Global);  //글로벌
		btn_skill [2].onClick.AddListener (select_helper.skill.Select_Skill_Perk_1);  //특성1
		btn_skill [3].onClick.AddListener (select_helper.skill.Select_Skill_Perk_2);  //특성2


		Refresh_Skill_Page ();

		//캐릭터 소개 버튼
		btn_portrait.onClick.RemoveAllListeners ();
		btn_portrait.onClick.AddListener (Open_Portrait);
		// The portrait button appears only for unlocked helpers (grade above 0).
		if (select_helper.grade > 0) {
			btn_portrait.gameObject.SetActive (true);
		} else {
			btn_portrait.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Recomputes inheritance and damage for the selected helper before showing them, so the page
	/// always matches its current level and grade.
	/// </summary>
	public void Refresh_Info_Page () {
		if (select_helper != helper [0]) {  //선택한 헬퍼가 전사 헬퍼가 아니라면
			Count_Inherit (select_helper);
			Count_Dmg (select_helper);
			gm.nc.Changer (null, select_helper.helper_dmg, txt_dmg);
			gm.nc.Changer (null, select_helper.helper_crit_dmg, txt_crit_dmg);
			txt_crit_chance.text = string.Format ("{0:N1}%", select_helper.crit_chance);  //2번째 자리는 반올림
			txt_atk_speed.text = string.Format ("{0:N1}" + gm.lm.sec, select_helper.atk_speed);  //2번째 자리는 반올림

		}

	}
	public void Open_Info_Next () {
		// Paging covers indices 1 to Length - 1, and slot 0 is never reached by the arrows.
		if (select_helper_num < helper.Length - 1) {
			Open_Info (select_helper_num + 1);
		}
	}
	public void Open_Info_Prev () {
		if (select_helper_num > 1) {
			Open_Info (select_helper_num - 1);
		}

	}

	//ㅡㅡ인포ㅡㅡㅡㅡ
	//ㅡㅡ헬퍼 장착 ㅡㅡㅡ
	public void Equip_Helper () {  //인포 창에 있는 헬퍼 장착
		select_helper = helper [select_helper_num];
		if (current_helper_num != select_helper_num) { //장착하지 않은 헬퍼일 때
			if (helper [select_helper_num].grade > 0) { //잠금 해제된 일반 헬퍼일 때
				if (current_helper.txt_equip != null) {
					current_helper.txt_equip.text = gm.lm.summon;
				}
				current_helper_num = select_helper_num;

			} else {
				Unlock_Helper ();
				return;
			}
		} else { //장착중인 헬퍼일 때
			current_helper.txt_equip.text = gm.lm.summon;
			current_helper_num = 0;

		}
		// The choice is saved before re-equipping, and the true argument restarts the skill
		// cooldown.
		PlayerPrefs.SetInt (current_helper_savename, current_helper_num);

		Set_Current_Helper (true);
	}

	//ㅡㅡ헬퍼 장착 ㅡㅡㅡ
	//ㅡㅡ업그레이드ㅡㅡㅡㅡ
	public void Count_Upgrade_Cost (Helper helper) {  //모든 헬퍼 업그레이드 비용을 여기서 구함
		// At grade 10 both costs drop to 0, and Upgrade_Helper also refuses any grade of 10 or
		// more.
		if (helper.grade < 10) {
			helper.upgrade_cost = upgrade_cost [helper.grade]; //헬퍼의 다음 그레이드에 필요한 조각 갯수
			helper.upgrade_exp = upgrade_exp [helper.grade]; //헬퍼의 다음 그레이드에 필요한 경험치 갯수
		} else {
			helper.upgrade_cost = 0; 
			helper.upgrade_exp = 0;
		}	
	}
	/// <summary>
	/// Shows stats at the current grade next to those at grade + 1. The grade must be recomputed
	/// first so costs and stats match the stars.
	/// </summary>
	public void Refresh_Upgrade_Page () {
		Count_Stat (select_helper);
		Count_Upgrade_Cost (select_helper);
		Refresh_Star (ref star, helper [select_helper_num].grade);
		Refresh_Piece_Gauge (txt_piece, piece_gauge, ref select_helper._piece, ref select_helper.upgrade_cost);

		txt_upgrade_cost.text = string.Format ("{0:N0}", select_helper.upgrade_exp);
		txt_current_crit_chance.text = string.Format ("{0}%", select_helper.data_crit_chance [select_helper.grade]);
		txt_current_crit_mult.text = string.Format ("{0}%", select_helper.data_crit_mult [select_helper.grade]);
		txt_current_atk_speed.text = string.Format ("{0}", select_helper.data_atk_speed [select_helper.grade]);
		txt_current_global_passive.text = string.Format ("{0}%", select_helper.data_global_skill [select_helper.grade]);
		txt_current_skill_cooltime.text = string.Format ("{0}" + gm.lm.sec, select_helper.data_skill_cool [select_helper.grade]);
		txt_current_indie_atk.text = string.Format ("{0:N0}%", data_helper_indie_atk [select_helper.grade]);
		// Level cap is grade * 10; for example, grade 3 allows up to level 30. LvUp_Helper applies
		// the same limit.
		txt_current_max_lv.text = string.Format ("{0:N0}", select_helper.grade * 10);


		if (select_helper.grade < 10) {
			txt_next_crit_chance.text = string.Format ("{0}%", select_helper.data_crit_chance [select_helper.grade + 1]);
			txt_next_crit_mult.text = string.Format ("{0}%", select_helper.data_crit_mult [select_helper.grade + 1]);
			txt_next_atk_speed.text = string.Format ("{0}", select_helper.data_atk_speed [select_helper.grade + 1]);
			txt_next_global_passive.text = string.Format ("{0}%", select_helper.data_global_skill [select_helper.grade + 1]);
			txt_next_skill_cooltime.text = string.Format ("{0}" + gm.lm.sec, select_helper.data_skill_cool [select_helper.grade + 1]);
			txt_next_indie_atk.text = string.Format ("{0:N0}%", data_helper_indie_atk [select_helper.grade + 1]);
			txt_next_max_lv.text = string.Format ("{0:N0}", (select_helper.grade + 1) * 10);
		} else {
			txt_next_crit_chance.text = null;
			txt_next_crit_mult.text = null;
			txt_next_atk_speed.text = null;
			txt_next_global_passive.text = null;
			txt_next_skill_cooltime.text = null;
			txt_next_indie_atk.text = null;
			txt_next_max_lv.text = null;
		}
	}
	/// <summary>
	/// Locked helpers (grade 0) are unlocked through Equip_Helper instead. An upgrade needs enough
	/// pieces, enough gm.exp and a grade below 10.
	/// </summary>
	public void Upgrade_Helper () {   //헬퍼 업그레이드 사용
		if (select_helper.grade > 0) {  //선택한 헬퍼의 그레이드가 잠금 해제되어 있는 상태일 때, 버튼을 누르면 실행
			if (select_helper.piece >= select_helper.upgrade_cost) {
				if (gm.exp >= select_helper.upgrade_exp) {
					if (select_helper.grade < 10) {
						// Costs are subtracted before the grade rises, and the refreshes that
						// follow recompute stats and next costs from the new grade.
						select_helper.piece -= select_helper.upgrade_cost; //업그레이드 가능하다면, 해당 헬퍼 조각 차감, 익스피리언스 차감
						gm.exp -= select_helper.upgrade_exp;
						select_helper.grade += 1;  //그레이드 올림
						Refresh_Upgrade_Page ();
						Refresh_Info_Page ();
						Refresh_Skill_Page ();
						select_helper.Refresh_Card ();  //헬퍼 카드 새로고침
						// Grade changes this helper's share of the independent attack total, so
						// the sum over all helpers is rebuilt.
						Count_Indie_Atk ();  //독립 공격력 배율 새로고침
						if (gm.first_count && select_helper.skill != null) {
							select_helper.skill.Refresh_Global_Skill ();  //글로벌 스킬 새로고침
						}
						eff_lvup.SetActive (false);
						eff_lvup.SetActive (true);
						gm.Play_SoundEff ("lvup");
					}
				} else {
					gm.mm.Pop_Message (gm.lm.not_enough_metarial);
				}
			}
		} else {
			
		}
	}
	//ㅡㅡ업그레이드ㅡㅡㅡㅡ
	//ㅡㅡ레벨ㅡㅡㅡㅡㅡㅡㅡ
	public void Count_Inherit (Helper helper) {
		// Level indexes the 101-entry tables, so lv must stay between 0 and 100.
		helper.crit_dmg_percent = (ulong)helper.crit_inherit [helper.lv];  //치명타 데미지 상속%
		helper.soul_dmg_percent = (ulong)helper.soul_inherit [helper.lv];  //소울어택 데미지 상속%
		helper.lv_atk = (int)csv_data [helper.lv] ["inherit_damage"];  //헬퍼 레벨로 얻는 공격력
	}
	public void Count_Lv_Atk () {
		helper_lv_atk = 0;
		for (int i = 0; i < helper.Length; i++) {
			helper_lv_atk += helper [i].lv_atk;
		}

		// Combines the melee and range managers into one GameManager total, so it reads both
		// managers through gm.
		gm.helper_lv_atk = gm.melee_helper_mgr.helper_lv_atk + gm.range_helper_mgr.helper_lv_atk;
		if (gm.first_count) {
			gm.Count_Attack_Power ();
		}
	}
	/// <summary>
	/// Copies the grade row of each stat table onto the helper; the skill's Count_Extra_Stat then
	/// runs on top of those base values.
	/// </summary>
	public void Count_Stat (Helper helper) {
		helper.atk_speed = helper.data_atk_speed [helper.grade];
		helper.crit_chance = helper.data_crit_chance [helper.grade];
		helper.crit_mult_percent = (ulong)helper.data_crit_mult [helper.grade];
		helper.global_skill = helper.data_global_skill [helper.grade];
		helper.skill_cool = helper.data_skill_cool [helper.grade];
		if (helper.skill != null) {
			helper.skill.Count_Extra_Stat ();
		}
	}
	public void Refresh_LvUp_Page () {

		if (select_helper != helper [0]) {  //선택한 헬퍼가 전사 헬퍼가 아니라면
			// Costs for the next level come from the CSV row of the current level.
			select_helper.lvup_cost = (int)csv_data [select_helper.lv] ["lvup_cost"];
			select_helper.lvup_exp = (int)csv_data [select_helper.lv] ["lvup_exp"];
			select_helper.lv_atk = (int)csv_data [select_helper.lv] ["inherit_damage"];
			txt_name.text = string.Format ("LV.{1} {0}", data_helper_name [select_helper_num], select_helper.lv);

			Refresh_Sp_Gauge (txt_stage_point, stage_point_gauge, ref gm.stage_point_mgr._stage_point, ref select_helper.lvup_cost);


			txt_lvup_cost.text = string.Format ("{0:N0}", select_helper.lvup_exp);
			txt_current_crit_inherit.text = string.Format ("{0:N0}%", select_helper.crit_inherit [select_helper.lv]);
			txt_current_soul_inherit.text = string.Format ("{0:N0}%", select_helper.soul_inherit [select_helper.lv]);

			// At level 100 the next column repeats the current value, because index 101 is outside
			// the 101-entry tables.
			if (select_helper.lv < 100) {
				txt_next_crit_inherit.text = string.Format ("{0:N0}%", select_helper.crit_inherit [select_helper.lv + 1]);
				txt_next_soul_inherit.text = string.Format ("{0:N0}%", select_helper.soul_inherit [select_helper.lv + 1]);
			} else {
				txt_next_crit_inherit.text = string.Format ("{0:N0}%", select_helper.crit_inherit [select_helper.lv]);
				txt_next_soul_inherit.text = string.Format ("{0:N0}%", select_helper.soul_inherit [select_helper.lv]);
			}
			txt_lv_atk.text = string.Format ("{1} {0:N0}%", select_helper.lv_atk, gm.lm.lv_dmg);
		}

	}
	public void LvUp_Helper () {   //헬퍼 레벨업 시키기
		// Requires level above 0, which Unlock_Helper sets to 1. It also needs stage points and
		// gm.exp, and level below grade * 10; for example, grade 2 at level 20 gets the
		// higher-grade message.
		if (select_helper.lv > 0) {
			if (gm.stage_point_mgr.stage_point >= select_helper.lvup_cost) {
				if (gm.exp >= select_helper.lvup_exp) {  //경험치 갯수가 충분하다면, 
					if (select_helper.lv < (select_helper.grade * 10)) {
						gm.stage_point_mgr.stage_point -= select_helper.lvup_cost;
						gm.exp -= select_helper.lvup_exp;  //경험치 사용, 레벨 증가
						select_helper.lv += 1;
						Refresh_LvUp_Page ();
						// Level changes the inherited percentages, so damage on the info page is
						// rebuilt.
						Refresh_Info_Page ();  //인풋 정보에 다시 적용되는 상속 데미지를 업데이트
						Count_Lv_Atk ();
						eff_lvup.SetActive (false);
						eff_lvup.SetActive (true);
						gm.Play_SoundEff ("lvup");
					} else {
						gm.mm.Pop_Message ("등급을 더 올려야 합니다");
					}
				} else {  //경험치가 부족하다면, 메세지
					gm.mm.Pop_Message (gm.lm.not_enough_metarial);
				}
			} else {
				gm.mm.Pop_Message (gm.lm.not_enough_metarial);
			}
		}
	}
	//ㅡㅡ레벨ㅡㅡㅡㅡㅡㅡㅡ
	//ㅡㅡ스킬ㅡㅡㅡㅡㅡㅡㅡ
	public void Refresh_Skill_Page () {
		switch (helper_type) {
		case Helper_Type.melee:
			skill_icon_path = "Icon/_helper_skill/meele_";
			break;

		case Helper_Type.range:
			skill_icon_path = "Icon/_helper_skill/range_";
			break;
		}
		for (int i = 0; i < btn_skill.Length; i++) {
			btn_skill [i].image.sprite = Resources.Load<Sprite> (string.Format (skill_icon_path + select_helper_num + "_" + i));  //버튼 이미지
		}
		// Every button starts dimmed and locked, and the grade checks below then reopen the
		// allowed ones.
		for (int i = 0; i < btn_skill.Length; i++) {
			btn_skill [i].image.color = new Color (0.4f, 0.4f, 0.4f);  //버튼 이미지
			skill_locker [i].SetActive (true);
		}

		if (select_helper.grade > 0) {
			btn_skill [0].image.color = Color.white;
			btn_skill [1].image.color = Color.white;
			skill_locker [0].SetActive (false);
			skill_locker [1].SetActive (false);
			if (select_helper.grade >= 5) {
				btn_skill [2].image.color = Color.white;
				skill_locker [2].SetActive (false);
			}
			if (select_helper.grade >= 10) {
				btn_skill [3].image.color = Color.white;
				skill_locker [3].SetActive (false);
			}
		}



		//스킬정보
		select_helper.skill.Refresh_active_Info ();
		select_helper.skill.Refresh_global_Info ();
		select_helper.skill.Refresh_Perk_1_Info ();
		select_helper.skill.Refresh_Perk_2_Info ();

		// Ends with the active skill selected, so the detail text matches the first button.
		select_helper.skill.Select_Skill_Active ();
	}

	public void Add_Friendship () {  //헬퍼와 교감하기 버튼

	}
	public void Play_Talk () {

	}
	//ㅡㅡ스킬ㅡㅡㅡㅡㅡㅡㅡ
	public void Refresh_Star (ref Image[] star, int grade) {
		for (int i = 0; i < star.Length; i++) {
			star [i].color = Color.black;
		}
		if (grade > 0) {
			if (grade <= 5) {
				for (int i = 0; i < grade; i++) {
					star [i].sprite = Resources.Load<Sprite> ("Icon/star");
					star [i].color = Color.white;
				}
			} else {
				for (int i = 0; i < grade - 5; i++) {
					star [i].sprite = Resources.Load<Sprite> ("Icon/star_red");
					star [i].color = Color.white;
				}
			}
		}
	}


	/// <summary>
	/// Shows "pieces / cost" and fills the gauge by their ratio; 3 pieces against a cost of 10
	/// fills 0.3.
	/// </summary>
	public void Refresh_Piece_Gauge (Text txt_piece, Image piece_gauge, ref int piece, ref int upgrade_cost) {
		txt_piece.text = string.Format ("{0} / {1}", piece, upgrade_cost);
		piece_gauge.fillAmount = (float)piece / (float)upgrade_cost;


	}
	/// <summary>
	/// Same layout as the piece gauge, using stage points against the level-up cost.
	/// </summary>
	public void Refresh_Sp_Gauge (Text txt_stage_point, Image stage_point_gauge, ref int stage_point, ref int lvup_cost) {
		txt_stage_point.text = string.Format ("{0} / {1}", stage_point, lvup_cost);
		stage_point_gauge.fillAmount = (float)stage_point / (float)lvup_cost;
	}


	/// <summary>
	/// Pays upgrade_cost, which at grade 0 is the unlock price. It then sets grade 1 and level 1
	/// and rebuilds stats, inheritance, damage and both totals before calling the helper box
	/// manager.
	/// </summary>
	void Unlock_Helper () {
		if (helper [select_helper_num].piece >= helper [select_helper_num].upgrade_cost) {
			helper [select_helper_num].piece -= helper [select_helper_num].upgrade_cost;
			select_helper.grade = 1;
			select_helper.lv = 1;
			Count_Stat (select_helper);
			Count_Inherit (select_helper);
			Count_Dmg (select_helper);
			Count_Indie_Atk ();
			Count_Lv_Atk ();
			if (gm.first_count && select_helper.skill != null) {
				select_helper.skill.Refresh_Global_Skill ();
			}
			gm.helper_box_mgr.Do_Unlock_Helper (this);
		} else {
			gm.mm.Pop_Message (gm.lm.not_enough_metarial);
		}
	}

	public void Play_Skill_Effect_Base () {  //스킬 이펙트
		eff_skill_base.SetActive (false);
		eff_skill_base.SetActive (true);
	}

	public void Open_Portrait () {
		gm.mm.Open_Portrait ("Dialog/portrait_" + select_helper.helper_class);

	}


	//ㅡㅡ스킬 발동 여부ㅡㅡㅡㅡㅡㅡㅡ

	public bool IsPassiveSkill_On (int helper_num) {
		if (helper [helper_num].lv  > 0) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Perk 1 counts only for the equipped helper at grade 5 or higher.
	/// </summary>
	public bool IsPerk1_On (int helper_num) {
		if (current_helper_num == helper_num && current_helper.grade >= 5) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Same check as the index version, but matched by class instead of index.
	/// </summary>
	public bool IsPerk1_On (Helper_Class helperClass) {
		if (current_helper.helper_class == helperClass && current_helper.grade >= 5) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Perk 2 counts only for the equipped helper at grade 10.
	/// </summary>
	public bool IsPerk2_On (int helper_num) {
		if (current_helper_num == helper_num && current_helper.grade >= 10) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Same check as the index version, but matched by class instead of index.
	/// </summary>
	public bool IsPerk2_On (Helper_Class helperClass) {
		if (current_helper.helper_class == helperClass && current_helper.grade >= 10) {
			return true;
		} else {
			return false;
		}
	}
}
