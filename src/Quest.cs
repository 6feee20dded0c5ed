/*
 * Represents one quest slot: its progress, its clear flag and its UI row. The goal and clear_state
 * setters save to PlayerPrefs under keys that QuestControl assigns per slot and update the widgets
 * as they go. Setting picks the icon and reward text from QuestControl's data arrays by quest and
 * reward type, and Refresh draws the gauge and count. Get_Reward pays out once goal reaches
 * goal_origin, marks the slot cleared and has QuestControl recompute the shared alert. The
 * save-key strings must be filled before goal or clear_state is assigned, because both setters
 * write with them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The integer value of each member indexes QuestControl.data_name and data_goal and names the icon
/// "Icon/quest_N". Values are saved per slot, so reordering members changes what saved quests load
/// as.
/// </summary>
public enum Quest_Type
{
    count_atk,
    kill_mob,
    kill_boss,
    use_skill,
    got_mail,
    clear_stage,
    play_time,
    dungeon,
    small_mob,
    medium_mob,
    big_mob,
}
public class Quest : MonoBehaviour
{
    public GameManager gm;

    [SerializeField]
    private bool _clear_state;
    public bool clear_state
    {
        get { return _clear_state; }
        set
        {
            _clear_state = value;
            // When cleared, the row's base and reward button are hidden and the clear image is
            // shown.
            if (_clear_state)
            {
                obj_base.SetActive(false);
                btn_reward.SetActive(false);
                img_clear.SetActive(true);
                PlayerPrefs.SetInt(clear_state_savename, 1);
            }
            else
            {
                // This branch leaves btn_reward as it was, so callers resetting a slot must hide
                // the button themselves.
                obj_base.SetActive(true);
                img_clear.SetActive(false);
                PlayerPrefs.SetInt(clear_state_savename, 0);
            }
        }
    }

    public Quest_Type qt;
    public Reward_Type rt;
    public int reward_type_num;
    [SerializeField]
    private int _goal;
    public int goal
    {
        get { return _goal; }
        set
        {
            // The stored value is not capped at goal_origin and keeps growing with further
            // increments.
            _goal = value;
            PlayerPrefs.SetInt(goal_savename, goal);
            // A cleared slot still saves progress but updates no UI and raises no alert. Example:
            // goal_origin 100 and goal set to 100 shows the reward button and the shared alert.
            if (!clear_state)
            {
                Refresh();
                if (goal >= goal_origin)
                {
                    btn_reward.SetActive(true);
                    if (!gm.qc.obj_alert.activeSelf)
                        gm.qc.obj_alert.SetActive(true);
                }
            }
        }
    }
    public int goal_origin;

    public string clear_state_savename;
    public string type_savename;
    public string goal_savename;
    public string reward_savename;
    public string reward_num_savename;

    public Image img_icon;
    public Image img_reward;
    public Image img_gauge;
    public Text txt_name;
    public Text txt_info;
    public Text txt_count;
    public Text txt_reward;
    public GameObject btn_reward;
    public GameObject img_clear;
    public GameObject obj_base;

    public void Setting()
    {
        img_icon.sprite = Resources.Load<Sprite>("Icon/quest_" + (int)qt);
        txt_info.text = gm.qc.data_name[(int)qt];
        // Default reward label: the amount data_reward[(int)rt] followed by the localized reward
        // word. The exp case below replaces it with the abridged current_reward_rp.
        txt_reward.text = string.Format("x{0:N0} {1}", gm.qc.data_reward[(int)rt], gm.lm.reward);
        switch (rt)
        {
            case Reward_Type.ruby:
                img_reward.sprite = Resources.Load<Sprite>("Icon/ruby");
                break;
            case Reward_Type.sp:
                img_reward.sprite = Resources.Load<Sprite>("Icon/stage_point");
                break;
            case Reward_Type.exp:
                img_reward.sprite = Resources.Load<Sprite>("Icon/rp");
                txt_reward.text = gm.bigIntStringfier.ConverToAbridgedStr(gm.qc.current_reward_rp);
                break;
            case Reward_Type.us:
                img_reward.sprite = Resources.Load<Sprite>("Icon/ultimate_stone");
                break;
            case Reward_Type.melee_helper_piece:
                // The helper index is appended to the path, for example reward_type_num 3 loads
                // "Icon/melee_helper3".
                img_reward.sprite = Resources.Load<Sprite>("Icon/melee_helper" + reward_type_num);
                break;
            case Reward_Type.range_helper_piece:
                img_reward.sprite = Resources.Load<Sprite>("Icon/range_helper" + reward_type_num);
                break;
            case Reward_Type.elemental:
                // Only 0, 1 and 2 have icons, matching the 0–2 range QuestControl rolls. Any other
                // value leaves the previous sprite.
                switch (reward_type_num)
                {
                    case 0:
                        img_reward.sprite = Resources.Load<Sprite>("Icon/fire_element");
                        break;
                    case 1:
                        img_reward.sprite = Resources.Load<Sprite>("Icon/water_element");
                        break;
                    case 2:
                        img_reward.sprite = Resources.Load<Sprite>("Icon/earth_element");
                        break;
                }
                break;
        }
        Refresh();
    }
    public void Refresh()
    {

        // Unity clamps fillAmount to 0–1, so progress past the goal shows a full gauge while the
        // text still shows, for example, "120 / 100".
        img_gauge.fillAmount = (float)goal / (float)goal_origin;
        txt_count.text = string.Format("{0:N0} / {1:N0}", goal, goal_origin);
    }

    public void Get_Reward()
    {
        // This guard allows only one claim per quest: the slot must not be cleared yet and must
        // have reached its goal.
        if (!clear_state && goal >= goal_origin)
        {
            // The amount comes from the shared table indexed by reward type. The exp case ignores
            // it and grants the level-based RP instead.
            int reward_num = GameManager.instance.qc.data_reward[(int)rt];
            switch (rt)
            {
                case Reward_Type.ruby:
                    Manager.Get_Item(Resourse_Type.ruby, 0, reward_num);
                    break;
                case Reward_Type.sp:
                    Manager.Get_Item(Resourse_Type.stage_point, 0, reward_num);
                    break;
                case Reward_Type.exp:
                    // The RP is recomputed just before it is granted, so the amount follows the
                    // player's current highest level rather than the value last displayed.
                    gm.qc.Count_Reward_Rp();
                    gm.mm.Get_Item(Resourse_Type.rp, 0, gm.qc.current_reward_rp);
                    break;
                case Reward_Type.us:
                    Manager.Get_Item(Resourse_Type.ultimate_stone, 0, reward_num);
                    break;
                case Reward_Type.melee_helper_piece:
                    Manager.Get_Item(Resourse_Type.melee_helper, reward_type_num, reward_num);
                    break;
                case Reward_Type.range_helper_piece:
                    Manager.Get_Item(Resourse_Type.range_helper, reward_type_num, reward_num);
                    break;
                case Reward_Type.elemental:
                    switch (reward_type_num)
                    {
                        case 0:
                            Manager.Get_Item(Resourse_Type.fire_element, 0, reward_num);
                            break;
                        case 1:
                            Manager.Get_Item(Resourse_Type.water_element, 0, reward_num);
                            break;
                        case 2:
                            Manager.Get_Item(Resourse_Type.earth_element, 0, reward_num);
                            break;
                    }
                    break;
            }
            gm.info.total_quest_clear++;
            gm.daily_quest.count[3]++;
            gm.Play_SoundEff("Cash");
            // This must run before Refresh_Alert_State, or that check would still count this slot
            // as claimable and keep the alert on. The setter also saves the cleared flag.
            clear_state = true;

            gm.qc.Refresh_Alert_State();
            WorldEffect.instace.ActiveUiEffect(EWorldEffectType.fireWork, new Vector3(0, 0), 1f);
        }
            
    }
}
