/*
 * Ruby-priced artifact with a fractional bonus of 0.5 per level, capped at 10 levels and unlocked
 * past stage 400. Its Refresh does not use active_counter. It recounts attack power only when
 * gm.first_count is set and helper 5 has a grade above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_BossTime : StatManager {
          
	private int cost_origin;
	private int cost_amount;
	private int lvup_cost;
	public string lockname = "arti_bosstime_open";
	public float arti_amount = 0.5f;

	public Text txt_unlock_lv;
	public string str_unlock_lv;

	void Awake(){
		gm = GameManager.instance;

		unlock_lv = 400;
		arti_amount = 0.5f;
		cost_origin = 100;
		cost_amount = 100;

        max_lv = 10;

		gm.Language_Changer(gm.ep.ld_global_info, 0, ref str_unlock_lv);
		txt_unlock_lv.text = string.Format("{0:N0} " + str_unlock_lv, unlock_lv);

		Load();
		Refresh();
	}

	void Start(){
		if (gm.sm.highest_lv > unlock_lv && !PlayerPrefs.HasKey(lockname)) {
			PlayerPrefs.SetInt (lockname, 1);
			PlayerPrefs.SetInt (savename, 1);
			Refresh ();
			gm.dm.Start_Event (gm.ep.dialog_arti_watch, Get_Arti);
		}
	}

	public void Get_Arti(){

		gm.mm.Get_Message(0,"Icon/artifact_watch", item_name + "!!");
		Refresh();
	}

	public override void Refresh(){
		if (PlayerPrefs.HasKey (lockname)) {
			obj_locker.SetActive (false);
			Load ();

			if (gm.first_count && gm.range_helper_mgr.helper[5].grade > 0){
				gm.Count_Attack_Power ();
			}

			// At lv 9 the next level costs 100 + 900 = 1,000 rubies; at lv 10 the label switches
			// to MAX.
			lvup_cost = cost_origin + (lv * cost_amount);
			menu.txt_cost.text = string.Format ("{0}", lvup_cost);
			menu.txt_head.text = "Lv " + lv + " " + item_name;
            // N1 keeps one decimal: lv 3 shows +1.5, and lv 10 shows +5.0.
            menu.txt_info.text = string.Format(item_info + " +{0:N1}", arti_amount * lv);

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
