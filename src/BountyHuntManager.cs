/*
 * Manages the bounty hunt: entry, tickets, hunter coins (bp), the fight timer and the result. Load
 * reads or seeds every PlayerPrefs value, including one saved monster HP per bounty entry.
 * Enter_BountyHunt spends a ticket and switches scenes. During a fight, Cor_Timer counts down and
 * Cor_Hp_Save periodically stores the target's HP. Either Bounty_Target_Kill or
 * Bounty_Target_Escape ends the fight. The is_reward flag keeps the payout to once, and both can
 * chain into another entry while the dungeon loops. The ticket and bp setters save themselves and
 * refresh their texts on every change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;
using UnityEngine.Events;

public class BountyHuntManager : MonoBehaviour
{
    /// <summary>
    /// Set once a fight pays out, so a second kill or timeout call pays nothing more.
    /// </summary>
    public bool is_reward;
    public int current_lv { get; set; }
    public int current_tab { get; set; }
    public int highest_lv;
    public int max_ticket;
    public int ticket_lv;
    int _ticket;
    /// <summary>
    /// Clamped to 0..max_ticket, so max_ticket has to be set first. Load assigns max_ticket before
    /// it loads the ticket. Each set also saves the value and refreshes both ticket labels and the
    /// dungeon mark.
    /// </summary>
    public int ticket
    {
        get{ return _ticket; }
        set
        {
            _ticket = Mathf.Clamp(value, 0, max_ticket);
            PlayerPrefs.SetInt(ticket_savename,ticket);
            txt_ticket.text = string.Format("{0} / {1}", ticket, max_ticket);
            txt_dungeon_ticket.text = string.Format("{0} / {1}", ticket, max_ticket);
            gm.dungeon_mgr.RefreshOpenedDungeonMark();
        }
    }
    BigInteger _bp;
    /// <summary>
    /// Saved as a string because the value is a BigInteger, then shown in both bp labels.
    /// </summary>
    public BigInteger bp
    {
        get{ return _bp; }
        set
        {
            _bp = value;
            PlayerPrefs.SetString(bp_savename,bp.ToString());
            gm.nc.Changer(null,bp,txt_bp);
            gm.nc.Changer(null,bp,txt_dungeon_bp);
        }
    }

    //현재 도전하는 의뢰 레벨 세이브
    //티켓 세이브
    //보유 포인트 세이브
    //각 몬스터 현재 체력 세이브
    public int entry_lv;
    //적을 처지하지 못하면 현재 의뢰 실패

    public BountyHunt[] bounty;

    public string highest_lv_savename;
    public string current_lv_savename;
    public string ticket_lv_savename;
    public string ticket_savename;
    public string bp_savename;
    public string mob_hp_savename;
    public string is_enter_savename;

    public float bounty_time;
    public float bounty_time_origin;
    public float time_check_gap;
    public Image img_time_gauge;
    public Text txt_bp;
    public Text txt_ticket;
    

    public Text txt_over_title, txt_over_reward, txt_dungeon_ticket, txt_dungeon_bp;

    public BountyStore store;
    public NpcBoobsTouch npc_talk;
    GameManager gm;
    bool active_save;
    public Vector3[] mob_size;

    /// <summary>
    /// Sets the fixed tuning values: a 30-second fight, 0.1-second timer ticks and stage 250 to
    /// enter. It then loads saved state.
    /// </summary>
    void Awake()
    {
        gm = GameManager.instance;
        bounty_time_origin = 30f;
        time_check_gap = 0.1f;
        entry_lv = 250;
        Load();   
    }

    public GameObject bounty_ui;
    public GameObject win_over;

    public GameObject[] tab;

    /// <summary>
    /// Requires the highest cleared stage to reach entry_lv and at least one ticket. It saves the
    /// chosen level and a scene value of 4 before GoToMain, so the main scene can start the hunt.
    /// </summary>
    public void Enter_BountyHunt()
    {
        if( gm.sm.highest_lv >= entry_lv )
        {
            if( ticket > 0 )
            {
                gm.player.ps = player_state.stop;
            
                ticket--;
                
                PlayerPrefs.SetInt(current_lv_savename, current_lv);
                PlayerPrefs.SetInt(gm.gt_savename, 4);
                gm.GoToMain();
                img_time_gauge.fillAmount = 1;
            }
            else
            {
                // With no tickets, up to five ruby refills are offered, priced from refill_cost by
                // the refill count, so refill_cost needs five entries.
                if( refill_count < 5 )
                {
                    gm.mm.Open_Buy_Message(buy_message_type.buy, "bounty_ticket", gm.lm.bounty_ticket, "ruby", refill_cost[refill_count], Buy_Ticket);
                }
                else
                {
                    gm.mm.Pop_Message(gm.lm.not_enough_ticket);
                }
                // Turning the bubble off and on reactivates it even when it is already visible.
                npc_talk.obj_chat_bubble.SetActive(false);
                npc_talk.obj_chat_bubble.SetActive(true);
            
                npc_talk.txt_line.text = gm.lm.not_enough_ticket;
            }
        }
        else
        {
            npc_talk.obj_chat_bubble.SetActive(false);
            npc_talk.obj_chat_bubble.SetActive(true);
            
            npc_talk.txt_line.text = entry_lv + gm.lm.stage_require;
        }
    }

    public int refill_count;
    public string refill_savename;
    public int[] refill_cost;

    /// <summary>
    /// ticket++ goes through the clamp, so a refill bought at max_ticket leaves the count
    /// unchanged. The refill count is still advanced and saved.
    /// </summary>
    public void Buy_Ticket()
    {
        gm.Close_Buy_Message();
        if( gm.ruby >= refill_cost[refill_count] )
        {
            gm.ruby -= refill_cost[refill_count];
            ticket++;
            PlayerPrefs.SetInt(refill_savename, ++refill_count);
            gm.mm.Get_Message(2, "Icon/bounty_ticket", "+1");
        }
        else
        {
            gm.mm.Pop_Message(gm.lm.not_enough_ruby);
        }
    }

    public void Bounty_Start()
    {
        Bounty_Timer_Start();
    }

    //의뢰 타이머 돌리기
    IEnumerator Cor_Current_Timer;
    IEnumerator Cor_Current_Hp_Save;

    /// <summary>
    /// Stops any running timer before starting a new one, so two countdowns never run at once.
    /// </summary>
    public void Bounty_Timer_Start()
    {
        //돌아가는 타이머가 있다면 멈추라는 명령
        if (Cor_Current_Timer != null)
        {
            StopCoroutine(Cor_Current_Timer);
        }
        //코루틴 부분을 할당
        Cor_Current_Timer = Cor_Timer();
        //코루틴을 시작
        StartCoroutine(Cor_Current_Timer);
    }
    //의뢰 타이머 멈추기
    public void Bounty_Timer_Stop()
    {
        if (Cor_Current_Timer != null)
        {
            StopCoroutine(Cor_Current_Timer);
        }
    }

    /// <summary>
    /// Uses real time, so the countdown ignores Time.timeScale. For example, with 15 seconds left
    /// out of 30 the gauge shows 0.5. At zero it counts as an escape and stops itself.
    /// </summary>
    IEnumerator Cor_Timer()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(time_check_gap);
            bounty_time -= time_check_gap;
            img_time_gauge.fillAmount = bounty_time / bounty_time_origin ;
            if( bounty_time <= 0 )
            {
                Bounty_Target_Escape();
                StopCoroutine(Cor_Current_Timer);
            }
        }
    }

    //의뢰 타겟 체력 저장 시작
    public void Hp_Save_Start()
    {
        // Replaces the stored handle each cycle, so Hp_Save_Stop always stops the newest link in
        // the chain.
        Cor_Current_Hp_Save = Cor_Hp_Save();

        StartCoroutine(Cor_Current_Hp_Save);
    }

    //의뢰 타겟 체력 저장 정지
    public void Hp_Save_Stop()
    {
        if (Cor_Current_Hp_Save != null)
        {
            StopCoroutine(Cor_Current_Hp_Save);
        }
    }

    //몬스터 체력 3초마다 세이브
    IEnumerator Cor_Hp_Save()
    {
        // The wait is scaled by gm.time_mult. The coroutine then saves the target's HP and
        // schedules the next save.
        yield return new WaitForSeconds(3*gm.time_mult);
        PlayerPrefs.SetString(bounty[current_lv].mob_hp_savename, gm.sm.mob.hp.ToString());
        Hp_Save_Start();
    }

    //몬스터 처치했을 경우
    public void Bounty_Target_Kill()
    {
        // Stops the player and the countdown so Bounty_Target_Escape cannot fire after the kill.
        gm.player.ps = player_state.stop;
        //의뢰 타이머 정지
        if (Cor_Current_Timer != null)
        {
            StopCoroutine(Cor_Current_Timer);
        }

        //world 탈출구 비활성화
        gm.dungeon_mgr.CloseExitWindow();

        //다음 의뢰 해금
        if( current_lv > highest_lv )
        {
            // highest_lv starts at -1, so clearing entry 0 raises it to 0 and unlocks entry 1.
            // Replaying older entries changes nothing.
            highest_lv++;
            PlayerPrefs.SetInt(highest_lv_savename, highest_lv);
        }

        //보상
        int answer = 0;
        if( !is_reward )
        {
            // A win pays the join reward plus the kill reward from the data row of the current
            // level.
            answer = gm.ep.data_bounty[current_lv].bounty_join_reward + gm.ep.data_bounty[current_lv].bounty_kill_reward;
            bp += answer;
        

            gm.qc.Add_Boss_Kill_Count();
            gm.qc.Add_Dungeon_Count();
            gm.info.totalDungeonClear += 1;

            //승리했을 경우
            win_over.SetActive(true);
            txt_over_title.text = "succes!";
            txt_over_reward.text = string.Format("x{0:N0}", answer);
            is_reward = true;
            gm.dungeon_over = true;
            // When the dungeon loops, another entry follows while tickets remain. Otherwise the
            // game can return to the world if auto exit is set.
            if( gm.dungeon_mgr.dungeon_loop )
            {
                // 다시도전
                if(ticket>0)
                {                   
                    gm.dungeon_mgr.Wait_And_Enter(Enter_BountyHunt);
                }
                else
                {
                    if( gm.dungeon_mgr.auto_exit )
                    {
                        gm.dungeon_mgr.Wait_And_GotoMain();
                    }
                }
            }

        }
        // Makes the defeated target invulnerable and hides its info panel so nothing further
        // happens to it.
        gm.sm.mob.god = true;
        gm.sm.mob.obj_monster_info.SetActive(false);
        //몬스터 hp 세이브 타이머 정지
        Hp_Save_Stop();
        Bounty_Timer_Stop();
        // Restores the saved HP to the full table value, so the next attempt at this level starts
        // fresh.
        PlayerPrefs.SetString(bounty[current_lv].mob_hp_savename, gm.ep.data_bounty[current_lv].bounty_mob_hp);
    }


    //몬스터 처치 못했을 경우
    public void Bounty_Target_Escape()
    {
        // A timeout pays only the join reward. The saved HP is not reset, so a later attempt
        // continues from the last value stored by Cor_Hp_Save.
        gm.dungeon_mgr.CloseExitWindow();
        if( !is_reward)
        {
            gm.player.ps = player_state.stop;
            //보상
            int answer = gm.ep.data_bounty[current_lv].bounty_join_reward;
            bp += answer;
            is_reward = true;
            gm.dungeon_over = true;
            //실패했을 경우
            win_over.SetActive(true);
            txt_over_title.text = "failed...";
            txt_over_reward.text = string.Format("x{0:N0}", answer);

            //monster false, info window false
            gm.sm.mob.gameObject.SetActive(false);
            gm.sm.mob.god = true;
            gm.sm.mob.obj_monster_info.SetActive(false);
            //몬스터 hp 세이브 타이머 정지
            Hp_Save_Stop();
            Bounty_Timer_Stop();
            if( gm.dungeon_mgr.dungeon_loop )
            {
                if(ticket>0)
                {
                    gm.dungeon_mgr.Wait_And_Enter(Enter_BountyHunt);
                }
                else
                {
                    if( gm.dungeon_mgr.auto_exit )
                    {
                        //월드로 돌아가기
                        gm.dungeon_mgr.Wait_And_GotoMain();
                    }
                }
            }
        }
    }

    public int[] data_bounty_package_ruby;
    public int[] data_bounty_package_coin;
    public int[] data_bounty_package_cash;

    public Image img_bounty_pack_icon;

    public Text txt_bounty_pack_name;
    public Text txt_bounty_pack_info;
    public GameObject[] btn_buy_bounty_pack;

    /// <summary>
    /// Each missing key is seeded with a default before it is read. highest_lv defaults to -1,
    /// meaning nothing cleared. ticket_lv and the ticket count default to 1, bp to "0" and the
    /// current level to 0.
    /// </summary>
    public void Load()
    {
        win_over.SetActive(false);
        active_save = true;

        if( !PlayerPrefs.HasKey(highest_lv_savename) )
        {
            PlayerPrefs.SetInt(highest_lv_savename, -1);
        }
        highest_lv = PlayerPrefs.GetInt(highest_lv_savename);

        // Unlocks entries 1 through highest_lv+1, which opens the next uncleared bounty. The
        // length check stops at the last entry.
        for (int i = 0; i < highest_lv+1; i++)
        {
            if( bounty.Length > i+1 )
            {
                bounty[i+1].obj_locker.SetActive(false);
            }
        }

        // Marks entries 0 through highest_lv as cleared. This assumes highest_lv is below the
        // number of entries.
        for (int i = 0; i <= highest_lv; i++)
        {
            bounty[i].obj_clear_mark.SetActive(true);
        }

        if( !PlayerPrefs.HasKey(ticket_lv_savename) )
        {
            PlayerPrefs.SetInt(ticket_lv_savename, 1);
        }
        ticket_lv = PlayerPrefs.GetInt(ticket_lv_savename);
        // The ticket cap equals the package level.
        max_ticket = ticket_lv;
        Refresh_Bounty_Package();

        if( !PlayerPrefs.HasKey(ticket_savename) )
        {
            PlayerPrefs.SetInt(ticket_savename, 1);
        }
        // Assigning through the setter clamps to the new max_ticket and rewrites the ticket text
        // in its own format.
        ticket = PlayerPrefs.GetInt(ticket_savename);

        if( !PlayerPrefs.HasKey(bp_savename) )
        {
            PlayerPrefs.SetString(bp_savename, "0");
        }
        bp = new BigInteger(PlayerPrefs.GetString(bp_savename));

        if( !PlayerPrefs.HasKey(current_lv_savename) )
        {
            PlayerPrefs.SetInt(current_lv_savename, 0);
        }
        current_lv = PlayerPrefs.GetInt(current_lv_savename);

        for (int i = 0; i < bounty.Length; i++)
        {
            bounty[i].lv = i;
            // Each entry's HP key is the shared base name plus its index. Missing keys are seeded
            // with full HP from the data table.
            bounty[i].mob_hp_savename = mob_hp_savename + i;

            if( !PlayerPrefs.HasKey(bounty[i].mob_hp_savename) )
            {
                PlayerPrefs.SetString(bounty[i].mob_hp_savename, gm.ep.data_bounty[i].bounty_mob_hp);
            }
            bounty[i].mob_hp = new BigInteger(PlayerPrefs.GetString(bounty[i].mob_hp_savename));

            // Gets each entry's display name from the mob list at the same index.
            gm.sm.mob_data.Get_Mob_Name(gm.sm.bounty_mob_list.mob[i]);
            bounty[i].txt_name.text = gm.sm.mob_data.current_mob_name;
        }
        Refresh_Mob_Hp();

        if( !PlayerPrefs.HasKey(refill_savename) )
        {
            PlayerPrefs.SetInt(refill_savename, 0);
        }
        refill_count  = PlayerPrefs.GetInt(refill_savename);

        // Fills the NPC dialog arrays through Language_Changer from the matching language tables.
        for (int i = 0; i < npc_talk.data_dialog_use.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_npc_bounty_badge, i, ref npc_talk.data_dialog_use[i]);
        }

        for (int i = 0; i < npc_talk.data_dialog_enter.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_npc_bounty, i, ref npc_talk.data_dialog_enter[i]);
        }

        for (int i = 0; i < npc_talk.data_dialog_tip.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_npc_bounty_tip, i, ref npc_talk.data_dialog_tip[i]);
        }
                           
        for (int i = 0; i < npc_talk.data_dialog_boobs.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_npc_bounty_boobs, i, ref npc_talk.data_dialog_boobs[i]);
        }     
        // Makes sure no countdown carries over from before the load.
        Bounty_Timer_Stop();
    }

    /// <summary>
    /// For each entry, full HP is reduced by percentages from the artifact debuff level and from
    /// the first job item's level. The saved HP is then capped at that reduced maximum. The label
    /// shows the remaining HP over the maximum.
    /// </summary>
    public void Refresh_Mob_Hp()
    {
        for (int i = 0; i < bounty.Length; i++)
        {
            hp_origin = new BigInteger(gm.ep.data_bounty[i].bounty_mob_hp);

            debuff_hp = new BigInteger("0");
            if( gm.arti_debuff.lv > 0 )
            {
                gm.nc.Percent_Counter(hp_origin, 1, gm.arti_debuff.lv);
                debuff_hp += gm.nc.percent_answer;
            }
            if( gm.jobkind_dex.item[0].lv > 0 )
            {
                gm.nc.Percent_Counter(hp_origin, 1, gm.ep.data_job[gm.jobkind_dex.item[0].lv].job_dex_0);
                debuff_hp += gm.nc.percent_answer;
            }

            hp_origin -= debuff_hp;

            hp = new BigInteger(PlayerPrefs.GetString(bounty[i].mob_hp_savename));

            if( hp > hp_origin )
            {
                hp = hp_origin;
            }

            gm.nc.Changer(null, hp, bounty[i].txt_info);
            // Changer wrote the formatted HP into the label, which is read back here so it can go
            // into the combined line.
            string line = bounty[i].txt_info.text;

            gm.nc.Changer(gm.lm.left_hp + "\n" + line + " / ", hp_origin, bounty[i].txt_info);
        }
    }

    BigInteger hp_origin, debuff_hp, hp;
    
    

    void Setting()
    {
        
    }

    /// <summary>
    /// Hides every tab, then shows only current_tab.
    /// </summary>
    public void Change_Tab()
    {
        for (int i = 0; i < tab.Length; i++)
        {
            tab[i].SetActive(false);
        }
        tab[current_tab].SetActive(true);
    }

    public void Lock_Msg()
    {
        npc_talk.obj_chat_bubble.SetActive(false);
        npc_talk.obj_chat_bubble.SetActive(true);
            
        npc_talk.txt_line.text = "이전 의뢰를 마치셔야 합니다.";
    }

    /// <summary>
    /// Shows only the buy button at index ticket_lv, so btn_buy_bounty_pack needs more than
    /// ticket_lv entries. Level 5 shows Lv Max. Lower levels list the ruby and coin amounts for
    /// that level.
    /// </summary>
    public void Refresh_Bounty_Package()
    {
        txt_ticket.text = ticket + "/" + max_ticket;

        for (int i = 0; i < btn_buy_bounty_pack.Length; i++)
        {
            btn_buy_bounty_pack[i].SetActive(false);
        }
        btn_buy_bounty_pack[ticket_lv].SetActive(true);

        txt_bounty_pack_name.text = string.Format("Lv{0} "+gm.lm.hunter_pack, ticket_lv);

        img_bounty_pack_icon.sprite = Resources.Load<Sprite>("Icon/_bounty/bounty_pack_"+ticket_lv);

        if( ticket_lv == 5 )
        {
            txt_bounty_pack_info.text = "Lv Max";   
        }
        else
        {
            txt_bounty_pack_info.text = "+" + gm.lm.bounty_ticket_max + "+ 1\n"
                                                    + "+" + gm.lm.ruby + " " + data_bounty_package_ruby[ticket_lv] + "\n"
                                                    + "+" + gm.lm.hunter_coin + " " + data_bounty_package_coin[ticket_lv];
        }
    }

    public void Open_Clear_Bounty()
    {
         gm.mm.Open_Buy_Message(buy_message_type.buy, "loading_arrow", "현상금 사냥 초기화", "soul", 0, Clear_Bounty);
    }

    /// <summary>
    /// Deletes the progress key and every entry's HP key, then reloads the main scene. Load then
    /// re-seeds highest_lv to -1 and full HP. Tickets, bp and refills are kept.
    /// </summary>
    public void Clear_Bounty()
    {
        PlayerPrefs.DeleteKey(highest_lv_savename);
        for (int i = 0; i < bounty.Length; i++)
        {
            PlayerPrefs.DeleteKey(bounty[i].mob_hp_savename);
        }
        gm.GoToMain();
    }
}
