/*
 * Ruby-priced artifact unlocked past stage 500. Once active_counter is set, its Refresh first
 * refreshes gm.st_rp_mult and then recounts attack power, but only if helper 5 has a positive
 * grade.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_RpMult : StatManager {

	private int cost_origin;
	private int cost_amount;
	private int lvup_cost;
	private float amount;
	public string lockname = "arti_rpmult_open";
	public int arti_amount = 50;

	public Text txt_unlock_lv;
	public string str_unlock_lv;
	
	void Awake(){
		gm = GameManager.instance;

		unlock_lv = 500;
		arti_amount = 50;
        cost_origin = 100;
        cost_amount = 100;

        max_lv = 50;

		gm.Language_Changer(gm.ep.ld_global_info, 0, ref str_unlock_lv);
		txt_unlock_lv.text = string.Format("{0:N0} " + str_unlock_lv, unlock_lv);

		Load();
		Refresh();
		// active_counter turns true only after this first Refresh, so the Awake pass skips the
		// st_rp_mult refresh and the recount unless it was already true.
		active_counter = true;
	}

	void Start(){
		// Unlocks from highest stage 501 on; the stored lock key keeps this from repeating on
		// later starts.
		if (gm.sm.highest_lv > 500 && !PlayerPrefs.HasKey(lockname)) {
			PlayerPrefs.SetInt (lockname, 1);
			PlayerPrefs.SetInt (savename, 1);
			Refresh ();
			gm.dm.Start_Event (gm.ep.dialog_arti_phone, Get_Arti);
		}
	}

	public void Get_Arti(){

		gm.mm.Get_Message(0,"Icon/artifact_phone", item_name + "!!");
		Refresh();
	}

	public override void Refresh(){
		if (PlayerPrefs.HasKey (lockname)) {
			obj_locker.SetActive (false);
			Load ();

			if (active_counter) {
				gm.st_rp_mult.Refresh ();

				if (gm.range_helper_mgr.helper[5].grade > 0){
					gm.Count_Attack_Power ();
				}

			}

			// At lv 0 the first level costs 100 rubies; at lv 49 the last costs 5,000.
			lvup_cost = cost_origin + (lv * cost_amount);
			menu.txt_cost.text = string.Format ("{0}", lvup_cost);
			menu.txt_head.text = "Lv " + lv + " " + item_name;
            // For example, lv 4 displays +200%, from 50 * 4.
            menu.txt_info.text = string.Format(item_info + " +{0:N0}%", arti_amount * lv);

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
