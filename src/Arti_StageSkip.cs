/*
 * Ruby-priced artifact unlocked past stage 700 and capped at 30 levels, which keeps the public
 * arti_percent equal to arti_amount * lv. Start's unlock dialog calls Get_Arti, which shows the
 * message, refreshes and pushes a cloud save.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_StageSkip : StatManager {

	private int cost_origin;
	private int cost_amount;
	private int lvup_cost;
	public string lockname = "arti_stageskip_open";
	public int arti_amount = 1;
	public int arti_percent = 0;

	public Text txt_unlock_lv;
	
	void Awake(){
		gm = GameManager.instance;

		unlock_lv = 700;
		arti_amount = 1;
		cost_origin = 200;
		cost_amount = 100;

		max_lv = 30;

		txt_unlock_lv.text = string.Format("{0:N0} " + gm.lm.stage, unlock_lv);

		Load();
		Refresh();
		active_counter = true;
	}
	void Start(){
		if (gm.sm.highest_lv > unlock_lv && !PlayerPrefs.HasKey(lockname)) {
			PlayerPrefs.SetInt (lockname, 1);
			PlayerPrefs.SetInt (savename, 1);
			Refresh ();
			gm.dm.Start_Event (gm.ep.dialog_arti_stage_skip, Get_Arti);
		}
	}
	public void Get_Arti(){
		gm.mm.Get_Message(0,"Icon/artifact_stageskip", item_name + "!!");
		Refresh();
		gm.cloud.SaveData();
	}

	public override void Refresh(){
		if (PlayerPrefs.HasKey (lockname)) {
			obj_locker.SetActive (false);
			Load ();

			// Recounts attack power whenever helper 5 has a positive grade, with no active_counter
			// or first_count check.
			if (gm.range_helper_mgr.helper[5].grade > 0){
				gm.Count_Attack_Power ();
			}

			// With arti_amount 1, arti_percent equals lv: lv 8 gives 8.
			arti_percent = arti_amount * lv;
			// Costs 200 + lv * 100, so lv 8 costs 1,000 rubies.
			lvup_cost = cost_origin + (lv * cost_amount);
			menu.txt_cost.text = string.Format ("{0}", lvup_cost);
			menu.txt_head.text = "Lv " + lv + " " + item_name;
			menu.txt_info.text = string.Format (item_info + " {0:N0}%", arti_amount * lv);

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
