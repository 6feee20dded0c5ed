/*
 * Same ruby-priced artifact flow, with unlock stage 300 and 400 percent per level. Start stores
 * the lock key and level 1 before Refresh, because Refresh ignores a locked artifact. It then runs
 * the horn dialog with Refresh as its callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_AtkMult_2 : StatManager {

	private int cost_origin;
	private int cost_amount;
	private int lvup_cost;
	public string lockname = "arti_atkmult_2_open";
	public int arti_amount = 400;

	public Text txt_unlock_lv;
	public string str_unlock_lv;
	
	void Awake(){
		gm = GameManager.instance;

		unlock_lv = 300;
		arti_amount = 400;
		cost_origin = 100;
		cost_amount = 100;

        max_lv = 50;

		gm.Language_Changer(gm.ep.ld_global_info, 0, ref str_unlock_lv);
		txt_unlock_lv.text = string.Format("{0:N0} " + str_unlock_lv, unlock_lv);

		Load();
		Refresh();
		// This is set after the first Refresh, so that call runs with active_counter's earlier
		// value and only later refreshes recount attack power.
		active_counter = true;
	}

	void Start(){
		if (gm.sm.highest_lv > 300 && !PlayerPrefs.HasKey(lockname)) {
			PlayerPrefs.SetInt (lockname, 1);
			PlayerPrefs.SetInt (savename, 1);
			Refresh ();
			gm.dm.Start_Event (gm.ep.dialog_arti_horn, Refresh);
		}
	}

	public void Get_Arti(){

		gm.mm.Get_Message(0,"Icon/artifact_horn", item_name + "!!");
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
			// Shows arti_amount * lv as a percentage, e.g. lv 2 gives +800%.
			menu.txt_info.text = string.Format (item_info + " +{0:N0}%", arti_amount * lv);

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
