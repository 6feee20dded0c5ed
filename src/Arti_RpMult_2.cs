/*
 * Ruby-priced artifact unlocked past stage 1,000 whose PlayerPrefs key names are fixed in Awake,
 * overriding any inspector value. Unlocking goes through Get_Arti, which checks the lock key
 * itself, so repeated calls grant the artifact only once.
 */
using UnityEngine;
using UnityEngine.UI;
	
public class Arti_RpMult_2 : StatManager {

	const int cost_origin = 100;
	const int cost_amount = 100;
	int lvup_cost;
	public string lockname = "arti_rpmult2_open";
	public const string ICON_PATH = "Icon/artifact_1000";
	public int total_amount;
	public int arti_amount = 5;

	public Text txt_unlock_lv;
	
	void Awake(){
		gm = GameManager.instance;
        lockname = "arti_rpmult2_open";
		savename = "arti_rpmult2_lv";

        unlock_lv = 1000;
		arti_amount = 5;
        max_lv = 50;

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
			Refresh ();
			// The level is stored and Refresh has run before the message appears, so the shop
			// entry already shows level 1.
			gm.mm.Get_Message (0, ICON_PATH, item_name + "!!");
			gm.mm.Active_Dialog ("Artifact_14");
		}
	}

	public override void Refresh(){
		if (PlayerPrefs.HasKey (lockname)) {
			obj_locker.SetActive (false);
			// Reads lv through gm.Load_Int_v2 with savename and 0, instead of the base Load.
			gm.Load_Int_v2 (ref savename, ref lv, 0);
            // total_amount holds the bonus, e.g. lv 6 gives 30.
            total_amount = lv * arti_amount;

			if (gm.first_count && gm.range_helper_mgr.helper[5].grade > 0){
				gm.Count_Attack_Power ();
			}

			// The price uses the literal 100s, matching the constants: lv 6 costs 700 rubies.
			lvup_cost = 100 + (lv * 100);
			if (lv >= max_lv) {
				menu.txt_cost.text = "MAX";
			} 
            else{
				menu.txt_cost.text = string.Format ("{0}", lvup_cost);
			}
			menu.txt_head.text = "Lv " + lv + " " + item_name;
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
