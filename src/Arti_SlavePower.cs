/*
 * Ruby-priced artifact unlocked past stage 50 whose Refresh runs even while locked. It derives
 * stat_amount from its level and the swordsmanship record, and computes a BigInteger attack value
 * for its info label. Levels cost 25 + lv * 25 rubies, up to 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class Arti_SlavePower : StatManager {

	private int cost_origin;
	private int cost_amount;
	private int lvup_cost;
	public string lockname = "arti_slavepower_open";
	public int arti_amount = 5;

	public Text txt_unlock_lv;
	public string str_unlock_lv;
    public ulong stat_amount;
    public string str_stat;

    private Keiwando.BigInteger.BigInteger belt_atk;

    void Awake(){
		gm = GameManager.instance;

		unlock_lv = 50;
		arti_amount = 5;
		cost_origin = 25;
		cost_amount = 25;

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
			gm.dm.Start_Event (gm.ep.dialog_arti_belt, gm.arti_slavepower.Get_Arti);
		}
	}

	public void Get_Arti(){

		gm.mm.Get_Message(0,"Icon/artifact_belt", item_name + "!!");
		Refresh();
	}

	public override void Refresh(){
		if (PlayerPrefs.HasKey (lockname)) {
			obj_locker.SetActive (false);
			Load ();
		}

        // This is integer division: with highest_lv 45 the factor is 1 + 2 = 3, so lv 4 gives 12.
        stat_amount = (ulong)(lv * (1 + (gm.st_swordsmanship.highest_lv / 20)));

        if (active_counter) {
			gm.Count_Attack_Power ();
		}

		lvup_cost = cost_origin + (lv * cost_amount);
		menu.txt_cost.text = string.Format ("{0}", lvup_cost);
		menu.txt_head.text = "Lv " + lv + " " + item_name;

        // Indexes the sword table at lv * arti_amount, so lv 50 reads entry 250, and the table
        // must reach that far.
        belt_atk = new Keiwando.BigInteger.BigInteger(gm.ep.list_zip_data_sword[lv * arti_amount].swordsmanship_amount);
        if (gm.arti_swordsmanship.lv > 0)
        {
            // When arti_swordsmanship has a level, adds Percent_Counter's percent_answer on top of
            // the base value.
            gm.nc.Percent_Counter(belt_atk, gm.arti_swordsmanship.arti_amount, gm.arti_swordsmanship.lv);
            belt_atk += gm.nc.percent_answer;
        }
        gm.nc.Changer(item_info + " +", belt_atk, menu.txt_info);
        // Changer also receives menu.txt_info, but this assignment runs after it, so the label
        // ends up showing stat_amount as a percentage.
        menu.txt_info.text = string.Format(item_info + " +{0:N0}%", stat_amount);


        if (lv >= max_lv) {
			menu.txt_cost.text = "MAX";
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
