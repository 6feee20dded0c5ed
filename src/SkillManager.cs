/*
 * Runs one skill slot, either deal or buff as set by st. On Awake it translates the name and info
 * of every Skill in the skill array, restores the chosen skill index and the rfp toggle from
 * PlayerPrefs, and fills the slot's UI. Do_Skill fires the current Skill only while the slot is
 * ready and the player is in battle, and moves ss from ready to run. CoolTimer starts a
 * half-second coroutine that counts cooltime_current down until ss is ready again. Change_Skill
 * spends rubies to roll a different random skill. For the deal slot the remaining cooldown is
 * saved under cool_time_savename, and Awake resumes it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using ExcelToObject;

public class SkillManager : MonoBehaviour 
{
    /// <summary>
    /// Slot state. ready lets Do_Skill fire, run blocks Change_Skill, and cool is set while a saved
    /// cooldown is being resumed.
    /// </summary>
    public skill_State ss;
    /// <summary>
    /// Picks which translation tables Awake uses. Only the deal type saves cooldown on every tick
    /// and reads the buff-unlock and saved-cooldown keys.
    /// </summary>
    public skill_type st;
    public float runtime_origin;
    public float runtime;
    public float cooltime_origin;
    /// <summary>
    /// Remaining cooldown in seconds. Each CoolTimer tick lowers it by 0.5, and it is divided by
    /// current_cooltime_origin to set the gauge fill.
    /// </summary>
    public float cooltime_current;
    public int slash_count_origin;
    public int slash_count;
    public Skill current_skill;
    public Skill[] skill;
    public Image img_gauge;
    public Image img_button_icon;
    public Image img_icon;
    public GameObject eff_sonic_slash;
    public GameObject eff_basic;
    public Text txt_change_cost;
    public Text txt_name;
    public Text txt_info;
    public Text txt_cooltime;
    /// <summary>
    /// Ruby price of Change_Skill. Awake replaces the inspector value with 100.
    /// </summary>
    public int change_cost;
    /// <summary>
    /// PlayerPrefs key holding the index into skill of the chosen skill. Awake writes 0 when the
    /// key is missing, so Refresh always has a value to read.
    /// </summary>
    public string current_skill_savename;
    public string buff_skill_open_savename;
    public string cool_time_savename;
    public string rfp_skill_savename;
    public GameObject obj_locker;
    public GameObject btn_buff_skill;
    public GameObject obj_buff_locker;
    public GameObject obj_rfp;
    public Button btn_rfp;
    #region Language
    public string str_cooltime;
    public string str_replace;
    public string str_open_ask;
    public string str_skill;
    public string str_get;
    public Text txt_replace;
    public Text txt_open_ask;
    #endregion
    GameManager gm;
    /// <summary>
    /// Ruby amount that Unlock_Buff_Skill deducts.
    /// </summary>
    int unlock_cost = 200;
    /// <summary>
    /// Reset by every accepted Do_Skill. It is true only when rfp_skill is on and 100 rfp were paid
    /// for that use.
    /// </summary>
    public bool rfp_skill_use;
    /// <summary>
    /// Copy of the current skill's cooltime_origin, taken in CoolTimer. It is the fixed denominator
    /// of the gauge fill.
    /// </summary>
    public float current_cooltime_origin;
    public GameObject win_skill;
    /// <summary>
    /// Mirrors _rfp_skill_state, where 1 means true. Only Refresh_Rfp_Skill_State sets it.
    /// </summary>
    public bool rfp_skill;

    [SerializeField]
    int _rfp_skill_state;

    void Awake()
    {
        // Every later step goes through gm, so GameManager.instance must already be set when this
        // Awake runs.
        gm = GameManager.instance;       
        change_cost = 100;
        txt_change_cost.text = string.Format("{0}", change_cost);

        if (!PlayerPrefs.HasKey(current_skill_savename))
        {
            PlayerPrefs.SetInt(current_skill_savename, 0);
        }

        // Loads the saved toggle into the backing field and updates its button and marker. A
        // message appears only if win_skill is open.
        Load_Rfp_Skill_State();

        switch (st)
        {
            case skill_type.deal:
                // Row i of the table is written by ref into skill[i], so the order of the array
                // must match the order of the table rows.
                for (int i = 0; i < skill.Length; i++)
                {
                    gm.Language_Changer(gm.ep.ld_deal_skill_name, i, ref skill[i].skill_name);
                    gm.Language_Changer(gm.ep.ld_deal_skill_info, i, ref skill[i].skill_info);
                }
                break;
            case skill_type.buff:
                for (int i = 0; i < skill.Length; i++)
                {
                    gm.Language_Changer(gm.ep.ld_buff_skill_name, i, ref skill[i].skill_name);
                    gm.Language_Changer(gm.ep.ld_buff_skill_info, i, ref skill[i].skill_info);
                }
                break;
            default:
                break;
        }
        // Rows 0 to 4 of one table fill the five button strings. str_cooltime prefixes the
        // cooldown text, and str_skill and str_get frame the Change_Skill message.
        gm.Language_Changer(gm.ep.ld_sword_skill_btn, 0, ref str_cooltime);
        gm.Language_Changer(gm.ep.ld_sword_skill_btn, 1, ref str_replace);
        gm.Language_Changer(gm.ep.ld_sword_skill_btn, 2, ref str_open_ask);
        gm.Language_Changer(gm.ep.ld_sword_skill_btn, 3, ref str_skill);
        gm.Language_Changer(gm.ep.ld_sword_skill_btn, 4, ref str_get);
        txt_replace.text = str_replace;
        txt_open_ask.text = str_open_ask;
        // Refresh always leaves the slot ready. Refresh_Buff_Skill runs after it, so a saved deal
        // cooldown can put the slot back into cool.
        Refresh();
        Refresh_Buff_Skill();
    }

    void Start()
    {
        // With the DuelBlade perk active at index 0, the perk reapplies its skill setup. The same
        // call follows every successful Change_Skill.
        if (gm.perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 0))
        {
            gm.perkSuperMgr.perk_DuelBlade.StaticSkillSet();
        }
    }

    public void Refresh()
    {
        // Reads the index straight from PlayerPrefs, so the stored value must be within the bounds
        // of skill.
        current_skill = skill[PlayerPrefs.GetInt(current_skill_savename)];
        img_button_icon.sprite = Resources.Load<Sprite>("Icon/skill_" + current_skill.skill_icon_path);
        // Clears any running cooldown display and marks the slot ready. A caller that needs a
        // cooldown must restore it afterwards, as Refresh_Buff_Skill does.
        cooltime_current = 0;
        img_gauge.gameObject.SetActive(false);
        ss = skill_State.ready;
        img_icon.sprite = Resources.Load<Sprite>("Icon/skill_" + current_skill.skill_icon_path);
        txt_name.text = current_skill.skill_name;
        txt_info.text = current_skill.skill_info;
        // Shows str_cooltime followed by the skill's cooltime_origin. For example, a
        // cooltime_origin of 30 gives "<str_cooltime> 30".
        txt_cooltime.text = string.Format(str_cooltime + " {0}", current_skill.cooltime_origin);
    }

    public void Do_Skill()
    {
        // Both conditions are required. A press while cooling, running, or out of battle does
        // nothing.
        if (ss == skill_State.ready && gm.player.ps == player_state.battle)
        {
            rfp_skill_use = false;
            // With the toggle on, 100 rfp are taken only if available. With 80 rfp the skill still
            // fires, and rfp_skill_use stays false.
            if (rfp_skill)
            {
                if (gm.rift_mgr.rfp >= 100)
                {
                    gm.rift_mgr.rfp -= 100;
                    rfp_skill_use = true;
                }
                else
                {
                    rfp_skill_use = false;
                }
            }

            gm.Play_SoundEff(current_skill.skill_sound_path);

            if (gm.om.tglSkillBubble.isOn)
            {
                gm.mm.Pop_Chat_Bubble(current_skill.skill_name + "!!");
            }

            // runtime is copied from the skill before its hooks run, so the hooks can read it.
            runtime = current_skill.runtime_origin;
            // The three hooks run in a fixed order. ss becomes run only after they return.
            current_skill.Default_Behaviour();
            current_skill.Do_Skill();
            current_skill.Default_Behaviour_After();
            ss = skill_State.run;
            if (current_skill.obj_effect != null)
            {
                current_skill.obj_effect.SetActive(true);
            }
            eff_basic.SetActive(true);

            // Raises the lifetime count, daily quest slot 4, and the quest counter. The label is
            // formatted with thousands separators.
            gm.info.total_skill++;
            gm.daily_quest.count[4]++;

            gm.qc.Add_Use_Skill_Count();
            gm.info.info_total_skill.text = string.Format("{0:N0}", gm.info.total_skill);
        }
    }

    /// <summary>
    /// Raises the same counters as Do_Skill without firing a skill. Here the label is refreshed
    /// only while win_info is open.
    /// </summary>
    public void AddSkillUseCount()
    {
        gm.daily_quest.count[4]++;
        gm.qc.Add_Use_Skill_Count();

        gm.info.total_skill++;
        if (gm.info.win_info.activeSelf)
        {
            gm.info.info_total_skill.text = string.Format("{0:N0}", gm.info.total_skill);
        }
    }

    public void StopSkill()
    {
        // Zeros the current skill's runtime only. The slot's ss is left as it is.
        current_skill.runtime = 0;
    }

    public void CoolTimer()
    {
        // The snapshot keeps the gauge ratio steady for the whole countdown.
        current_cooltime_origin = current_skill.cooltime_origin;
        StartCoroutine(Cor_CoolTimer());
    }

    /// <summary>
    /// Each pass waits 0.5 s scaled by gm.time_mult, subtracts a flat 0.5, and starts a new copy of
    /// itself until nothing remains. Example: a 3 s cooldown takes six passes, with the gauge going
    /// 5/6, 4/6, and so on down to 0.
    /// </summary>
    IEnumerator Cor_CoolTimer()
    {
        yield return new WaitForSeconds(0.5f * gm.time_mult);
        cooltime_current -= 0.5f;
        // Only the deal slot saves on every tick. The final zero is saved for both types.
        if (st == skill_type.deal)
        {
            PlayerPrefs.SetFloat(cool_time_savename, cooltime_current);
        }
        img_gauge.fillAmount = cooltime_current / current_cooltime_origin;
        // Clamps to 0, so a remainder such as 0.25 that drops to -0.25 is stored as 0.
        if (cooltime_current <= 0)
        {
            cooltime_current = 0;
            PlayerPrefs.SetFloat(cool_time_savename, cooltime_current);
            ss = skill_State.ready;
            img_gauge.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(Cor_CoolTimer());
        }
    }

    public void Change_Skill()
    {
        // Rolling is refused while a skill is running. A failed ruby check only shows a message
        // and keeps the current skill.
        if (ss != skill_State.run)
        {
            if (gm.ruby >= change_cost)
            {
                gm.ruby -= change_cost;

                int prev_index = PlayerPrefs.GetInt(current_skill_savename);
                // Draws again until the index differs from the previous one, so the result is
                // always a different skill.
                int random_index = Random.Range(0, skill.Length);

                while (random_index == prev_index)
                {
                    random_index = Random.Range(0, skill.Length);
                }

                // Saved before Refresh, because Refresh reads the index back from PlayerPrefs.
                PlayerPrefs.SetInt(current_skill_savename, random_index);
                gm.mm.Get_Message(0, "Icon/skill_" + skill[random_index].skill_icon_path, str_skill+ skill[random_index].skill_name + " "+ str_get);
                gm.Play_SoundEff("Skill");
                Refresh();
                if (gm.perkSuperMgr.IsPerkActive(EPerkType.DuelBlade, 0))
                {
                    gm.perkSuperMgr.perk_DuelBlade.StaticSkillSet();
                }

                // Cloud save runs after the rubies are spent and the new index is stored.
                gm.cloud.SaveData();
            }
            else
            {
                Manager.Messaging(gm.lm.not_enough_ruby);
            }
        }
    }

    public void MoveToUnlockWindow()
    {
        // Works only in the field game type, where it opens the sword window on its Tab_SKILL tab.
        // In other types it does nothing.
        if (gm.sm.gt == SpawnManager.game_type.field)
        {
            gm.mm.win_sword.gameObject.SetActive(true);
            gm.mm.win_sword.GetComponent<Menu>().Open_Menu(gm.mm.win_sword.transform.Find("Tab_SKILL").gameObject);
        }
    }

    public void AskUnlockBuffSkill()
    {
        // Opens a buy prompt with Unlock_Buff_Skill as the confirm callback. The price shown is
        // passed here, separately from unlock_cost.
        gm.mm.Open_Buy_Message(buy_message_type.buy, "skill_atkmult", gm.lm.buffSkill, "ruby", 300, Unlock_Buff_Skill);
    }

    public void Unlock_Buff_Skill()
    {
        gm.Close_Buy_Message();
        // Closes the prompt first. On success it stores flag 1, hides the lockers, then calls
        // Change_Skill, which checks and charges change_cost on its own.
        if (gm.ruby >= unlock_cost)
        {
            gm.ruby -= unlock_cost;
            PlayerPrefs.SetInt(buff_skill_open_savename, 1);
            Refresh_Buff_Skill();
            Change_Skill();
        }
        else
        {
            Manager.Messaging(gm.lm.not_enough_ruby);
        }
    }

    void Refresh_Buff_Skill()
    {
        // Only the deal slot handles unlock and cooldown. The unlock key counts if it exists,
        // whatever its value.
        if (st == skill_type.deal)
        {
            if (PlayerPrefs.HasKey(buff_skill_open_savename))
            {
                obj_locker.SetActive(false);
                obj_buff_locker.SetActive(false);
            }
            if (PlayerPrefs.HasKey(cool_time_savename))
            {
                // A positive saved remainder resumes the cooldown: state becomes cool, the gauge
                // is shown, and the timer restarts from the saved value against the current
                // skill's full cooldown.
                if (PlayerPrefs.GetFloat(cool_time_savename) > 0)
                {
                    ss = skill_State.cool;
                    cooltime_current = PlayerPrefs.GetFloat(cool_time_savename);
                    img_gauge.gameObject.SetActive(true);
                    CoolTimer();
                }
            }
        }
    }

    /// <summary>
    /// The setter saves the value and refreshes the UI. Load_Rfp_Skill_State writes the backing
    /// field directly, which skips the save.
    /// </summary>
    public int rfp_skill_state
    {
        get
        {
            return _rfp_skill_state;
        }
        set
        {
            _rfp_skill_state = value;
            PlayerPrefs.SetInt(rfp_skill_savename, _rfp_skill_state);
            Refresh_Rfp_Skill_State();
        }
    }

    public void Load_Rfp_Skill_State()
    {
        // Fills _rfp_skill_state by ref, passing 0 to gm.Load_Int_v2, without going through the
        // property.
        gm.Load_Int_v2(ref rfp_skill_savename, ref _rfp_skill_state, 0);
        Refresh_Rfp_Skill_State();
    }

    public void Refresh_Rfp_Skill_State()
    {
        // Values other than 0 and 1 leave the UI and rfp_skill unchanged.
        switch (_rfp_skill_state)
        {
            case 0:
                obj_rfp.SetActive(false);
                rfp_skill = false;
                // A half-transparent button marks the off state. Each state shows its own message
                // only while win_skill is open.
                btn_rfp.image.color = new Color(1, 1, 1, 0.5f);
                if (win_skill.activeSelf)
                {
                    Manager.Messaging("균열기를 사용하지 않습니다");
                }
                break;
            case 1:
                obj_rfp.SetActive(true);
                rfp_skill = true;
                btn_rfp.image.color = new Color(1, 1, 1, 1);
                if (win_skill.activeSelf)
                {
                    Manager.Messaging("균열기를 사용합니다");
                }
                break;
        }
    }

    public void Chance_Rfp_Skill_State()
    {
        // Flips between 0 and 1 through the property, so every flip is saved and shown.
        switch (rfp_skill_state)
        {
            case 0:
                rfp_skill_state = 1;
                break;
            case 1:
                rfp_skill_state = 0;
                break;
        }
    }
}
