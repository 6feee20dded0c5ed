/*
 * Owns the fixed array of quest slots, rolls new quests at random and routes gameplay progress to
 * them. Awake runs Setting: it localizes the names, loads the refresh count, gives each slot
 * indexed PlayerPrefs keys, generates a first set on first run and restores every slot from saved
 * values. Refresh sorts the slots into one list per quest type, so each Add_*_Count method bumps
 * goal only on matching slots. Each goal increment saves the value and may raise the shared alert.
 * Get_New_Quest spends a refresh, rolls distinct quest types and reward types, resets progress and
 * sorts the slots again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Keiwando.BigInteger;

public class QuestControl : MonoBehaviour
{
    public GameObject win_quest;

    /// <summary>
    /// A slot's index becomes the suffix of all its save keys, so reordering this array reassigns
    /// saved progress to other slots.
    /// </summary>
    public Quest[] quest;

    /// <summary>
    /// These lists are rebuilt by Refresh from each slot's qt and must be rebuilt after any type
    /// change.
    /// </summary>
    public List<Quest> quest_count_atk  = new List<Quest>() { };
    public List<Quest> quest_mob_kill   = new List<Quest>() { };
    public List<Quest> quest_boss_kill  = new List<Quest>() { };
    public List<Quest> quest_clear_stage= new List<Quest>() { };
    public List<Quest> quest_use_skill  = new List<Quest>() { };
    public List<Quest> quest_got_mail   = new List<Quest>() { };
    public List<Quest> quest_play_time   = new List<Quest>() { };

    public List<Quest> quest_dungeon    = new List<Quest>();
    public List<Quest> quest_small_mob  = new List<Quest>();
    public List<Quest> quest_medium_mob = new List<Quest>();
    public List<Quest> quest_big_mob    = new List<Quest>();

    private GameManager gm;

    public GameObject obj_alert;

    public Text txt_refresh_count;
    public string refresh_count_savename = "new_quest_refresh_count";
    public int refresh_count_max;
    [SerializeField]
    private int _refresh_count;
    public int refresh_count
    {
        get { return _refresh_count; }
        set
        {
            // The value is clamped to 0..refresh_count_max. With a max of 10, assigning 12 stores
            // 10 and assigning -1 stores 0.
            _refresh_count = Mathf.Clamp(value, 0, refresh_count_max);
            PlayerPrefs.SetInt(refresh_count_savename, _refresh_count);
            txt_refresh_count.text = string.Format("{2} <color=#FFB300FF>{0}/{1}</color>", refresh_count, refresh_count_max, refresh_quest);
        }
    }

    /// <summary>
    /// The presence of this key marks that the first set of quests has already been generated.
    /// </summary>
    private const string quest_tutorial_savename = "new_quest_tutorial";

    private const string quest_clear_state_savename = "new_quest_clear_";
    private const string quest_type_savename = "new_quest_type_";
    private const string quest_goal_savename = "new_quest_goal_";
    private const string reward_type_savename = "new_quest_reward_type_";
    private const string reward_type_num_savename = "new_quest_reward_type_num_";

    /// <summary>
    /// Buffer for rolled type indices; it needs at least quest.Length entries.
    /// </summary>
    public int[] quest_types;
    public List<int> quest_type_list = new List<int>() { };

    private string refresh_quest;
    public int[] count;

    /// <summary>
    /// data_name and data_goal are indexed by Quest_Type, and data_reward by Reward_Type.
    /// </summary>
    public string[] data_name;
    public int[] data_goal;
    public int[] data_reward;

    public BigInteger current_reward_rp;
    private void Awake()
    {
        gm = GameManager.instance;
        // This is set before Setting because each slot's Setting may format the RP amount for an
        // exp reward.
        current_reward_rp = new BigInteger("0");
        Setting();
    }

    private void Setting()
    {
        for (int i = 0; i < data_name.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_contract_list, i, ref data_name[i]);
        }
        gm.Language_Changer(gm.ep.ld_contract, 0, ref refresh_quest);

        // The maximum is fixed here, overriding any value set in the Inspector, before the saved
        // count is loaded against it.
        refresh_count_max = 10;

        // This loads into the backing field, which bypasses the setter's clamp, save and label
        // update. That is why the label is written by hand on the next line.
        gm.Load_Int_v2(ref refresh_count_savename, ref this._refresh_count, refresh_count_max);

        txt_refresh_count.text = string.Format("{2} <color=#FFB300FF>{0}/{1}</color>", refresh_count, refresh_count_max, refresh_quest);

        for (int i = 0; i < quest.Length; i++)
        {
            Quest temp_quest = quest[i];
            // Each key is its prefix plus the slot index, for example slot 2 saves progress under
            // "new_quest_goal_2". The keys must exist before the first generation and before the
            // restore loop, since both write through them.
            temp_quest.clear_state_savename = string.Format(quest_clear_state_savename + i);
            temp_quest.type_savename = string.Format(quest_type_savename + i);
            temp_quest.goal_savename = string.Format(quest_goal_savename + i);
            temp_quest.reward_savename = string.Format(reward_type_savename + i);
            temp_quest.reward_num_savename = string.Format(reward_type_num_savename + i);
        }

        // On first run, quests are generated before the tutorial key is set, so Get_New_Quest
        // skips its cloud save. Generation spends one refresh and only happens if the loaded count
        // is above zero.
        if (!PlayerPrefs.HasKey(quest_tutorial_savename))
        {
            Get_New_Quest();
            PlayerPrefs.SetInt(quest_tutorial_savename, (1));
        }

        for (int i = 0; i < quest.Length; i++)
        {
            Quest temp_quest = quest[i];
            // PlayerPrefs.GetInt returns 0 for a missing key, so a slot with no saved data loads
            // as type 0, reward 0, goal 0 and not cleared.
            temp_quest.qt = (Quest_Type)PlayerPrefs.GetInt(temp_quest.type_savename);
            temp_quest.rt = (Reward_Type)PlayerPrefs.GetInt(temp_quest.reward_savename);
            temp_quest.reward_type_num = PlayerPrefs.GetInt(temp_quest.reward_num_savename);
            // goal_origin must be set before goal, because the goal setter compares against it to
            // show the reward button. clear_state comes last, so a cleared slot ends with its
            // button hidden.
            temp_quest.goal_origin = data_goal[(int)temp_quest.qt];
            temp_quest.goal = PlayerPrefs.GetInt(temp_quest.goal_savename);
            temp_quest.clear_state = System.Convert.ToBoolean(PlayerPrefs.GetInt(temp_quest.clear_state_savename));
            temp_quest.Setting();
        }

        Refresh();
    }

    public void Open_Window()
    {
        // Only exp-reward slots show a level-dependent amount, so only they are redrawn after
        // recomputing it.
        Count_Reward_Rp();
        for (int i = 0; i < quest.Length; i++)
        {
            Quest temp_quest = quest[i];
            if(temp_quest.rt == Reward_Type.exp)
                temp_quest.Setting();
        }
    }

    public void Refresh()
    {
        quest_count_atk.Clear();
        quest_mob_kill.Clear();
        quest_boss_kill.Clear();
        quest_clear_stage.Clear();
        quest_use_skill.Clear();
        quest_got_mail.Clear();
        quest_play_time.Clear();
        quest_dungeon.Clear();
        quest_small_mob.Clear();
        quest_medium_mob.Clear();
        quest_big_mob.Clear();
        for (int i = 0; i < quest.Length; i++)
        {
            Quest temp_quest = quest[i];
            switch (temp_quest.qt)
            {
                    case Quest_Type.count_atk:
                        quest_count_atk.Add(temp_quest);
                        break;
                    case Quest_Type.kill_mob:
                        quest_mob_kill.Add(temp_quest);
                        break;
                    case Quest_Type.kill_boss:
                        quest_boss_kill.Add(temp_quest);
                        break;
                    case Quest_Type.clear_stage:
                            quest_clear_stage.Add(temp_quest);
                        break;
                    case Quest_Type.use_skill:
                        quest_use_skill.Add(temp_quest);
                        break;
                    case Quest_Type.got_mail:
                        quest_got_mail.Add(temp_quest);
                        break;
                case Quest_Type.play_time:
                    quest_play_time.Add(temp_quest);
                    break;
                case Quest_Type.dungeon:
                    quest_dungeon.Add(temp_quest);
                    break;
                case Quest_Type.small_mob:
                    quest_small_mob.Add(temp_quest);
                    break;
                case Quest_Type.medium_mob:
                    quest_medium_mob.Add(temp_quest);
                    break;
                case Quest_Type.big_mob:
                    quest_big_mob.Add(temp_quest);
                    break;
            }
        }

        Refresh_Alert_State();
    }

    public void Ask_Get_New_Quest()
    {
        if (refresh_count > 0)
            gm.mm.Open_Buy_Message(buy_message_type.use, "Btn_1x1_Quest", refresh_quest, "check_mark_green", 0, Get_New_Quest);
    }

    public void Get_New_Quest()
    {
        if (refresh_count > 0)
        {
            refresh_count--;
            quest_type_list.Clear();
            // The pool of candidate types is 0..data_name.Length-1.
            for (int i = 0; i < data_name.Length; i++) { quest_type_list.Add(i); }
            for (int i = 0; i < quest.Length; i++)
            {
                // The draw starts at index 1 and removes drawn items, so the rolled types are
                // distinct. Index 0 stays at the front and is never drawn. Each draw needs at
                // least two items in the pool, so data_name.Length must exceed quest.Length.
                // Example: with 11 names and 3 slots, the first draw picks from indices 1–10.
                int rand = Random.Range(1, quest_type_list.Count);
                quest_types[i] = quest_type_list[rand];
                quest_type_list.RemoveAt(rand);
            }

            for (int i = 0; i < quest.Length; i++)
            {
                Quest temp_quest = quest[i];
                temp_quest.qt = (Quest_Type)quest_types[i];
                PlayerPrefs.SetInt(temp_quest.type_savename, (int)temp_quest.qt);
                // Reward values run from 1 to data_reward.Length-1. The loop below rerolls until
                // the reward differs from the previous slot's, which needs at least two possible
                // values to end. Only neighbouring slots are kept different.
                temp_quest.rt = (Reward_Type)Random.Range(1, data_reward.Length);
                if (i > 0)
                {
                    while (temp_quest.rt == quest[i - 1].rt)
                    {
                        temp_quest.rt = (Reward_Type)Random.Range(1, data_reward.Length);
                    }
                }
                PlayerPrefs.SetInt(temp_quest.reward_savename, (int)temp_quest.rt);

                switch (temp_quest.rt)
                {
                    default:
                        temp_quest.reward_type_num = 0;
                        break;
                    case Reward_Type.melee_helper_piece:
                        // The helper index is drawn from 1 up to helper.Length-1. Elemental
                        // rewards use 0–2, matching the icons in Quest.Setting.
                        temp_quest.reward_type_num = Random.Range(1, gm.melee_helper_mgr.helper.Length);
                        break;
                    case Reward_Type.range_helper_piece:
                        temp_quest.reward_type_num = Random.Range(1, gm.range_helper_mgr.helper.Length);
                        break;
                    case Reward_Type.elemental:
                        temp_quest.reward_type_num = Random.Range(0, 3);
                        break;
                }
                PlayerPrefs.SetInt(temp_quest.reward_num_savename, temp_quest.reward_type_num);

                temp_quest.goal_origin = data_goal[(int)temp_quest.qt];
                // goal is reset while clear_state may still be true, so the setter skips the UI.
                // The reset to false and Setting below then redraw the row.
                temp_quest.goal = 0;
                temp_quest.clear_state = false;
                PlayerPrefs.SetInt(temp_quest.clear_state_savename, (0));
                // Needed because setting clear_state to false does not hide the reward button.
                temp_quest.btn_reward.SetActive(false);
                temp_quest.Setting();
                gm.Play_SoundEff("shop_bell");
            }
            Refresh();
            gm.Close_Buy_Message();
            // The cloud save is skipped during first-run generation, when the tutorial key is not
            // yet written.
            if (PlayerPrefs.HasKey(quest_tutorial_savename))
                gm.cloud.SaveData();
        }
    }

    public void Refresh_Alert_State()
    {
        // The alert is shown only if some slot is not cleared and has reached its goal. With no
        // slots it stays hidden.
        obj_alert.SetActive(false);
        for (int i = 0; i < quest.Length; i++)
        {
            Quest temp_quest = quest[i];
            if (!temp_quest.clear_state && temp_quest.goal >= temp_quest.goal_origin)
            {
                obj_alert.SetActive(true);
                break;
            }
        }
    }

    public void Add_Count_Atk_Count()
    {
        if (quest_count_atk.Count > 0)
        {
            for (int i = 0; i < quest_count_atk.Count; i++)
            {
                // Each increment goes through the goal setter, which saves it, refreshes the row
                // and may show the reward button and alert.
                quest_count_atk[i].goal++;
            }
        }
    }

    public void Add_Mob_Kill_Count()
    {
        if (quest_mob_kill.Count > 0)
        {
            for (int i = 0; i < quest_mob_kill.Count; i++)
            {
                quest_mob_kill[i].goal++;
            }
        }
    }

    public void Add_Boss_Kill_Count()
    {
        for (int i = 0; i < quest_boss_kill.Count; i++)
        {
             quest_boss_kill[i].goal++;
        }
    }

    public void Add_Clear_Stage_Count()
    {
        for (int i = 0; i < quest_clear_stage.Count; i++)
            quest_clear_stage[i].goal++;
    }

    public void Add_Use_Skill_Count()
    {
        for (int i = 0; i < quest_use_skill.Count; i++)
        {
            quest_use_skill[i].goal++;
        }
    }

    public void Add_Got_Mail_Count()
    {
        for (int i = 0; i < quest_got_mail.Count; i++)
        {
            quest_got_mail[i].goal++;
        }
    }

    public void Add_Play_Time_Count()
    {
        for (int i = 0; i < quest_play_time.Count; i++)
        {
            quest_play_time[i].goal++;
        }
    }

    public void Add_Dungeon_Count()
    {
        for (int i = 0; i < quest_dungeon.Count; i++)
        {
            quest_dungeon[i].goal++;
        }
    }

    public void Add_Small_Mob_Count()
    {
        if (quest_small_mob.Count > 0)
        {
            for (int i = 0; i < quest_small_mob.Count; i++)
            {
                quest_small_mob[i].goal++;
            }
        }
    }

    public void Add_Medium_Mob_Count()
    {
        if (quest_medium_mob.Count > 0)
        {
            for (int i = 0; i < quest_medium_mob.Count; i++)
            {
                quest_medium_mob[i].goal++;
            }
        }
    }
    public void Add_Big_Mob_Count()
    {
        if (quest_big_mob.Count > 0)
        {
            for (int i = 0; i < quest_big_mob.Count; i++)
            {
                quest_big_mob[i].goal++;
            }
        }
    }

    public void Count_Reward_Rp()
    {
        // Integer division of the accumulated RP at the highest level by 5, for example 1000
        // becomes 200. The result is then read back from gm.result_rp.
        gm.Count_Rp_Reward(new BigInteger(gm.ep.data_rp[gm.sm.highest_lv].rp_acc) / 5);
        current_reward_rp = gm.result_rp;
    }
}
