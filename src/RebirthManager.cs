/*
 * Runs the rebirth reset: it checks the level gate, previews the reward, fades in a cover image,
 * then grants rebirth points and wipes run progress. Open and RefreshInfo fill the window.
 * Open_Normal_Rebirth routes through the bot checker, while Do_Rebirth and Do_Rebirthx2 start the
 * fade whose callback is Rebirth or Rebirthx2. Both callbacks re-check the gate, add the reward,
 * bump rebirth_count and call Format, which writes the reset values to PlayerPrefs and then calls
 * GoToMain. rebirth_active and the escape-key flag stay switched from the start of the fade to the
 * end of Format.
 */
using Keiwando.BigInteger;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RebirthManager : MonoBehaviour
{
    public Image img_cover;
    public GameObject obj_window;
    public Text txt_reward;
    /// <summary>
    /// Last granted reward, set during Rebirth or Rebirthx2; the parameterless Count_Rp_Reward also
    /// overwrites it.
    /// </summary>
    private BigInteger reward_rp;
    public int rebirth_count;
    /// <summary>
    /// Set when a fade starts and cleared at the end of Format, so it is true for the whole rebirth
    /// sequence.
    /// </summary>
    public bool rebirth_active;
    /// <summary>
    /// Minimum monster_lv for every rebirth entry point; each one checks it again rather than
    /// relying on an earlier check.
    /// </summary>
    private int rebirth_min_lv = 20;
    private GameManager gm;
    /// <summary>
    /// Ruby price of the doubled rebirth; it is checked when the fade starts, then checked again
    /// and deducted in Rebirthx2.
    /// </summary>
    private int x2cost = 200;
    public Image img_stage_percent;
    public Text txt_stage_percent;
    /// <summary>
    /// Shared running total for Format and CountStartStage; each resets it to zero before summing.
    /// </summary>
    private float start_stage;

    private void Awake()
    {
        this.gm = GameManager.instance;
        // gm must be assigned first because Load reaches through it for the UI and tutorial calls.
        this.Load();
    }

    public void Load()
    {
        if (PlayerPrefs.HasKey("rebirth_count"))
        {
            this.rebirth_count = PlayerPrefs.GetInt("rebirth_count");
            this.gm.info.info_rebirth_count.text = $"{this.rebirth_count}";
        }
        // Tutorials fire only at rebirth counts 1 and 2, and the PlayerPrefs flags stop them from
        // repeating on later loads.
        if ((this.rebirth_count == 1) && !PlayerPrefs.HasKey("sword_stat_tutorial"))
        {
            this.gm.mm.current_window = this.gm.mm.win_sword;
            this.gm.dm.Start_Event(this.gm.ep.dialog_sword_stat, new Action(this.gm.mm.Open_Window));
            PlayerPrefs.SetInt("sword_stat_tutorial", 1);
        }
        if ((this.rebirth_count == 2) && !PlayerPrefs.HasKey("magic_stone_tutorial"))
        {
            PlayerPrefs.SetInt("magic_stone_tutorial", 1);
            this.gm.mm.current_window = this.gm.mm.win_relic;
            this.gm.dm.Start_Event(this.gm.ep.dialog_magic_stone, new Action(this.gm.mm.Open_Window));
            this.gm.rm.Open();
        }
    }

    public void Open()
    {
        if (this.gm.sm.monster_lv >= this.rebirth_min_lv)
        {
            this.obj_window.SetActive(true);
            this.RefreshInfo();
        }
        else
        {
            // The message is the level number concatenated with a localized suffix string.
            this.gm.mm.Pop_Message(this.rebirth_min_lv + this.gm.lm.stage_is_required);
        }
    }

    public void RefreshInfo()
    {
        if (this.obj_window.activeSelf)
        {
            // Progress as a fraction of highest_lv; for example, monster_lv 150 of highest 200
            // gives fill 0.75 and the label STAGE 75.00%.
            float num = ((float) this.gm.sm.monster_lv) / ((float) this.gm.sm.highest_lv);
            this.img_stage_percent.fillAmount = num;
            this.txt_stage_percent.text = $"STAGE {(num * 100f):N2}%";
            // The reward table is indexed by monster_lv, so level zero shows a plain 0 instead of
            // a lookup.
            if (this.gm.sm.monster_lv > 0)
            {
                // gm.Count_Rp_Reward writes its total into gm.result_rp, which the next line
                // reads.
                this.gm.Count_Rp_Reward(new BigInteger(this.gm.ep.data_rp[this.gm.sm.monster_lv].rp_acc));
                this.txt_reward.text = this.gm.bigIntStringfier.ConverToAbridgedStr(this.gm.result_rp);
            }
            else
            {
                this.txt_reward.text = "0";
            }
            // Stage point rewards are shown only once highest_lv reaches 0x7d0; below that, their
            // label is hidden.
            if (this.gm.sm.highest_lv < 0x7d0)
            {
                this.gm.stage_point_mgr.txt_get_stage_point.gameObject.SetActive(false);
            }
            else
            {
                this.gm.stage_point_mgr.Count_Reward();
                this.gm.stage_point_mgr.txt_get_stage_point.gameObject.SetActive(true);
            }
        }
    }

    public void Open_Normal_Rebirth()
    {
        if (this.gm.sm.monster_lv >= this.rebirth_min_lv)
        {
            // Normal rebirth goes through the bot checker here instead of starting the fade
            // directly.
            this.gm.bc.Open_BotChecker(BotCheckerType.rebirth);
        }
        else
        {
            this.gm.mm.Pop_Message(this.rebirth_min_lv + this.gm.lm.stage_is_required);
        }
    }

    public void Do_Rebirth()
    {
        if (this.gm.sm.monster_lv >= this.rebirth_min_lv)
        {
            // Escape is disabled and the player stopped so nothing interrupts the fade; Format
            // re-enables escape at the end.
            EscapeKeyHandler.instance.isOn = false;
            this.rebirth_active = true;
            this.gm.player.ps = player_state.stop;
            this.obj_window.SetActive(false);
            // The cover starts fully transparent so Cor_Cover can raise its alpha from zero.
            this.img_cover.color = new Color(1f, 1f, 1f, 0f);
            this.img_cover.gameObject.SetActive(true);
            base.StartCoroutine(this.Cor_Cover(new Action(this.Rebirth)));
            this.gm.player.mob.god = true;
            this.gm.player.wait_mob.god = true;
        }
        else
        {
            this.gm.mm.Pop_Message(this.rebirth_min_lv + this.gm.lm.stage_is_required);
        }
    }

    public void Do_Rebirthx2()
    {
        if (this.gm.sm.monster_lv >= this.rebirth_min_lv)
        {
            // Without enough ruby, nothing happens and no message is shown.
            if (this.gm.ruby >= this.x2cost)
            {
                EscapeKeyHandler.instance.isOn = false;
                this.rebirth_active = true;
                this.gm.player.ps = player_state.stop;
                this.obj_window.SetActive(false);
                this.img_cover.color = new Color(1f, 1f, 1f, 0f);
                this.img_cover.gameObject.SetActive(true);
                base.StartCoroutine(this.Cor_Cover(new Action(this.Rebirthx2)));
                this.gm.player.mob.god = true;
                this.gm.player.wait_mob.god = true;
            }
        }
        else
        {
            this.gm.mm.Pop_Message(this.rebirth_min_lv + this.gm.lm.stage_is_required);
        }
    }

    public void Rebirth()
    {
        // The gate is checked again at callback time, after the fade has run.
        if (this.gm.sm.monster_lv >= this.rebirth_min_lv)
        {
            this.gm.Count_Rp_Reward(new BigInteger(this.gm.ep.data_rp[this.gm.sm.monster_lv].rp_acc));
            this.reward_rp = this.gm.result_rp;
            // The reward is added to rm.rp and saved before Format resets the run.
            this.gm.rm.rp += this.reward_rp;
            this.gm.rm.Save_Rp();
            this.gm.stage_point_mgr.Get_Reward();
            this.rebirth_count++;
            // The new count is written straight to PlayerPrefs so that Load reads it on the next
            // start.
            PlayerPrefs.SetInt("rebirth_count", this.rebirth_count);
            this.Format();
        }
    }

    public void Rebirthx2()
    {
        if ((this.gm.sm.monster_lv >= this.rebirth_min_lv) && (this.gm.ruby >= this.x2cost))
        {
            // Ruby is deducted only here, so it is spent only when the doubled reward is granted.
            this.gm.ruby -= this.x2cost;
            this.gm.Count_Rp_Reward(new BigInteger(this.gm.ep.data_rp[this.gm.sm.monster_lv].rp_acc));
            this.reward_rp = this.gm.result_rp;
            // Only the credited amount is doubled and reward_rp keeps the single value; for
            // example, a result_rp of 500 adds 1000 rp for 200 ruby.
            this.gm.rm.rp += this.reward_rp * 2;
            this.gm.rm.Save_Rp();
            this.gm.stage_point_mgr.Get_Reward();
            this.rebirth_count++;
            PlayerPrefs.SetInt("rebirth_count", this.rebirth_count);
            this.Format();
        }
    }

    private void Format()
    {
        this.gm.info.Save();
        this.gm.st_autosoul.Stop_Auto_Soul();
        float num = 0f;
        int num2 = 0;
        // A percent of the current swordsmanship level survives rebirth; for example, a stat of 30
        // with no validated extra and level 500 keeps 150.
        if (this.gm.pm.stat_rebirth_swordsmanship_lv > 0f)
        {
            num2 += (int) this.gm.pm.stat_rebirth_swordsmanship_lv;
        }
        num2 += (int) StatValidater.Instance.GetValidatedResult(StatType.Field_Rebirth_Swordsmanship_Lv, num);
        if (num2 > 0)
        {
            num = this.gm.st_swordsmanship.lv * (((float) num2) * 0.01f);
        }
        // Keeps at least level 1, which also covers the case where no percent applied and num
        // stayed 0.
        if (num <= 1f)
        {
            num = 1f;
        }
        PlayerPrefs.SetInt("swordsmanship_lv", (int) num);
        PlayerPrefs.SetInt("spawn_loop", 0);
        PlayerPrefs.SetInt("kill_count", 1);
        PlayerPrefs.SetInt("stat_auto_soul_lv", 0);
        this.gm.daily_quest.count[8]++;
        // One boost charge is used per rebirth only when highest_lv reaches 0x7d0, the toggle is
        // on and a charge remains, so sp_boost never drops below zero here.
        if ((this.gm.sm.highest_lv >= 0x7d0) && (this.gm.stage_point_mgr.toggle_sp_boost.isOn && (this.gm.stage_point_mgr.sp_boost > 0)))
        {
            this.gm.stage_point_mgr.sp_boost--;
        }
        this.gm.perkSuperMgr.current_perk_mgr.Off_Perk();
        this.gm.soul = 0;
        this.gm.Save_Soul();
        // The starting stage sums percentages of the stage being left; for example, monster_lv
        // 1000 with understage level 5, stage-skip percent 10 and stat 3 gives 50 + 100 + 30 =
        // 180.
        this.start_stage = 0f;
        if (this.gm.arti_understagepowerup.lv > 0)
        {
            this.start_stage += this.gm.sm.monster_lv * (0.01f * this.gm.arti_understagepowerup.lv);
        }
        if (this.gm.arti_stage_skip.lv > 0)
        {
            this.start_stage += this.gm.sm.monster_lv * (0.01f * this.gm.arti_stage_skip.arti_percent);
        }
        if (this.gm.pm.stat_rebirth_stage > 0f)
        {
            this.start_stage += this.gm.sm.monster_lv * (0.01f * this.gm.pm.stat_rebirth_stage);
        }
        // The sum is truncated to int; with no bonuses it stays 0.
        PlayerPrefs.SetInt("monster_lv", (int) this.start_stage);
        this.rebirth_active = false;
        EscapeKeyHandler.instance.isOn = true;
        // GoToMain runs last, after every value above is stored and the flags are restored.
        this.gm.GoToMain();
    }

    /// <summary>
    /// Raises the cover alpha by 0.05 every 0.05 seconds, starting a new coroutine for each step
    /// instead of looping; from zero this takes about twenty steps, roughly one second, before the
    /// callback runs once alpha reaches 1.
    /// </summary>
    private IEnumerator Cor_Cover(Action callback)
    {
        this.img_cover.color = new Color(1f, 1f, 1f, this.img_cover.color.a + 0.05f);
        yield return new WaitForSeconds(0.05f);
        if (this.img_cover.color.a >= 1f)
        {
            callback();
        }
        else
        {
            base.StartCoroutine(this.Cor_Cover(callback));
        }
    }

    /// <summary>
    /// Uses the same sum as Format but stores nothing, for callers that need the value without
    /// rebirthing.
    /// </summary>
    public int CountStartStage()
    {
        this.start_stage = 0f;
        if (this.gm.arti_understagepowerup.lv > 0)
        {
            this.start_stage += this.gm.sm.monster_lv * (0.01f * this.gm.arti_understagepowerup.lv);
        }
        if (this.gm.arti_stage_skip.lv > 0)
        {
            this.start_stage += this.gm.sm.monster_lv * (0.01f * this.gm.arti_stage_skip.arti_percent);
        }
        if (this.gm.pm.stat_rebirth_stage > 0f)
        {
            this.start_stage += this.gm.sm.monster_lv * (0.01f * this.gm.pm.stat_rebirth_stage);
        }
        return (int) this.start_stage;
    }

    /// <summary>
    /// Computes a reward into reward_rp only: the base rp_acc for monster_lv plus percent bonuses
    /// from rp_mult, the skin costume and badge 4, each added only when its level or repeat count
    /// is above zero.
    /// </summary>
    public void Count_Rp_Reward()
    {
        BigInteger bigInteger = new BigInteger("0");
        this.reward_rp = new BigInteger(this.gm.ep.data_rp[this.gm.sm.monster_lv].rp_acc);
        if (this.gm.st_rp_mult.lv > 0)
        {
            // Each bonus is read from percent_answer right after its own call, before the next
            // call.
            this.gm.nc.Percent_Counter(this.reward_rp, 10, this.gm.st_rp_mult.repeat_time);
            bigInteger += this.gm.nc.percent_answer;
        }
        if (this.gm.skin_costume.skin_stat_repeat > 0)
        {
            this.gm.nc.Percent_Counter(this.reward_rp, this.gm.skin_costume.skin_stat_amount, this.gm.skin_costume.skin_stat_repeat);
            bigInteger += this.gm.nc.percent_answer;
        }
        if (this.gm.bhm.store.badge[4].badge_lv > 0)
        {
            // The bounty stat is integer-divided by 10, so values below 10 give a repeat count of
            // zero.
            this.gm.nc.Percent_Counter(this.reward_rp, 10, this.gm.ep.data_bounty[this.gm.bhm.store.badge[4].badge_lv].bounty_badge_stat_4 / 10);
            bigInteger += this.gm.nc.percent_answer;
        }
        this.reward_rp += bigInteger;
    }
}
