/*
 * Moves the player's progress between the device and a cloud save slot as one PlayerData record
 * serialized with JsonUtility. Saving is debounced: SaveData restarts a waiter coroutine, which
 * calls DoSaveData after two frames and half a real second. DoSaveData checks the network and
 * login, shows the save icon, builds the record in GetCurrentPlayerData from live GameManager
 * objects and PlayerPrefs, then uploads it through PlayCloudDataManager. Loading runs the other
 * way: LoadData requests the cloud record, and OnLoadComplete writes its fields into PlayerPrefs
 * and a few live fields, gated by the record's version, then reloads the main scene. Check_Save
 * reads the cloud record only to keep its save number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudButton : MonoBehaviour 
{
	/// <summary>
	/// Random save number stamped into the most recent record built by GetCurrentPlayerData, or
	/// whatever Set_Save_Number_Local last stored; it starts at 0.
	/// </summary>
	private int save_number_local;
	/// <summary>
	/// Save number taken from the cloud record by the last completed Check_Save read; it stays 0
	/// until one finishes.
	/// </summary>
	private int save_number_cloud = 0;

	/// <summary>
	/// DoSaveData turns this on when an upload starts. Cor_SaveIcon_Timer turns it off after its
	/// wait, and OnCheckComplete turns it off when a Check_Save read returns.
	/// </summary>
	public GameObject obj_save_icon;

	public GameObject obj_load_window;
	/// <summary>
	/// Tells which cloud read was started last: LoadData sets it true before the full restore, and
	/// Check_Save sets it false before the save-number read.
	/// </summary>
	public bool id_data_load = false;

	// 저장 타이머
	public Coroutine SaveWaiter;

	/// <summary>
	/// Holds the single icon-hiding coroutine currently running. It is kept as an IEnumerator so
	/// DoSaveData and OnCheckComplete can stop that exact instance before starting another or
	/// hiding the icon early.
	/// </summary>
	private IEnumerator Cor_Current_SaveIcon_Timer;

	// Load Data
	public void LoadData()
	{
		// The cloud is asked only when the device reports some network. On NotReachable the user
		// gets the internet-check message, and no flag or saved value changes. Reachability means
		// a network exists, not that the cloud request will succeed.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// Set before the request so the flag is already true by the time the callback runs.
			id_data_load = true;

			// OnLoadComplete is passed as the callback; all restore work happens there once the
			// JSON string arrives.
			PlayCloudDataManager.Instance.LoadFromCloud(OnLoadComplete);
		}
		else
		{
			Manager.Messaging(GameManager.instance.lm.internet_check);
		}
	}

	// 로드 완료 시 실행
	void OnLoadComplete(string dataToLoad)
	{
		// 클라우드에서 다운로드 받은 제이슨 파일을 역직렬화하여 오브젝트로 변환
		Debug.Log("Download Cloud Data As json... : =====" + dataToLoad);

		GameManager gm = GameManager.instance;

		// Fallback that requests the main scene after 12 seconds of scaled time. It is started
		// before any parsing, so it is already scheduled if a later step throws. The method's last
		// line also loads the main scene directly.
		StartCoroutine(Cor_Timer());

		// Cleared before ruby is overwritten below; GetCurrentPlayerData clears it the same way
		// before reading ruby.
		gm.ruby_check = false;

		// JsonUtility sets only the fields that appear in the JSON, and any others keep the
		// defaults PlayerData gives them. That is why the blocks further down check temp.version
		// before they use fields that older builds did not write.
		PlayerData temp = JsonUtility.FromJson<PlayerData>(dataToLoad);

		// 다운로드 받은 제이슨 파일에서 데이터를 추출하여 정보 업데이트
		gm.dev_mgr.txt_debug.text += "\n Load Start";
		// soul and rp travel as decimal strings because they are BigInteger values. Each string is
		// parsed into the live field and also stored as a string under its PlayerPrefs key, so
		// amounts beyond int range survive the round trip.
		GameManager.instance.soul = new Keiwando.BigInteger.BigInteger(temp.soul);
		PlayerPrefs.SetString("soul", temp.soul);
		GameManager.instance.rm.rp = new Keiwando.BigInteger.BigInteger(temp.rp);
		PlayerPrefs.SetString("rp", temp.rp);
		// ruby goes straight into the live GameManager field and is not written to PlayerPrefs
		// here.
		gm.ruby = temp.ruby;

		// Stage progress, spawn loop and kill count are written to PlayerPrefs only. Unlike soul,
		// rp and ruby above, no live field is set for them here.
		PlayerPrefs.SetInt("monster_lv", temp.stage);
		PlayerPrefs.SetInt("highest_lv", temp.highest_stage);

		PlayerPrefs.SetInt("spawn_loop", temp.spawn_loop);
		PlayerPrefs.SetInt("kill_count", temp.kill_count);

		gm.dev_mgr.txt_debug.text += "\n Spawn Manager Load Complete";

		// Written only when positive, so a record carrying 0 leaves any local boss_failed value in
		// place instead of clearing it.
		if (temp.boss_failed > 0)
		{
			PlayerPrefs.SetInt("boss_failed", temp.boss_failed);
		}

		// Tutorial flags only ever get added here. A positive value writes 1, but no key is
		// deleted, so a tutorial finished on this device stays finished even when the record holds
		// 0. GetCurrentPlayerData mirrors this by turning any present key into 1.
		if (temp.rebirth_tutorial > 0)
		{
			PlayerPrefs.SetInt("rebirth_tutorial", 1);
		}

		gm.dev_mgr.txt_debug.text += "\n 몬스터 데이터 로드 완료";

		// Written even when 0. On save the field is filled only if the key exists, so an absent
		// key comes back as 0 and is stored as 0.
		PlayerPrefs.SetInt("rebirth_count", temp.rebirth_count);
		if (temp.sword_stat_tutorial > 0)
		{
			PlayerPrefs.SetInt("sword_stat_tutorial", 1);
		}
		if (temp.magic_stone_tutorial > 0)
		{
			PlayerPrefs.SetInt("magic_stone_tutorial", 1);
		}

		gm.dev_mgr.txt_debug.text += "\n 환생 매니저 로드 완료";

		// total_touch is kept as a string on both sides: GetCurrentPlayerData saves
		// info.total_touch through ToString, and here it is stored with SetString. The other
		// totals are plain ints.
		PlayerPrefs.SetString("total_touch", temp.total_touch);
		PlayerPrefs.SetInt("total_mob_kill", temp.total_mob_kill);
		PlayerPrefs.SetInt("total_boss_kill", temp.total_boss_kill);
		PlayerPrefs.SetInt("total_skill", temp.total_skill);
		PlayerPrefs.SetInt("total_cash", temp.total_cash);
		PlayerPrefs.SetInt("total_ad_view", temp.total_ad_view);
		PlayerPrefs.SetInt("total_quest_clear", temp.total_quest_clear);
		PlayerPrefs.SetInt("total_mail", temp.total_mail);

		gm.dev_mgr.txt_debug.text += "\n Info Manager 로드 완료";

		// The key strings come from each stat object's savename, so each record field lands under
		// whatever key that stat object carries in this build.
		PlayerPrefs.SetInt(gm.st_swordsmanship.savename, temp.stat_swordsmanship);
		PlayerPrefs.SetInt(gm.st_tapsoul.savename, temp.stat_tapsoul);
		PlayerPrefs.SetInt(gm.st_crit_chance.savename, temp.stat_crit_chance);
		PlayerPrefs.SetInt(gm.st_crit_mult.savename, temp.stat_crit_mult);
		PlayerPrefs.SetInt(gm.st_atk_mult.savename, temp.stat_atk_mult);
		PlayerPrefs.SetInt(gm.st_drop_soul.savename, temp.stat_dropsoul);
		PlayerPrefs.SetInt(gm.st_rp_mult.savename, temp.stat_rp_mult);
		PlayerPrefs.SetInt(gm.st_atk_speed.savename, temp.stat_atk_speed);
		PlayerPrefs.SetInt(gm.st_mob_skip.savename, temp.stat_mob_skip);
		PlayerPrefs.SetInt(gm.st_autosoul.savename, temp.stat_auto_soul);
		PlayerPrefs.SetInt(gm.st_atkmult.savename, temp.stat_atkmult);

		gm.dev_mgr.txt_debug.text += "\n Stat 로드 완료";

		// The ego sword level goes under swm's key name, while the skin choice and skin type use
		// fixed key strings.
		PlayerPrefs.SetInt(gm.swm.ego_sword_lv_savename, temp.sword_lv);
		PlayerPrefs.SetInt("current_sword_skin", temp.current_sword_skin);
		PlayerPrefs.SetInt("current_sword_skin_type", temp.current_sword_skin_type);
		// The loop length comes from this build's skin list, capped by the record's length. A record
		// with fewer entries than gm.skm.rift_skin leaves the remaining skin keys as they were.
		for (int i = 0; i < gm.skm.rift_skin.Length && i < temp.rift_skin_have.Length; i++)
		{
			PlayerPrefs.SetInt("rift_sword_skin_" + i, temp.rift_skin_have[i]);
		}

		gm.dev_mgr.txt_debug.text += "\n Sword data 로드 완료";

		// ms goes into the live field. The relic loop below runs over the local relic count and
		// reads temp.relic_grade and temp.relic_type at each index, so those arrays need at least
		// gm.rm.relic.Length entries. GetCurrentPlayerData sizes both arrays to that count.
		gm.rm.ms = temp.ms;
		PlayerPrefs.SetInt("slot_count", temp.slot_count);
		for (int i = 0; i < gm.rm.relic.Length; i++)
		{
			PlayerPrefs.SetInt("relic_grade_" + i, temp.relic_grade[i]);
			PlayerPrefs.SetInt("relic_type_" + i, temp.relic_type[i]);
		}

		gm.dev_mgr.txt_debug.text += "\n 마석 data 로드 완료";

		// The push_attack flag only gets added, never removed, by a load. guntlet_state, which is
		// saved alongside it, is restored in the 0.47 block.
		if (temp.push_attack > 0)
		{
			PlayerPrefs.SetInt("push_attack", 1);
		}

		// Potion counts go into the live ea fields of the buff objects rather than into
		// PlayerPrefs.
		gm.buff_pwup.ea = temp.potion_powerup;
		gm.buff_tm100.ea = temp.potion_timeup;

		// Purchase flags only get added: true writes 1 under the pack's savename, and false leaves
		// an existing key alone. On save, the mere presence of the key marks the pack as bought.
		if (temp.is_newbie_pack_buy)
		{
			PlayerPrefs.SetInt(gm.cash_mgr.newbie_pack_savename, 1);
		}

		if (temp.is_vet_pack_buy)
		{
			PlayerPrefs.SetInt(gm.cash_mgr.vet_pack_savename, 1);
		}

		gm.dev_mgr.txt_debug.text += "\n Cash data 로드 완료";

		// Each artifact's unlock flag follows the same add-only rule under its lockname. The level
		// lines below write the saved level every time, even when it is 0.
		if (temp.arti_slavepower_open)
		{
			PlayerPrefs.SetInt(gm.arti_slavepower.lockname, 1);
		}
		if (temp.arti_swordsmanship_open)
		{
			PlayerPrefs.SetInt(gm.arti_swordsmanship.lockname, 1);
		}
		if (temp.arti_atkmult_open)
		{
			PlayerPrefs.SetInt(gm.arti_atkmult.lockname, 1);
		}
		if (temp.arti_understagepowerup_open)
		{
			PlayerPrefs.SetInt(gm.arti_understagepowerup.lockname, 1);
		}
		if (temp.arti_debuff_open)
		{
			PlayerPrefs.SetInt(gm.arti_debuff.lockname, 1);
		}
		PlayerPrefs.SetInt(gm.arti_slavepower.savename, temp.arti_slavepower_lv);
		PlayerPrefs.SetInt(gm.arti_swordsmanship.savename, temp.arti_swordsmanship_lv);
		PlayerPrefs.SetInt(gm.arti_atkmult.savename, temp.arti_atkmult_lv);
		PlayerPrefs.SetInt(gm.arti_understagepowerup.savename, temp.arti_understagepowerup_lv);
		PlayerPrefs.SetInt(gm.arti_debuff.savename, temp.arti_debuff_lv);

		gm.dev_mgr.txt_debug.text += "\n Artifact data 로드 완료";

		// Rift progress and tickets are written under the key names that rift_mgr exposes.
		PlayerPrefs.SetInt(gm.rift_mgr.highest_rift_stage_savename, temp.highest_rift_stage);
		PlayerPrefs.SetInt(gm.rift_mgr.rfp_savename, temp.rfp);
		PlayerPrefs.SetInt(gm.rift_mgr.rift_ticket_savename, temp.rift_ticket);
		PlayerPrefs.SetInt(gm.rift_mgr.rift_ticket_lv_savename, temp.rift_ticket_lv);

		gm.dev_mgr.txt_debug.text += "\n Rift data 로드 완료";

		// The id string is copied as stored. The debug line after it shows the loaded value.
		PlayerPrefs.SetString("id", temp.id);

		gm.dev_mgr.txt_debug.text += "\n id data 로드 완료: " + temp.id;

		// The helmet and costume loops run over the record's own array lengths and write keys made
		// of skin_savename plus the index. A record with fewer entries than this build leaves the
		// higher-numbered local keys as they were.
		for (int i = 0; i < temp.skin_helmet_have.Length; i++)
		{
			PlayerPrefs.SetInt(gm.skin_helmet.skin_savename + i, temp.skin_helmet_have[i]);
		}
		PlayerPrefs.SetInt(gm.skin_helmet.current_skin_savename, temp.current_helmet);

		for (int i = 0; i < temp.skin_costume_have.Length; i++)
		{
			PlayerPrefs.SetInt(gm.skin_costume.skin_savename + i, temp.skin_costume_have[i]);
		}
		PlayerPrefs.SetInt(gm.skin_costume.current_skin_savename, temp.current_costume);

		gm.dev_mgr.txt_debug.text += "\n Skin data 로드 완료";

		// The attack-speed potion count goes live, as the other two potion counts did above. The
		// rp dungeon values go to PlayerPrefs.
		gm.buff_atkspeed.ea = temp.potion_atk_speed;
		PlayerPrefs.SetInt(gm.rp_dun_mgr.highest_rp_dun_savename, temp.highest_rp_dun_stage);
		PlayerPrefs.SetInt(gm.rp_dun_mgr.rp_ticket_savename, temp.rp_dun_ticket);
		PlayerPrefs.SetInt(gm.rp_dun_mgr.rp_ticket_lv_savename, temp.rp_dun_ticket_lv);

		gm.dev_mgr.txt_debug.text += "\n Rp Dungeon data 로드 완료";

		// Both buff on-states are forced off, and game speed is reset whatever the record held:
		// time_mult returns to 1 and Time.timeScale to 1. Because Cor_Timer waits in scaled time,
		// this also makes its 12-second fallback run at normal speed.
		PlayerPrefs.SetInt(gm.buff_tm100.on_state_savename, 0);
		PlayerPrefs.SetInt(gm.buff_atkspeed.on_state_savename, 0);
		gm.time_mult = 1.0f;
		Time.timeScale = 1.0f;

		// Each block from here on runs when temp.version reaches its threshold, and the thresholds
		// only rise, so a record runs every block up to its own version. Example: a 0.25 record
		// runs the 0.18, 0.19, 0.20, 0.22, 0.23, 0.24 and 0.25 blocks and skips 0.26 onward. A
		// record with no version field reads as 0 and runs none of them.
		if (temp.version >= 0.18f)
		{
			PlayerPrefs.SetInt(gm.ri.savename_slot_lv, temp.relic_inventory_slot_lv);

			// This runs over the local inventory count and reads the three record arrays at each
			// index. GetCurrentPlayerData sizes all three to gm.ri.relic.Length.
			for (int i = 0; i < gm.ri.relic.Length; i++)
			{
				PlayerPrefs.SetInt(gm.ri.savename_grade + i, temp.relic_inventory_grade[i]);
				PlayerPrefs.SetInt(gm.ri.savename_type + i, temp.relic_inventory_type[i]);
				PlayerPrefs.SetInt(gm.ri.savename_lv + i, temp.relic_inventory_lv[i]);
			}

			// The back-skin loop is bounded by the record's array alone, like the helmet and
			// costume loops above.
			for (int i = 0; i < temp.skin_back_have.Length; i++)
			{
				PlayerPrefs.SetInt(gm.skin_back.skin_savename + i, temp.skin_back_have[i]);
			}
			PlayerPrefs.SetInt(gm.skin_back.current_skin_savename, temp.current_back);

			// These two totals are restored only from 0.18 records, although GetCurrentPlayerData
			// writes them into every record.
			PlayerPrefs.SetInt("total_stage", temp.total_stage);
			PlayerPrefs.SetInt("total_rubyfly", temp.total_rubyfly);

			gm.dev_mgr.txt_debug.text += "\n 0.18버전 불러오기 완료";
		}

		if (temp.version >= 0.19f)
		{
			// Three more artifacts follow the add-only unlock rule, with their levels written
			// every time.
			if (temp.arti_atkmult_2_open)
			{
				PlayerPrefs.SetInt(gm.arti_atkmult_2.lockname, 1);
			}
			PlayerPrefs.SetInt(gm.arti_atkmult_2.savename, temp.arti_atkmult_2_lv);

			if (temp.arti_soulmult_open)
			{
				PlayerPrefs.SetInt(gm.arti_soulmult.lockname, 1);
			}
			PlayerPrefs.SetInt(gm.arti_soulmult.savename, temp.arti_soulmult_lv);

			if (temp.arti_bosstime_open)
			{
				PlayerPrefs.SetInt(gm.arti_bosstime.lockname, 1);
			}
			PlayerPrefs.SetInt(gm.arti_bosstime.savename, temp.arti_bosstime_lv);

			PlayerPrefs.SetInt(gm.st_atk_3.savename, temp.stat_atk_3);

			// The current skill index is stored as is, with no range check against the local skill
			// list.
			PlayerPrefs.SetInt(gm.skill_mgr.current_skill_savename, temp.current_skill);

			PlayerPrefs.SetInt("total_potion", temp.total_potion);

			// first_start is saved as HasKey, so true here writes 1, and a false record leaves an
			// existing key in place.
			if (temp.first_start)
			{
				PlayerPrefs.SetInt("first_start", 1);
			}
			gm.dev_mgr.txt_debug.text += "\n 0.19버전 불러오기 완료";
		}

		if (temp.version >= 0.20f)
		{
			// Option toggles are copied as raw ints under om's key names. GetCurrentPlayerData
			// reads the same keys back, so the values round-trip unchanged.
			PlayerPrefs.SetInt(gm.om.dmg_info_savename, temp.opti_dmg_info);
			PlayerPrefs.SetInt(gm.om.camera_shake_savename, temp.opti_camera_shake);
			PlayerPrefs.SetInt(gm.om.crit_bubble_savename, temp.opti_crit_bubble);
			gm.dev_mgr.txt_debug.text += "\n 0.20버전 불러오기 완료";
		}

		if (temp.version >= 0.22f)
		{
			// Two more add-only artifact unlocks, then the buff skill's open flag under the same
			// rule.
			if (temp.arti_rpmult_open)
			{
				PlayerPrefs.SetInt(gm.arti_rpmult.lockname, 1);
			}
			PlayerPrefs.SetInt(gm.arti_rpmult.savename, temp.arti_rpmult_lv);

			if (temp.arti_rpatk_open)
			{
				PlayerPrefs.SetInt(gm.arti_rpatk.lockname, 1);
			}
			PlayerPrefs.SetInt(gm.arti_rpatk.savename, temp.arti_rpatk_lv);

			if (temp.buff_skill_open)
			{
				PlayerPrefs.SetInt(gm.buff_skill_mgr.buff_skill_open_savename, 1);
			}
			PlayerPrefs.SetInt(gm.buff_skill_mgr.current_skill_savename, temp.current_buff_skill);
			// The cooldown is stored as a float. GetCurrentPlayerData takes it from the live
			// buff_skill_mgr.cooltime_current, and the debug line shows what was restored.
			PlayerPrefs.SetFloat(gm.buff_skill_mgr.cool_time_savename, temp.buff_skill_cooltime);
			gm.dev_mgr.txt_debug.text += "\n 버프쿨타임load: " + temp.buff_skill_cooltime;
			gm.dev_mgr.txt_debug.text += "\n 0.22버전 불러오기 완료";
		}

		if (temp.version >= 0.23f)
		{
			// pr_lv walks the record's entries and skips any index past the local playreward
			// count. A longer record is trimmed, and a shorter one leaves the remaining local keys
			// untouched. Example: 6 saved levels against 4 local rewards writes indices 0 to 3.
			for (int i = 0; i < temp.pr_lv.Length; i++)
			{
				if (i < gm.pr_mgr.playreward.Length)
				{
					PlayerPrefs.SetInt(gm.pr_mgr.playreward[i].lv_savename, temp.pr_lv[i]);
				}
			}
			PlayerPrefs.SetInt(gm.om.btn_reflect_savename, temp.opti_btn_reflect);
			PlayerPrefs.SetInt(gm.om.sound_savename, temp.sound_state);
			gm.dev_mgr.txt_debug.text += "\n 0.23버전 불러오기 완료";
		}

		if (temp.version >= 0.24f)
		{
			PlayerPrefs.SetInt(gm.jm.lv_savename, temp.job_lv);
			PlayerPrefs.SetInt(gm.jm.jp_savename, temp.job_jp);
			// job_exp travels as a string, written by GetCurrentPlayerData from jm.exp.ToString(),
			// and is stored here with SetString.
			PlayerPrefs.SetString(gm.jm.exp_savename, temp.job_exp);
			PlayerPrefs.SetInt(gm.jm.total_jp_savename, temp.job_total_jp);

			// The three job-kind loops run over the record's lengths and write keys made of
			// item_savename plus the index. GetCurrentPlayerData sizes each array to the matching
			// item count.
			for (int i = 0; i < temp.jobkind_str_lv.Length; i++)
			{
				PlayerPrefs.SetInt(gm.jobkind_str.item_savename + i, temp.jobkind_str_lv[i]);
			}
			for (int i = 0; i < temp.jobkind_dex_lv.Length; i++)
			{
				PlayerPrefs.SetInt(gm.jobkind_dex.item_savename + i, temp.jobkind_dex_lv[i]);
			}
			for (int i = 0; i < temp.jobkind_wis_lv.Length; i++)
			{
				PlayerPrefs.SetInt(gm.jobkind_wis.item_savename + i, temp.jobkind_wis_lv[i]);
			}
			PlayerPrefs.SetInt(gm.om.language_savename, temp.language);

			PlayerPrefs.SetInt(gm.st_soulatk_mult.savename, temp.stat_soulatk_mult);

			gm.dev_mgr.txt_debug.text += "\n 0.24버전 불러오기 완료";
		}

		if (temp.version >= 0.25f)
		{
			PlayerPrefs.SetInt(gm.bhm.highest_lv_savename, temp.bounty_highest_lv);
			PlayerPrefs.SetInt(gm.bhm.ticket_savename, temp.bounty_ticket_ea);
			PlayerPrefs.SetInt(gm.bhm.ticket_lv_savename, temp.bounty_ticket_lv);
			// bp is kept as a string on both sides, read back through GetString under the same
			// key.
			PlayerPrefs.SetString(gm.bhm.bp_savename, temp.bp);
			// Both bounty loops walk the record's entries and skip indices beyond the local
			// arrays, the same trimming rule as pr_lv above.
			for (int i = 0; i < temp.bounty_mob_hp.Length; i++)
			{
				if (i < gm.bhm.bounty.Length)
				{
					PlayerPrefs.SetString(gm.bhm.bounty[i].mob_hp_savename, temp.bounty_mob_hp[i]);
				}
			}
			for (int i = 0; i < temp.bounty_badge_lv.Length; i++)
			{
				if (i < gm.bhm.store.badge.Length)
				{
					PlayerPrefs.SetInt(gm.bhm.store.badge_lv_savename + i, temp.bounty_badge_lv[i]);
				}
			}

			// The daily check count goes under daily_check's key. Its timer and last reward date
			// follow in the 0.27 and 0.28 blocks.
			PlayerPrefs.SetInt(gm.daily_check.daily_check_savename, temp.daily_check_count);

			gm.dev_mgr.txt_debug.text += "\n 0.25버전 불러오기 완료";
		}

		if (temp.version >= 0.26f)
		{

			gm.dev_mgr.txt_debug.text += "\n 0.26버전 불러오기 완료";
		}

		if (temp.version >= 0.27f)
		{
			// The daily timer is a float taken from the live daily_time on save and restored here
			// with SetFloat.
			PlayerPrefs.SetFloat(gm.daily_check.daily_timer_savename, temp.daily_check_timer);
		}

		if (temp.version >= 0.28f)
		{
			// The last reward date is copied as the stored string, without parsing.
			PlayerPrefs.SetString(gm.daily_check.last_reward_date_savename, temp.last_daily_reward_time);
		}

		if (temp.version >= 0.29f)
		{
			// The stage-skip and third attack-multiplier artifacts follow the add-only unlock
			// rule, with levels written every time.
			if (temp.arti_stage_skip_open)
			{
				PlayerPrefs.SetInt(gm.arti_stage_skip.lockname, 1);
			}
			PlayerPrefs.SetInt(gm.arti_stage_skip.savename, temp.arti_stage_skip_lv);

			if (temp.arti_atkmult_3_open)
			{
				PlayerPrefs.SetInt(gm.arti_atkmult_3.lockname, 1);
			}
			PlayerPrefs.SetInt(gm.arti_atkmult_3.savename, temp.arti_atkmult_3_lv);

			PlayerPrefs.SetInt(gm.st_atk_4.savename, temp.stat_atk_4);
		}

		if (temp.version >= 0.30f)
		{
			// This loops over the local quest_ea and uses the same index into the three savename
			// arrays and the three record arrays. GetCurrentPlayerData allocates those record
			// arrays with 3 entries, so quest_ea is expected to be at most 3.
			for (int i = 0; i < gm.daily_quest.quest_ea; i++)
			{
				PlayerPrefs.SetInt(gm.daily_quest.quest_type_savename[i], temp.daily_quest_type[i]);
				PlayerPrefs.SetInt(gm.daily_quest.quest_clear_savename[i], temp.daily_quest_clear[i]);
				PlayerPrefs.SetInt(gm.daily_quest.quest_count_savename[i], temp.daily_quest_count[i]);
			}
		}

		if (temp.version >= 0.32f)
		{
			// This walks the record's upgrade levels and indexes the local skin_upgrade array at
			// the same position, so the record should hold no more entries than this build has.
			for (int i = 0; i < temp.skin_upgrade_lv.Length; i++)
			{
				PlayerPrefs.SetInt(gm.skinUpgrade_mgr.skin_upgrade[i].lv_savename, temp.skin_upgrade_lv[i]);
			}
		}

		if (temp.version >= 0.34f)
		{
			// The extra soul-drop and attack stats go under their own savename keys, like the base
			// stats restored above.
			PlayerPrefs.SetInt(gm.st_drop_soul_2.savename, temp.stat_dropsoul_2);
			PlayerPrefs.SetInt(gm.st_drop_soul_3.savename, temp.stat_dropsoul_3);
			PlayerPrefs.SetInt(gm.st_drop_soul_4.savename, temp.stat_dropsoul_4);
			PlayerPrefs.SetInt(gm.st_drop_soul_5.savename, temp.stat_dropsoul_5);
			PlayerPrefs.SetInt(gm.st_drop_soul_6.savename, temp.stat_dropsoul_6);
			PlayerPrefs.SetInt(gm.st_atk_5.savename, temp.stat_atk_5);
			PlayerPrefs.SetInt(gm.st_atk_6.savename, temp.stat_atk_6);
		}

		if (temp.version >= 0.36f)
		{
			// The mail ad timer is a float saved from the live mail_mgr.ad_timer.
			PlayerPrefs.SetFloat(gm.mail_mgr.ad_timer_savename, temp.mail_ad_timer);
		}

		if (temp.version >= 0.38f)
		{
			// The highest swordsmanship level uses its own key, separate from the current level
			// restored with the other stats.
			PlayerPrefs.SetInt(gm.st_swordsmanship.highest_lv_savename, temp.highest_swordsmanship_lv);
			PlayerPrefs.SetInt(gm.bhm.refill_savename, temp.bounty_ticket_refill_count);
		}

		if (temp.version >= 0.39f)
		{
			PlayerPrefs.SetInt(gm.shop_mgr.rp_ticket_buy_count_savename, temp.rp_ticket_buy_count);

			// Relic levels run over the local relic count and read temp.relic_lv at the same
			// index. GetCurrentPlayerData sizes relic_lv to that count.
			for (int i = 0; i < gm.rm.relic.Length; i++)
			{
				PlayerPrefs.SetInt(gm.rm.lv_savename + i, temp.relic_lv[i]);
			}
		}

		if (temp.version >= 0.4f)
		{
			// Ultimate stone and the jd ticket, refill and pickaxe values are copied as ints under
			// the key names the objects expose.
			PlayerPrefs.SetInt(gm.ultimate_stone_savename, temp.ultimate_stone);
			PlayerPrefs.SetInt(gm.jd.jd_ticket_savename, temp.jd_ticket);
			PlayerPrefs.SetInt(gm.jd.jd_ticket_max_savename, temp.jd_ticket_max);
			PlayerPrefs.SetInt(gm.jd.refill_count_savename, temp.jd_ticket_refill_count);
			PlayerPrefs.SetInt(gm.jd.jd_ticket_lv_savename, temp.jd_ticket_lv);
			PlayerPrefs.SetInt(gm.jd.pickaxe_lv_savename, temp.jd_pickaxe_lv);
		}

		if (temp.version >= 0.41f)
		{
			PlayerPrefs.SetInt(gm.dr.daily_reward_count_savename, temp.daily_reward_count);
		}

		if (temp.version >= 0.44f)
		{
			// A saved current-pet index at or beyond the local pet count falls back to 0. Example:
			// with 4 local pets, a stored 4 or 7 becomes 0, while 3 is kept.
			if (temp.currnt_pet >= gm.pm.pet.Length)
            {
				PlayerPrefs.SetInt(gm.pm.currnt_pet_savename, 0);
			}
            else
            {
				PlayerPrefs.SetInt(gm.pm.currnt_pet_savename, temp.currnt_pet);
			}
			
			// The level loop runs over the smaller of the two lengths. Example: 7 saved levels
			// against 5 local pets writes indices 0 to 4, while 3 saved levels writes 0 to 2 and
			// leaves pets 3 and 4 with their current keys.
			int arraySize = gm.pm.pet.Length;
			if (temp.pet_lv.Length > arraySize)
            {
				for (int i = 0; i < arraySize; i++)
				{
					PlayerPrefs.SetInt(gm.pm.pet[i].lv_savename, temp.pet_lv[i]);
				}
			}
            else
            {
				for (int i = 0; i < temp.pet_lv.Length; i++)
                {
				PlayerPrefs.SetInt(gm.pm.pet[i].lv_savename, temp.pet_lv[i]);
				}

			}
			// Element values and pet-dungeon ticket data are copied as ints. The week string goes
			// under GameManager's current_week_savename.
			PlayerPrefs.SetInt(gm.pm.fire_element_savename, temp.fire_element);
			PlayerPrefs.SetInt(gm.pm.water_element_savename, temp.water_element);
			PlayerPrefs.SetInt(gm.pm.earth_element_savename, temp.earth_element);

			PlayerPrefs.SetInt(gm.pet_dun.pet_ticket_savename, temp.pet_ticket);
			PlayerPrefs.SetInt(gm.pet_dun.pet_ticket_lv_savename, temp.pet_ticket_lv);
			PlayerPrefs.SetInt(gm.pet_dun.pet_ticket_refill_savename, temp.pet_ticket_refill);
			PlayerPrefs.SetString(gm.current_week_savename, temp.week);
		}

		if (temp.version >= 0.45f)
		{
			PlayerPrefs.SetInt(gm.st_atk_7.savename, temp.stat_atk_7);
			PlayerPrefs.SetInt(gm.st_atk_8.savename, temp.stat_atk_8);
		}

		if (temp.version >= 0.46f)
		{
			PlayerPrefs.SetInt(gm.food_mgr.food_material_savename, temp.food_material);
			PlayerPrefs.SetInt(gm.food_mgr.dungeon_enter_count_savename, temp.food_dungeon_enter_count);

			// The food loop uses the same smaller-length rule as pets, with food_lv setting the
			// bound. food_buff_time is read at the same indices, which works because
			// GetCurrentPlayerData builds both arrays from the local food count.
			if (temp.food_lv.Length > gm.food_mgr.food.Length)
			{
				for (int i = 0; i < gm.food_mgr.food.Length; i++)
				{
					PlayerPrefs.SetInt(gm.food_mgr.food[i].lv_savename, temp.food_lv[i]);
					PlayerPrefs.SetFloat(gm.food_mgr.food[i].buff_time_savename, temp.food_buff_time[i]);
				}
			}
			else
            {
				for (int i = 0; i < temp.food_lv.Length; i++)
				{
					PlayerPrefs.SetInt(gm.food_mgr.food[i].lv_savename, temp.food_lv[i]);
					PlayerPrefs.SetFloat(gm.food_mgr.food[i].buff_time_savename, temp.food_buff_time[i]);
				}
			}
		}

		if (temp.version >= 0.47f)
		{
			// guntlet_state is stored under push_atk_state. On save it is read back only when
			// push_attack also exists.
			PlayerPrefs.SetInt("push_atk_state", temp.guntlet_state);
			PlayerPrefs.SetString(gm.ruby_log_savename, temp.ruby_log);
		}

		if (temp.version >= 0.48f)
		{
			PlayerPrefs.SetInt(gm.st_drop_soul_7.savename, temp.stat_dropsoul_7);
			PlayerPrefs.SetInt(gm.st_drop_soul_8.savename, temp.stat_dropsoul_8);
		}

		if (temp.version >= 0.49f)
		{
			// The playtime is written, then read back into dev_mgr.new_playtime so the live
			// counter continues from the restored value. GetCurrentPlayerData saves new_playtime.
			PlayerPrefs.SetInt(gm.dev_mgr.play_time_savename, temp.playtime);
			gm.dev_mgr.new_playtime = PlayerPrefs.GetInt(gm.dev_mgr.play_time_savename);

			// The stage-point balance and its first attack and soul stat levels go under their own
			// key names.
			PlayerPrefs.SetInt(gm.stage_point_mgr.stage_point_savename, temp.stage_point);
			PlayerPrefs.SetInt(gm.st_stage_point_atk.savename, temp.st_stage_point_atk_lv);
			PlayerPrefs.SetInt(gm.st_stage_point_soul.savename, temp.st_stage_point_soul_lv);
		}

		if (temp.version >= 0.52f)
		{
			// The jd crawl and clear counts are saved from the live dungeon_crawl_count and
			// dungeon_boss_kill_count.
			PlayerPrefs.SetInt(gm.jd.crawl_count_savename, temp.jd_crawl_count);
			PlayerPrefs.SetInt(gm.jd.boss_kill_savename, temp.jd_clear_count);
		}

		if (temp.version >= 0.53f)
		{
			// exp is an int on both sides.
			PlayerPrefs.SetInt(gm.exp_savename, temp.exp);

			PlayerPrefs.SetInt(gm.helper_box_mgr.helper_tutorial_savename, temp.helper_tutorial);
			// Current melee and range helpers use the same out-of-range fallback to 0 as the
			// current pet above.
			if (temp.current_melee_helper >= gm.melee_helper_mgr.helper.Length)
            {
				PlayerPrefs.SetInt(gm.melee_helper_mgr.current_helper_savename, 0);
			}
            else
            {
				PlayerPrefs.SetInt(gm.melee_helper_mgr.current_helper_savename, temp.current_melee_helper);
			}
			if (temp.current_range_helper >= gm.range_helper_mgr.helper.Length)
            {
				PlayerPrefs.SetInt(gm.range_helper_mgr.current_helper_savename, 0);
			}
            else
            {
				PlayerPrefs.SetInt(gm.range_helper_mgr.current_helper_savename, temp.current_range_helper);
			}
			

			// arraySize is the smaller of the saved piece count and the local helper count. The lv
			// and grade arrays are read at the same indices, since GetCurrentPlayerData sizes all
			// three arrays to the helper count. The loop starts at 1 because index 0 is neither
			// saved nor restored. Example: 6 saved entries against 4 local helpers restores
			// helpers 1 to 3.
			int arraySize = 0;
			if (temp.helper_melee_piece.Length > gm.melee_helper_mgr.helper.Length)
			{
				arraySize = gm.melee_helper_mgr.helper.Length;
			}
			else
            {
				arraySize = temp.helper_melee_piece.Length;
			}

			for (int i = 1; i < arraySize; i++)
			{
				PlayerPrefs.SetInt(gm.melee_helper_mgr.helper[i].lv_savename, temp.helper_melee_lv[i]);
				PlayerPrefs.SetInt(gm.melee_helper_mgr.helper[i].grade_savename, temp.helper_melee_grade[i]);
				PlayerPrefs.SetInt(gm.melee_helper_mgr.helper[i].piece_savename, temp.helper_melee_piece[i]);
			}

			// arraySize is reused and recomputed the same way for the range helpers, whose piece
			// array sets the bound.
			if (temp.helper_range_piece.Length > gm.range_helper_mgr.helper.Length)
			{
				arraySize = gm.range_helper_mgr.helper.Length;
			}
			else
			{
				arraySize = temp.helper_range_piece.Length;
			}

			for (int i = 1; i < arraySize; i++)
			{
				PlayerPrefs.SetInt(gm.range_helper_mgr.helper[i].lv_savename, temp.helper_range_lv[i]);
				PlayerPrefs.SetInt(gm.range_helper_mgr.helper[i].grade_savename, temp.helper_range_grade[i]);
				PlayerPrefs.SetInt(gm.range_helper_mgr.helper[i].piece_savename, temp.helper_range_piece[i]);
			}

			// Boxes 0 to 2 are addressed directly, so helper_box_mgr.box needs at least three
			// entries. Seeds travel as strings and current seeds as ints.
			PlayerPrefs.SetString(gm.helper_box_mgr.box[0].seed_savename, temp.piece_box_0_seed);
			PlayerPrefs.SetString(gm.helper_box_mgr.box[1].seed_savename, temp.piece_box_1_seed);
			PlayerPrefs.SetString(gm.helper_box_mgr.box[2].seed_savename, temp.piece_box_2_seed);
			PlayerPrefs.SetInt(gm.helper_box_mgr.box[0].current_seed_savename, temp.piece_box_0_current_seed);
			PlayerPrefs.SetInt(gm.helper_box_mgr.box[1].current_seed_savename, temp.piece_box_1_current_seed);
			PlayerPrefs.SetInt(gm.helper_box_mgr.box[2].current_seed_savename, temp.piece_box_2_current_seed);
		}

		if (temp.version >= 0.55f)
		{
			// The stage-point boost and its state are copied as ints.
			PlayerPrefs.SetInt(gm.stage_point_mgr.sp_boost_savename, temp.sp_boost);
			PlayerPrefs.SetInt(gm.stage_point_mgr.sp_boost_state_savename, temp.sp_boost_state);
		}

		if (temp.version >= 0.56f)
		{
			// The deal and buff skills each keep their own rfp state key.
			PlayerPrefs.SetInt(gm.skill_mgr.rfp_skill_savename, temp.rfp_skill_state_deal);
			PlayerPrefs.SetInt(gm.buff_skill_mgr.rfp_skill_savename, temp.rfp_skill_state_buff);

			PlayerPrefs.SetInt(gm.qc.refresh_count_savename, temp.new_quest_refresh_count);
			// The quest loop runs over the local quest count and reads five record arrays at each
			// index. GetCurrentPlayerData sizes all five to gm.qc.quest.Length, storing the quest
			// and reward enums as ints.
			for (int i = 0; i < gm.qc.quest.Length; i++)
			{
				PlayerPrefs.SetInt(gm.qc.quest[i].clear_state_savename, temp.new_quest_clear_state[i]);
				PlayerPrefs.SetInt(gm.qc.quest[i].type_savename, temp.new_quest_type[i]);
				PlayerPrefs.SetInt(gm.qc.quest[i].reward_savename, temp.new_quest_reward_type[i]);
				PlayerPrefs.SetInt(gm.qc.quest[i].reward_num_savename, temp.new_quest_reward_num[i]);
				PlayerPrefs.SetInt(gm.qc.quest[i].goal_savename, temp.new_quest_goal[i]);
			}

			// The review flag is add-only, like the tutorial flags.
			if (temp.review_state)
			{
				PlayerPrefs.SetInt(gm.mm.review_savename, 1);
			}

			PlayerPrefs.SetInt(gm.bc.clear_count_savename, temp.bot_checker_clear_count);
			// The bot checker's clear speed is a float, while its counts are ints. Its fail count
			// is restored in the 0.57 block.
			PlayerPrefs.SetFloat(gm.bc.clear_speed_savename, temp.bot_checker_clear_speed);
		}

		if (temp.version >= 0.57f)
		{
			// The current rift stage, the bot checker fail count and the helper exchange count are
			// restored from 0.57 on.
			PlayerPrefs.SetInt(gm.rift_mgr.rift_stage_savename, temp.rift_stage);

			PlayerPrefs.SetInt(gm.bc.fail_count_savename, temp.bot_checker_fail_count);

			PlayerPrefs.SetInt(gm.helper_ex.exchange_count_savename, temp.helper_exchange_count);
		}

		if (temp.version >= 0.58f)
		{
			// These attack and soul-drop stats use the same savename pattern as the earlier stats.
			PlayerPrefs.SetInt(gm.st_atk_9.savename, temp.stat_atk_9);
			PlayerPrefs.SetInt(gm.st_atk_10.savename, temp.stat_atk_10);
			PlayerPrefs.SetInt(gm.st_atk_11.savename, temp.stat_atk_11);
			PlayerPrefs.SetInt(gm.st_atk_12.savename, temp.stat_atk_12);
			PlayerPrefs.SetInt(gm.st_atk_13.savename, temp.stat_atk_13);
			PlayerPrefs.SetInt(gm.st_atk_14.savename, temp.stat_atk_14);
			PlayerPrefs.SetInt(gm.st_atk_15.savename, temp.stat_atk_15);

			PlayerPrefs.SetInt(gm.st_drop_soul_9.savename, temp.stat_dropsoul_9);
			PlayerPrefs.SetInt(gm.st_drop_soul_10.savename, temp.stat_dropsoul_10);
			PlayerPrefs.SetInt(gm.st_drop_soul_11.savename, temp.stat_dropsoul_11);
			PlayerPrefs.SetInt(gm.st_drop_soul_12.savename, temp.stat_dropsoul_12);
		}

		if (temp.version >= 0.59f)
		{
			// Another option toggle, copied as a raw int.
			PlayerPrefs.SetInt(gm.om.bg_wall_savename, temp.opti_bg_wall);
		}

		if (temp.version >= 0.60f)
		{
			// The dungeon loop setting is copied as an int. The auto-exit setting follows in 0.62.
			PlayerPrefs.SetInt(gm.dungeon_mgr.dungeon_loop_savename, temp.dungeon_loop);
		}

		if (temp.version >= 0.62f)
		{
			PlayerPrefs.SetInt(gm.dungeon_mgr.auto_exit_savename, temp.dungeon_auto_exit);

			// Relic lock states run over the local relic count and read temp.relic_lock at the
			// same index. GetCurrentPlayerData sizes relic_lock to that count.
			for (int i = 0; i < gm.rm.relic.Length; i++)
			{
				PlayerPrefs.SetInt(gm.rm.lock_savename + i, temp.relic_lock[i]);
			}

			// These further stage-point stat levels go under their own savename keys.
			PlayerPrefs.SetInt(gm.st_stage_point_atk_2.savename, temp.st_stage_point_atk_lv_2);
			PlayerPrefs.SetInt(gm.st_stage_point_atk_3.savename, temp.st_stage_point_atk_lv_3);
			PlayerPrefs.SetInt(gm.st_stage_point_soul_2.savename, temp.st_stage_point_soul_lv_2);
			PlayerPrefs.SetInt(gm.st_stage_point_soul_3.savename, temp.st_stage_point_soul_lv_3);
			PlayerPrefs.SetInt(gm.st_stage_point_crit_dmg.savename, temp.st_stage_point_crit_dmg_lv);
			PlayerPrefs.SetInt(gm.st_stage_point_soulatk_dmg.savename, temp.st_stage_point_soul_atk_dmg_lv);
		}

		if (temp.version >= 0.64f)
		{
			// 퍼크 퀘스트 저장
			string rage = EPerkType.Rage.ToString();
			// Perk quest progress is stored as one int per requirement under the key made of the
			// perk type name, PerkQuest_Requirement_savename and the index. Convert.ToInt32 turns
			// true into 1 and false into 0. The null checks skip a perk whose progress array is
			// null in the record, leaving its keys as they were.
			if (temp.PerkQuestProgress_Rage != null)
			{
				for (int i = 0; i < temp.PerkQuestProgress_Rage.Length; i++)
				{
					PlayerPrefs.SetInt(rage + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i, System.Convert.ToInt32(temp.PerkQuestProgress_Rage[i]));
				}
			}

			string excute = EPerkType.Execute.ToString();
			if (temp.PerkQuestProgress_Excute != null)
			{
				for (int i = 0; i < temp.PerkQuestProgress_Excute.Length; i++)
				{
					PlayerPrefs.SetInt(excute + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i, System.Convert.ToInt32(temp.PerkQuestProgress_Excute[i]));
				}
			}


			string crit = EPerkType.SoulCrit.ToString();
			if (temp.PerkQuestProgress_SoulCrit != null)
			{
				for (int i = 0; i < temp.PerkQuestProgress_SoulCrit.Length; i++)
				{
					PlayerPrefs.SetInt(crit + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i, System.Convert.ToInt32(temp.PerkQuestProgress_SoulCrit[i]));
				}
			}

			string shadow = EPerkType.Shadow.ToString();
			if (temp.PerkQuestProgress_Shadow != null)
			{
				for (int i = 0; i < temp.PerkQuestProgress_Shadow.Length; i++)
				{
					PlayerPrefs.SetInt(shadow + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i, System.Convert.ToInt32(temp.PerkQuestProgress_Shadow[i]));
				}
			}

			// 스킬 저장
			PlayerPrefs.SetInt(gm.perkSuperMgr.global_perk_mgr.lv_savename, temp.perk_global_lv);
			PlayerPrefs.SetInt(gm.perkSuperMgr.global_perk_mgr.exp_savename, temp.perk_global_exp);
			// Sub-perk levels walk the record's array and index the local perk array at the same
			// position, so the record should not hold more sub-perks than this build. The perk's
			// level and exp just above are written whatever that array holds.
			if (temp.perk_global_subperk_lv != null)
			{
				for (int i = 0; i < temp.perk_global_subperk_lv.Length; i++)
				{
					PlayerPrefs.SetInt(gm.perkSuperMgr.global_perk_mgr.perk[i].lv_savename, temp.perk_global_subperk_lv[i]);
				}
			}

			PlayerPrefs.SetInt(gm.perkSuperMgr.perk_rage.lv_savename, temp.perk_rage_lv);
			PlayerPrefs.SetInt(gm.perkSuperMgr.perk_rage.exp_savename, temp.perk_rage_exp);
			if (temp.perk_rage_subperk_lv != null)
			{
				for (int i = 0; i < temp.perk_rage_subperk_lv.Length; i++)
				{
					PlayerPrefs.SetInt(gm.perkSuperMgr.perk_rage.perk[i].lv_savename, temp.perk_rage_subperk_lv[i]);
				}
			}

			PlayerPrefs.SetInt(gm.perkSuperMgr.perk_execute.lv_savename, temp.perk_excute_lv);
			PlayerPrefs.SetInt(gm.perkSuperMgr.perk_execute.exp_savename, temp.perk_excute_exp);
			if (temp.perk_excute_subperk_lv != null)
			{
				for (int i = 0; i < temp.perk_excute_subperk_lv.Length; i++)
				{
					PlayerPrefs.SetInt(gm.perkSuperMgr.perk_execute.perk[i].lv_savename, temp.perk_excute_subperk_lv[i]);
				}
			}

			PlayerPrefs.SetInt(gm.perkSuperMgr.perk_soulcrit.lv_savename, temp.perk_soulcrit_lv);
			PlayerPrefs.SetInt(gm.perkSuperMgr.perk_soulcrit.exp_savename, temp.perk_soulcrit_exp);
			if (temp.perk_soulcrit_subperk_lv != null)
			{
				for (int i = 0; i < temp.perk_soulcrit_subperk_lv.Length; i++)
				{
					PlayerPrefs.SetInt(gm.perkSuperMgr.perk_soulcrit.perk[i].lv_savename, temp.perk_soulcrit_subperk_lv[i]);
				}
			}

			PlayerPrefs.SetInt(gm.perkSuperMgr.perk_shadow.lv_savename, temp.perk_shadow_lv);
			PlayerPrefs.SetInt(gm.perkSuperMgr.perk_shadow.exp_savename, temp.perk_shadow_exp);
			if (temp.perk_shadow_subperk_lv != null)
			{
				for (int i = 0; i < temp.perk_shadow_subperk_lv.Length; i++)
				{
					PlayerPrefs.SetInt(gm.perkSuperMgr.perk_shadow.perk[i].lv_savename, temp.perk_shadow_subperk_lv[i]);
				}
			}

			// The equipped-perk choice is copied as an int, with no range check here.
			PlayerPrefs.SetInt(gm.perkSuperMgr.CURRENT_PERK_MGR_SAVENAME, temp.current_perk_equipped);
		}

		if (temp.version >= 0.65f)
		{
			// The stage-jump and second rp-multiplier artifacts follow the add-only unlock rule.
			if (temp.arti_stagejump_open)
			{
				PlayerPrefs.SetInt(gm.arti_stage_jump.lockname, 1);
			}
			PlayerPrefs.SetInt(gm.arti_stage_jump.savename, temp.arti_stagejump_lv);
			if (temp.arti_rpmult2_open)
			{
				PlayerPrefs.SetInt(gm.arti_rpmult_2.lockname, 1);
			}
			PlayerPrefs.SetInt(gm.arti_rpmult_2.savename, temp.arti_rpmult2_lv);
		}

		if (temp.version >= 0.67f)
		{
			// The skill bubble option comes first, then DuelBlade perk data using the same key
			// scheme and null checks as the 0.64 perks.
			PlayerPrefs.SetInt(gm.om.skillBubbleSavename, temp.opti_skill_bubble);

			// 퍼크 퀘스트 저장
			string duelblade = EPerkType.DuelBlade.ToString();
			if (temp.PerkQuestProgress_duelblade != null)
			{
				for (int i = 0; i < temp.PerkQuestProgress_duelblade.Length; i++)
				{
					PlayerPrefs.SetInt(duelblade + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i, System.Convert.ToInt32(temp.PerkQuestProgress_duelblade[i]));
				}
			}

			// 스킬 저장
			PlayerPrefs.SetInt(gm.perkSuperMgr.perk_DuelBlade.lv_savename, temp.perk_duelblade_lv);
			PlayerPrefs.SetInt(gm.perkSuperMgr.perk_DuelBlade.exp_savename, temp.perk_duelblade_exp);
			if (temp.perk_duelblade_subperk_lv != null)
			{
				for (int i = 0; i < temp.perk_duelblade_subperk_lv.Length; i++)
				{
					PlayerPrefs.SetInt(gm.perkSuperMgr.perk_DuelBlade.perk[i].lv_savename, temp.perk_duelblade_subperk_lv[i]);
				}
			}
		}

		if (temp.version >= 0.68f)
		{
			// 몬스로그 체크용
			PlayerPrefs.SetString(MonthCheck.instance.LAST_MONTH_SAVENAME, temp.lastMonth);

			// 킹의 보상 관련
			PlayerPrefs.SetInt(gm.king_reward.HIGHEST_REWARDED_STAGE_SAVENAME, temp.kingsReward_HighestRewardedStage);

			// The hide-max-level flag is add-only: false leaves an existing key in place. On save
			// the field comes from the live ssm.HideMaxLvStat instead.
			if (temp.hideMaxLvStat)
			{
				PlayerPrefs.SetInt(gm.ssm.HIDE_MAXLV_STAT_SAVENAME, 1);
			}

			// 치명 추가
			PlayerPrefs.SetInt(gm.ssm.stat_atk[15].savename, temp.stat_atk_16);
			// Field names count from 1 and the array counts from 0, so stat_atk_16 maps to
			// stat_atk[15] and stat_atk_20 to stat_atk[19]; the array needs at least 20 entries.
			// For records at 0.81 or later, the statAtk loop further down writes these same keys
			// again.
			PlayerPrefs.SetInt(gm.ssm.stat_atk[16].savename, temp.stat_atk_17);
			PlayerPrefs.SetInt(gm.ssm.stat_atk[17].savename, temp.stat_atk_18);
			PlayerPrefs.SetInt(gm.ssm.stat_atk[18].savename, temp.stat_atk_19);
			PlayerPrefs.SetInt(gm.ssm.stat_atk[19].savename, temp.stat_atk_20);

			// 소울 치명 추가
			PlayerPrefs.SetInt(gm.ssm.stat_drop_soul[12].savename, temp.stat_dropsoul_13);
			// The same offset applies here: stat_dropsoul_13 to 15 go to stat_drop_soul[12] to
			// [14].
			PlayerPrefs.SetInt(gm.ssm.stat_drop_soul[13].savename, temp.stat_dropsoul_14);
			PlayerPrefs.SetInt(gm.ssm.stat_drop_soul[14].savename, temp.stat_dropsoul_15);

			// The loop uses the local package count, capped by the number of buy counts the record
			// carries.
			for (int i = 0; i < gm.cash_mgr.package_savename.Length && i < temp.pack_2019_03_buy_count.Length; i++)
			{
				PlayerPrefs.SetInt(gm.cash_mgr.package_savename[i], temp.pack_2019_03_buy_count[i]);
			}
		}

		if (temp.version >= 0.71f)
		{
			// The monthly cash total is an int. The notification history JSON is written only when
			// non-empty, so a record with an empty history leaves the local one as it was.
			PlayerPrefs.SetInt(MonthCheck.instance.MONTHLY_SPEND_CASH_SAVENAME, temp.monthlySpendCash);
			if (!string.IsNullOrEmpty(temp.usedPushIdListJson))
            {
				PlayerPrefs.SetString("notiftication_history_json", temp.usedPushIdListJson);
            }
		}

		if (temp.version >= 0.73f)
		{
			// 스탯 추가
			PlayerPrefs.SetInt(gm.st_stage_point_atk_4.savename, temp.st_stage_point_atk_lv_4);
			PlayerPrefs.SetInt(gm.st_stage_point_atk_5.savename, temp.st_stage_point_atk_lv_5);
			PlayerPrefs.SetInt(gm.st_stage_point_atk_6.savename, temp.st_stage_point_atk_lv_6);
			PlayerPrefs.SetInt(gm.st_stage_point_soul_4.savename, temp.st_stage_point_soul_lv_4);
			PlayerPrefs.SetInt(gm.st_stage_point_soul_5.savename, temp.st_stage_point_soul_lv_5);
			PlayerPrefs.SetInt(gm.st_stage_point_soul_6.savename, temp.st_stage_point_soul_lv_6);
			PlayerPrefs.SetInt(gm.st_stage_point_crit_dmg_2.savename, temp.st_stage_point_crit_dmg_lv_2);
			PlayerPrefs.SetInt(gm.st_stage_point_crit_dmg_3.savename, temp.st_stage_point_crit_dmg_lv_3);
			PlayerPrefs.SetInt(gm.st_stage_point_soulatk_dmg_2.savename, temp.st_stage_point_soul_atk_dmg_lv_2);
			PlayerPrefs.SetInt(gm.st_stage_point_soulatk_dmg_3.savename, temp.st_stage_point_soul_atk_dmg_lv_3);

			PlayerPrefs.SetInt(Event201902.instance.eventItem_savename, temp.event201903_event_item);
			// This runs over the local event store count and reads the record's buy counts at the
			// same index. GetCurrentPlayerData sizes that array to eventStore.Length.
			for (int i = 0; i < Event201902.instance.eventStore.Length; i++)
			{
				PlayerPrefs.SetInt(Event201902.instance.eventStore[i].itemBuyCountSavename, temp.event201903_reward_item_buy_count[i]);
			}

			// The latest order id is copied as the stored string.
			PlayerPrefs.SetString(gm.cash_mgr.LASTEST_ORDER_ID_SAVENAME, temp.lastestOrderId);
		}

		if (temp.version >= 0.75f)
		{
			// Epic sword gacha counts go under the key names of two separate singletons: the
			// shop's buy counts and the manager's use counts.
			PlayerPrefs.SetInt(gm.info.TOTAL_DUNGEON_CLEAR_SAVENAME, temp.totalDungeonClear);

			PlayerPrefs.SetInt(EpicSwordGachaShop.instance.GACHA_X1_BUY_COUNT_SAVENAME, temp.epicSword_GachaX1BuyCount);
			PlayerPrefs.SetInt(EpicSwordGachaShop.instance.GACHA_X5_BUY_COUNT_SAVENAME, temp.epicSword_GachaX5BuyCount);

			PlayerPrefs.SetInt(EpicSwordGachaManager.instance.GACHA_X1_USE_COUNT_SAVENAME, temp.epicSword_GachaX1UseCount);
			PlayerPrefs.SetInt(EpicSwordGachaManager.instance.GACHA_X5_USE_COUNT_SAVENAME, temp.epicSword_GachaX5UseCount);
			PlayerPrefs.SetInt(EpicSwordGachaManager.instance.GACHA_BONUS_USE_COUNT_SAVENAME, temp.epicSword_BonusGachaUseCount);
			PlayerPrefs.SetInt(EpicSwordGachaManager.instance.GACHA_TOTAL_USE_COUNT_SAVENAME, temp.epicSword_TotalGachaUseCount);

			PlayerPrefs.SetInt(EpicSwordGachaManager.instance.NORMAL_GACHA_EA_SAVENAME, temp.epicSword_SealedSword);
			PlayerPrefs.SetInt(EpicSwordGachaManager.instance.BONUS_GACHA_POINT_SAVENAME, temp.epicSword_BonusPoint);

			// The gacha seed states, the equipped sword and the inventory are opaque strings
			// stored as is. On save, each is filled only when its key exists.
			PlayerPrefs.SetString(EpicSwordGachaManager.instance.NORMAL_GACHA_SEED_STATE_SAVENAME, temp.epicSword_GachaNormalSeed);
			PlayerPrefs.SetString(EpicSwordGachaManager.instance.BONUS_GACHA_SEED_STATE_SAVENAME, temp.epicSword_GachaBonusSeed);

			// 장착 에픽소드
			PlayerPrefs.SetString(EpicSwordManager.instance.curEquipSwordSaveName, temp.epicSword_Current_Equip);
			// 인벤토리
			PlayerPrefs.SetString(EpicSwordManager.instance.userEpicSwordInventorySaveName, temp.epicSword_Inventory_Data);

			// 튜토리얼 완료 처리
			if (temp.epicSword_tutorial > 0)
			{
				// The epic sword tutorial flag is add-only, like the other tutorial flags.
				PlayerPrefs.SetInt("tutorial_epic_sword_system", 1);
			}
		}

		if (temp.version >= 0.76f)
		{
			// Per-grade counts and the FCM total are copied as ints.
			PlayerPrefs.SetInt(EpicSwordGachaManager.instance.S_GRADE_HON_GET_COUNT_SAVENAME, temp.epicSword_SGradeHonGetCount);
			PlayerPrefs.SetInt(EpicSwordGachaManager.instance.A_GRADE_HON_GET_COUNT_SAVENAME, temp.epicSword_AGradeHonGetCount);
			PlayerPrefs.SetInt(EpicSwordGachaManager.instance.B_GRADE_HON_GET_COUNT_SAVENAME, temp.epicSword_BGradeHonGetCount);
			PlayerPrefs.SetInt(EpicSwordGachaManager.instance.C_GRADE_HON_GET_COUNT_SAVENAME, temp.epicSword_CGradeHonGetCount);

			PlayerPrefs.SetInt(FCM.instance.TOTAL_FCM_GET_COUNT_SAVENAME, temp.totalFCMGetCount);
		}

		if (temp.version >= 0.78f)
		{
			// Tower dungeon values go under TowerDungeonManager.instance's key names. On save,
			// some come from live fields and some from these same keys.
			PlayerPrefs.SetInt(TowerDungeonManager.instance.TOWER_DUNGEON_TICKET_COUNT_SAVENAME, temp.towerDungeon_ticketCount);
			PlayerPrefs.SetInt(TowerDungeonManager.instance.TOWER_DUNGEON_TICKET_REFILL_COUNT_SAVENAME, temp.towerDungeon_ticketRefillCount);
			PlayerPrefs.SetInt(TowerDungeonManager.instance.CURRENT_GRADE_SAVENAME, temp.towerDungeon_grade);
			PlayerPrefs.SetInt(TowerDungeonManager.instance.HIGHEST_FLOOR_SAVENAME, temp.towerDungeon_highestFloor);
			PlayerPrefs.SetInt(TowerDungeonManager.instance.ENTER_COUNT_SAVENAME, temp.towerDungeon_enterCount);
			PlayerPrefs.SetInt(TowerDungeonManager.instance.CLEAR_COUNT_SAVENAME, temp.towerDungeon_clearCount);
			PlayerPrefs.SetInt(TowerDungeonManager.instance.CLEAR_REWARD_GET_COUNT_SAVENAME, temp.towerDungeon_clearRewardCount);
			PlayerPrefs.SetInt(TowerDungeonManager.instance.REPEAT_REWARD_GET_COUNT_SAVENAME, temp.towerDungeon_repeatRewardCount);
		}

		if (temp.version >= 0.81f)
		{
			// statAtk and statDropSoul are lists holding every stat in ssm order. From 0.81 on,
			// these loops write keys already set by earlier per-field lines, including
			// stat_atk[15] to [19], and the later write wins. Entries past the local array are
			// skipped. Example: 22 saved attack stats against 20 local ones writes indices 0 to
			// 19.
			for (int i = 0; i < temp.statAtk.Count; i++)
			{
				// 범위확인
				if (i < gm.ssm.stat_atk.Length)
				{
					PlayerPrefs.SetInt(gm.ssm.stat_atk[i].savename, temp.statAtk[i]);
				}
			}
			for (int i = 0; i < temp.statDropSoul.Count; i++)
			{
				// 범위확인
				if (i < gm.ssm.stat_drop_soul.Length)
				{
					PlayerPrefs.SetInt(gm.ssm.stat_drop_soul[i].savename, temp.statDropSoul[i]);
				}
			}
		}

		// 0.32 초기화 층 영혼 초기화 시키는 코드 실행 이전 버전 플레이어는 휘발성 아이템 방지를 위해 0.32 버전 세이브 데이터 번호 다음에 실행
		if ((float.Parse(Application.version) > 0.31f) && temp.version < 0.32f)
		{
			// This runs after every version block, so it overrides the soul restored at the top.
			// Example: a 0.31 record loaded by a build whose Application.version parses above 0.31
			// has soul set to 0, both live and in PlayerPrefs, and the swordsmanship key set to 1.
			// A record at 0.32 or later keeps both values.
			gm.soul = 0;
			PlayerPrefs.SetString("soul", "0");
			PlayerPrefs.SetInt(gm.st_swordsmanship.savename, 1);
		}

		// The main scene is requested once every key above is written. Cor_Timer, started at the
		// top, is still pending and will request the same scene after its wait unless that
		// coroutine ends first.
		LoadingSceneManager.LoadScene("main");
	}

	/// <summary>
	/// Debounce body: it waits two frames and then half a second of unscaled time, so
	/// Time.timeScale does not stretch the delay. Because SaveData restarts this coroutine on every
	/// call, only the last call in a burst reaches DoSaveData. Example: calls at 0.0 s and 0.3 s
	/// produce one upload roughly 0.8 s after the first call.
	/// </summary>
	IEnumerator SaveDataWaiter()
	{
		yield return null;
		yield return null;

		yield return new WaitForSecondsRealtime(.5f);

		DoSaveData();
	}

	/// <summary>
	/// Performs the actual upload once the network, the login flag and authentication all pass.
	/// Each failing case ends with a message or a login attempt and no upload.
	/// </summary>
	void DoSaveData()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// When gpgs.is_gpgs_login is false, this pass only starts Login and uploads nothing. A
			// later SaveData call is needed for the data to reach the cloud.
			if ( GameManager.instance.gpgs.is_gpgs_login == false )
            {
				GameManager.instance.gpgs.Login();
			}
			else if (Social.localUser.authenticated)
			{
				GameManager gm = GameManager.instance;

				// The icon appears at the start of the upload. The previous hide timer is stopped
				// first, so the icon disappears a full wait after the latest save rather than
				// after an earlier one.
				obj_save_icon.SetActive(true);
				if (Cor_Current_SaveIcon_Timer != null)
				{
					StopCoroutine(Cor_Current_SaveIcon_Timer);
				}

				Cor_Current_SaveIcon_Timer = Cor_SaveIcon_Timer();
				StartCoroutine(Cor_Current_SaveIcon_Timer);

				// This runs before GetCurrentPlayerData, which reads many fields straight from
				// PlayerPrefs rather than from live objects.
				GameManager.instance.data_mgr.SaveData();

				// Building the record also draws a new save number and copies it into
				// save_number_local.
				PlayerData temp_data = GetCurrentPlayerData();

				Debug.Log("Cloud Save noti id : " + temp_data.usedPushIdListJson);

				Debug.Log("Upload Cloud Data As json... : =====" + JsonUtility.ToJson(temp_data));

				// The same record is serialized twice, once for the log and once for the upload.
				// Both calls produce the JSON that OnLoadComplete and OnCheckComplete later parse.
				PlayCloudDataManager.Instance.SaveToCloud(JsonUtility.ToJson(temp_data));
			}
			else
			{
				// The login flag is set but Social.localUser is not authenticated: the user gets
				// the server-connection message and nothing is uploaded.
				GameManager.instance.mm.Pop_Message(GameManager.instance.lm.server_connect_fail);
			}
		}
		else
		{
			// NotReachable ends the attempt with the internet-check message, the same as in
			// LoadData.
			Manager.Messaging(GameManager.instance.lm.internet_check);
		}
	}

	/// <summary>
	/// Builds a fresh PlayerData from this build's state. Some fields come from live objects and
	/// others from PlayerPrefs, and arrays are sized by local counts. Fields for every version
	/// block are filled whatever the build, and version is set from Application.version, which
	/// later decides which load blocks run. Each call also draws a new save number.
	/// </summary>
	public PlayerData GetCurrentPlayerData()
	{
		GameManager gm = GameManager.instance;

		PlayerData temp = new PlayerData();
		// Concatenating with string.Empty calls the BigInteger's ToString, giving the decimal text
		// that OnLoadComplete parses back.
		temp.soul = GameManager.instance.soul + string.Empty;
		temp.rp = gm.rm.rp + string.Empty;
		// ruby_check is cleared before ruby is read, the same as in OnLoadComplete before ruby is
		// written.
		gm.ruby_check = false;
		temp.ruby = gm.ruby;

		temp.stage = GameManager.instance.sm.monster_lv;
		temp.highest_stage = gm.sm.highest_lv;
		// spawn_loop is read from PlayerPrefs, while the stage, highest stage and kill count come
		// from the live gm.sm fields.
		temp.spawn_loop = PlayerPrefs.GetInt("spawn_loop");
		temp.kill_count = gm.sm.kill_count;

		// These tutorial fields depend on the key's presence, not its value. Example: a
		// rebirth_tutorial key holding 0 still produces 1, while rebirth_count and boss_failed
		// copy their stored values.
		if (PlayerPrefs.HasKey("boss_failed"))
		{
			temp.boss_failed = PlayerPrefs.GetInt("boss_failed");
		}

		if (PlayerPrefs.HasKey("rebirth_tutorial"))
		{
			temp.rebirth_tutorial = 1;
		}
		if (PlayerPrefs.HasKey("rebirth_count"))
		{
			temp.rebirth_count = PlayerPrefs.GetInt("rebirth_count");
		}
		if (PlayerPrefs.HasKey("sword_stat_tutorial"))
		{
			temp.sword_stat_tutorial = 1;
		}
		if (PlayerPrefs.HasKey("magic_stone_tutorial"))
		{
			temp.magic_stone_tutorial = 1;
		}

		// total_touch is turned into text here and restored with SetString on load. The other
		// totals stay ints.
		temp.total_touch = gm.info.total_touch.ToString();
		temp.total_mob_kill = gm.info.total_mob_kill;
		temp.total_boss_kill = gm.info.total_boss_kill;
		temp.total_skill = gm.info.total_skill;
		temp.total_cash = gm.info.total_cash;
		temp.total_ad_view = gm.info.total_ad_view;
		temp.total_quest_clear = gm.info.total_quest_clear;
		temp.total_mail = gm.info.total_mail;
		// playtime comes from dev_mgr.new_playtime, the value the 0.49 load block refreshes.
		temp.playtime = gm.dev_mgr.new_playtime;
		temp.total_stage = gm.info.total_stage;
		temp.total_rubyfly = gm.info.total_rubyfly;
		temp.total_potion = gm.info.total_potion;

		temp.stat_swordsmanship = gm.st_swordsmanship.lv;
		temp.stat_tapsoul = gm.st_tapsoul.lv;
		temp.stat_crit_chance = gm.st_crit_chance.lv;
		temp.stat_crit_mult = gm.st_crit_mult.lv;
		temp.stat_atk_mult = gm.st_atk_mult.lv;
		temp.stat_dropsoul = gm.st_drop_soul.lv;
		temp.stat_rp_mult = gm.st_rp_mult.lv;
		temp.stat_atk_speed = gm.st_atk_speed.lv;
		temp.stat_mob_skip = gm.st_mob_skip.lv;
		temp.stat_auto_soul = gm.st_auto_soul.lv;
		temp.stat_atkmult = gm.st_atkmult.lv;
		temp.stat_atk_3 = gm.st_atk_3.lv;
		temp.stat_atk_4 = gm.st_atk_4.lv;
		temp.stat_atk_5 = gm.st_atk_5.lv;
		temp.stat_atk_6 = gm.st_atk_6.lv;
		temp.stat_atk_7 = gm.st_atk_7.lv;
		temp.stat_atk_8 = gm.st_atk_8.lv;
		temp.stat_atk_9 = gm.st_atk_9.lv;
		temp.stat_atk_10 = gm.st_atk_10.lv;
		temp.stat_atk_11 = gm.st_atk_11.lv;
		temp.stat_atk_12 = gm.st_atk_12.lv;
		temp.stat_atk_13 = gm.st_atk_13.lv;
		temp.stat_atk_14 = gm.st_atk_14.lv;
		temp.stat_atk_15 = gm.st_atk_15.lv;
		// As on load, stat_atk_16 to 20 read ssm.stat_atk[15] to [19], and stat_dropsoul_13 to 15
		// read stat_drop_soul[12] to [14].
		temp.stat_atk_16 = gm.ssm.stat_atk[15].lv;
		temp.stat_atk_17 = gm.ssm.stat_atk[16].lv;
		temp.stat_atk_18 = gm.ssm.stat_atk[17].lv;
		temp.stat_atk_19 = gm.ssm.stat_atk[18].lv;
		temp.stat_atk_20 = gm.ssm.stat_atk[19].lv;
		temp.stat_soulatk_mult = gm.st_soulatk_mult.lv;
		temp.stat_dropsoul_2 = gm.st_drop_soul_2.lv;
		temp.stat_dropsoul_3 = gm.st_drop_soul_3.lv;
		temp.stat_dropsoul_4 = gm.st_drop_soul_4.lv;
		temp.stat_dropsoul_5 = gm.st_drop_soul_5.lv;
		temp.stat_dropsoul_6 = gm.st_drop_soul_6.lv;
		temp.stat_dropsoul_7 = gm.st_drop_soul_7.lv;
		temp.stat_dropsoul_8 = gm.st_drop_soul_8.lv;
		temp.stat_dropsoul_9 = gm.st_drop_soul_9.lv;
		temp.stat_dropsoul_10 = gm.st_drop_soul_10.lv;
		temp.stat_dropsoul_11 = gm.st_drop_soul_11.lv;
		temp.stat_dropsoul_12 = gm.st_drop_soul_12.lv;
		temp.stat_dropsoul_13 = gm.ssm.stat_drop_soul[12].lv;
		temp.stat_dropsoul_14 = gm.ssm.stat_drop_soul[13].lv;
		temp.stat_dropsoul_15 = gm.ssm.stat_drop_soul[14].lv;
		
		// The lists are used without being allocated here, so PlayerData must create them.
		// Clearing first makes each list hold exactly one level per local stat, in ssm order.
		temp.statAtk.Clear();
		for (int i = 0; i < gm.ssm.stat_atk.Length; i++)
		{
			temp.statAtk.Add(gm.ssm.stat_atk[i].lv);
		}

		temp.statDropSoul.Clear();
		for (int i = 0; i < gm.ssm.stat_drop_soul.Length; i++)
        {
			temp.statDropSoul.Add(gm.ssm.stat_drop_soul[i].lv);
		}

		temp.sword_lv = gm.swm.ego_sword_lv;
		// Two fields are set on one line: the skin index from gm.skm.current_skin and its type
		// from PlayerPrefs.
		temp.current_sword_skin = gm.skm.current_skin; temp.current_sword_skin_type = PlayerPrefs.GetInt("current_sword_skin_type");
		// The rift skin array gets the local skin count. The load loop is bounded by both that
		// count and the record's length.
		temp.rift_skin_have = new int[gm.skm.rift_skin.Length];
		for (int i = 0; i < gm.skm.rift_skin.Length; i++)
		{
			temp.rift_skin_have[i] = gm.skm.rift_skin[i].have;
		}

		temp.ms = gm.rm.ms;
		temp.slot_count = gm.rm.slot_count;
		// The relic grade, type and level arrays share the local relic count, which the load side
		// uses to index them.
		temp.relic_grade = new int[gm.rm.relic.Length];
		temp.relic_type = new int[gm.rm.relic.Length];
		temp.relic_lv = new int[gm.rm.relic.Length];
		for (int i = 0; i < gm.rm.relic.Length; i++)
		{
			temp.relic_grade[i] = gm.rm.relic[i].grade;
			temp.relic_type[i] = gm.rm.relic[i].type;
			temp.relic_lv[i] = gm.rm.relic[i].lv;
		}

		// GetInt yields 0 when push_attack is absent. guntlet_state is filled only when both push
		// keys exist; otherwise it keeps PlayerData's default.
		temp.push_attack = PlayerPrefs.GetInt("push_attack");
        if (PlayerPrefs.HasKey("push_attack") && PlayerPrefs.HasKey("push_atk_state"))
		{
			temp.guntlet_state = PlayerPrefs.GetInt("push_atk_state");
		}

		temp.potion_powerup = gm.buff_pwup.ea;
		temp.potion_timeup = gm.buff_tm100.ea;
		temp.potion_atk_speed = gm.buff_atkspeed.ea;

		// Pack and artifact unlocks are HasKey checks, so any stored value, even 0, counts as
		// bought or open.
		temp.is_newbie_pack_buy = PlayerPrefs.HasKey(gm.cash_mgr.newbie_pack_savename);
		temp.is_vet_pack_buy = PlayerPrefs.HasKey(gm.cash_mgr.vet_pack_savename);

		temp.arti_slavepower_open = PlayerPrefs.HasKey(gm.arti_slavepower.lockname);
		temp.arti_swordsmanship_open = PlayerPrefs.HasKey(gm.arti_swordsmanship.lockname);
		temp.arti_atkmult_open = PlayerPrefs.HasKey(gm.arti_atkmult.lockname);
		temp.arti_understagepowerup_open = PlayerPrefs.HasKey(gm.arti_understagepowerup.lockname);
		temp.arti_debuff_open = PlayerPrefs.HasKey(gm.arti_debuff.lockname);
		temp.arti_atkmult_2_open = PlayerPrefs.HasKey(gm.arti_atkmult_2.lockname);
		temp.arti_soulmult_open = PlayerPrefs.HasKey(gm.arti_soulmult.lockname);
		temp.arti_bosstime_open = PlayerPrefs.HasKey(gm.arti_bosstime.lockname);
		temp.arti_rpmult_open = PlayerPrefs.HasKey(gm.arti_rpmult.lockname);
		temp.arti_rpatk_open = PlayerPrefs.HasKey(gm.arti_rpatk.lockname);
		temp.arti_stage_skip_open = PlayerPrefs.HasKey(gm.arti_stage_skip.lockname);
		temp.arti_atkmult_3_open = PlayerPrefs.HasKey(gm.arti_atkmult_3.lockname);
		temp.arti_stagejump_open = PlayerPrefs.HasKey(gm.arti_stage_jump.lockname);
		temp.arti_rpmult2_open = PlayerPrefs.HasKey(gm.arti_rpmult_2.lockname);

		// Artifact levels come from the live lv fields, not from PlayerPrefs.
		temp.arti_slavepower_lv = gm.arti_slavepower.lv;
		temp.arti_swordsmanship_lv = gm.arti_swordsmanship.lv;
		temp.arti_atkmult_lv = gm.arti_atkmult.lv;
		temp.arti_understagepowerup_lv = gm.arti_understagepowerup.lv;
		temp.arti_debuff_lv = gm.arti_debuff.lv;
		temp.arti_atkmult_2_lv = gm.arti_atkmult_2.lv;
		temp.arti_soulmult_lv = gm.arti_soulmult.lv;
		temp.arti_bosstime_lv = gm.arti_bosstime.lv;
		temp.arti_rpmult_lv = gm.arti_rpmult.lv;
		temp.arti_rpatk_lv = gm.arti_rpatk.lv;
		temp.arti_stage_skip_lv = gm.arti_stage_skip.lv;
		temp.arti_atkmult_3_lv = gm.arti_atkmult_3.lv;
		temp.arti_stagejump_lv = gm.arti_stage_jump.lv;
		temp.arti_rpmult2_lv = gm.arti_rpmult_2.lv;

		temp.highest_rift_stage = gm.rift_mgr.highest_rift_stage;
		temp.rfp = gm.rift_mgr.rfp;
		temp.rift_ticket = gm.rift_mgr.rift_ticket;
		temp.rift_ticket_lv = gm.rift_mgr.rift_ticket_lv;
		temp.rift_stage = gm.rift_mgr.rift_stage;

		temp.highest_rp_dun_stage = gm.rp_dun_mgr.highest_rp_dun_lv;
		temp.rp_dun_ticket = gm.rp_dun_mgr.rp_ticket;
		temp.rp_dun_ticket_lv = gm.rp_dun_mgr.rp_ticket_lv;

		// The id comes from PlayerPrefs. GetString returns an empty string when the key is
		// missing.
		temp.id = PlayerPrefs.GetString("id");

		// Each skin array gets the local skin count, with each have value copied per entry.
		temp.skin_helmet_have = new int[gm.skin_helmet.skin.Length];
		for (int i = 0; i < gm.skin_helmet.skin.Length; i++)
		{
			temp.skin_helmet_have[i] = gm.skin_helmet.skin[i].have;
		}
		temp.current_helmet = gm.skin_helmet.current_skin;

		temp.skin_costume_have = new int[gm.skin_costume.skin.Length];
		for (int i = 0; i < gm.skin_costume.skin.Length; i++)
		{
			temp.skin_costume_have[i] = gm.skin_costume.skin[i].have;
		}
		temp.current_costume = gm.skin_costume.current_skin;

		temp.skin_back_have = new int[gm.skin_back.skin.Length];
		for (int i = 0; i < gm.skin_back.skin.Length; i++)
		{
			temp.skin_back_have[i] = gm.skin_back.skin[i].have;
		}
		temp.current_back = gm.skin_back.current_skin;

		// The version comes from this build's version string. Example: "0.81" parses to 0.81, and
		// that record later passes every load block up to the 0.81 one. The string must parse as a
		// float.
		temp.version = float.Parse(Application.version);

		temp.relic_inventory_slot_lv = gm.ri.slot_lv;
		temp.relic_inventory_grade = new int[gm.ri.relic.Length];
		temp.relic_inventory_type = new int[gm.ri.relic.Length];
		temp.relic_inventory_lv = new int[gm.ri.relic.Length];
		// Relic inventory entries are read back from PlayerPrefs rather than from gm.ri.relic
		// objects. Only the array length comes from the local count.
		for (int i = 0; i < gm.ri.relic.Length; i++)
		{
			temp.relic_inventory_grade[i] = PlayerPrefs.GetInt(gm.ri.savename_grade + i);
			temp.relic_inventory_type[i] = PlayerPrefs.GetInt(gm.ri.savename_type + i);
			temp.relic_inventory_lv[i] = PlayerPrefs.GetInt(gm.ri.savename_lv + i);
		}

		temp.current_skill = PlayerPrefs.GetInt(gm.skill_mgr.current_skill_savename);
		temp.current_buff_skill = PlayerPrefs.GetInt(gm.buff_skill_mgr.current_skill_savename);

		// first_start becomes true whenever the key exists.
		temp.first_start = PlayerPrefs.HasKey("first_start");

		temp.opti_dmg_info = PlayerPrefs.GetInt(gm.om.dmg_info_savename);
		temp.opti_camera_shake = PlayerPrefs.GetInt(gm.om.camera_shake_savename);
		temp.opti_crit_bubble = PlayerPrefs.GetInt(gm.om.crit_bubble_savename);
		temp.opti_btn_reflect = PlayerPrefs.GetInt(gm.om.btn_reflect_savename);
		temp.opti_bg_wall = PlayerPrefs.GetInt(gm.om.bg_wall_savename);
		temp.opti_skill_bubble = PlayerPrefs.GetInt(gm.om.skillBubbleSavename);

		temp.buff_skill_open = PlayerPrefs.HasKey(gm.buff_skill_mgr.buff_skill_open_savename);
		// The cooldown is read from the live cooltime_current, while the open flag above is a
		// HasKey check.
		temp.buff_skill_cooltime = gm.buff_skill_mgr.cooltime_current;

		temp.pr_lv = new int[gm.pr_mgr.playreward.Length];
		for (int i = 0; i < gm.pr_mgr.playreward.Length; i++)
		{
			temp.pr_lv[i] = PlayerPrefs.GetInt(gm.pr_mgr.playreward[i].lv_savename);
		}

		temp.sound_state = PlayerPrefs.GetInt(gm.om.sound_savename);

		temp.job_lv = PlayerPrefs.GetInt(gm.jm.lv_savename);
		temp.job_jp = PlayerPrefs.GetInt(gm.jm.jp_savename);
		// The job exp is turned into text to match the SetString on load.
		temp.job_exp = gm.jm.exp.ToString();
		temp.job_total_jp = PlayerPrefs.GetInt(gm.jm.total_jp_savename);
		temp.jobkind_str_lv = new int[gm.jobkind_str.item.Length];
		for (int i = 0; i < gm.jobkind_str.item.Length; i++)
		{
			temp.jobkind_str_lv[i] = PlayerPrefs.GetInt(gm.jobkind_str.item_savename + i);
		}
		temp.jobkind_dex_lv = new int[gm.jobkind_dex.item.Length];
		for (int i = 0; i < gm.jobkind_dex.item.Length; i++)
		{
			temp.jobkind_dex_lv[i] = PlayerPrefs.GetInt(gm.jobkind_dex.item_savename + i);
		}
		temp.jobkind_wis_lv = new int[gm.jobkind_wis.item.Length];
		for (int i = 0; i < gm.jobkind_wis.item.Length; i++)
		{
			temp.jobkind_wis_lv[i] = PlayerPrefs.GetInt(gm.jobkind_wis.item_savename + i);
		}
		temp.language = PlayerPrefs.GetInt(gm.om.language_savename);

		temp.bounty_highest_lv = PlayerPrefs.GetInt(gm.bhm.highest_lv_savename);
		temp.bounty_ticket_ea = PlayerPrefs.GetInt(gm.bhm.ticket_savename);
		temp.bounty_ticket_lv = PlayerPrefs.GetInt(gm.bhm.ticket_lv_savename);
		temp.bp = PlayerPrefs.GetString(gm.bhm.bp_savename);
		// Bounty mob HP values are stored as strings per bounty, and badge levels come from the
		// live badge objects.
		temp.bounty_mob_hp = new string[gm.bhm.bounty.Length];
		for (int i = 0; i < gm.bhm.bounty.Length; i++)
		{
			temp.bounty_mob_hp[i] = PlayerPrefs.GetString(gm.bhm.bounty[i].mob_hp_savename);
		}
		temp.bounty_badge_lv = new int[gm.bhm.store.badge.Length];
		for (int i = 0; i < gm.bhm.store.badge.Length; i++)
		{
			temp.bounty_badge_lv[i] = gm.bhm.store.badge[i].badge_lv;
		}

		temp.daily_check_count = PlayerPrefs.GetInt(gm.daily_check.daily_check_savename);
		// The daily timer is live state, while the check count and the last reward date come from
		// PlayerPrefs.
		temp.daily_check_timer = gm.daily_check.daily_time;

		temp.last_daily_reward_time = PlayerPrefs.GetString(gm.daily_check.last_reward_date_savename);

		// The three daily quest arrays are fixed at 3 entries, while the loop runs to quest_ea, so
		// quest_ea is expected not to exceed 3.
		temp.daily_quest_type = new int[3];
		temp.daily_quest_clear = new int[3];
		temp.daily_quest_count = new int[3];
		for (int i = 0; i < gm.daily_quest.quest_ea; i++)
		{
			temp.daily_quest_type[i] = PlayerPrefs.GetInt(gm.daily_quest.quest_type_savename[i]);
			temp.daily_quest_clear[i] = PlayerPrefs.GetInt(gm.daily_quest.quest_clear_savename[i]);
			temp.daily_quest_count[i] = PlayerPrefs.GetInt(gm.daily_quest.quest_count_savename[i]);
		}

		// One upgrade level per local skin_upgrade entry, read from each entry's own key.
		temp.skin_upgrade_lv = new int[gm.skinUpgrade_mgr.skin_upgrade.Length];
		for (int i = 0; i < temp.skin_upgrade_lv.Length; i++)
		{
			temp.skin_upgrade_lv[i] = PlayerPrefs.GetInt(gm.skinUpgrade_mgr.skin_upgrade[i].lv_savename);
		}

		temp.mail_ad_timer = gm.mail_mgr.ad_timer;

		temp.highest_swordsmanship_lv = PlayerPrefs.GetInt(gm.st_swordsmanship.highest_lv_savename);
		temp.bounty_ticket_refill_count = PlayerPrefs.GetInt(gm.bhm.refill_savename);

		temp.rp_ticket_buy_count = PlayerPrefs.GetInt(gm.shop_mgr.rp_ticket_buy_count_savename);

		temp.ultimate_stone = PlayerPrefs.GetInt(gm.ultimate_stone_savename);
		temp.jd_ticket = PlayerPrefs.GetInt(gm.jd.jd_ticket_savename);
		temp.jd_ticket_max = PlayerPrefs.GetInt(gm.jd.jd_ticket_max_savename);
		temp.jd_ticket_refill_count = PlayerPrefs.GetInt(gm.jd.refill_count_savename);
		temp.jd_ticket_lv = PlayerPrefs.GetInt(gm.jd.jd_ticket_lv_savename);
		temp.jd_pickaxe_lv = PlayerPrefs.GetInt(gm.jd.pickaxe_lv_savename);

		temp.daily_reward_count = PlayerPrefs.GetInt(gm.dr.daily_reward_count_savename);
		// The current pet index is read from PlayerPrefs. The load side clamps it against the pet
		// count.
		temp.currnt_pet = PlayerPrefs.GetInt(gm.pm.currnt_pet_savename);

		temp.pet_lv = new int[gm.pm.pet.Length];
		for (int i = 0; i < gm.pm.pet.Length; i++)
		{
			temp.pet_lv[i] = PlayerPrefs.GetInt(gm.pm.pet[i].lv_savename);
		}
		temp.fire_element = gm.pm.fire_element;
		temp.water_element = gm.pm.water_element;
		temp.earth_element = gm.pm.earth_element;

		temp.pet_ticket = gm.pet_dun.pet_ticket;
		temp.pet_ticket_lv = gm.pet_dun.pet_ticket_lv;
		temp.pet_ticket_refill = gm.pet_dun.pet_ticket_refill;
		temp.week = gm.current_week;

		temp.food_material = gm.food_mgr.food_material;
		temp.food_dungeon_enter_count = gm.food_mgr.dungeon_enter_count;
		// food_lv and food_buff_time both get the local food count, which lets the load loop read
		// them at the same indices.
		temp.food_lv = new int[gm.food_mgr.food.Length];
		for (int i = 0; i < gm.food_mgr.food.Length; i++)
		{
			temp.food_lv[i] = gm.food_mgr.food[i].lv;
		}

		temp.food_buff_time = new float[gm.food_mgr.food.Length];
		for (int i = 0; i < gm.food_mgr.food.Length; i++)
		{
			temp.food_buff_time[i] = gm.food_mgr.food[i].buff_time;
		}

		temp.ruby_log = gm.ruby_log;

		temp.stage_point = gm.stage_point_mgr.stage_point;
		temp.st_stage_point_atk_lv = gm.st_stage_point_atk.lv;
		temp.st_stage_point_soul_lv = gm.st_stage_point_soul.lv;

		// ultimate_stone_log and the jd counters come from live jd fields.
		temp.ultimate_stone_log = gm.jd.dungeon_log;
		temp.jd_crawl_count = gm.jd.dungeon_crawl_count;
		temp.jd_clear_count = gm.jd.dungeon_boss_kill_count;

		temp.exp = gm.exp;
		temp.helper_tutorial = PlayerPrefs.GetInt(gm.helper_box_mgr.helper_tutorial_savename);

		// All six helper arrays get the local helper counts, but the loops start at 1, so index 0
		// stays 0 in every array, matching the load loops.
		temp.helper_melee_piece = new int[gm.melee_helper_mgr.helper.Length];
		temp.helper_range_piece = new int[gm.range_helper_mgr.helper.Length];
		temp.helper_melee_grade = new int[gm.melee_helper_mgr.helper.Length];
		temp.helper_range_grade = new int[gm.range_helper_mgr.helper.Length];
		temp.helper_melee_lv = new int[gm.melee_helper_mgr.helper.Length];
		temp.helper_range_lv = new int[gm.range_helper_mgr.helper.Length];
		for (int i = 1; i < gm.melee_helper_mgr.helper.Length; i++)
        {
			temp.helper_melee_piece[i] = gm.melee_helper_mgr.helper[i].piece;
			temp.helper_melee_grade[i] = gm.melee_helper_mgr.helper[i].grade;
			temp.helper_melee_lv[i] = gm.melee_helper_mgr.helper[i].lv;
		}
		for (int i = 1; i < gm.range_helper_mgr.helper.Length; i++)
		{
			temp.helper_range_piece[i] = gm.range_helper_mgr.helper[i].piece;
			temp.helper_range_grade[i] = gm.range_helper_mgr.helper[i].grade;
			temp.helper_range_lv[i] = gm.range_helper_mgr.helper[i].lv;
		}
		temp.current_melee_helper = gm.melee_helper_mgr.current_helper_num;
		temp.current_range_helper = gm.range_helper_mgr.current_helper_num;

		// Three boxes are read by fixed index, each giving its seed string and current seed.
		temp.piece_box_0_seed = gm.helper_box_mgr.box[0].seed_save_string;
		temp.piece_box_1_seed = gm.helper_box_mgr.box[1].seed_save_string;
		temp.piece_box_2_seed = gm.helper_box_mgr.box[2].seed_save_string;
		temp.piece_box_0_current_seed = gm.helper_box_mgr.box[0].current_seed;
		temp.piece_box_1_current_seed = gm.helper_box_mgr.box[1].current_seed;
		temp.piece_box_2_current_seed = gm.helper_box_mgr.box[2].current_seed;

		temp.sp_boost = gm.stage_point_mgr.sp_boost;
		temp.sp_boost_state = PlayerPrefs.GetInt(gm.stage_point_mgr.sp_boost_state_savename);

		temp.rfp_skill_state_deal = gm.skill_mgr.rfp_skill_state;
		temp.rfp_skill_state_buff = gm.buff_skill_mgr.rfp_skill_state;

		temp.new_quest_refresh_count = gm.qc.refresh_count;

		temp.new_quest_clear_state = new int[gm.qc.quest.Length];
		temp.new_quest_type = new int[gm.qc.quest.Length];
		temp.new_quest_reward_type = new int[gm.qc.quest.Length];
		temp.new_quest_reward_num = new int[gm.qc.quest.Length];
		temp.new_quest_goal = new int[gm.qc.quest.Length];
		for (int i = 0; i < gm.qc.quest.Length; i++)
		{
			temp.new_quest_clear_state[i] = PlayerPrefs.GetInt(gm.qc.quest[i].clear_state_savename);
			// Quest and reward kinds are enums cast to int. The load side stores these ints
			// directly under each quest's keys.
			temp.new_quest_type[i] = (int)gm.qc.quest[i].qt;
			temp.new_quest_reward_type[i] = (int)gm.qc.quest[i].rt;
			temp.new_quest_reward_num[i] = gm.qc.quest[i].reward_type_num;
			temp.new_quest_goal[i] = gm.qc.quest[i].goal;
		}
		temp.review_state = PlayerPrefs.HasKey(gm.mm.review_savename);

		temp.bot_checker_clear_count = gm.bc.clear_count;
		temp.bot_checker_clear_speed = gm.bc.clear_speed;
		temp.bot_checker_fail_count = gm.bc.fail_count;

		temp.helper_exchange_count = gm.helper_ex.exchange_count;

		// Random.Range with ints excludes the upper bound, so the number is an eight-digit value
		// from 10000000 to 99999998. A copy goes into save_number_local for this instance.
		temp.save_number = UnityEngine.Random.Range(10000000, 99999999);
		save_number_local = temp.save_number;

		temp.dungeon_loop = PlayerPrefs.GetInt(gm.dungeon_mgr.dungeon_loop_savename);
		temp.dungeon_auto_exit = PlayerPrefs.GetInt(gm.dungeon_mgr.auto_exit_savename);

		// Lock states are read per relic index from lock_savename plus the index, the same keys
		// the 0.62 load block writes.
		temp.relic_lock = new int[gm.rm.relic.Length];
		for (int i = 0; i < temp.relic_lock.Length; i++)
		{
			temp.relic_lock[i] = PlayerPrefs.GetInt(gm.rm.lock_savename + i);
		}

		temp.st_stage_point_atk_lv_2 = gm.st_stage_point_atk_2.lv;
		temp.st_stage_point_atk_lv_3 = gm.st_stage_point_atk_3.lv;
		temp.st_stage_point_atk_lv_4 = gm.st_stage_point_atk_4.lv;
		temp.st_stage_point_atk_lv_5 = gm.st_stage_point_atk_5.lv;
		temp.st_stage_point_atk_lv_6 = gm.st_stage_point_atk_6.lv;
		temp.st_stage_point_soul_lv_2 = gm.st_stage_point_soul_2.lv;
		temp.st_stage_point_soul_lv_3 = gm.st_stage_point_soul_3.lv;
		temp.st_stage_point_soul_lv_4 = gm.st_stage_point_soul_4.lv;
		temp.st_stage_point_soul_lv_5 = gm.st_stage_point_soul_5.lv;
		temp.st_stage_point_soul_lv_6 = gm.st_stage_point_soul_6.lv;
		temp.st_stage_point_crit_dmg_lv = gm.st_stage_point_crit_dmg.lv;
		temp.st_stage_point_crit_dmg_lv_2 = gm.st_stage_point_crit_dmg_2.lv;
		temp.st_stage_point_crit_dmg_lv_3 = gm.st_stage_point_crit_dmg_3.lv;
		temp.st_stage_point_soul_atk_dmg_lv = gm.st_stage_point_soulatk_dmg.lv;
		temp.st_stage_point_soul_atk_dmg_lv_2 = gm.st_stage_point_soulatk_dmg_2.lv;
		temp.st_stage_point_soul_atk_dmg_lv_3 = gm.st_stage_point_soulatk_dmg_3.lv;

		// 퍼크 시스템 퀘스트
		temp.PerkQuestProgress_Rage = new bool[gm.perk_quest_mgr.perkQuest_Rage.requirements.Count];
		// Each progress array is sized to the perk's requirement count and stays false wherever no
		// key exists. A stored nonzero int becomes true through Convert.ToBoolean. Example: keys
		// holding 1, 0 and nothing for a three-requirement quest give true, false, false.
		string rage = EPerkType.Rage.ToString();
		for (int i = 0; i < temp.PerkQuestProgress_Rage.Length; i++)
		{
			if (PlayerPrefs.HasKey(rage + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i))
			{
				temp.PerkQuestProgress_Rage[i] = System.Convert.ToBoolean(PlayerPrefs.GetInt(rage + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i));
			}
		}

		temp.PerkQuestProgress_Excute = new bool[gm.perk_quest_mgr.perkQuest_Execute.requirements.Count];
		string excute = EPerkType.Execute.ToString();
		for (int i = 0; i < temp.PerkQuestProgress_Excute.Length; i++)
		{
			if (PlayerPrefs.HasKey(excute + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i))
			{
				temp.PerkQuestProgress_Excute[i] = System.Convert.ToBoolean(PlayerPrefs.GetInt(excute + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i));
			}
		}

		temp.PerkQuestProgress_SoulCrit = new bool[gm.perk_quest_mgr.perkQuest_SoulCrit.requirements.Count];
		string crit = EPerkType.SoulCrit.ToString();
		for (int i = 0; i < temp.PerkQuestProgress_SoulCrit.Length; i++)
		{
			if (PlayerPrefs.HasKey(crit + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i))
			{
				temp.PerkQuestProgress_SoulCrit[i] = System.Convert.ToBoolean(PlayerPrefs.GetInt(crit + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i));
			}
		}

		temp.PerkQuestProgress_Shadow = new bool[gm.perk_quest_mgr.perkQuest_Shadow.requirements.Count];
		string shadow = EPerkType.Shadow.ToString();
		for (int i = 0; i < temp.PerkQuestProgress_Shadow.Length; i++)
		{
			if (PlayerPrefs.HasKey(shadow + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i))
			{
				temp.PerkQuestProgress_Shadow[i] = System.Convert.ToBoolean(PlayerPrefs.GetInt(shadow + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i));
			}
		}

		temp.PerkQuestProgress_duelblade = new bool[gm.perk_quest_mgr.perkQuest_DuelBlade.requirements.Count];
		string duelblade = EPerkType.DuelBlade.ToString();
		for (int i = 0; i < temp.PerkQuestProgress_duelblade.Length; i++)
		{
			if (PlayerPrefs.HasKey(duelblade + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i))
			{
				temp.PerkQuestProgress_duelblade[i] = System.Convert.ToBoolean(PlayerPrefs.GetInt(duelblade + gm.perk_quest_mgr.PerkQuest_Requirement_savename + i));
			}
		}

		// 퍼크 시스템 스킬
		temp.perk_global_lv = PlayerPrefs.GetInt(gm.perkSuperMgr.global_perk_mgr.lv_savename);
		temp.perk_global_exp = PlayerPrefs.GetInt(gm.perkSuperMgr.global_perk_mgr.exp_savename);
		// Sub-perk arrays take the local perk counts, so the load loops, which index the local
		// perk arrays by the record's length, see matching sizes when both sides run the same
		// build.
		temp.perk_global_subperk_lv = new int[gm.perkSuperMgr.global_perk_mgr.perk.Length];
		for (int i = 0; i < temp.perk_global_subperk_lv.Length; i++)
		{
			temp.perk_global_subperk_lv[i] = PlayerPrefs.GetInt(gm.perkSuperMgr.global_perk_mgr.perk[i].lv_savename);
		}

		temp.perk_rage_lv = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_rage.lv_savename);
		temp.perk_rage_exp = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_rage.exp_savename);
		temp.perk_rage_subperk_lv = new int[gm.perkSuperMgr.perk_rage.perk.Length];
		for (int i = 0; i < temp.perk_rage_subperk_lv.Length; i++)
		{
			temp.perk_rage_subperk_lv[i] = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_rage.perk[i].lv_savename);
		}

		temp.perk_excute_lv = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_execute.lv_savename);
		temp.perk_excute_exp = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_execute.exp_savename);
		temp.perk_excute_subperk_lv = new int[gm.perkSuperMgr.perk_execute.perk.Length];
		for (int i = 0; i < temp.perk_excute_subperk_lv.Length; i++)
		{
			temp.perk_excute_subperk_lv[i] = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_execute.perk[i].lv_savename);
		}

		temp.perk_soulcrit_lv = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_soulcrit.lv_savename);
		temp.perk_soulcrit_exp = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_soulcrit.exp_savename);
		temp.perk_soulcrit_subperk_lv = new int[gm.perkSuperMgr.perk_soulcrit.perk.Length];
		for (int i = 0; i < temp.perk_soulcrit_subperk_lv.Length; i++)
		{
			temp.perk_soulcrit_subperk_lv[i] = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_soulcrit.perk[i].lv_savename);
		}

		temp.perk_shadow_lv = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_shadow.lv_savename);
		temp.perk_shadow_exp = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_shadow.exp_savename);
		temp.perk_shadow_subperk_lv = new int[gm.perkSuperMgr.perk_shadow.perk.Length];
		for (int i = 0; i < temp.perk_shadow_subperk_lv.Length; i++)
		{
			temp.perk_shadow_subperk_lv[i] = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_shadow.perk[i].lv_savename);
		}

		temp.perk_duelblade_lv = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_DuelBlade.lv_savename);
		temp.perk_duelblade_exp = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_DuelBlade.exp_savename);
		temp.perk_duelblade_subperk_lv = new int[gm.perkSuperMgr.perk_DuelBlade.perk.Length];
		for (int i = 0; i < temp.perk_duelblade_subperk_lv.Length; i++)
		{
			temp.perk_duelblade_subperk_lv[i] = PlayerPrefs.GetInt(gm.perkSuperMgr.perk_DuelBlade.perk[i].lv_savename);
		}

		// The equipped-perk choice is read from PlayerPrefs.
		temp.current_perk_equipped = PlayerPrefs.GetInt(gm.perkSuperMgr.CURRENT_PERK_MGR_SAVENAME);

		// Package buy counts follow the local package_savename list, one count per key.
		temp.pack_2019_03_buy_count = new int[gm.cash_mgr.package_savename.Length];
		for (int i = 0; i < gm.cash_mgr.package_savename.Length; i++)
		{
			temp.pack_2019_03_buy_count[i] = PlayerPrefs.GetInt(gm.cash_mgr.package_savename[i]);
		}

		// Read with GetString, so a missing key gives an empty month string.
		temp.lastMonth = PlayerPrefs.GetString(MonthCheck.instance.LAST_MONTH_SAVENAME);

		temp.kingsReward_HighestRewardedStage = gm.king_reward.highestRewardedStage;

		temp.hideMaxLvStat = gm.ssm.HideMaxLvStat;

		temp.monthlySpendCash = MonthCheck.instance.monthlySpendCash;

		temp.event201903_event_item = Event201902.instance.eventItem;
		// One buy count per local event store item, taken from the live itemBuyCount.
		temp.event201903_reward_item_buy_count = new int[Event201902.instance.eventStore.Length];
		for (int i = 0; i < temp.event201903_reward_item_buy_count.Length; i++)
		{
			temp.event201903_reward_item_buy_count[i] = Event201902.instance.eventStore[i].itemBuyCount;
		}

		temp.lastestOrderId = gm.cash_mgr.lastestOrderId;

		temp.totalDungeonClear = gm.info.totalDungeonClear;

		// 에픽 소드 뽑기 샵
		temp.epicSword_GachaX1BuyCount = EpicSwordGachaShop.instance.gachaX1BuyCount;
		temp.epicSword_GachaX5BuyCount = EpicSwordGachaShop.instance.gachaX5BuyCount;
		// 에픽 소드 뽑기 매니저
		temp.epicSword_GachaX1UseCount = EpicSwordGachaManager.instance.gachaX1UseCount;
		temp.epicSword_GachaX5UseCount = EpicSwordGachaManager.instance.gachaX5UseCount;
		temp.epicSword_BonusGachaUseCount = EpicSwordGachaManager.instance.bonusGachaUseCount;
		temp.epicSword_TotalGachaUseCount = EpicSwordGachaManager.instance.totalGachaUseCount;
		temp.epicSword_SealedSword = EpicSwordGachaManager.instance.normalGacha;
		temp.epicSword_BonusPoint = EpicSwordGachaManager.instance.bonusGachaPoint;
		// These four strings are filled only when their keys exist. Otherwise they keep
		// PlayerData's defaults, which the load side writes back as they are.
		if (PlayerPrefs.HasKey(EpicSwordGachaManager.instance.NORMAL_GACHA_SEED_STATE_SAVENAME))
		{
			temp.epicSword_GachaNormalSeed = PlayerPrefs.GetString(EpicSwordGachaManager.instance.NORMAL_GACHA_SEED_STATE_SAVENAME);
		}
		if (PlayerPrefs.HasKey(EpicSwordGachaManager.instance.BONUS_GACHA_SEED_STATE_SAVENAME))
		{
			temp.epicSword_GachaBonusSeed = PlayerPrefs.GetString(EpicSwordGachaManager.instance.BONUS_GACHA_SEED_STATE_SAVENAME);
		}
		// 에픽 소드 매니저
		if (PlayerPrefs.HasKey(EpicSwordManager.instance.curEquipSwordSaveName))
		{
			temp.epicSword_Current_Equip = PlayerPrefs.GetString(EpicSwordManager.instance.curEquipSwordSaveName);
		}
		if (PlayerPrefs.HasKey(EpicSwordManager.instance.userEpicSwordInventorySaveName))
		{
			temp.epicSword_Inventory_Data = PlayerPrefs.GetString(EpicSwordManager.instance.userEpicSwordInventorySaveName);
		}
		// 에픽 소드 튜토리얼 완료 여부
		if (PlayerPrefs.HasKey("tutorial_epic_sword_system"))
		{
			temp.epicSword_tutorial = 1;
		}
		// GetString gives an empty string when no history is stored. OnLoadComplete skips empty
		// values through IsNullOrEmpty, so an empty field leaves the local history in place.
		temp.usedPushIdListJson = PlayerPrefs.GetString("notiftication_history_json");

		temp.epicSword_SGradeHonGetCount = EpicSwordGachaManager.instance.sGradeHonGetCount;
		temp.epicSword_AGradeHonGetCount = EpicSwordGachaManager.instance.aGradeHonGetCount;
		temp.epicSword_BGradeHonGetCount = EpicSwordGachaManager.instance.bGradeHonGetCount;
		temp.epicSword_CGradeHonGetCount = EpicSwordGachaManager.instance.cGradeHonGetCount;
		// The FCM total comes from PlayerPrefs, while the epic sword grade counts above are live
		// fields.
		temp.totalFCMGetCount = PlayerPrefs.GetInt(FCM.instance.TOTAL_FCM_GET_COUNT_SAVENAME);

		temp.towerDungeon_ticketCount = TowerDungeonManager.instance.towerDungeonTicketCount;
		temp.towerDungeon_ticketRefillCount = TowerDungeonManager.instance.ticketRefillCount;
		temp.towerDungeon_grade = TowerDungeonManager.instance.grade;
		temp.towerDungeon_highestFloor = TowerDungeonManager.instance.highestFloor;
		// The tower dungeon ticket, refill, grade and floor values are live fields; enter, clear
		// and reward counts are read from their PlayerPrefs keys.
		temp.towerDungeon_enterCount = PlayerPrefs.GetInt(TowerDungeonManager.instance.ENTER_COUNT_SAVENAME);
		temp.towerDungeon_clearCount = PlayerPrefs.GetInt(TowerDungeonManager.instance.CLEAR_COUNT_SAVENAME);
		temp.towerDungeon_clearRewardCount = PlayerPrefs.GetInt(TowerDungeonManager.instance.CLEAR_REWARD_GET_COUNT_SAVENAME);
		temp.towerDungeon_repeatRewardCount = PlayerPrefs.GetInt(TowerDungeonManager.instance.REPEAT_REWARD_GET_COUNT_SAVENAME);

		return temp;
	}

	/// <summary>
	/// Lets other code replace the locally remembered save number without building a record.
	/// </summary>
	public void Set_Save_Number_Local(int value)
	{
		save_number_local = value;
	}

	/// <summary>
	/// Guard that keeps a second Check_Save from starting while a read is in flight. It stays true
	/// until OnCheckComplete runs.
	/// </summary>
	bool checking = false;
	/// <summary>
	/// Starts a cloud read whose callback only records the cloud save number and clears the save
	/// icon. It does nothing while a check is pending or when the device reports no network, and
	/// unlike LoadData it shows no message in that case.
	/// </summary>
	public void Check_Save()
	{
		if (!checking)
		{
			if (Application.internetReachability != NetworkReachability.NotReachable )
            {
				id_data_load = false;
				checking = true;

				PlayCloudDataManager.Instance.LoadFromCloud(OnCheckComplete);
			}
		}
	}

	// 체크 완료 시 실행
	void OnCheckComplete(string dataToLoad)
	{
		// The whole record is parsed, but only save_number is kept.
		PlayerData temp = JsonUtility.FromJson<PlayerData>(dataToLoad);
		save_number_cloud = temp.save_number;
		// Receiving the cloud record hides the save icon at once and stops its pending hide timer.
		obj_save_icon.SetActive(false);
		if (Cor_Current_SaveIcon_Timer != null)
		{
			StopCoroutine(Cor_Current_SaveIcon_Timer);
		}

		// Cleared last, so a new Check_Save can start only after this callback has run.
		checking = false;
	}


	/// <summary>
	/// Fallback scene loader started by OnLoadComplete. WaitForSeconds uses scaled time, so the 12
	/// seconds depend on Time.timeScale, which OnLoadComplete sets to 1.
	/// </summary>
	IEnumerator Cor_Timer()
	{
		yield return new WaitForSeconds(12);
		LoadingSceneManager.LoadScene("main");
	}

	/// <summary>
	/// Public entry for saving. Each call cancels any waiter still pending and starts a new one, so
	/// rapid calls collapse into a single DoSaveData after the last of them.
	/// </summary>
	public void SaveData()
	{
		if (SaveWaiter != null)
		{
			StopCoroutine(SaveWaiter);
			SaveWaiter = null;
		}
		SaveWaiter = StartCoroutine(SaveDataWaiter());
	}

	/// <summary>
	/// Hides the save icon after a delay. The wait is in scaled time and multiplied by time_mult.
	/// Example: with time_mult 1 and timeScale 1 the icon stays up 15 seconds, and with time_mult 2
	/// it stays up 30 scaled seconds.
	/// </summary>
	IEnumerator Cor_SaveIcon_Timer()
	{
		yield return new WaitForSeconds(15 * GameManager.instance.time_mult);
		obj_save_icon.SetActive(false);
	}
}
