/*
 * Ruby-priced artifact unlocked past stage 900 and capped at 30 levels. Its PlayerPrefs keys are
 * fixed in Awake, and unlocking runs through Get_Arti's own lock-key check. Once unlocked, and
 * only while gm.first_count is set, Refresh triggers a stage jump chance recount. It also recounts
 * attack power when helper 5 has a positive grade.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_StageJump : StatManager {
	const int cost_origin = 200;
	const int cost_amount = 200;
	int lvup_cost;
	public string lockname = "arti_stagejump_open";
	public const string ICON_PATH = "Icon/artifact_900";
	public int arti_amount = 1;
	public Text txt_unlock_lv;
	
	void Awake(){
		gm = GameManager.instance;
        lockname = "arti_stagejump_open";
        savename = "arti_stagejump_lv";

		unlock_lv = 900;
		arti_amount = 1;
		max_lv = 30;

		txt_unlock_lv.text = string.Format("{0:N0} " + gm.lm.stage, unlock_lv);

		Load();
		Refresh();
		active_counter = true;
	}

	void Start(){
		Check_Get_Arti ();
	}

	public void Check_Get_Arti(){
		if (gm.sm.highest_lv > unlock_lv && !PlayerPrefs.HasKey(lockname)) {
			Get_Arti ();
		}
	}

	public void Get_Arti(){
		if (!PlayerPrefs.HasKey (lockname)) {
			PlayerPrefs.SetInt(lockname, 1);
			PlayerPrefs.SetInt (savename, 1);
			// Refresh needs the lock key set above; otherwise it would skip the update.
			Refresh ();
			gm.mm.Get_Message (0, ICON_PATH, item_name + "!!");
			gm.mm.Active_Dialog ("Artifact_13");
		}
	}

	public override void Refresh(){
		if (PlayerPrefs.HasKey (lockname)) {
			obj_locker.SetActive (false);
			gm.Load_Int_v2 (ref savename, ref lv, 0);
			if (gm.first_count) {
				gm.Count_Stage_Jump_Chance ();
				if (gm.range_helper_mgr.helper[5].grade > 0){
					gm.Count_Attack_Power ();
				}
			}
			// This matches the constants: lv 0 costs 200 rubies, and lv 29 costs 6,000.
			lvup_cost = 200 + (lv * 200);
			if (lv >= max_lv) {
				menu.txt_cost.text = "MAX";
			} 
            else{
				menu.txt_cost.text = string.Format ("{0}", lvup_cost);
			}
			menu.txt_head.text = "Lv " + lv + " " + item_name;
			// With arti_amount 1 the shown bonus equals lv, e.g. lv 12 reads +12%.
			menu.txt_info.text = string.Format (item_info + " +{0:N0}%", (arti_amount * lv));
		}
	}

	public override void LvUp(){
		if(lv < max_lv && gm.ruby >= lvup_cost){
			gm.ruby -= lvup_cost;
			lv += 1;
			PlayerPrefs.SetInt (savename, lv);
			Refresh ();
			Buy_Sound ();
			gm.cloud.SaveData();
		}

	}
}
