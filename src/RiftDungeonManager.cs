/*
 * Runs the rift dungeon: the stage chosen for the next entry, the best record, the rfp currency
 * and entry tickets. Each is saved to PlayerPrefs by a property setter that also refreshes its UI
 * texts. Awake loads saved values, writing defaults on first run, and wires the stage arrow
 * buttons. Enter_Rift_Dungeon spends a ticket and hands control to gm.GoToMain, while a
 * self-restarting coroutine counts a 100-second timer down and shows the fail window at zero.
 * Fast_Run and Full_Fast_Run instead spend rubies and tickets for rfp computed from the best
 * record.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RiftDungeonManager : MonoBehaviour
{
    public GameObject btn_next_stage;
    public Text txt_rift_stage, txt_best_record;

    public GameObject obj_rift_ui;
    public GameObject btn_rift_exit;
    public GameObject win_rift_clear, win_rift_fail;
    public Text txt_rift_stage_clear, txt_rift_stage_fail, txt_rift_reward;

    public Text txt_rift_timer, txt_rfp, txt_rift_ticket, txt_rift_dungeon_ticket;
    public Text[] txt_shop_info;
    public Image img_time_gauge, img_kill_gauge;

    public float rift_time_origin, rift_time;
    public int clear_num, rift_ticket_cost;

    public int rift_stage_max;
    public int highest_rift_stage;
    /// <summary>
    /// Load writes this backing field directly through gm.Load_Int_v2 by ref, so that path skips
    /// the setter's clamp and save.
    /// </summary>
    [SerializeField] int _rift_stage;
    public string rift_stage_savename, highest_rift_stage_savename, rfp_savename, rift_ticket_savename;
    public int rift_stage
    {
        get { return _rift_stage; }
        set
        {
            // The upper bound is one past the best record, so with highest_rift_stage at -1 only
            // stage 0 is allowed, and after a best of 12 the stage can go up to 13.
            _rift_stage = Mathf.Clamp(value, 0, highest_rift_stage + 1);
            PlayerPrefs.SetInt(rift_stage_savename, rift_stage);
            Refresh_Stage();
        }
    }

    public Text text_rfp_sword_skin;
    public Text text_rfp_shop;
    public Text text_rfp_dungeon;

    public Button_Over btn_next_start_stage;
    public Button_Over btn_prev_start_stage;

    private int _rfp;
    public int rfp
    {
        get { return _rfp; }
        set
        {
            // Any result below zero is stored as 0 and anything above 999999999 as that cap; the
            // value is saved and shown with thousands separators on all four labels.
            _rfp = Mathf.Clamp(value, 0, 999999999);
            PlayerPrefs.SetInt(rfp_savename, rfp);
            txt_rfp.text = string.Format("{0:N0}", rfp);
            text_rfp_sword_skin.text = string.Format("{0:N0}", rfp);
            text_rfp_shop.text = string.Format("{0:N0}", rfp);
            text_rfp_dungeon.text = string.Format("{0:N0}", rfp);
        }
    }

    public int rift_ticket_lv;
    public string rift_ticket_lv_savename;
    public int rift_ticket_max;
    public GameObject[] obj_ticket_lvup;

    private int _rift_ticket;
    public int rift_ticket
    {
        get { return _rift_ticket; }
        set
        {
            // Capped by rift_ticket_max, so in Awake Refresh_Ticket_Max runs before the first
            // assignment to set the cap from the loaded level.
            _rift_ticket = Mathf.Clamp(value, 0, rift_ticket_max);
            PlayerPrefs.SetInt(rift_ticket_savename, rift_ticket);
            txt_rift_ticket.text = string.Format("{0} / {1}", rift_ticket, rift_ticket_max);
            txt_rift_dungeon_ticket.text = string.Format("{0} / {1}", rift_ticket, rift_ticket_max);

            gm.dungeon_mgr.RefreshOpenedDungeonMark();
        }
    }


    GameManager gm;

    private void Awake()
    {
        gm = GameManager.instance;

        // These assignments in Awake replace whatever values were set on the component.
        clear_num = 50;
        rift_stage_max = 1000;
        rift_ticket_cost = 100;

        FastRun_Setting();

        // Load calls through gm, so gm has to be fetched before this call.
        Load();

        // On first run 0 is stored and read back; either way the setter fills every rfp label.
        if (PlayerPrefs.HasKey(rfp_savename))
            rfp = PlayerPrefs.GetInt(rfp_savename);
        else
        {
            PlayerPrefs.SetInt(rfp_savename, 0);
            rfp = PlayerPrefs.GetInt(rfp_savename);
        }

        // 티켓 레벨 & 최대치 & 현재치 설정
        if (!PlayerPrefs.HasKey(rift_ticket_lv_savename))
            PlayerPrefs.SetInt(rift_ticket_lv_savename, 0);
        // A new save starts at level 0, which gives a cap of 5, and also starts with 5 tickets.
        rift_ticket_lv = PlayerPrefs.GetInt(rift_ticket_lv_savename);
        Refresh_Ticket_Max();

        if (!PlayerPrefs.HasKey(rift_ticket_savename))
            PlayerPrefs.SetInt(rift_ticket_savename, 5);
        rift_ticket = PlayerPrefs.GetInt(rift_ticket_savename);

        // 상점
        for (int i = 0; i < txt_shop_info.Length; i++)
            txt_shop_info[i].text = string.Format(
                "+" + gm.lm.ruby + " +{0:N0} \n+" + gm.lm.rift_shard + " +{1:N0} \n+" + gm.lm.rift_ticket_max + " +{2:N0}",
                gm.shop_mgr.data_rift_pack[i].item[0].ea, 
                gm.shop_mgr.data_rift_pack[i].item[1].ea,
                gm.shop_mgr.data_rift_pack[i].item[2].ea);


        btn_next_start_stage.action = Rift_Stage_Up;
        btn_prev_start_stage.action = Rift_Stage_Down;
    }

    public void Load()
    {
        if (!PlayerPrefs.HasKey(highest_rift_stage_savename))
            PlayerPrefs.SetInt(highest_rift_stage_savename, -1);
        // -1 marks that no stage has been cleared; the label then shows 0 instead of -1.
        highest_rift_stage = PlayerPrefs.GetInt(highest_rift_stage_savename);
        txt_best_record.text = string.Format("{0}", highest_rift_stage);
        if (highest_rift_stage == -1)
            txt_best_record.text = "0";

        gm.Load_Int_v2(ref rift_stage_savename, ref _rift_stage, 0);
        // Called by hand because the stage was loaded into the field, not through the setter.
        Refresh_Stage();

        img_kill_gauge.fillAmount = 0f;
        img_time_gauge.fillAmount = 0f;
    }

    public void Refresh_Ticket_Max()
    {
        // The cap grows by 5 per level: level 0 gives 5 and level 2 gives 15. Only the indicator
        // for the current level is turned on, so obj_ticket_lvup needs an entry for each reachable
        // level.
        rift_ticket_max = 5 + rift_ticket_lv * 5;
        for (int i = 0; i < obj_ticket_lvup.Length; i++)
            obj_ticket_lvup[i].SetActive(false);
        obj_ticket_lvup[rift_ticket_lv].SetActive(true);
    }

    public void Refresh()
    {

    }

    public void DropTicket()
    {
        // A ticket drops only below the cap and while gm.mm.monster_rift_ticket_drop is set; the
        // flag is then cleared and gm.mm.Start_Rift_Ticket_Timer is called.
        if (rift_ticket < rift_ticket_max)
        {
            if (gm.mm.monster_rift_ticket_drop)
            {
                gm.obj_get_item.SetActive(true);
                gm.obj_get_item.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/rift_ticket");
                rift_ticket++;
                gm.mm.monster_rift_ticket_drop = false;
                gm.mm.Start_Rift_Ticket_Timer();
            }
        }
    }

    public void Enter_Rift_Dungeon()
    {
        // Entry needs a highest stage of at least 75 and one ticket; with no tickets the shop's
        // buy prompt opens instead.
        if (gm.sm.highest_lv >= 75)
        {
            if (rift_ticket > 0)
            {
                gm.player.ps = player_state.stop;
                rift_ticket--;
                // The chosen stage and the value 1 under gm.gt_savename are saved before
                // gm.GoToMain takes over.
                PlayerPrefs.SetInt(rift_stage_savename, rift_stage);
                PlayerPrefs.SetInt(gm.gt_savename, 1);
                gm.GoToMain();
            }
            else
                gm.shop_mgr.Ask_Buy_Rift_Ticket();
        }
        else
            gm.mm.Pop_Message("75 " + gm.lm.stage_require);
    }

    public void Next_Rift()
    {
        // The best record is read again from PlayerPrefs before the increment, so the setter's
        // clamp uses the saved best; a saved best of 8 lets the stage go from 8 to 9.
        highest_rift_stage = PlayerPrefs.GetInt(highest_rift_stage_savename);
        rift_stage++;
        Enter_Rift_Dungeon();
    }

    public void Exit_Rift()
    {
        gm.GoToMain();
    }

    public void Rift_Stage_Up()
    {
        // Stepping up also stops at rift_stage_max (1000), on top of the setter's best + 1 bound.
        if (rift_stage < rift_stage_max)
            rift_stage++;
    }

    public void Rift_Stage_Down()
    {
        // The setter's clamp keeps the stage at 0 or above.
        rift_stage--;
    }

    private void Refresh_Stage()
    {
        txt_rift_stage.text = string.Format("{0}", rift_stage);
    }


    public IEnumerator Cor_Current_Rift_Timer;

    public void Start_Rift_Timer()
    {
        rift_time_origin = 100f;
        rift_time = rift_time_origin;
        Cor_Current_Rift_Timer = Cor_Rift_Timer();
        StartCoroutine(Cor_Current_Rift_Timer);
    }

    /// <summary>
    /// Each tick starts a fresh instance and stores it in Cor_Current_Rift_Timer, so Stop_Timer
    /// stops the instance that is currently waiting.
    /// </summary>
    private IEnumerator Cor_Rift_Timer()
    {
        // Each tick takes 0.1 from the count and waits 0.1 s times gm.time_mult, so with a
        // multiplier of 0.5 the 100-second count ends in about 50 real seconds.
        yield return new WaitForSeconds(0.1f * gm.time_mult);
        rift_time -= 0.1f;
        txt_rift_timer.text = string.Format("{0:N1}", rift_time);
        // The gauge fills as time is used: with 25 left, 1 - 25/100 = 0.75.
        img_time_gauge.fillAmount = 1f - (rift_time / rift_time_origin);

        if (rift_time > 0)
        {
            Cor_Current_Rift_Timer = Cor_Rift_Timer();
            StartCoroutine(Cor_Current_Rift_Timer);
        }
        else
        {
            // On timeout the player goes idle, both monsters get god set to true, and the fail
            // window shows the stage.
            gm.player.ps = player_state.idle;
            gm.player.mob.god = true;
            gm.player.wait_mob.god = true;
            win_rift_fail.SetActive(true);
            txt_rift_stage_fail.text = string.Format("- {0} -", rift_stage);

            // In loop mode another entry is queued while tickets remain; otherwise the queued
            // action returns to main.
            if (gm.dungeon_mgr.dungeon_loop)
            {
                if (gm.rift_mgr.rift_ticket > 0)
                    gm.dungeon_mgr.Wait_And_Enter(gm.rift_mgr.Enter_Rift_Dungeon);
                else
                    gm.dungeon_mgr.Wait_And_GotoMain(null);
            }
        }
    }

    public void Stop_Timer()
    {
        // Null until Start_Rift_Timer has run once.
        if (Cor_Current_Rift_Timer != null)
            StopCoroutine(Cor_Current_Rift_Timer);
    }


    public Text txt_fr_cost, txt_fr_name, txt_fr_info;
    public Text txt_full_fr_cost, txt_full_fr_name, txt_full_fr_info;
    private int fast_run_cost;
    private int full_fast_run_cost;

    private void FastRun_Setting()
    {
        // Costs in rubies: 20 to spend one ticket, 350 to spend every ticket at once.
        fast_run_cost = 20;
        full_fast_run_cost = 350;
        
        txt_fr_cost.text = string.Format("{0}", fast_run_cost);
        txt_full_fr_cost.text = string.Format("{0}", full_fast_run_cost);

    }

    public void Fast_Run()
    {
        if (gm.sm.highest_lv >= 75)
        {
            // A recorded best (not -1) is required because the reward is built from it.
            if (highest_rift_stage >= 0)
            {
                if (gm.ruby >= fast_run_cost)
                {
                    if (rift_ticket > 0)
                    {
                        rift_ticket -= 1;
                        gm.ruby -= fast_run_cost;
                        // Reward is 5 + best stage + job_wis_3 from gm.ep.data_job, indexed by
                        // gm.jobkind_wis.item[3].lv. A best of 10 and a value of 2 give 17 rfp for
                        // the ticket.
                        int rfp_reward = 5 + highest_rift_stage + gm.ep.data_job[gm.jobkind_wis.item[3].lv].job_wis_3;
                        rfp += rfp_reward;
                        gm.mm.Get_Message(3f, "Icon/rfp", "+" + rfp_reward);

                        gm.dungeon_mgr.Dialog_Use();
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
            else gm.dungeon_mgr.Dialog(gm.lm.npc_no_record);
        }
        else gm.mm.Pop_Message("75 " + gm.lm.stage_require);
    }


    /// <summary>
    /// These fields carry the per-ticket and total reward from Full_Fast_Run to its coroutine.
    /// </summary>
    private int fast_run_reward, full_fast_run_reward;
    public void Full_Fast_Run()
    {

        if (gm.sm.highest_lv >= 75)
        {
            if (highest_rift_stage >= 0)
            {
                if (gm.ruby >= full_fast_run_cost)
                {
                    if (rift_ticket > 0)
                    {
                        gm.mm.Get_Message(0f, "Icon/rift_portal_0", gm.lm.dungeon_exploring);
                        gm.ruby -= full_fast_run_cost;
                        fast_run_reward = 5 + highest_rift_stage + gm.ep.data_job[gm.jobkind_wis.item[3].lv].job_wis_3;
                        // The total uses the ticket count before any ticket is spent: 4 tickets at
                        // 17 each give 68.
                        full_fast_run_reward = fast_run_reward * rift_ticket;

                        StartCoroutine(Cor_Full_Fast_Run());

                        // A fully transparent cover is shown while the coroutine runs and hidden
                        // when it pays out.
                        gm.img_cover.SetActive(true);
                        gm.img_cover.GetComponent<Image>().color = new Color(1, 1, 1, 0);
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
            else gm.dungeon_mgr.Dialog(gm.lm.npc_no_record);
        }
        else gm.mm.Pop_Message("75 " + gm.lm.stage_require);
    }


    /// <summary>
    /// Spends one ticket every 0.1 s, not scaled by time_mult, and restarts itself until none
    /// remain. It then adds the total computed up front in one step.
    /// </summary>
    IEnumerator Cor_Full_Fast_Run()
    {
        
        yield return new WaitForSeconds(0.1f);
        if (rift_ticket > 0)
        {
            gm.Play_SoundEff("Cash");
            rift_ticket -= 1;

            StartCoroutine(Cor_Full_Fast_Run());
        }
        else
        {
            gm.img_cover.SetActive(false);
            rfp += full_fast_run_reward;
            gm.mm.Get_Message(0f, "Icon/rfp", "+" + full_fast_run_reward);

            gm.dungeon_mgr.Dialog_Use();
            gm.dungeon_mgr.RefreshOpenedDungeonMark();
        }
    }

}
