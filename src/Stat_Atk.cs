/*
 * Attack stat bought with rp from gm.rm, up to level 10000. Refresh runs Unlock_Check against
 * gm.st_atkmult, reads the attack value and costs from data_rp at lv, and publishes lv as
 * gm.atk_lv. It then builds a BigInteger price by summing rp_atk_cost over 1, 10 or 50 levels per
 * step mode. LvUp deducts rp, raises lv, saves the level to PlayerPrefs and refreshes.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Stat_Atk : StatManager
{
	public ulong atk_amount;

	public int increase_amount;

	private BigInteger lvup_cost;

	public Stat_Atk()
	{
	}

	private void Awake()
	{
		this.gm = GameManager.instance;
		this.max_lv = 10000;
		this.increase_amount = 50;
		this.Load(0);
		this.Refresh();
		this.active_counter = true;
	}

	public override void LvUp()
	{
		if (gm.ssm.lm == lvup_mod.x50 && this.lv > this.max_lv - 50)
		{
			return;
		}
		if (gm.ssm.lm == lvup_mod.x10 && this.lv > this.max_lv - 10)
		{
			return;
		}
		if (this.lv < this.max_lv && gm.rm.rp >= this.lvup_cost)
		{
			gm.rm.rp -= this.lvup_cost;
			switch (gm.ssm.lm)
			{
				case lvup_mod.x1:
				{
					this.lv++;
					break;
				}
				case lvup_mod.x10:
				{
					if (lv + 10 <= max_lv)
					{
						this.lv += 10;
					}
					break;
				}
				case lvup_mod.x50:
				{
					if (lv + 50 <= max_lv)
					{
						this.lv += 50;
					}
					break;
				}
			}
			PlayerPrefs.SetInt(this.savename, this.lv);
			this.Refresh();
			this.Buy_Sound();
		}
	}

	public override void Refresh()
	{
		this.Unlock_Check(ref this.lv, ref this.gm.st_atkmult.unlock_lv, this.gm.st_atkmult);
		// Integer division by 10: an rp_atk of 1234 gives 123.
		this.atk_amount = this.gm.ep.data_rp[this.lv].rp_atk / 10uL;
		this.gm.atk_lv = this.lv;
		if (this.active_counter)
		{
			this.gm.Count_Attack_Power();
		}
		this.lvup_cost = new BigInteger("0");
		if (this.lv < this.max_lv)
		{
			switch (gm.ssm.lm)
			{
				case lvup_mod.x1:
				{
					this.lvup_cost = new BigInteger(this.gm.ep.data_rp[this.lv].rp_atk_cost);
					break;
				}
				case lvup_mod.x10:
				{
					for (int i = 0; i < 10; i++)
					{
						// Sums rows lv..lv+9, so the price equals buying those ten levels one at a
						// time.
						this.lvup_cost += new BigInteger(this.gm.ep.data_rp[this.lv + i].rp_atk_cost);
					}
					break;
				}
				case lvup_mod.x50:
				{
					for (int j = 0; j < 50; j++)
					{
						this.lvup_cost += new BigInteger(this.gm.ep.data_rp[this.lv + j].rp_atk_cost);
					}
					break;
				}
			}
			this.gm.nc.Changer(null, this.lvup_cost, this.menu.txt_cost);
		}
		this.menu.txt_head.text = string.Concat(new object[] { "Lv ", this.lv, " ", this.item_name });
		this.menu.txt_info.text = string.Format(this.item_info + " +{0:N0}%", this.gm.ep.data_rp[this.lv].rp_atk);
		// At max_lv the price stays 0 and the cost label reads MAX.
		if (this.lv >= this.max_lv)
		{
			this.menu.txt_cost.text = "MAX";
		}
	}
}
