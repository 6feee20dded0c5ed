/*
 * Ruby-priced artifact unlocked past stage 800 that also keeps a public stat_repeat derived from
 * its level. Levels load from PlayerPrefs, and each purchase saves locally and to the cloud.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_AtkMult_3 : StatManager {

	private int cost_origin;
	private int cost_amount;
	private int lvup_cost;
	public string lockname = "arti_atkmult_3_open";
	public int arti_amount = 20;
	public int stat_repeat = 0;

	public Text txt_unlock_lv;
	public string str_unlock_lv;
	
	void Awake(){
		gm = GameManager.instance;

		unlock_lv = 800;
		arti_amount = 20;
		cost_origin = 100;
		cost_amount = 100;

        max_lv = 50;

		gm.Language_Changer(gm.ep.ld_global_info, 0, ref str_unlock_lv);
		txt_unlock_lv.text = string.Format("{0:N0} " + str_unlock_lv, unlock_lv);

		Load();
		Refresh();
		active_counter = true;
	}

	void Start(){
		if (gm.sm.highest_lv > unlock_lv && !PlayerPrefs.HasKey(lockname)) {
			PlayerPrefs.SetInt (lockname, 1);
			PlayerPrefs.SetInt (savename, 1);
			Refresh ();
			gm.dm.Start_Event (gm.ep.dialog_arti_atkmult_3, Refresh);
		}
	}

	public void Get_Arti(){
		gm.mm.Get_Message(0,"Icon/artifact_atkmult_3", item_name + "!!");
		Refresh();
		gm.cloud.SaveData();
	}

	public override void Refresh(){
		if (PlayerPrefs.HasKey (lockname)) {
			obj_locker.SetActive (false);
			Load ();

			// This is integer math: with arti_amount 20, lv 7 gives 140 / 10 = 14, and lv 1 gives
			// 2.
			stat_repeat = arti_amount * lv / 10;
				
			if (active_counter) {
				gm.Count_Attack_Power ();
			}

			// LvUp charges this cached value rather than recomputing it; at lv 4 it is 500 rubies.
			lvup_cost = cost_origin + (lv * cost_amount);
			menu.txt_cost.text = string.Format ("{0}", lvup_cost);
			menu.txt_head.text = "Lv " + lv + " " + item_name;
            menu.txt_info.text = string.Format(item_info + " +{0:N0}%", arti_amount * lv);

            if (lv >= max_lv) {
				menu.txt_cost.text = "MAX";
			} 
		}
	}

	public override void LvUp(){
		// Both the level cap and the ruby balance must pass; otherwise nothing changes.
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
