/*
 * Keeps the stage point balance and the sp boost count; setting either property clamps it, saves
 * it to PlayerPrefs and refreshes its label. Count_Reward prices the reward for the current
 * monster level, Get_Reward adds it, and the toggle doubles both parts while a boost is held. The
 * stat classes call Count_lvUp_Cost to price a purchase and Count_Stat_UI to pick which entry of a
 * stat array is visible. Crit and soul attack stats can be reset for rubies, refunding each
 * entry's totalCost.
 */
using Keiwando.BigInteger;
using System;
using UnityEngine;
using UnityEngine.UI;

public class StagePointManager : MonoBehaviour
{
	public int _stage_point;
	public int _sp_boost;
	public int sp_boost_cost;
	public int sp_boost_buy_ea;
	public int reward_stage_point;
	public int bonus_stage_point;
	public Text txt_stage_point;
	public Text txt_get_stage_point;
	public Text txt_sp_boost;
	public string stage_point_savename;
	public string sp_boost_savename;
	public StatManager[] stat_atk;
	public StatManager[] stat_soul;
	public StatManager[] stat_critAtk;
	public StatManager[] stat_soulAtk;
	private GameManager gm;
	public Toggle toggle_sp_boost;
	public string sp_boost_state_savename;
	private readonly int StatResetCost;

	public int stage_point
	{
		get
		{
			return _stage_point;
		}
		set
		{
			// Clamped to 0..999,999,999 before saving, so spending more than the balance leaves 0
			// rather than a negative amount.
			_stage_point = Mathf.Clamp(value, 0, 999999999);
			PlayerPrefs.SetInt(stage_point_savename, stage_point);
			txt_stage_point.text = string.Format("{0:N0}", stage_point);
		}
	}

	public int sp_boost
	{
		get
		{
			return _sp_boost;
		}
		set
		{
			_sp_boost = Mathf.Clamp(value, 0, 999999);
			PlayerPrefs.SetInt(sp_boost_savename, sp_boost);
			txt_sp_boost.text = string.Format("x{0:N0}", sp_boost);
		}
	}

	public StagePointManager()
	{
		this.StatResetCost = 500;
	}

	private void Awake()
	{
		this.gm = GameManager.instance;
		// Key names must exist before Load and Load_Sp_Boost_State read them, and counts load
		// first because the toggle check reads sp_boost.
		this.stage_point_savename = "stage_point";
		this.sp_boost_savename = "sp_boost";
		this.sp_boost_state_savename = "sp_boost_state";
		this.sp_boost_cost = 5500;
		this.sp_boost_buy_ea = 30;
		this.Load();
		this.Load_Sp_Boost_State();
	}

	private void Start()
	{
		this.Count_Stat_UI(ref this.stat_atk);
		this.Count_Stat_UI(ref this.stat_soul);
		this.Count_Stat_UI(ref this.stat_critAtk);
		this.Count_Stat_UI(ref this.stat_soulAtk);
	}

	private void Load()
	{
		// Load_Int_v2 writes the backing fields, so the setters do not run and each label is set
		// by hand.
		this.gm.Load_Int_v2(ref this.stage_point_savename, ref this._stage_point, 0);
		this.txt_stage_point.text = string.Format("{0:N0}", this.stage_point);
		this.gm.Load_Int_v2(ref this.sp_boost_savename, ref this._sp_boost, 0);
		this.txt_sp_boost.text = string.Format("x{0:N0}", this.sp_boost);
	}

	public void Count_Reward()
	{
		// Reward is 10 points per full 100 monster levels, with half that as bonus at or above the
		// cut line. For monster_lv 1234: 12 * 10 = 120, bonus 60, shown as 240+(120) with the
		// boost on.
		if (this.gm.sm.monster_lv >= this.gm.sm.highest_lv * this.gm.bc.extraRewardCutLine)
		{
			this.reward_stage_point = this.gm.sm.monster_lv / 100 * 10;
			this.bonus_stage_point = this.reward_stage_point / 2;
		}
		else
		{
			this.reward_stage_point = this.gm.sm.monster_lv / 100 * 10;
			this.bonus_stage_point = 0;
		}
		if (this.sp_boost <= 0)
		{
			this.toggle_sp_boost.isOn = false;
			PlayerPrefs.SetInt(this.sp_boost_state_savename, 0);
		}
		else if (this.toggle_sp_boost.isOn)
		{
			this.reward_stage_point *= 2;
			this.bonus_stage_point *= 2;
		}
		this.txt_get_stage_point.text = string.Format("{0:N0}+({1:N0})", this.reward_stage_point, this.bonus_stage_point);
	}

	public void Get_Reward()
	{
		this.Count_Reward();
		// Points are only added once highest_lv reaches 2000; below that only the preview text
		// changes.
		if (this.gm.sm.highest_lv >= 2000)
		{
			this.stage_point += this.reward_stage_point + this.bonus_stage_point;
		}
	}

	public void Buy_Sp_Boost()
	{
		this.gm.mm.Show_Get_Item_List(Resourse_Type.sp_boost, 0, this.sp_boost_buy_ea);
		Manager.AddTotalCash(this.sp_boost_cost);
	}

	public void Switch_Sp_Boost()
	{
		// flag is always true, so the else-if runs exactly when the toggle is on.
		bool flag = true;
		bool isOn = this.toggle_sp_boost.isOn;
		if (!isOn)
		{
			PlayerPrefs.SetInt(this.sp_boost_state_savename, 0);
			if (this.gm.rebirth_mgr.obj_window.activeSelf)
			{
				if (this.sp_boost > 0)
				{
					this.gm.mm.Pop_Message(this.gm.LanguageChanger_v2(this.gm.ep.ld_global_info, 152));
				}
				else
				{
					Manager.Messaging(this.gm.lm.not_enough_metarial);
				}
			}
		}
		else if (isOn == flag)
		{
			if (this.sp_boost <= 0)
			{
				this.toggle_sp_boost.isOn = false;
			}
			else
			{
				PlayerPrefs.SetInt(this.sp_boost_state_savename, 1);
				if (this.gm.rebirth_mgr.obj_window.activeSelf)
				{
					this.gm.mm.Pop_Message(this.gm.LanguageChanger_v2(this.gm.ep.ld_global_info, 151));
				}
			}
		}
		if (this.sp_boost > 0)
		{
			this.Count_Reward();
		}
		if (this.gm.rebirth_mgr.obj_window.activeSelf)
		{
			this.gm.Play_SoundEff("click");
		}
	}

	public void Load_Sp_Boost_State()
	{
		if (!PlayerPrefs.HasKey(this.sp_boost_state_savename))
		{
			PlayerPrefs.SetInt(this.sp_boost_state_savename, 0);
		}
		// A missing key is created as 0 first, and the toggle is forced off when no boost is held.
		this.toggle_sp_boost.isOn = Convert.ToBoolean(PlayerPrefs.GetInt(this.sp_boost_state_savename));
		if (this.sp_boost <= 0)
		{
			this.toggle_sp_boost.isOn = false;
			PlayerPrefs.SetInt(this.sp_boost_state_savename, 0);
		}
	}

	public void Count_Stat_UI(ref StatManager[] stat)
	{
		// The first pass hides every menu but the last. The second walks in order, hiding each
		// maxed entry and showing the next, and stops at the first entry below max_lv. With A
		// maxed and B not, A is hidden, then B is shown and the loop breaks.
		for (int i = 0; i < stat.Length - 1; i++)
		{
			stat[i].menu.obj_menu.SetActive(false);
		}
		for (int j = 0; j < stat.Length - 1; j++)
		{
			if (stat[j].lv < stat[j].max_lv)
			{
				stat[j].menu.obj_menu.SetActive(true);
				break;
			}
			else
			{
				stat[j].menu.obj_menu.SetActive(false);
				stat[j + 1].menu.obj_menu.SetActive(true);
			}
		}
	}

	public void Count_lvUp_Cost(ref int lvup_cost, int lv, int max_lv, int base_cost, int increase_cost, int increase_lv, Text txt_cost)
	{
		// Sums base_cost plus increase_cost per full increase_lv steps over the levels bought. For
		// 500, 50, 10 at lv 25: x1 costs 500 + 2*50 = 600, and x10 (levels 25..34) costs 5000 +
		// 5*100 + 5*150 = 6250.
		lvup_cost = 0;
		if (lv < max_lv)
		{
			switch (this.gm.ssm.lm)
			{
				case lvup_mod.x1:
				{
					lvup_cost = base_cost + lv / increase_lv * increase_cost;
					break;
				}
				case lvup_mod.x10:
				{
					for (int i = 0; i < 10; i++)
					{
						lvup_cost += base_cost + (lv + i) / increase_lv * increase_cost;
					}
					break;
				}
				case lvup_mod.x50:
				{
					for (int j = 0; j < 50; j++)
					{
						lvup_cost += base_cost + (lv + j) / increase_lv * increase_cost;
					}
					break;
				}
			}
			txt_cost.text = string.Format("{0:N0}", lvup_cost);
		}
	}

	private void ResetStatLevel(ref StatManager[] targetStats)
	{
		// The refund is read before lv is zeroed and Refresh runs, since the soul attack Refresh
		// recomputes totalCost from the new level.
		for (int i = 0; i < targetStats.Length; i++)
		{
			this.stage_point += targetStats[i].totalCost;
			targetStats[i].lv = 0;
			PlayerPrefs.SetInt(targetStats[i].savename, targetStats[i].lv);
			targetStats[i].Refresh();
			targetStats[i].menu.obj_menu.SetActive(false);
		}
		targetStats[0].menu.obj_menu.SetActive(true);
	}

	public void AskResetCritStat()
	{
		if (this.stat_critAtk[0].lv <= 0)
		{
			Manager.Messaging(this.gm.lm.notEnoughLv);
		}
		else
		{
			this.gm.mm.Open_Buy_Message(buy_message_type.use, "loading_arrow", 
				this.gm.lm.resetLv, "ruby", this.StatResetCost, 
				new UnityEngine.Events.UnityAction(this.ResetCritStat));
		}
	}

	public void ResetCritStat()
	{
		if (this.gm.ruby >= this.StatResetCost)
		{
			this.gm.ruby -= this.StatResetCost;
			this.ResetStatLevel(ref this.stat_critAtk);
			this.gm.Close_Buy_Message();
			Manager.SaveCloudData();
		}
		else
		{
			Manager.Messaging(this.gm.lm.not_enough_ruby);
			this.gm.Close_Buy_Message();
		}
	}

	public void AskResetSoulStat()
	{
		if (this.stat_soulAtk[0].lv <= 0)
		{
			Manager.Messaging(this.gm.lm.notEnoughLv);
		}
		else
		{
			this.gm.mm.Open_Buy_Message(buy_message_type.use, "loading_arrow", 
				this.gm.lm.resetLv, "ruby", this.StatResetCost, 
				new UnityEngine.Events.UnityAction(this.ResetSoulStat));
		}
	}

	public void ResetSoulStat()
	{
		if (this.gm.ruby >= this.StatResetCost)
		{
			this.gm.ruby -= this.StatResetCost;
			this.ResetStatLevel(ref this.stat_soulAtk);
			this.gm.Close_Buy_Message();
			Manager.SaveCloudData();
		}
		else
		{
			Manager.Messaging(this.gm.lm.not_enough_ruby);
			this.gm.Close_Buy_Message();
		}
	}
}
