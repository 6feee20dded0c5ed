/*
 * Runs one ruby-priced artifact whose level is kept in PlayerPrefs under savename. Awake sets its
 * constants, fills the unlock label, loads and refreshes. Start unlocks it once the best stage
 * passes unlock_lv. Refresh redraws the shop entry and recounts attack power. LvUp spends the cost
 * that Refresh last computed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_AtkMult : StatManager {

	private int cost_origin = 100;
	private int cost_amount = 100;
	private int lvup_cost;
	public string lockname = "arti_atkmult_open";
	public int arti_amount = 200;

	public Text txt_unlock_lv;
	public string str_unlock_lv;
	
	void Awake(){
		gm = GameManager.instance;

		unlock_lv = 150;
		arti_amount = 200;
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
		// The test is strictly greater, so the artifact unlocks from highest stage 151 on, and
		// only once, because the lock key is then stored.
		if (gm.sm.highest_lv > unlock_lv && !PlayerPrefs.HasKey(gm.arti_atkmult.lockname)) {
            PlayerPrefs.SetInt (lockname, 1);
			PlayerPrefs.SetInt (savename, 1);
			Refresh ();
			gm.dm.Start_Event (gm.ep.dialog_arti_heart, gm.arti_atkmult.Get_Arti);
		}
	}

	public void Get_Arti(){

		gm.mm.Get_Message(0,"Icon/artifact_heart", item_name + "!!");
		Refresh();
	}

	public override void Refresh(){
		if (PlayerPrefs.HasKey (lockname)) {
			obj_locker.SetActive (false);
			Load ();

			if (active_counter) {
				gm.Count_Attack_Power ();
			}

			// The price rises linearly: at lv 3 this is 100 + 3 * 100 = 400 rubies.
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
