/*
 * Runs the rp dungeon: entry is gated by stage level and tickets, kills and time are tracked
 * inside, the clear reward is paid once, and ruby-paid quick runs skip the fight. Ticket count,
 * ticket level, best level and start level are kept in PlayerPrefs. Awake sets the tuning numbers
 * and then calls Load to restore the saved values. Every ticket change goes through the rp_ticket
 * setter, which clamps, saves and refreshes the labels. Rewards come from gm.Count_Rp_Reward,
 * whose result is read back from gm.result_rp.
 */
using Keiwando.BigInteger;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RpDungeonManager : MonoBehaviour
{
    public GameObject obj_rp_dun_ui;
    public GameObject obj_rp_dun_exit;
    public GameObject obj_rp_dun_end;
    public Text txt_rp_dun_end_num;
    public Text txt_rp_dun_reward;
    public Text txt_rp_dun_timer;
    public Text txt_rp_ticket;
    public Text txt_rp_dun_ticket;
    public Image img_time_gauge;
    public GameObject img_ready;
    public Text[] txt_shop_info;
    private BigInteger reward = new BigInteger("0");
    private BigInteger add_reward = new BigInteger("0");

    public float rp_dun_time_origin;
    public float add_time;
    public float max_time;
    public int entry_lv;
    public int clear_num;
    public int rp_ticket_cost;
    public int rp_dun_max_lv;
    public int max_kill_count; //최대 몬스터 처치 수
    public int lv;
    public int jump_amount;
    public int highest_rp_dun_lv;
    public string highest_rp_dun_savename;
    public string rp_ticket_savename;
    /// <summary>
    /// The setter keeps the count in 0..rp_ticket_max and saves it at once, so rp_ticket_max must
    /// be computed first; with a max of 10, assigning 12 stores 10 and assigning -1 stores 0.
    /// </summary>
    public int rp_ticket
    {
        get { return _rp_ticket; }
        set
        {
            _rp_ticket = Mathf.Clamp(value, 0, rp_ticket_max);
            PlayerPrefs.SetInt(rp_ticket_savename, rp_ticket);
            txt_rp_ticket.text = string.Format("{0} / {1}", rp_ticket, rp_ticket_max);
            txt_rp_dun_ticket.text = string.Format("{0} / {1}", rp_ticket, rp_ticket_max);
            gm.dungeon_mgr.RefreshOpenedDungeonMark();
        }
    }
    public int rp_ticket_lv;
    public string rp_ticket_lv_savename;
    public int rp_ticket_max;
    public string rp_dun_start_lv_savename;
    public int rp_dun_start_lv;
    public GameObject[] obj_ticket_lvup;
    private bool got_reward;

    [SerializeField]
    private int _rp_ticket;
    [SerializeField]
    private int _rp_dun_kill_count;
    /// <summary>
    /// The setter clamps to 0..max_kill_count and fills the gauge with the kill fraction, e.g. 4 of
    /// 10 kills gives 0.4; the spawn manager's kill label is only written in rp_dungeon mode.
    /// </summary>
    public int rp_dun_kill_count
    {
        get { return _rp_dun_kill_count; }
        set
        {
            _rp_dun_kill_count = Mathf.Clamp(value, 0, max_kill_count);
            img_time_gauge.fillAmount = (float)_rp_dun_kill_count / (float)max_kill_count;

            if (gm.sm.gt == SpawnManager.game_type.rp_dungeon)
            {
                gm.sm.txt_killcount.text = string.Format("{0} / {1}", rp_dun_kill_count, max_kill_count);
            }
        }
    }

    /// <summary>
    /// Capacity grows by 5 per ticket level: level 0 holds 5 and level 2 holds 15. Only the
    /// level-up object at index rp_ticket_lv stays shown, so that level must be a valid index into
    /// obj_ticket_lvup.
    /// </summary>
    public void Refresh_Ticket_Max()
    {
        rp_ticket_max = 5 + rp_ticket_lv * 5;

        for (int i = 0; i < obj_ticket_lvup.Length; i++)
        {
            obj_ticket_lvup[i].SetActive(false);
        }

        obj_ticket_lvup[rp_ticket_lv].SetActive(true);
    }

    public float _rp_dun_time;
    /// <summary>
    /// Remaining time, clamped to 0..max_time (20 seconds after Awake).
    /// </summary>
    public float rp_dun_time
    {
        get { return _rp_dun_time; }
        set
        {
            _rp_dun_time = Mathf.Clamp(value, 0f, max_time);
        }
    }

    GameManager gm;
    public bool rewarded;

    /// <summary>
    /// These assignments replace any Inspector values; gm is taken first because Load and the
    /// property setters use it.
    /// </summary>
    void Awake()
    {
        gm = GameManager.instance;
        entry_lv = 125;
        rp_ticket_cost = 100;
        add_time = 3f;
        max_time = 20f;
        jump_amount = 10;
        rp_dun_time_origin = 20f;
        max_kill_count = 10;
        Load();
    }

    /// <summary>
    /// Each missing key is first written with its default (best level 0, ticket level 0, tickets 5,
    /// start level 0) and then read back, so first and later launches take the same path.
    /// </summary>
    public void Load()
    {
        FastRun_Setting();

        if (!PlayerPrefs.HasKey(highest_rp_dun_savename))
        {
            PlayerPrefs.SetInt(highest_rp_dun_savename, 0);
        }

        highest_rp_dun_lv = PlayerPrefs.GetInt(highest_rp_dun_savename);

        if (!PlayerPrefs.HasKey(rp_ticket_lv_savename))
        {
            PlayerPrefs.SetInt(rp_ticket_lv_savename, 0);
        }

        rp_ticket_lv = PlayerPrefs.GetInt(rp_ticket_lv_savename);
        // Must come before the ticket load, because the rp_ticket setter clamps to rp_ticket_max.
        Refresh_Ticket_Max();

        if (!PlayerPrefs.HasKey(rp_ticket_savename))
        {
            PlayerPrefs.SetInt(rp_ticket_savename, 5);
        }

        // Goes through the setter, so a saved count above the current capacity is cut down and
        // saved again.
        rp_ticket = PlayerPrefs.GetInt(rp_ticket_savename);

        if (!PlayerPrefs.HasKey(rp_dun_start_lv_savename))
        {
            PlayerPrefs.SetInt(rp_dun_start_lv_savename, 0);
        }

        // Each shop text lists the amounts of the first three items of the pack at the same index.
        for (int i = 0; i < txt_shop_info.Length; i++)
        {
            txt_shop_info[i].text = string.Format("+" + gm.lm.essense_ticket_max + " +{0:N0} \n+" + gm.lm.ruby + " +{1:N0} \n+" + gm.lm.berserker_potion + " +{2:N0}",
                    gm.shop_mgr.data_rp_pack[i].item[0].ea,
                    gm.shop_mgr.data_rp_pack[i].item[1].ea,
                    gm.shop_mgr.data_rp_pack[i].item[2].ea);
        }
    }

    /// <summary>
    /// Restores the in-dungeon UI: exit button shown, result panel hidden.
    /// </summary>
    public void Setting()
    {
        obj_rp_dun_exit.SetActive(true);
        obj_rp_dun_end.SetActive(false);
    }

    /// <summary>
    /// Needs a best stage of at least entry_lv (125) and one ticket, which is spent before the
    /// scene switch; 3 is written under gm.gt_savename before GoToMain is called.
    /// </summary>
    public void Enter_Dungeon()
    {
        if (gm.sm.highest_lv >= entry_lv)
        {
            if (rp_ticket > 0)
            {
                gm.player.ps = player_state.stop;
                Setting();
                rp_ticket--;
                PlayerPrefs.SetInt(gm.gt_savename, 3);
                gm.GoToMain();
            }
            else
            {
                gm.mm.Pop_Message(gm.lm.not_enough_ticket);
                gm.shop_mgr.Ask_Buy_Rp_Dun_Ticket();
            }
        }
        else
        {
            gm.mm.Pop_Message(entry_lv + gm.lm.stage_require);
        }
    }

    /// <summary>
    /// Ends the run by setting the remaining time to zero through the clamping setter.
    /// </summary>
    public void GiveUp_Dungeon()
    {
        rp_dun_time = 0;
    }

    public void Exit_Dungeon()
    {
        gm.GoToMain();
    }

    void Count_Reward()
    {
        add_reward = new BigInteger("0");

        reward = new BigInteger(gm.ep.data_rp[gm.sm.highest_lv].rp_acc) / 13;

        if (gm.st_rp_mult.lv > 0)
        {
            gm.nc.Percent_Counter(reward, 10, gm.st_rp_mult.repeat_time);
            add_reward += gm.nc.percent_answer;
        }

        if (gm.skin_costume.skin_stat_repeat > 0)
        {
            gm.nc.Percent_Counter(reward, gm.skin_costume.skin_stat_amount, gm.skin_costume.skin_stat_repeat);
            add_reward += gm.nc.percent_answer;
        }

        if (gm.jobkind_str.item[4].lv > 0)
        {
            gm.nc.Percent_Counter(reward, 10, gm.ep.data_job[gm.jobkind_str.item[4].lv].job_str_4 / 10);
            add_reward += gm.nc.percent_answer;
        }

        if (gm.jobkind_dex.item[4].lv > 0)
        {
            gm.nc.Percent_Counter(reward, 10, gm.ep.data_job[gm.jobkind_dex.item[4].lv].job_dex_4 / 10);
            add_reward += gm.nc.percent_answer;
        }

        if (gm.jobkind_wis.item[4].lv > 0)
        {
            gm.nc.Percent_Counter(reward, 10, gm.ep.data_job[gm.jobkind_wis.item[4].lv].job_wis_4 / 10);
            add_reward += gm.nc.percent_answer;
        }

        if (gm.bhm.store.badge[4].badge_lv > 0)
        {
            gm.nc.Percent_Counter(reward, 10, gm.ep.data_bounty[gm.bhm.store.badge[4].badge_lv].bounty_badge_stat_4 / 10);
            add_reward += gm.nc.percent_answer;
        }

        reward += add_reward;
    }

    /// <summary>
    /// Pays once per run: after the kill count reaches 10, the rewarded flag blocks any repeat. The
    /// base is the rp_acc of the data_rp row for the best stage divided by 13; gm.Count_Rp_Reward
    /// turns it into gm.result_rp, which is added to rp and shown. The exit UI is then swapped for
    /// the result panel.
    /// </summary>
    public void Reward_Check()
    {
        if (rp_dun_kill_count >= 10 && !rewarded)
        {
            gm.Count_Rp_Reward(new BigInteger(gm.ep.data_rp[gm.sm.highest_lv].rp_acc) / 13);
            gm.rm.rp += gm.result_rp;
            txt_rp_dun_reward.text = string.Format("+{0}", gm.bigIntStringfier.ConverToAbridgedStr(gm.result_rp));
            gm.qc.Add_Dungeon_Count();
            gm.info.totalDungeonClear++;
            gm.player.ps = player_state.idle;
            gm.sm.mob.obj_monster_info.SetActive(false);
            gm.dungeon_over = true;
            obj_rp_dun_exit.SetActive(false);
            gm.dungeon_mgr.CloseExitWindow();
            obj_rp_dun_end.SetActive(true);
            rewarded = true;

            // 던전 반복문을 활성화술 때
            if (gm.dungeon_mgr.dungeon_loop)
            {
                // 입장권이 있으면 대기후 재입장
                if (gm.rp_dun_mgr.rp_ticket > 0)
                {
                    // Re-entry goes through Enter_Dungeon, so the level and ticket checks and the
                    // ticket cost apply again; with no tickets left, auto_exit decides whether to
                    // return to the main scene.
                    gm.dungeon_mgr.Wait_And_Enter(new UnityEngine.Events.UnityAction(gm.rp_dun_mgr.Enter_Dungeon));
                }
                else if (gm.dungeon_mgr.auto_exit)
                {
                    gm.dungeon_mgr.Wait_And_GotoMain(null);
                }
            }
        }
    }

    /// <summary>
    /// Random.Range(0, 2) returns 0 or 1, so an eligible kill gives a ticket half the time. A drop
    /// clears the flag, so no further ticket drops until the flag is set true again.
    /// </summary>
    public void Drop_Ticket()
    {
        if (rp_ticket < rp_ticket_max && gm.mm.monster_rp_dun_ticket_drop)
        {
            int rnd = Random.Range(0, 2);
            if (rnd == 0)
            {
                gm.obj_get_item.SetActive(true);
                gm.obj_get_item.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/rp_ticket");
                gm.rp_dun_mgr.rp_ticket++;
                gm.mm.monster_rp_dun_ticket_drop = false;
                gm.mm.Start_Rp_Dun_Ticket_Timer();

            }
        }
    }

    private int fast_run_cost;
    private int full_fast_run_cost;
    public Text txt_fr_cost;
    public Text txt_fr_name;
    public Text txt_fr_info;
    public Text txt_full_fr_cost;
    public Text txt_full_fr_name;
    public Text txt_full_fr_info;
    private BigInteger fast_run_reward;
    private BigInteger full_fast_run_reward;

    /// <summary>
    /// Sets the two quick-run prices, 20 and 350 rubies, and prints them; Load calls it first.
    /// </summary>
    void FastRun_Setting()
    {
        fast_run_cost = 20;
        full_fast_run_cost = 350;

        txt_fr_cost.text = string.Format("{0}", fast_run_cost);
        txt_full_fr_cost.text = string.Format("{0}", full_fast_run_cost);
    }

    /// <summary>
    /// The checks run in order (stage level, best dungeon level of at least 0, 20 rubies, a
    /// ticket), and the first one that fails picks the message. One ticket and 20 rubies buy
    /// exactly one clear's reward, computed as in Reward_Check.
    /// </summary>
    public void Fast_Run()
    {
        if (gm.sm.highest_lv >= entry_lv)
        {
            if (highest_rp_dun_lv >= 0)
            {
                if (gm.ruby >= fast_run_cost)
                {
                    if (rp_ticket > 0)
                    {
                        rp_ticket--;
                        gm.ruby -= fast_run_cost;
                        gm.Count_Rp_Reward(new BigInteger(gm.ep.data_rp[gm.sm.highest_lv].rp_acc) / 13);
                        gm.rm.rp += gm.result_rp;
                        gm.mm.Get_Message(3f, "Icon/rp", string.Empty);
                        gm.mm.txt_get_msg_info.text = string.Format("+{0}", gm.bigIntStringfier.ConverToAbridgedStr(gm.result_rp));
                        gm.dungeon_mgr.Dialog_Use();
                        gm.Play_SoundEff("Cash");
                        gm.dungeon_mgr.RefreshOpenedDungeonMark();
                    }
                    else
                    {
                        gm.mm.Pop_Message(gm.lm.not_enough_ticket);
                        gm.dungeon_mgr.Dialog(gm.lm.npc_no_ticket);
                    }
                }
                else
                {
                    gm.mm.Pop_Message(gm.lm.not_enough_ruby);
                    gm.dungeon_mgr.Dialog(gm.lm.npc_no_ruby);
                }
            }
            else
            {
                gm.dungeon_mgr.Dialog(gm.lm.npc_no_record);
            }
        }
        else
        {
            gm.mm.Pop_Message(entry_lv + gm.lm.stage_require);
        }
    }

    /// <summary>
    /// Spends 350 rubies once to clear with every ticket held. The total is fixed up front as one
    /// clear's reward times the ticket count, e.g. 7 tickets at 1,000 each gives 7,000. The cover
    /// image is shown with alpha 0 until the coroutine hides it.
    /// </summary>
    public void Full_Fast_Run()
    {
        if (gm.sm.highest_lv >= entry_lv)
        {
            if (highest_rp_dun_lv >= 0)
            {
                if (gm.ruby >= full_fast_run_cost)
                {
                    if (rp_ticket > 0)
                    {
                        gm.mm.Get_Message(0f, "Icon/rp_dungeon_portal_0", gm.lm.dungeon_exploring);
                        gm.ruby -= full_fast_run_cost;
                        gm.Count_Rp_Reward(new BigInteger(gm.ep.data_rp[gm.sm.highest_lv].rp_acc) / 13);
                        full_fast_run_reward = gm.result_rp * rp_ticket;
                        StartCoroutine(Cor_Full_Fast_Run());
                        gm.img_cover.SetActive(true);
                        gm.img_cover.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                    }
                    else
                    {
                        gm.mm.Pop_Message(gm.lm.not_enough_ticket);
                        gm.dungeon_mgr.Dialog(gm.lm.npc_no_ticket);
                    }
                }
                else
                {
                    gm.mm.Pop_Message(gm.lm.not_enough_ruby);
                    gm.dungeon_mgr.Dialog(gm.lm.npc_no_ruby);
                }
            }
            else
            {
                gm.dungeon_mgr.Dialog(gm.lm.npc_no_record);
            }
        }
        else
        {
            gm.mm.Pop_Message(entry_lv + gm.lm.stage_require);
        }
    }

    /// <summary>
    /// Restarts itself every 0.1 seconds, spending one ticket through the setter each step; 7
    /// tickets take 7 steps plus a final one, about 0.8 seconds. The precomputed reward is added
    /// only once the count reaches 0.
    /// </summary>
    IEnumerator Cor_Full_Fast_Run()
    {
        yield return new WaitForSeconds(0.1f);

        if (rp_ticket > 0)
        {
            gm.Play_SoundEff("Cash");
            rp_ticket--;
            StartCoroutine(Cor_Full_Fast_Run());
        }
        else
        {
            gm.img_cover.SetActive(false);
            gm.rm.rp += full_fast_run_reward;
            gm.mm.Get_Message(0f, "Icon/rp", string.Empty);
            gm.mm.txt_get_msg_info.text = string.Format("+{0}", gm.bigIntStringfier.ConverToAbridgedStr(full_fast_run_reward));
            gm.dungeon_mgr.Dialog_Use();
            gm.dungeon_mgr.RefreshOpenedDungeonMark();
        }
    }
}
