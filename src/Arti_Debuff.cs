/*
 * Ruby-priced artifact capped at 30 levels and unlocked past stage 250. Its Refresh ends by
 * calling gm.bhm.Refresh_Mob_Hp.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_Debuff : StatManager {

	private int cost_origin;
	private int cost_amount;
	private int lvup_cost;
	public string lockname = "arti_debuff_open";
	public int arti_amount = 1;

	public Text txt_unlock_lv;
	public string str_unlock_lv;
	
	void Awake(){
		gm = GameManager.instance;

		unlock_lv = 250;
		arti_amount = 1;
		cost_origin = 150;
		cost_amount = 150;

        max_lv = 30;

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
			gm.dm.Start_Event (gm.ep.dialog_arti_debuff, Get_Arti);
		}
	}

	public void Get_Arti(){

		gm.mm.Get_Message(0,"Icon/artifact_debuff", item_name + "!!");
		Refresh();
	}

	public override void Refresh(){
		if (PlayerPrefs.HasKey (lockname)) {
			obj_locker.SetActive (false);
			// Only hiding the locker and loading depend on the lock key. Everything after this
			// runs on every Refresh, locked or not, using whatever lv holds.
			Load (1);
		}
		if (gm.first_count && gm.range_helper_mgr.helper[5].grade > 0){
			gm.Count_Attack_Power ();
		}

		// The price is steeper here: 150 + lv * 150, so lv 2 costs 450 rubies.
		lvup_cost = cost_origin + (lv * cost_amount);
		menu.txt_cost.text = string.Format ("{0}", lvup_cost);
		menu.txt_head.text = "Lv " + lv + " " + item_name;
        // Shows lv directly as the percentage: lv 5 reads -5%.
        menu.txt_info.text = string.Format(item_info + " -{0}%", lv);

        if (lv >= max_lv) {
			menu.txt_cost.text = "MAX";
		} 

		// Runs after the labels update, on every Refresh, including the one in Awake.
		gm.bhm.Refresh_Mob_Hp ();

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
