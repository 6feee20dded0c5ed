using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using ExcelToObject;
using UnityEngine;

public class ExcelParser : MonoBehaviour
{
	#region variables

	public static ExcelParser instance = null;
	public ExcelManager excel_mgr;
	int current_language;
	#region file raw data
	[HideInInspector]
	public List<zip_data_rp> data_rp = new List<zip_data_rp>();
	[HideInInspector]
	public List<zip_data_soul> list_zip_data_soul = new List<zip_data_soul>();
	[HideInInspector]
	public List<zip_data_sword> list_zip_data_sword = new List<zip_data_sword>();
	[HideInInspector]
	public List<zip_data_monster> list_zip_data_monster = new List<zip_data_monster>();
	[HideInInspector]
	public List<Data_Monster> data_monster = new List<Data_Monster>();
	[HideInInspector]
	public List<Soul> data_soul = new List<Soul>();
	[HideInInspector]
	public List<SwordInfo> data_sword = new List<SwordInfo>();
	[HideInInspector]
	public List<Data_Rp> data_rp_raw = new List<Data_Rp>();
	[HideInInspector]
	public List<Quest_Reward> data_quest_reward = new List<Quest_Reward>();
	[HideInInspector]
	public List<Sword_Ability> data_sword_ability = new List<Sword_Ability>();
	[HideInInspector]
	public List<Auto_Soul> data_auto_soul = new List<Auto_Soul>();
	[HideInInspector]
	public List<Sword_Skin> data_sword_skin = new List<Sword_Skin>();
	[HideInInspector]
	public List<Skin_Data> data_skin = new List<Skin_Data>();
	[HideInInspector]
	public List<PlayRewardData> data_playreward = new List<PlayRewardData>();
	[HideInInspector]
	public List<Job_Data> data_job = new List<Job_Data>();
	[HideInInspector]
	public List<Bounty_Data> data_bounty = new List<Bounty_Data>();
	[HideInInspector]
	public List<Ultimate_Jewel_Data> data_ultimate_jewel = new List<Ultimate_Jewel_Data>();
	[HideInInspector]
	public List<Data_Pet> data_pet = new List<Data_Pet>();
	[HideInInspector]
	public List<Data_Stage_Point> data_stage_point = new List<Data_Stage_Point>();
	[HideInInspector]
	public List<SwordLevelAtk> data_epic_sword_lv_atk = new List<SwordLevelAtk>();
	[HideInInspector]
	public List<SwordUpgradeFieldAtk> data_epic_sword_upgrade_atk = new List<SwordUpgradeFieldAtk>();
	[HideInInspector]
	public List<EpicSwordInfo> data_epic_sword_info = new List<EpicSwordInfo>();
	[HideInInspector]
	public List<SwordLevelRequirement> data_req_level = new List<SwordLevelRequirement>();
	[HideInInspector]
	public List<SwordUpgradeRequirement> data_req_upg = new List<SwordUpgradeRequirement>();
	[HideInInspector]
	public List<SwordMasteryRequirement> data_req_mastery = new List<SwordMasteryRequirement>();
	[HideInInspector]
	public List<SwordEvolRequirement> data_req_evol = new List<SwordEvolRequirement>();
	[HideInInspector]
	public List<SwordPerkInfo> data_sword_perk_info = new List<SwordPerkInfo>();
	[HideInInspector]
	public List<DataTowerDungeonReward> data_TowerDungeonReward = new List<DataTowerDungeonReward>();
	#endregion

	#region dialog raw data
	[HideInInspector]
	public List<Dialog_Character> dialog_opening = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_swordsmanship = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_egoswordlv = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_rebirth = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_sword_stat = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_magic_stone = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_arti_belt = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_arti_book = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_arti_heart = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_arti_eye = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_arti_debuff = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_arti_horn = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_arti_soul = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_arti_watch = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_arti_phone = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_arti_sword = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_arti_stage_skip = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_arti_atkmult_3 = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_helper_tutorial = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_m1_0 = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_m2_0 = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_m3_0 = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_m4_0 = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_r1_0 = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_r2_0 = new List<Dialog_Character>();
	[HideInInspector]
	public List<Dialog_Character> dialog_r3_0 = new List<Dialog_Character>();
	#endregion

	#region language raw data
	[HideInInspector]
	public List<Language_Data> language_data_job = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_job_str_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_job_str_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_job_dex_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_job_dex_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_job_wis_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_job_wis_info = new List<Language_Data>();

	[HideInInspector]
	public List<Language_Data> language_data_main = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_main_slave_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_main_slave_training_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_main_slave_training_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_main_slave_artifact_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_main_slave_artifact_info = new List<Language_Data>();

	[HideInInspector]
	public List<Language_Data> language_data_skin = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_skin_helmet = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_skin_costume = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_skin_back = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_skin_sword_evol = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> language_data_skin_sword_rift = new List<Language_Data>();

	[HideInInspector]
	public List<Language_Data> ld_rift_shop_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_rift_shop_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_skin_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_rift_skin_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helmet_skin_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_costume_skin_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_back_skin_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_arti_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_arti_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_player_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_ability_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_ability_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_stat_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_stat_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_skin_btn = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_skill_btn = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_deal_skill_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_deal_skill_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_buff_skill_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_buff_skill_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_magicate_grade = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_magicate_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_magicate_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_shop_category = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_global_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_player_category = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_category = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_magicate_menu = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_magicate_box_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_magicate_box_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_shop_usable_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_shop_usable_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_shop_ruby_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_shop_ruby_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_shop_tool_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_shop_tool_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_stat_atk_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_stat_atk_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_stat_dropsoul_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_stat_dropsoul_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_stat_etc_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_stat_etc_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_ach_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_ach_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_ranking = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_rebirth = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_option_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_option_sound = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_option_term = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_option_detail = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_npc_relic = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_npc_dungeon = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_npc_dungeon_boobs = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_npc_bounty = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_npc_bounty_badge = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_npc_bounty_boobs = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_npc_bounty_tip = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_map_field_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_slave_category = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_ruby_change = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_item = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_dungeon_category = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_dungeon_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_dungeon_contract_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_dungeon_contract_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_dungeon_bounty = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_dungeon_bounty_mob = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_dungeon_bounty_badge_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_dungeon_bounty_badge_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_sword_stat_category = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_shop_vip = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_mob_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_tip = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_tool_tip = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_skin_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_mail_wizard = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_mail_king = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_mail_guild = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_mail_oldman = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_mail_blacksmith = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_mail_merchant = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_mail_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_named_mob = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_boss_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_current_ads = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_pet_stat = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_pet_name = new List<Language_Data>();

	[HideInInspector]
	public List<Language_Data> ld_food_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_npc_food_boobs = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_npc_food_enter = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_npc_food_upgrade = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_npc_food_dungeon = new List<Language_Data>();

	[HideInInspector]
	public List<Language_Data> ld_stage_point_stat_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_stage_point_stat_info = new List<Language_Data>();

	[HideInInspector]
	public List<Language_Data> ld_helper_melee_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_range_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_melee_class = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_range_class = new List<Language_Data>();

	[HideInInspector]
	public List<Language_Data> ld_helper_melee_skill_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_range_skill_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_melee_skill_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_range_skill_info = new List<Language_Data>();

	[HideInInspector]
	public List<Language_Data> ld_helper_melee_passive_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_range_passive_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_melee_passive_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_range_passive_info = new List<Language_Data>();

	[HideInInspector]
	public List<Language_Data> ld_helper_melee_perk_1_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_melee_perk_2_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_range_perk_1_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_range_perk_2_name = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_melee_perk_1_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_melee_perk_2_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_range_perk_1_info = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper_range_perk_2_info = new List<Language_Data>();

	[HideInInspector]
	public List<Language_Data> ld_contract = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_contract_list = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_helper = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_perk_quest = new List<Language_Data>();
	[HideInInspector]
	public List<List<Language_Data>> ld_perk_name = new List<List<Language_Data>>();
	[HideInInspector]
	public List<List<Language_Data>> ld_perk_info = new List<List<Language_Data>>();
	[HideInInspector]
	public List<Language_Data> ld_patch_note = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_epicSwordName = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_epicSwordStory = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_epicSwordPerkDesc = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_epicSwordNpc = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_epicSwordPerkName = new List<Language_Data>();
	[HideInInspector]
	public List<Language_Data> ld_epicSword = new List<Language_Data>();
	#endregion
	#endregion

	void Awake()
	{
		if (null == instance)
		{
			instance = this;
			if (null != excel_mgr)
			{	// load on Data
				if (excel_mgr.load_data)
				{
					string filePath = this.pathForDocumentsFile("Data.xlsx");
					LoadFromExcel_question(filePath);
					string epic_sword_path = this.pathForDocumentsFile("EpicSwordData.xlsx");
					LoadFromExcel_epic_sword(epic_sword_path);
					string tower_dungeon_path = this.pathForDocumentsFile("TowerDungeon.xlsx");
					LoadFromExcel_TowerDungeon(tower_dungeon_path);
				}
				if (excel_mgr.load_language)
				{
					string lanfilePath = this.pathForDocumentsFile_Language("Language.xlsx");
					LoadFromExcel_language(lanfilePath);
				}
				LoadFromExcel_Language_Perk(pathForDocumentsFile_Language("Language.xlsx"));
			}
			Refresh_Language();
		}
		else
		{
			if (instance != this)
			{
				Destroy(gameObject);
			}
		}

		DontDestroyOnLoad(gameObject);
	}
	
	public void Refresh_Language()
	{
		current_language = PlayerPrefs.GetInt("current_language");
		string _name = "Dialog_" + PlayerPrefs.GetInt("current_language") + ".xlsx";
		string filePath_dialog = this.pathForDocumentsFile_Dialog(_name);
		LoadFromExcel_dialog(filePath_dialog);
	}
	#region Load Excel
	/// <summary>
	/// Loads from excel_question.
	/// </summary>
	/// <param name="filePath">File path.</param>
	public void LoadFromExcel_question(string filePath)
	{
		ExcelReader reader = new ExcelReader(filePath);
		
		data_monster = reader.ReadList<Data_Monster>("Monster");
		list_zip_data_monster.Clear();
		foreach (Data_Monster _row in data_monster)
		{
			list_zip_data_monster.Add(new zip_data_monster(_row));
		}
		data_monster.Clear();
		Debug.Log("data_monster" + getsize(list_zip_data_monster));
		
		data_soul = reader.ReadList<Soul>("Soul");
		list_zip_data_soul.Clear();
		foreach (Soul _row in data_soul)
		{
			list_zip_data_soul.Add(new zip_data_soul(_row));
		}
		data_soul.Clear();
		Debug.Log("data_soul" + getsize(list_zip_data_soul));
		data_sword = reader.ReadList<SwordInfo>("Sword");
		list_zip_data_sword.Clear();
		foreach (SwordInfo _row in data_sword)
		{
			list_zip_data_sword.Add(new zip_data_sword(_row));
		}
		data_sword.Clear();
		Debug.Log("sword" + getsize(list_zip_data_sword));

		// load rp
		data_rp_raw = reader.ReadList<Data_Rp>("Rp_System");
		data_rp.Clear();

		foreach (Data_Rp _row in data_rp_raw)
		{
			if (string.IsNullOrEmpty(_row.rp_acc))
			{
				continue;
			}
			data_rp.Add(new zip_data_rp(_row));
		}
		data_rp_raw.Clear();
		Debug.Log("data_rp" + getsize(data_rp));

		data_sword_ability = reader.ReadList<Sword_Ability>("Sword_Ability");
		for(int i = 0; i < data_sword_ability.Count; i++)
		{
			data_sword_ability[i].ability = new int[7];
		
			data_sword_ability[i].ability[0] = data_sword_ability[i].atk_boost;
			data_sword_ability[i].ability[1] = data_sword_ability[i].atk_bonus;
			data_sword_ability[i].ability[2] = data_sword_ability[i].crit_mult;
			data_sword_ability[i].ability[3] = data_sword_ability[i].tap_soul;
			data_sword_ability[i].ability[4] = data_sword_ability[i].sword_drop_soul;
			data_sword_ability[i].ability[5] = data_sword_ability[i].soul_atk_boost;
			data_sword_ability[i].ability[6] = data_sword_ability[i].dash_atk_boost;
		}
		Debug.Log("data_sword_ability" + getsize(data_sword_ability));
		

		data_auto_soul = reader.ReadList<Auto_Soul>("Auto_Soul");
		Debug.Log("Auto_Soul" + getsize(data_auto_soul));
		data_sword_skin = reader.ReadList<Sword_Skin>("Sword_Skin");
		Debug.Log("data_sword_skin" + getsize(data_sword_skin));
		data_skin = reader.ReadList<Skin_Data>("Skin");
		Debug.Log("data_skin" + getsize(data_skin));
		data_playreward = reader.ReadList<PlayRewardData>("PlayReward");
		Debug.Log("data_playreward" + getsize(data_playreward));
		data_job = reader.ReadList<Job_Data>("Job");
		Debug.Log("data_job" + getsize(data_job));
		data_bounty = reader.ReadList<Bounty_Data>("Bounty");
		Debug.Log("data_bounty" + getsize(data_bounty));
		data_ultimate_jewel = reader.ReadList<Ultimate_Jewel_Data>("Ultimate_Jewel");
		Debug.Log("data_ultimate_jewel" + getsize(data_ultimate_jewel));
		data_pet = reader.ReadList<Data_Pet>("Pet");
		Debug.Log("data_pet" + getsize(data_pet));
		data_stage_point = reader.ReadList<Data_Stage_Point>("Stage_Point");
		Debug.Log("data_stage_point" + getsize(data_stage_point));
		data_quest_reward = reader.ReadList<Quest_Reward>("Quest_Reward");
		foreach (Quest_Reward _row in data_quest_reward)
		{
			_row.reward_grade = new string[] { _row.quest_grade_0, _row.quest_grade_1, _row.quest_grade_2, _row.quest_grade_3 };
		}
	}

	/// <summary>
	/// Loads data from excel_dialog.
	/// </summary>
	/// <param name="filePath">File path.</param>
	public void LoadFromExcel_dialog(string filePath)
	{
		ExcelReader reader = new ExcelReader(filePath);
		// Dialog
		dialog_opening = reader.ReadList<Dialog_Character>("Dialog_Opening");
		dialog_swordsmanship = reader.ReadList<Dialog_Character>("Dialog_Swordsmanship");
		dialog_egoswordlv = reader.ReadList<Dialog_Character>("Dialog_Egosword_Level");
		dialog_rebirth = reader.ReadList<Dialog_Character>("Dialog_Rebirth");
		dialog_sword_stat = reader.ReadList<Dialog_Character>("Dialog_Egosword_Stat");
		dialog_magic_stone = reader.ReadList<Dialog_Character>("Dialog_Magicstone");
		dialog_arti_belt = reader.ReadList<Dialog_Character>("Dialog_Artifact_1");
		dialog_arti_book = reader.ReadList<Dialog_Character>("Dialog_Artifact_2");
		dialog_arti_heart = reader.ReadList<Dialog_Character>("Dialog_Artifact_3");
		dialog_arti_eye = reader.ReadList<Dialog_Character>("Dialog_Artifact_4");
		dialog_arti_debuff = reader.ReadList<Dialog_Character>("Dialog_Artifact_5");
		dialog_arti_horn = reader.ReadList<Dialog_Character>("Dialog_Artifact_6");
		dialog_arti_soul = reader.ReadList<Dialog_Character>("Dialog_Artifact_7");
		dialog_arti_watch = reader.ReadList<Dialog_Character>("Dialog_Artifact_8");
		dialog_arti_phone = reader.ReadList<Dialog_Character>("Dialog_Artifact_9");
		dialog_arti_sword = reader.ReadList<Dialog_Character>("Dialog_Artifact_10");
		dialog_arti_stage_skip = reader.ReadList<Dialog_Character>("Dialog_Artifact_11");
		dialog_arti_atkmult_3 = reader.ReadList<Dialog_Character>("Dialog_Artifact_12");
		dialog_helper_tutorial = reader.ReadList<Dialog_Character>("Dialog_Summon");
	}

	/// <summary>
	/// Loads a dialog sheet of the current language.
	/// </summary>
	/// <param name="current_dialog">Current dialog.</param>
	/// <param name="filePath">File path.</param>
	public void Load_Dialog(ref List<Dialog_Character> current_dialog ,string filePath)
	{
		string _name = "Dialog_" + PlayerPrefs.GetInt("current_language") + ".xlsx";
		string filePath_dialog = this.pathForDocumentsFile_Dialog(_name);
		ExcelReader reader = new ExcelReader(filePath_dialog);
		current_dialog = reader.ReadList<Dialog_Character>(filePath);
	}

	/// <summary>
	/// Get size with byte
	/// </summary>
	/// <returns>The size.</returns>
	/// <param name="obj">Object.</param>
	long getsize(object obj)
	{
		long _ret = 0;
		using(Stream s = new MemoryStream())
		{
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Serialize(s, obj);
			_ret = s.Length;
		}
		return _ret;

	}

	public void LoadFromExcel_language(string filePath)
	{
		ExcelReader reader = new ExcelReader(filePath);
		language_data_job = reader.ReadList<Language_Data>("job");
		language_data_job_str_name = reader.ReadList<Language_Data>("job_str_name");
		language_data_job_str_info = reader.ReadList<Language_Data>("job_str_info");
		language_data_job_dex_name = reader.ReadList<Language_Data>("job_dex_name");
		language_data_job_dex_info = reader.ReadList<Language_Data>("job_dex_info");
		language_data_job_wis_name = reader.ReadList<Language_Data>("job_wis_name");
		language_data_job_wis_info = reader.ReadList<Language_Data>("job_wis_info");

		language_data_main = reader.ReadList<Language_Data>("main");
		language_data_main_slave_training_name = reader.ReadList<Language_Data>("main_slave_training_name");
		language_data_main_slave_training_info = reader.ReadList<Language_Data>("main_slave_training_info");

		ld_rift_shop_name = reader.ReadList<Language_Data>("rift_shop_name");
		ld_rift_shop_info = reader.ReadList<Language_Data>("rift_shop_info");

		ld_sword_skin_name = reader.ReadList<Language_Data>("skin_sword_evol");
		ld_sword_rift_skin_name = reader.ReadList<Language_Data>("skin_sword_rift");
		ld_helmet_skin_name = reader.ReadList<Language_Data>("skin_helmet");
		ld_costume_skin_name = reader.ReadList<Language_Data>("skin_costume");
		ld_back_skin_name = reader.ReadList<Language_Data>("skin_back");

		ld_arti_name = reader.ReadList<Language_Data>("main_slave_artifact_name");
		ld_arti_info = reader.ReadList<Language_Data>("main_slave_artifact_info");
		ld_player_info = reader.ReadList<Language_Data>("main_slave_info");
		ld_sword_ability_name = reader.ReadList<Language_Data>("main_sword_evolstat_name");
		ld_sword_ability_info = reader.ReadList<Language_Data>("main_sword_evolstat_info");
		ld_sword_stat_name = reader.ReadList<Language_Data>("main_sword_ability_name");
		ld_sword_stat_info = reader.ReadList<Language_Data>("main_sword_ability_info");
		ld_sword_skin_btn = reader.ReadList<Language_Data>("main_sword_skin_btn");
		ld_sword_skill_btn = reader.ReadList<Language_Data>("main_sword_skill");
		ld_deal_skill_name = reader.ReadList<Language_Data>("main_sword_skill_active_name");
		ld_deal_skill_info = reader.ReadList<Language_Data>("main_sword_skill_active_info");
		ld_buff_skill_name = reader.ReadList<Language_Data>("main_sword_skill_buff_name");
		ld_buff_skill_info = reader.ReadList<Language_Data>("main_sword_skill_buff_info");
		ld_magicate_grade = reader.ReadList<Language_Data>("main_magicate_grade");
		ld_magicate_name = reader.ReadList<Language_Data>("main_magicate_name");
		ld_magicate_info = reader.ReadList<Language_Data>("main_magicate_info");
		ld_shop_category = reader.ReadList<Language_Data>("main_shop");
		ld_global_info = reader.ReadList<Language_Data>("global_info");
		ld_player_category = reader.ReadList<Language_Data>("main_slave_training_name");
		ld_sword_category = reader.ReadList<Language_Data>("main_sword_menu");
		ld_magicate_menu = reader.ReadList<Language_Data>("main_magicate_menu");
		ld_magicate_box_name = reader.ReadList<Language_Data>("main_magicate_box_name");
		ld_magicate_box_info = reader.ReadList<Language_Data>("main_magicate_box_info");
		ld_shop_usable_name = reader.ReadList<Language_Data>("main_shop_usable_name");
		ld_shop_usable_info = reader.ReadList<Language_Data>("main_shop_usable_info");
		ld_shop_ruby_name = reader.ReadList<Language_Data>("main_shop_ruby_name");
		ld_shop_ruby_info = reader.ReadList<Language_Data>("main_shop_ruby_info");
		ld_shop_tool_name = reader.ReadList<Language_Data>("main_shop_tool_name");
		ld_shop_tool_info = reader.ReadList<Language_Data>("main_shop_tool_info");
		ld_sword_stat_atk_name = reader.ReadList<Language_Data>("main_sword_stat_atk_name");
		ld_sword_stat_atk_info = reader.ReadList<Language_Data>("main_sword_stat_atk_info");
		ld_sword_stat_dropsoul_name = reader.ReadList<Language_Data>("main_sword_stat_dropsoul_name");
		ld_sword_stat_dropsoul_info = reader.ReadList<Language_Data>("main_sword_stat_dropsoul_info");
		ld_sword_stat_etc_name = reader.ReadList<Language_Data>("main_sword_stat_etc_name");
		ld_sword_stat_etc_info = reader.ReadList<Language_Data>("main_sword_stat_etc_info");
		ld_ach_name = reader.ReadList<Language_Data>("main_ach_name");
		ld_ach_info = reader.ReadList<Language_Data>("main_ach_info");
		ld_ranking = reader.ReadList<Language_Data>("main_ranking");
		ld_rebirth = reader.ReadList<Language_Data>("main_rebirth");
		ld_option_name = reader.ReadList<Language_Data>("main_option_name");
		ld_option_sound = reader.ReadList<Language_Data>("option_sound");
		ld_option_term = reader.ReadList<Language_Data>("option_term");
		ld_option_detail = reader.ReadList<Language_Data>("option_detail");
		ld_npc_relic = reader.ReadList<Language_Data>("npc_talk_magicate");
		ld_npc_dungeon = reader.ReadList<Language_Data>("npc_talk_dungeon");
		ld_npc_dungeon_boobs = reader.ReadList<Language_Data>("npc_dungeon_boobs");
		ld_npc_bounty = reader.ReadList<Language_Data>("npc_talk_bounty");
		ld_npc_bounty_badge = reader.ReadList<Language_Data>("npc_bounty_badge");
		ld_npc_bounty_boobs = reader.ReadList<Language_Data>("npc_bounty_boobs");
		ld_npc_bounty_tip = reader.ReadList<Language_Data>("npc_bounty_tip");
		ld_map_field_name = reader.ReadList<Language_Data>("map_field_name");
		ld_slave_category = reader.ReadList<Language_Data>("slave_category");
		ld_ruby_change = reader.ReadList<Language_Data>("ruby_change");
		ld_item = reader.ReadList<Language_Data>("item");
		ld_dungeon_category = reader.ReadList<Language_Data>("dungeon_category");
		ld_dungeon_info = reader.ReadList<Language_Data>("dungeon_info");
		ld_dungeon_contract_name = reader.ReadList<Language_Data>("dungeon_contract_name");
		ld_dungeon_contract_info = reader.ReadList<Language_Data>("dungeon_contract_info");
		ld_dungeon_bounty = reader.ReadList<Language_Data>("dungeon_bounty");
		ld_dungeon_bounty_mob = reader.ReadList<Language_Data>("dungeon_bounty_mob");
		ld_dungeon_bounty_badge_name = reader.ReadList<Language_Data>("dungeon_bounty_badge_name");
		ld_dungeon_bounty_badge_info = reader.ReadList<Language_Data>("dungeon_bounty_badge_info");
		ld_sword_stat_category = reader.ReadList<Language_Data>("sword_stat_category");
		ld_shop_vip = reader.ReadList<Language_Data>("shop_vip");
		ld_mob_name = reader.ReadList<Language_Data>("mob_name");
		ld_tip = reader.ReadList<Language_Data>("tip");
		ld_tool_tip = reader.ReadList<Language_Data>("tool_tip");
		ld_skin_info = reader.ReadList<Language_Data>("skin_info");
		ld_mail_king = reader.ReadList<Language_Data>("mail_king");
		ld_mail_wizard = reader.ReadList<Language_Data>("mail_wizard");
		ld_mail_guild = reader.ReadList<Language_Data>("mail_guild");
		ld_mail_oldman = reader.ReadList<Language_Data>("mail_oldman");
		ld_mail_blacksmith = reader.ReadList<Language_Data>("mail_blacksmith");
		ld_mail_merchant = reader.ReadList<Language_Data>("mail_merchant");
		ld_mail_name = reader.ReadList<Language_Data>("mail_name");
		ld_named_mob = reader.ReadList<Language_Data>("named_mob_name");

		ld_boss_name = reader.ReadList<Language_Data>("boss_name");
		ld_current_ads = reader.ReadList<Language_Data>("current_ads");
		ld_pet_stat = reader.ReadList<Language_Data>("pet_stat");
		ld_pet_name = reader.ReadList<Language_Data>("pet_name");
		ld_food_name = reader.ReadList<Language_Data>("food_name");
		ld_npc_food_boobs = reader.ReadList<Language_Data>("npc_food_boobs");
		ld_npc_food_enter = reader.ReadList<Language_Data>("npc_food_enter");
		ld_npc_food_dungeon = reader.ReadList<Language_Data>("npc_food_dungeon");
		ld_npc_food_upgrade = reader.ReadList<Language_Data>("npc_food_upgrade");

		ld_stage_point_stat_name = reader.ReadList<Language_Data>("stage_point_stat_name");
		ld_stage_point_stat_info = reader.ReadList<Language_Data>("stage_point_stat_info");

		ld_helper_melee_name = reader.ReadList<Language_Data>("helper_melee_name");
		ld_helper_range_name = reader.ReadList<Language_Data>("helper_range_name");
		ld_helper_melee_class = reader.ReadList<Language_Data>("helper_melee_class");
		ld_helper_range_class = reader.ReadList<Language_Data>("helper_range_class");

		ld_helper_melee_skill_name = reader.ReadList<Language_Data>("helper_melee_skill_name");
		ld_helper_range_skill_name = reader.ReadList<Language_Data>("helper_range_skill_name");
		ld_helper_melee_skill_info = reader.ReadList<Language_Data>("helper_melee_skill_info");
		ld_helper_range_skill_info = reader.ReadList<Language_Data>("helper_range_skill_info");

		ld_helper_melee_passive_name = reader.ReadList<Language_Data>("helper_melee_passive_name");
		ld_helper_range_passive_name = reader.ReadList<Language_Data>("helper_range_passive_name");
		ld_helper_melee_passive_info = reader.ReadList<Language_Data>("helper_melee_passive_info");
		ld_helper_range_passive_info = reader.ReadList<Language_Data>("helper_range_passive_info");

		ld_helper_melee_perk_1_name = reader.ReadList<Language_Data>("helper_melee_perk_1_name");
		ld_helper_range_perk_1_name = reader.ReadList<Language_Data>("helper_range_perk_1_name");
		ld_helper_melee_perk_1_info = reader.ReadList<Language_Data>("helper_melee_perk_1_info");
		ld_helper_range_perk_1_info = reader.ReadList<Language_Data>("helper_range_perk_1_info");

		ld_helper_melee_perk_2_name = reader.ReadList<Language_Data>("helper_melee_perk_2_name");
		ld_helper_range_perk_2_name = reader.ReadList<Language_Data>("helper_range_perk_2_name");
		ld_helper_melee_perk_2_info = reader.ReadList<Language_Data>("helper_melee_perk_2_info");
		ld_helper_range_perk_2_info = reader.ReadList<Language_Data>("helper_range_perk_2_info");

		ld_contract = reader.ReadList<Language_Data>("contract");
		ld_contract_list = reader.ReadList<Language_Data>("contract_list");
		ld_helper = reader.ReadList<Language_Data>("helper");
		ld_perk_quest = reader.ReadList<Language_Data>("perk_quest");
		for (int _i = 0; _i < 7; ++_i)
		{
			ld_perk_name.Add(new List<Language_Data>());
			ld_perk_info.Add(new List<Language_Data>());
			if (_i > 0)
			{
				ld_perk_name[_i] = reader.ReadList<Language_Data>(string.Format("perk_{0}_name", _i));
				ld_perk_info[_i] = reader.ReadList<Language_Data>(string.Format("perk_{0}_info", _i));
			}
		}
		ld_epicSwordName = reader.ReadList<Language_Data>("epicsword_name");
		ld_epicSwordStory = reader.ReadList<Language_Data>("epicsword_desc");
		ld_patch_note = reader.ReadList<Language_Data>("patch_note");
		ld_epicSwordPerkDesc = reader.ReadList<Language_Data>("epicsword_perk_desc");
		ld_epicSwordPerkName = reader.ReadList<Language_Data>("epicsword_perk_name");
		ld_epicSword = reader.ReadList<Language_Data>("epicsword");
		ld_epicSwordNpc = reader.ReadList<Language_Data>("epicsword_npc");
	}

	public void LoadFromExcel_Language_Perk(string filePath)
	{
		ExcelReader reader = new ExcelReader(filePath);

		for (int _i = 0; _i < 6; ++_i)
		{
			ld_perk_name.Add(new List<Language_Data>());
			ld_perk_info.Add(new List<Language_Data>());
			if (_i > 0)
			{
				ld_perk_name[_i] = reader.ReadList<Language_Data>(string.Format("perk_{0}_name", _i));
				ld_perk_info[_i] = reader.ReadList<Language_Data>(string.Format("perk_{0}_info", _i));
			}
		}
	}

	public void LoadFromExcel_epic_sword(string filePath)
	{
		ExcelReader reader = new ExcelReader(filePath);
		data_epic_sword_lv_atk = reader.ReadList<SwordLevelAtk>("SwordLevelAtk");
		data_epic_sword_upgrade_atk = reader.ReadList<SwordUpgradeFieldAtk>("SwordUpgradeFieldAtk");
		data_epic_sword_info = reader.ReadList<EpicSwordInfo>("SwordInfo");

		data_req_level = reader.ReadList<SwordLevelRequirement>("SwordLevelRequirement");
		data_req_upg = reader.ReadList<SwordUpgradeRequirement>("SwordUpgradeRequirement");
		data_req_mastery = reader.ReadList<SwordMasteryRequirement>("SwordMasteryRequirement");
		data_req_evol = reader.ReadList<SwordEvolRequirement>("SwordEvolRequirement");
		data_sword_perk_info = reader.ReadList<SwordPerkInfo>("SwordPerkInfo");
	}

	public void LoadFromExcel_TowerDungeon(string filePath)
	{
		ExcelReader reader = new ExcelReader(filePath);
		data_TowerDungeonReward = reader.ReadList<DataTowerDungeonReward>("towerDungeonReward");
	}
	#endregion

	#region path of document file
	public string pathForDocumentsFile(string filename)
	{
#if UNITY_EDITOR
		return Path.Combine(Path.Combine(Application.streamingAssetsPath, "Documents"), filename);
#else
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			
			path = Application.streamingAssetsPath;
			
			return Path.Combine(Path.Combine(path, "Documents"), filename);
			
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			string retPath = string.Empty;
			string _excel_path = Path.Combine(Application.streamingAssetsPath, filename);
			WWW reader = new WWW(_excel_path);
			while (!reader.isDone)
			{ }
			
			string _write_path = Application.persistentDataPath + "/" + filename;
			System.IO.File.WriteAllBytes(_write_path, reader.bytes);
			retPath = _write_path;
			
			return retPath;
		}
		else
		{
			string path = Application.dataPath;
			path = Application.dataPath + "/StreamingAssets/";
			
			return Path.Combine(path, filename);
			
		}
#endif
	}

	public string pathForDocumentsFile_Dialog(string filename)
	{
#if UNITY_EDITOR
		string _dialog_name = "Dialog_" + current_language + ".xlsx";
		return Path.Combine(Path.Combine(Application.streamingAssetsPath, "Documents"), _dialog_name);
#else
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			string _dialog_name = "Dialog_" + current_language + ".xlsx";
			string _excel_path = Path.Combine(Application.streamingAssetsPath, _dialog_name);

			return _excel_path;

		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			string retPath = string.Empty;
			string _dialog_name = "Dialog_" + current_language + ".xlsx";
			string _excel_path = Path.Combine(Application.streamingAssetsPath, _dialog_name);
			WWW reader = new WWW(_excel_path);
			while (!reader.isDone)
			{ }
			
			string _write_path = Application.persistentDataPath + "/Dialog_" + current_language + ".xlsx";
			System.IO.File.WriteAllBytes(_write_path, reader.bytes);
			retPath = _write_path;
			
			return retPath;
		}
		else
		{
			string path = Application.dataPath;
			path = Application.dataPath + "/StreamingAssets/";
			
			return Path.Combine(path, filename);
			
		}
#endif
	}

	public string pathForDocumentsFile_Language(string filename)
	{
#if UNITY_EDITOR
		return Path.Combine(Path.Combine(Application.streamingAssetsPath, "Documents"), filename);
#else
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			string _excel_path = Path.Combine(Application.streamingAssetsPath, "Language.xlsx");
			
			return _excel_path;
			
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			string retPath = string.Empty;
			string _excel_path = Path.Combine(Application.streamingAssetsPath, "Language.xlsx");
			WWW reader = new WWW(_excel_path);
			while (!reader.isDone)
			{ }

			string _write_path = Application.persistentDataPath + "/Language.xlsx";
			System.IO.File.WriteAllBytes(_write_path, reader.bytes);
			retPath = _write_path;
			
			return retPath;
		}
		else
		{
			string path = Application.dataPath;
			path = Application.dataPath + "/StreamingAssets/";
			
			return Path.Combine(path, filename);
			
		}
#endif
	}
	#endregion
}
