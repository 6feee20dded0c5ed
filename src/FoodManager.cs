/*
 * Runs a food shop and a food dungeon. It keeps a food-material counter saved in PlayerPrefs. It
 * sets up each Food entry with save keys, localized names and stat labels, then restores levels
 * and buff times on load. Entering the dungeon goes Ask_Enter_Food_Dungeon, then a confirm dialog,
 * then Enter_Food_Dungeon, and the two share the dungeon_cost field. Clear and drop rewards add
 * material, and a clear can chain into another free entry. NPC chat shows a random localized line
 * picked by select_chat_num.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using JsonFx.Json;

public class FoodManager : MonoBehaviour
{
    GameManager gm;

    /// <summary>
    /// Backing field for food_material; writing it directly skips the clamp, the save and the label
    /// refresh.
    /// </summary>
    public int _food_material;
    public int eat_cost_origin;
    public int eat_cost_ruby;
    public string food_material_savename;
    public string food_lv_savename_origin;
    public string buff_time_savename_origin;
    public string dungeon_enter_count_savename;

    public Food[] food;

    public Text txt_food_material;

    public GameObject npc_chat_bubble;
    public Text txt_npc_script;
    public string[] str_npc_script_eat;
    public string[] str_npc_script_dungeon;
    public string[] str_npc_script_lvup;
    public string[] str_npc_script_boobs;

    public GameObject win_shop;
    public Image img_npc;

    public GameObject[] buff_icon;

    int dungeon_cost;
    public int dungeon_enter_count;
    public int dungeon_enter_count_max;
    public int kill_count;
    public Text txt_dungeon_enter_count;
    public Text txt_free_dungeon_enter_count;
    public int clear_reward;
    public bool is_rewarded;

    public GameObject food_dungeon_ui;
    public GameObject win_dungeon_clear;
    public Text txt_dungeon_food;

    /// <summary>
    /// Save-key names and costs are assigned before Setting and Load because both build keys and
    /// labels from them.
    /// </summary>
    void Awake()
    {
        gm = GameManager.instance;

        food_material_savename = "food_material";
        food_lv_savename_origin = "food_lv_";
        buff_time_savename_origin = "food_buff_time_";
        dungeon_enter_count_savename = "food_dungeon_enter_count";
        eat_cost_origin = 50;
        eat_cost_ruby = 200;
        clear_reward = 10;
        dungeon_enter_count_max = 10;

        Setting();
        Load();
    }

    /// <summary>
    /// The setter clamps to 0..9999, saves the clamped value and updates both labels; e.g.
    /// assigning 10005 stores 9999, and assigning -3 stores 0.
    /// </summary>
    public int food_material
    {
        get { return _food_material;}
        set
        {
            _food_material = Mathf.Clamp(value, 0, 9999);
            PlayerPrefs.SetInt(food_material_savename, food_material);

            txt_food_material.text = string.Format("x{0:N0}", food_material);
            txt_dungeon_food.text = string.Format("x{0:N0}", food_material);
        }
    }

    /// <summary>
    /// Localizes each NPC script array in place by index, then configures every Food with its
    /// index, per-index save keys such as "food_lv_2", a max level of 5, a base buff time of 1800
    /// and the shared eat cost.
    /// </summary>
    void Setting()
    {
        for (int i = 0; i < str_npc_script_boobs.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_npc_food_boobs, i, ref str_npc_script_boobs[i]);
        }
        for (int i = 0; i < str_npc_script_eat.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_npc_food_enter, i, ref str_npc_script_eat[i]);
        }
        for (int i = 0; i < str_npc_script_dungeon.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_npc_food_dungeon, i, ref str_npc_script_dungeon[i]);
        }
        for (int i = 0; i < str_npc_script_lvup.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_npc_food_upgrade, i, ref str_npc_script_lvup[i]);
        }

        for (int i = 0; i < food.Length; i++)
        {
            food[i].num = i;
            food[i].lv_savename = food_lv_savename_origin + i;
            food[i].buff_time_savename = buff_time_savename_origin + i;
            gm.Language_Changer(gm.ep.ld_food_name, i, ref food[i].str_food_name);
            food[i].lv_max = 5;
            food[i].buff_time_origin = 1800f;
            food[i].eat_cost = eat_cost_origin;
            food[i].txt_cost_eat.text = string.Format("{0:N0}", eat_cost_origin);

            // Only indices 0 to 3 get a stat label; any later Food keeps whatever info string it
            // already had.
            switch (i)
            {
                case 0:
                    food[i].str_food_info = gm.lm.stat_dash_speed;
                    break;
                case 1:
                    food[i].str_food_info = gm.lm.stat_crit_chance;
                    break;
                case 2:
                    food[i].str_food_info = gm.lm.stat_drop_soul;
                    break;
                case 3:
                    food[i].str_food_info =  gm.lm.stat_atk_power;
                    break;
            }
        }
    }

    /// <summary>
    /// Each missing key is first written with a default (material 0, entry count 0, level 1, buff
    /// time 0), so the following reads always find a value.
    /// </summary>
    public void Load()
    {
        if(PlayerPrefs.HasKey(food_material_savename) == false)
        {
            PlayerPrefs.SetInt(food_material_savename, 0);
        }
        // Assigning through the property also refreshes both material labels.
        food_material = PlayerPrefs.GetInt(food_material_savename);

        if (PlayerPrefs.HasKey(dungeon_enter_count_savename) == false)
        {
            PlayerPrefs.SetInt(dungeon_enter_count_savename, 0);
        }
        dungeon_enter_count = PlayerPrefs.GetInt(dungeon_enter_count_savename);
        Refresh_Dungeon_Enter_Count();

        for(int i = 0; i < food.Length; i++)
        {
            Food _food = food[i];

            if (PlayerPrefs.HasKey(_food.lv_savename) == false)
            {
                PlayerPrefs.SetInt(_food.lv_savename, 1);
            }
            _food.lv = PlayerPrefs.GetInt(_food.lv_savename);
            food[i].Refresh();

            if (PlayerPrefs.HasKey(_food.buff_time_savename) == false)
            {
                PlayerPrefs.SetFloat(_food.buff_time_savename, 0);
            }
            _food.buff_time = PlayerPrefs.GetFloat(_food.buff_time_savename);
            // A saved positive buff time resumes the buff through Continue_Eat, unless
            // gm.first_count is true or the food is already active.
            if (gm.first_count == false && _food.buff_time > 0 && !_food.isActive)
            {
                _food.Continue_Eat();
            }
        }

    }

    public int select_chat_num
    {
        get;set;
    }

    public void Open_Chat()
    {
        // Turning the bubble off and back on makes its enable-driven behaviour run again even if
        // it was already showing.
        npc_chat_bubble.SetActive(false);
        npc_chat_bubble.SetActive(true);

        // A select_chat_num outside 0..3 leaves the previous text in a freshly shown bubble.
        switch (select_chat_num)
        {
            case 0:
                txt_npc_script.text = str_npc_script_eat[UnityEngine.Random.Range(0, str_npc_script_eat.Length)];
                break;
            case 1:
                txt_npc_script.text = str_npc_script_dungeon[UnityEngine.Random.Range(0, str_npc_script_dungeon.Length)];
                break;
            case 2:
                txt_npc_script.text = str_npc_script_lvup[UnityEngine.Random.Range(0, str_npc_script_lvup.Length)];
                break;
            case 3:
                txt_npc_script.text = str_npc_script_boobs[UnityEngine.Random.Range(0, str_npc_script_boobs.Length)];
                // Only the case-3 line also starts the coroutine that may close the shop.
                StartCoroutine(Cor_GetOut());
                break;
        }
    }

    /// <summary>
    /// Totals use the literals 10 and 5 rather than dungeon_enter_count_max; e.g. a count of 3
    /// shows "7 / 10" and "x2", and a count of 7 shows "3 / 10" and "x0".
    /// </summary>
    public void Refresh_Dungeon_Enter_Count()
    {
        txt_dungeon_enter_count.text = string.Format(gm.lm.remain_enter_count + "{0} / 10", 10 - dungeon_enter_count);
        if(dungeon_enter_count < 5)
        {
            txt_free_dungeon_enter_count.text = string.Format(gm.lm.free_enter + " x{0}" , 5 - dungeon_enter_count);

        }
        else
        {
            txt_free_dungeon_enter_count.text = string.Format(gm.lm.free_enter + " x{0}", 0);
        }
    }

    /// <summary>
    /// Shows the shy portrait for one second. If the shop is still open then, it closes it, drops
    /// the last escape handler and pops a message. The normal portrait is restored either way.
    /// </summary>
    IEnumerator Cor_GetOut()
    {
        img_npc.sprite = Resources.Load<Sprite>("Dialog/portrait_cook_shy");
        yield return new WaitForSeconds(1f);

        if(win_shop.activeSelf)
        {
            win_shop.SetActive(false);
            EscapeKeyHandler.instance.RemoveLastEscDel();

            gm.mm.Pop_Message(GameManager.instance.lm.kicked_out);
        }

        img_npc.sprite = Resources.Load<Sprite>("Dialog/portrait_cook");
    }

    public void Refresh_Buff_Icon()
    {

    }

    /// <summary>
    /// The first five entries cost 0 and show a green check; later ones cost 100 ruby. For example,
    /// at a count of 6 the cost is 100 and needs ruby &gt;= 100. At or above the max of 10, entry
    /// is refused.
    /// </summary>
    public void Ask_Enter_Food_Dungeon()
    {
        if(dungeon_enter_count < dungeon_enter_count_max)
        {
            // dungeon_cost is kept in a field because Enter_Food_Dungeon runs later as the dialog
            // callback and charges this amount.
            dungeon_cost = 100;
            string spriteName = "ruby";
            if (dungeon_enter_count < 5)
            {
                dungeon_cost = 0;
                spriteName = "check_mark_green";
            }
            if (gm.ruby >= dungeon_cost)
            {
                gm.mm.Open_Buy_Message(buy_message_type.enter, "food", gm.lm.ingredient, spriteName, dungeon_cost, Enter_Food_Dungeon);
            }
            else
            {
                gm.mm.Pop_Message(gm.lm.not_enough_ruby);
            }
        }
        else
        {
            gm.mm.Pop_Message(gm.lm.not_enough_expedition);
        }
    }
    /// <summary>
    /// Ruby is checked again because this runs as a callback and from the clear-reward loop. It
    /// uses whatever cost the last Ask_Enter_Food_Dungeon stored.
    /// </summary>
    public void Enter_Food_Dungeon()
    {
        if(gm.ruby >= dungeon_cost)
        {
            gm.player.ps = player_state.stop;
            gm.ruby -= dungeon_cost;
            // The count is incremented and saved before GoToMain, so the new total survives the
            // scene change.
            PlayerPrefs.SetInt(gm.gt_savename, 8);
            dungeon_enter_count++;
            PlayerPrefs.SetInt(dungeon_enter_count_savename, dungeon_enter_count);
            Refresh_Dungeon_Enter_Count();
            gm.GoToMain();
        }
    }

    /// <summary>
    /// The state reset and window closing run on every call. The reward block is guarded by
    /// is_rewarded, which this class only ever sets to true.
    /// </summary>
    public void Get_Clear_Reward()
    {
        gm.player.ps = player_state.idle;
        gm.sm.mob.obj_monster_info.SetActive(false);
        gm.dungeon_mgr.CloseExitWindow();
        gm.dungeon_over = true;

        if(!is_rewarded)
        {
            gm.qc.Add_Dungeon_Count();

            gm.info.totalDungeonClear++;
            food_material += clear_reward;
            win_dungeon_clear.SetActive(true);
            is_rewarded = true;

            if(gm.dungeon_mgr.dungeon_loop)
            {
                // While fewer than five entries are used, the next free run starts automatically;
                // e.g. after the fifth entry the count is 5, so only auto_exit can act.
                if(dungeon_enter_count < 5)
                {
                    gm.dungeon_mgr.Wait_And_Enter(Enter_Food_Dungeon);
                }
                else if(gm.dungeon_mgr.auto_exit)
                {
                    gm.dungeon_mgr.Wait_And_GotoMain(null);
                }

                if(dungeon_enter_count >= dungeon_enter_count_max && gm.dungeon_mgr.auto_exit)
                {
                    gm.dungeon_mgr.Wait_And_GotoMain(null);
                }
            }
        }
    }

    public void Get_Drop_Reward()
    {
        if (!is_rewarded)
        {
            // Integer Random.Range excludes its max, so each drop adds 1 to 5 material. Drops stop
            // once the clear reward has been taken.
            int num = UnityEngine.Random.Range(1, 6);

            food_material += num;

            gm.Effect_Get_Item("food", null);
        }
    }
}
