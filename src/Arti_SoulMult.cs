/*
 * Ruby-priced artifact unlocked past stage 350. Once unlocked and after Awake, it has the game
 * manager recount tap soul and auto soul. It also recounts attack power when first_count is set
 * and helper 5 has a positive grade.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_SoulMult : StatManager {

	private int cost_origin;
	private int cost_amount;
	private int lvup_cost;
	public string lockname = "arti_soulmult_open";
	public int arti_amount = 250;
	public int total_amount;

	public Text txt_unlock_lv;
	public string str_unlock_lv;
	
	void Awake(){
		gm = GameManager.instance;

		unlock_lv = 350;
		arti_amount = 250;
		cost_origin = 75;
		cost_amount = 75;

        max_lv = 50;

		gm.Language_Changer(gm.ep.ld_global_info, 0, ref str_unlock_lv);
		txt_unlock_lv.text = string.Format("{0:N0} " + str_unlock_lv, unlock_lv);

		Load();
		Refresh();
		active_counter = true;
	}

	void Start(){
		// Fires only after stage 350, and only while the lock key is absent.
		if (gm.sm.highest_lv > unlock_lv && !PlayerPrefs.HasKey(lockname)) {
			PlayerPrefs.SetInt (lockname, 1);
			PlayerPrefs.SetInt (savename, 1);
			Refresh ();
			gm.dm.Start_Event (gm.ep.dialog_arti_soul, Get_Arti);
		}
	}

	public void Get_Arti(){

		gm.mm.Get_Message(0,"Icon/artifact_soul", item_name + "!!");
		Refresh();
	}

	public override void Refresh(){
        // Computed before the lock check and before Load, so it reflects lv as it stood when
        // Refresh began; lv 2 gives 500.
        total_amount = lv * arti_amount;

        if (PlayerPrefs.HasKey (lockname)) {
			obj_locker.SetActive (false);
			Load ();

			if (active_counter) {
				gm.Count_Tap_Soul ();
				gm.Count_AutoSoul ();
				if (gm.first_count && gm.range_helper_mgr.helper[5].grade > 0){
					gm.Count_Attack_Power ();
				}
			}

			// The cost runs 75 + lv * 75: lv 3 costs 300 rubies.
			lvup_cost = cost_origin + (lv * cost_amount);
			menu.txt_cost.text = string.Format ("{0}", lvup_cost);
			menu.txt_head.text = "Lv " + lv + " " + item_name;
			// Uses the shared stat_drop_soul label rather than item_info.
			menu.txt_info.text = string.Format (gm.lm.stat_drop_soul + " +{0:N0}%", total_amount);
			if (lv >= max_lv) {
				menu.txt_cost.text = "MAX";
			} 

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
