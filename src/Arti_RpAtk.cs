/*
 * Ruby-priced artifact unlocked past stage 600, costing 200 + lv * 100 rubies per level up to 50
 * levels. Once unlocked, each Refresh reloads the level and, after Awake, recounts attack power.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_RpAtk : StatManager {

	private int cost_origin;
	private int cost_amount;
	private int lvup_cost;
	public string lockname = "arti_rpatk_open";
	public int arti_amount = 5;

	public Text txt_unlock_lv;
	public string str_unlock_lv;
	
	void Awake(){
		gm = GameManager.instance;

		unlock_lv = 600;
		arti_amount = 5;
		cost_origin = 200;
		cost_amount = 100;

        max_lv = 50;

		gm.Language_Changer(gm.ep.ld_global_info, 0, ref str_unlock_lv);
		txt_unlock_lv.text = string.Format("{0:N0} " + str_unlock_lv, unlock_lv);

		Load();
		Refresh();
		active_counter = true;
	}
	void Start(){
		// Uses the literal 600, which equals unlock_lv, so changing unlock_lv alone leaves this
		// check as it is.
		if (gm.sm.highest_lv > 600 && !PlayerPrefs.HasKey(lockname)) {
			PlayerPrefs.SetInt (lockname, 1);
			PlayerPrefs.SetInt (savename, 1);
			Refresh ();
			gm.dm.Start_Event (gm.ep.dialog_arti_sword, Get_Arti);
		}
	}
	public void Get_Arti(){
		gm.mm.Get_Message(0,"Icon/artifact_sword", item_name + "!!");
		Refresh();
	}

	public override void Refresh(){
		if (PlayerPrefs.HasKey (lockname)) {
			obj_locker.SetActive (false);
			Load ();

			if (active_counter) {
				gm.Count_Attack_Power ();
			}

			lvup_cost = cost_origin + (lv * cost_amount);
			menu.txt_cost.text = string.Format ("{0}", lvup_cost);
			menu.txt_head.text = "Lv " + lv + " " + item_name;
            // The bonus is shown as arti_amount * lv: lv 10 gives +50%.
            menu.txt_info.text = string.Format(item_info + " +{0:N0}%", arti_amount * lv);

            if (lv >= max_lv) {
				menu.txt_cost.text = "MAX";
			} 
		}
	}

	public override void LvUp(){
		// A purchase needs lv below 50 and enough rubies. It then saves the level locally before
		// Refresh reloads it, and pushes a cloud save.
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
