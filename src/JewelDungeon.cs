/*
 * Runs the jewel dungeon's ticket economy and rewards. Tickets are spent to enter, and they can be
 * refilled with ruby a limited number of times. Their cap grows with the ticket level, which also
 * picks the shop pack shown. Every ticket change goes through the jd_ticket property, which clamps
 * the value, saves it to PlayerPrefs, and redraws both ticket labels and the dungeon marks.
 * Get_Reward pays out once per run after the gauge fills, and when looping it can call back into
 * Enter. The pickaxe, upgrade-cost and sell-reward methods are standalone cost formulas.
 */
using UnityEngine;
using UnityEngine.UI;


public class JewelDungeon : MonoBehaviour
{
	private GameManager gm;

	int game_type_num;

	public string jd_ticket_savename, jd_ticket_max_savename, refill_count_savename, jd_ticket_lv_savename;
	public string pickaxe_lv_savename, log_savename, crawl_count_savename, boss_kill_savename;

	public string dungeon_log;
	public int dungeon_crawl_count;
	public int dungeon_boss_kill_count;

	public bool rewarded;

	public int refill_count,refill_count_max,refill_cost;
	public int jd_ticket_max, jd_ticket_lv, ultiamte_lvup_cost;
	public int pickaxe_lv, pickaxe_lv_max, pickaxe_lvup_cost;
	int _jd_ticket;
	/// <summary>
	/// The setter clamps to 0..jd_ticket_max, so jd_ticket_max must be set before the first
	/// assignment. At level 1 the cap is 2, so storing 5 keeps 2. The setter also needs gm and both
	/// labels to be assigned.
	/// </summary>
	public int jd_ticket
	{
		get { return _jd_ticket; }
		set
		{
			_jd_ticket = Mathf.Clamp(value, 0, jd_ticket_max);
			PlayerPrefs.SetInt(jd_ticket_savename, jd_ticket);
			txt_jd_ticekt.text = jd_ticket + " / " + jd_ticket_max;
			txt_jd_ticekt_dungeon.text = jd_ticket + " / " + jd_ticket_max;
			gm.dungeon_mgr.RefreshOpenedDungeonMark();
		}
	}
	public int[] data_refill_cost;

	public GameObject obj_dungeon_ui;
	public GameObject win_clear;

	public Text txt_jd_ticekt, txt_jd_ticekt_dungeon;

	public readonly int ultimateCostLv1 = 10;
	public readonly int ultimateCostLv2 = 20;
	public readonly int ultimateCostLv3 = 30;

	public Text txt_ultimate_stone;
	public Text txt_ultimate_stone_dungeon;

	public Image img_gauge;

	void Awake()
	{
		gm = GameManager.instance;
		// Enter writes this value to gm.gt_savename before it goes to the main scene.
		game_type_num = 6;
		refill_count_max = 5;
		ultiamte_lvup_cost = 10;
		pickaxe_lv_max = 50;
		if (!PlayerPrefs.HasKey(jd_ticket_lv_savename)) { PlayerPrefs.SetInt(jd_ticket_lv_savename, 1); }
		jd_ticket_lv = PlayerPrefs.GetInt(jd_ticket_lv_savename);
		// The ticket cap is twice the ticket level, so level 3 allows 6. It is computed here,
		// before jd_ticket is assigned, so that the clamp uses it.
		jd_ticket_max = jd_ticket_lv * 2;
		if (!PlayerPrefs.HasKey(jd_ticket_savename)) { PlayerPrefs.SetInt(jd_ticket_savename, 2); }
		jd_ticket = PlayerPrefs.GetInt(jd_ticket_savename);
		if (!PlayerPrefs.HasKey(refill_count_savename)) { PlayerPrefs.SetInt(refill_count_savename, 0); }
		refill_count = PlayerPrefs.GetInt(refill_count_savename);
		if (!PlayerPrefs.HasKey(pickaxe_lv_savename)) { PlayerPrefs.SetInt(pickaxe_lv_savename, 1); }
		pickaxe_lv = PlayerPrefs.GetInt(pickaxe_lv_savename);
		// The cost depends on pickaxe_lv, so it runs only after the level is loaded.
		Count_Pickaxe_Lvup_Cost();

		gm.Load_Int_v2(ref crawl_count_savename, ref dungeon_crawl_count, 0);
		gm.Load_Int_v2(ref boss_kill_savename, ref dungeon_boss_kill_count, 0);

		// This needs jd_ticket_lv loaded, because it indexes the pack buttons and the data arrays
		// with it.
		Refresh_Jewel_Package ();
	}

	public void Enter()
	{
		// With no ticket left, Enter becomes a refill offer. Spending goes through the property,
		// so the new count is saved and shown at once.
		if (jd_ticket > 0)
		{
			gm.player.ps = player_state.stop;
			jd_ticket--;
			PlayerPrefs.SetInt(gm.gt_savename, game_type_num);
			gm.GoToMain();
		}
		else { Ask_Refill_Ticket(); }
	}

	public void Get_Reward()
	{
		// rewarded limits this to one payout per run, and the gauge's fillAmount must have reached
		// 1.
		if (!rewarded && img_gauge.fillAmount >= 1)
		{
			gm.dungeon_mgr.CloseExitWindow ();

			gm.qc.Add_Dungeon_Count();
			gm.info.totalDungeonClear++;
			gm.ultimate_stone += 10;
			gm.Effect_Get_Item("ultimate_stone");
			dungeon_boss_kill_count ++;
			PlayerPrefs.SetInt(boss_kill_savename, dungeon_boss_kill_count);
			rewarded = true;
			gm.player.ps = player_state.idle;
			gm.sm.mob.obj_monster_info.SetActive(false);
			gm.dungeon_over = true;

			win_clear.SetActive(true);
			// In loop mode the next run starts through Enter when a ticket is left. Otherwise
			// auto_exit decides whether to return to the main scene.
			if (gm.dungeon_mgr.dungeon_loop)
			{
				if (jd_ticket > 0)
				{
					gm.dungeon_mgr.Wait_And_Enter(Enter);
				}
				else
				{
					if (gm.dungeon_mgr.auto_exit)
					{
						gm.dungeon_mgr.Wait_And_GotoMain(null);
					}
				}
			}
		}
	}
	public void Ask_Refill_Ticket()
	{
		if (jd_ticket <= 0)
		{
			if (refill_count < refill_count_max)
			{
				// refill_count is both the number of refills used and the index into
				// data_refill_cost, so the array needs at least refill_count_max entries. For
				// example, the third refill costs data_refill_cost[2].
				refill_cost = data_refill_cost[refill_count];
				// Refill_Ticket is passed as the confirm callback, so the purchase happens only on
				// confirmation.
				gm.mm.Open_Buy_Message(buy_message_type.buy, "jd_ticket", gm.lm.ultimate_ticket, "ruby", refill_cost, Refill_Ticket);
			}
			else
			{
				gm.mm.Pop_Message(gm.lm.not_enough_ticket);
			}
		}
	}
	public void Refill_Ticket()
	{
		gm.Close_Buy_Message();
		// Both the ticket count and the ruby are checked again at confirm time, rather than
		// relying on the state when the window opened.
		if (jd_ticket <= 0)
		{
			if (gm.ruby >= refill_cost)
			{
				gm.ruby -= refill_cost;
				jd_ticket++;
				// The compound assignment inside the call raises refill_count first, so the value
				// saved is the new count.
				PlayerPrefs.SetInt(refill_count_savename, refill_count += 1);
				gm.mm.Get_Message(2, "Icon/jd_ticket", "+1");
				gm.Play_SoundEff("Cash");
			}
			else
			{
				gm.mm.Pop_Message(gm.lm.not_enough_ruby);
			}
		}
	}

	public GameObject[] btn_buy_jewel_pack;

	public Text txt_jewel_pack_name, txt_jewel_pack_info;
	public Image img_jewel_pack_icon;

	public int[] data_jewel_package_ruby;
	public int[] data_jewel_package_ulti_stone;
	public int[] data_jewel_package_cash;



	public void Refresh_Jewel_Package()
	{
		//버튼 세팅
		for (int i = 1; i < btn_buy_jewel_pack.Length; i++)
		{
			btn_buy_jewel_pack[i].SetActive(false);
		}
		// The loop above leaves button 0 untouched. Only the button at jd_ticket_lv is shown, so
		// the array must be longer than the highest ticket level.
		btn_buy_jewel_pack[jd_ticket_lv].SetActive(true);

		//상점 텍스트
		txt_jewel_pack_name.text = string.Format("Lv{0} " + gm.lm.ultimate_miner_pack, jd_ticket_lv);
		img_jewel_pack_icon.sprite = Resources.Load<Sprite>("Icon/jewel_pack_" + jd_ticket_lv);
		// Level 5 lists no further gains. Lower levels list the +2 ticket cap and the ruby and
		// stone amounts from the arrays at the current level.
		if (jd_ticket_lv == 5)
		{
			txt_jewel_pack_info.text = "Lv Max";
		}
		else
		{
			txt_jewel_pack_info.text = "+" + gm.lm.jd_ticket_max + " +2" +
				"\n+" + gm.lm.ruby + " x" + data_jewel_package_ruby[jd_ticket_lv] +
				"\n+" + gm.lm.ultimate_stone + " x" + data_jewel_package_ulti_stone[jd_ticket_lv];
		}
	}

	private void Count_Pickaxe_Lvup_Cost()
	{
		// The cost is linear, so at level 3 the next level costs 3000 rfp.
		pickaxe_lvup_cost = pickaxe_lv * 1000;
	}

	public void LvUp_Pickaxe()
	{
		// The level stops at pickaxe_lv_max, which is 50.
		if (pickaxe_lv < pickaxe_lv_max && gm.rift_mgr.rfp >= pickaxe_lvup_cost)
		{
			// The cost is taken from rfp only when enough remains.
			gm.rift_mgr.rfp -= pickaxe_lvup_cost;
			pickaxe_lv++;
			PlayerPrefs.SetInt(pickaxe_lv_savename, pickaxe_lv);
			Count_Pickaxe_Lvup_Cost();
		}
	}

	public void CountUltimateCost(int lv)
	{
		// The cost is tiered by lv: below 200 costs 10, 200 to 299 costs 20, and 300 and up costs
		// 30. The later checks overwrite the earlier ones.
		ultiamte_lvup_cost = ultimateCostLv1;
		if (lv >= 200)
		{
			ultiamte_lvup_cost = ultimateCostLv2;
		}
		if (lv >= 300)
		{
			ultiamte_lvup_cost = ultimateCostLv3;
		}
	}

	public int SellReward(int lv)
	{
		int a = 0;
		// Returns 40% of each tier's summed cost, truncating each share to int. For example, lv
		// 250 gives (10+2000)*0.4 = 804 plus 50*20*0.4 = 400, for a total of 1204. lv 350 gives
		// 804+800+600 = 2204. Above 400 it returns 0.
		if(lv <= 200)
		{
			a = (int)((ultimateCostLv1 + (lv * ultimateCostLv1)) * 0.4f);
			return a;
		}
		if (lv <= 300)
		{
			a = (int)((ultimateCostLv1 + (200 * ultimateCostLv1)) * 0.4f);
			a += (int)(((lv - 200) * ultimateCostLv2) * 0.4f);
			return a;
		}
		if (lv <= 400)
		{
			a = (int)((ultimateCostLv1 + (200 * ultimateCostLv1)) * 0.4f);
			a += (int)((100 * ultimateCostLv2) * 0.4f);
			a += (int)(((lv - 300) * ultimateCostLv3) * 0.4f);
			return a;
		}
		return a;
	}
}
