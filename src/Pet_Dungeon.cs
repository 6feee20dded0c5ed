/*
 * Runs the elemental dungeon mode: tickets that gate entry, ruby refills, and entering or retrying
 * by saving the dungeon index and game type and then calling GoToMain. Ticket capacity is
 * default_ticket_ea plus data_extra_ticket[pet_ticket_lv], and the same level picks which package
 * is shown. Dungeon indices 0, 1 and 2 map to fire, water and earth throughout. Get_Reward pays
 * element currency into PetManager with weekday doubling and sets gm.dungeon_over, which stops
 * PetAttack's timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Pet_Dungeon : MonoBehaviour
{
    public int select_dungeon { get; set; }

    /// <summary>
    /// Set once a clear has paid out, so repeated Get_Reward calls give nothing more while it stays
    /// true.
    /// </summary>
    public bool rewarded;

    /// <summary>
    /// Game type number written to PlayerPrefs on entry to mark the pet dungeon.
    /// </summary>
    public int game_type_num;
    public int current_dungeon;

    public int default_ticket_ea;
    public int pet_ticket_lv;
    /// <summary>
    /// Count of refills bought so far. It indexes data_ticket_cost and is capped at 5 by
    /// Ask_Refill_Ticket.
    /// </summary>
    public int pet_ticket_refill;

    int require_lv;

    public GameObject obj_dungeon_ui;
    public GameObject win_clear;
    public Text txt_pet_ticket;
    public Text txt_pet_ticket_dungeon;
    public Text txt_reward;
    public Image img_gauge_reward;
    public Image img_reward;
    public Image img_gauge;

    public string pet_ticket_savename;
    public string pet_ticket_lv_savename;
    public string pet_ticket_refill_savename;
    public string current_dungeon_savename;

    public int[] data_ticket_cost;
    public int[] data_extra_ticket;

    public GameObject obj_fire_element_x2;
    public GameObject obj_water_element_x2;
    public GameObject obj_earth_element_x2;

    GameManager gm;

    private void Awake()
    {
        gm = GameManager.instance;

        default_ticket_ea = 4;

        game_type_num = 7;
        // Highest stage the player must have reached before the dungeon can be entered.
        require_lv = 500;

        pet_ticket_savename = "pet_ticket_ea";
        pet_ticket_lv_savename = "pet_ticket_lv";
        pet_ticket_refill_savename = "pet_ticket_refill";
        current_dungeon_savename = "currnet_pet_dungeon";

        Load();
    }

    public void Load()
    {
        // Loads into the _pet_ticket field rather than the property, so loading neither clamps,
        // saves nor refreshes the dungeon marks.
        gm.Load_Int_v2(ref pet_ticket_savename, ref _pet_ticket, default_ticket_ea);
        gm.Load_Int_v2(ref pet_ticket_lv_savename, ref pet_ticket_lv, 0);
        gm.Load_Int_v2(ref pet_ticket_refill_savename, ref pet_ticket_refill, 0);
        gm.Load_Int_v2(ref current_dungeon_savename, ref current_dungeon, 0);

        // Both displays are refreshed here because loading skipped the setter.
        Refresh_Ticket();
        Refresh_Pet_Package();
    }

    public void Setting()
    {
        // Styles the gauge only while the pet dungeon game type is active. The reward icon and
        // colour follow current_dungeon.
        if(gm.sm.gt == SpawnManager.game_type.pet_dungeon)
        {
            switch (current_dungeon)
            {
                case 0:
                    img_gauge_reward.sprite = Resources.Load<Sprite>("Icon/fire_element");
                    img_gauge.color = new Color(1f, 0.6f, 0f);
                    break;
                case 1:
                    img_gauge_reward.sprite = Resources.Load<Sprite>("Icon/water_element");
                    img_gauge.color = new Color(0f, 0.7f, 0.8f);
                    break;
                case 2:
                    img_gauge_reward.sprite = Resources.Load<Sprite>("Icon/earth_element");
                    img_gauge.color = new Color(0.6f, 0.5f, 0.4f);
                    break;
            }
        }
    }

    public int _pet_ticket;
    public int pet_ticket
    {
        get
        {
            return _pet_ticket;
        }
        set
        {
            // Every write clamps to capacity. For example, 4 default tickets plus an extra of 2
            // caps the count at 6, so a seventh ticket is dropped.
            _pet_ticket = Mathf.Clamp(value, 0, default_ticket_ea + data_extra_ticket[pet_ticket_lv]);
            PlayerPrefs.SetInt(pet_ticket_savename, pet_ticket);

            Refresh_Ticket();
            // Saved and redisplayed on every change, and the dungeon manager's open-dungeon mark
            // is refreshed to match.
            gm.dungeon_mgr.RefreshOpenedDungeonMark();
        }
    }

    void Refresh_Ticket()
    {
        txt_pet_ticket.text = string.Format("{0:N0} / {1:N0}", pet_ticket, default_ticket_ea + data_extra_ticket[pet_ticket_lv]);
        txt_pet_ticket_dungeon.text = string.Format("{0:N0} / {1:N0}", pet_ticket, default_ticket_ea + data_extra_ticket[pet_ticket_lv]);
    }

    public void Ask_Refill_Ticket()
    {
        // Each refill costs data_ticket_cost at the current refill count. After 5 refills only the
        // out-of-tickets message appears.
        if(pet_ticket_refill < 5)
        {
            gm.mm.Open_Buy_Message(buy_message_type.buy, "pet_ticket", gm.lm.elemental_ticket, "ruby", data_ticket_cost[pet_ticket_refill], Refill_Ticket);
        }
        else
        {
            gm.mm.Pop_Message(gm.lm.not_enough_ticket);
        }
    }

    public void Refill_Ticket()
    {
        // The message closes first, so a shortfall in ruby does nothing further.
        gm.Close_Buy_Message();

        if(gm.ruby >= data_ticket_cost[pet_ticket_refill])
        {
            gm.ruby -= data_ticket_cost[pet_ticket_refill];
            pet_ticket++;
            pet_ticket_refill++;

            // The refill count is saved here directly; the ticket itself was saved by the property
            // setter.
            PlayerPrefs.SetInt(pet_ticket_refill_savename, pet_ticket_refill);
            gm.mm.Get_Message(2f, "Icon/pet_ticket", "+1");
        }
    }

    public void Ask_Enter_Dungeon()
    {
        // Checks the stage first, then tickets; with no tickets left the refill offer opens
        // instead.
        if(gm.sm.highest_lv >= require_lv)
        {
            if (pet_ticket > 0)
            {
                gm.mm.Open_Buy_Message(buy_message_type.enter, null, gm.lm.elemental_rift, "pet_ticket", -1, Enter_Dungeon);

                // The confirmation icon follows select_dungeon; an index outside 0–2 leaves the
                // previous icon in place.
                switch(select_dungeon)
                {
                    case 0:
                        gm.mm.img_buymsg_icon.sprite = Resources.Load<Sprite>("Icon/fire_element");
                        break;
                    case 1:
                        gm.mm.img_buymsg_icon.sprite = Resources.Load<Sprite>("Icon/water_element");
                        break;
                    case 2:
                        gm.mm.img_buymsg_icon.sprite = Resources.Load<Sprite>("Icon/earth_element");
                        break;
                }
            }
            else
            {
                Ask_Refill_Ticket();
            }
        }
        else
        {
            gm.mm.Pop_Message(require_lv + " " + gm.lm.stage_require);
        }
    }
    
    public void Enter_Dungeon()
    {
        // Checked again here because this is also the callback for looped re-entry after a clear,
        // where no message screened the ticket count.
        if (pet_ticket > 0)
        {
            gm.player.ps = player_state.stop;
            pet_ticket--;

            // Both keys are written before GoToMain. Load later reads current_dungeon from the
            // first key.
            PlayerPrefs.SetInt(current_dungeon_savename, select_dungeon);
            PlayerPrefs.SetInt(gm.gt_savename, game_type_num);

            gm.GoToMain();
        }
        else
        {
            Ask_Refill_Ticket();
        }
    }

    public void Retry()
    {
        if(pet_ticket > 0)
        {
            pet_ticket--;

            // Retry reuses current_dungeon rather than select_dungeon, so it repeats the dungeon
            // just played.
            PlayerPrefs.SetInt(current_dungeon_savename, current_dungeon);
            PlayerPrefs.SetInt(gm.gt_savename, game_type_num);
            gm.GoToMain();
        }
        else
        {
            Ask_Refill_Ticket();
        }
    }

    public void Get_Reward()
    {
        // Pays only once the gauge is full.
        if(img_gauge.fillAmount >= 1f)
        {
            gm.player.ps = player_state.idle;
            gm.sm.mob.obj_monster_info.SetActive(false);
            gm.dungeon_mgr.CloseExitWindow();
            // Setting dungeon_over also makes PetAttack's cooldown coroutine stop itself.
            gm.dungeon_over = true;

            if (!rewarded)
            {
                // The base reward is 20 for each element. Weekday doubling gives fire on mon/thu,
                // water on tue/fri and earth on wed/sat, and Sunday doubles all three. For
                // example, Tuesday in dungeon 1 pays 40 water element, while Tuesday in dungeon 0
                // pays 20 fire.
                int x = 20;
                int y = 20;
                int z = 20;

                switch (gm.current_week)
                {
                    case "mon":
                        x *= 2;
                        break;
                    case "tue":
                        y *= 2;
                        break;
                    case "wed":
                        z *= 2;
                        break;

                    case "thu":
                        x *= 2;
                        break;
                    case "fri":
                        y *= 2;
                        break;
                    case "sat":
                        z *= 2;
                        break;

                    case "sun":
                        x *= 2;
                        y *= 2;
                        z *= 2;
                        break;
                }

                // Only the current dungeon's element is credited, and the PetManager property caps
                // it at 99999.
                switch (current_dungeon)
                {
                    case 0:
                        gm.pm.fire_element += x;
                        break;

                    case 1:
                        gm.pm.water_element += y;
                        break;

                    case 2:
                        gm.pm.earth_element += z;
                        break;
                }

                win_clear.SetActive(true);

                switch (current_dungeon)
                {
                    case 0:
                        txt_reward.text = string.Format("x {0}", x);
                        img_reward.sprite = Resources.Load<Sprite>("Icon/fire_element"); ;
                        break;

                    case 1:
                        txt_reward.text = string.Format("x {0}", y);
                        img_reward.sprite = Resources.Load<Sprite>("Icon/water_element"); ;
                        break;

                    case 2:
                        txt_reward.text = string.Format("x {0}", z);
                        img_reward.sprite = Resources.Load<Sprite>("Icon/earth_element"); ;
                        break;
                }

                // Adds to gm.qc's dungeon count and the total clear counter, once per payout.
                gm.qc.Add_Dungeon_Count();
                gm.info.totalDungeonClear++;

                rewarded = true;

                // In loop mode, another run starts after a wait while tickets remain, and with
                // none left auto exit returns to main. With loop off, the clear window stays up.
                if(gm.dungeon_mgr.dungeon_loop)
                {
                    if(pet_ticket > 0)
                    {
                        gm.dungeon_mgr.Wait_And_Enter(Enter_Dungeon);
                    }
                    else if(gm.dungeon_mgr.auto_exit)
                    {
                        gm.dungeon_mgr.Wait_And_GotoMain();
                    }
                }
            }
        }
    }

    public void Refresh_Dungeon_Menu()
    {
        obj_fire_element_x2.SetActive(false);
        obj_water_element_x2.SetActive(false);
        obj_earth_element_x2.SetActive(false);

        // Uses the same weekday mapping as Get_Reward, which the x2 markers must match to flag the
        // doubled element.
        switch (gm.current_week)
        {
            case "mon":
                obj_fire_element_x2.SetActive(true);
                break;
            case "tue":
                obj_water_element_x2.SetActive(true);
                break;
            case "wed":
                obj_earth_element_x2.SetActive(true);
                break;

            case "thu":
                obj_fire_element_x2.SetActive(true);
                break;
            case "fri":
                obj_water_element_x2.SetActive(true);
                break;
            case "sat":
                obj_earth_element_x2.SetActive(true);
                break;

            case "sun":
                obj_fire_element_x2.SetActive(true);
                obj_water_element_x2.SetActive(true);
                obj_earth_element_x2.SetActive(true);
                break;
        }
    }

    public Image img_pack_icon;
    public Text txt_pack_name;
    public Text txt_pack_info;

    public GameObject[] btn_buy_pet_pack;
    /// <summary>
    /// Package tables indexed by pet_ticket_lv, from 0 to 3.
    /// </summary>
    public int[] data_pack_ticket_max = { 1, 2, 3, 4 };
    public int[] data_pack_ruby = { 35, 70, 105, 140 };
    public int[] data_pack_potion = { 30, 60, 90, 120};
    public int[] data_pack_cash = { 2900, 5800, 8700, 11600 };

    public void Refresh_Pet_Package()
    {
        Refresh_Ticket();

        for (int i = 0; i < btn_buy_pet_pack.Length; i++)
        {
            btn_buy_pet_pack[i].SetActive(false);
        }
        // Only the button for the current ticket level is shown, so btn_buy_pet_pack needs more
        // than pet_ticket_lv entries.
        btn_buy_pet_pack[pet_ticket_lv].SetActive(true);

        // The level is shown one-based, so pet_ticket_lv 0 reads "Lv1".
        txt_pack_name.text = string.Format("Lv{0} " + gm.lm.elemental_summoner, pet_ticket_lv + 1);
        img_pack_icon.sprite = Resources.Load<Sprite>("Icon/pet_pack_" + pet_ticket_lv);
        // Level 3 shows "Lv Max". Below it, the text lists the ticket-cap, ruby and potion amounts
        // from the tables at the current level.
        if (pet_ticket_lv == 3)
        {
            txt_pack_info.text = "Lv Max";
        }
        else
        {
            txt_pack_info.text = "+" + gm.lm.elemental_ticket_max + "+" + data_pack_ticket_max[pet_ticket_lv] + "\n+" + gm.lm.ruby + " " + data_pack_ruby[pet_ticket_lv] + "\n+" + gm.lm.all_potion + " " + data_pack_potion[pet_ticket_lv];
        }
    }

    static Dictionary<string, int> bbr = new Dictionary<string, int>();
    static Dictionary<string, int> bbs = new Dictionary<string, int>();
}
