/*
 * Tracks a stock of purchased daily ruby bonuses. The daily_reward_count property clamps to
 * 0–9999, writes every change to PlayerPrefs and updates the counter text. It also sets
 * reward_ruby to reward_ruby_origin while the stock is positive and to 0 otherwise. DailyCheck
 * adds reward_ruby to each attendance claim and then decrements the stock. Buy adds the selected
 * item's amount and records its cash.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour
{
    [SerializeField]
    int _daily_reward_count;

    public int reward_ruby;
    public int reward_ruby_origin;
    public int package_reward;

    public string daily_reward_count_savename;

    public int[] data_daily_reward_count;
    public int[] data_cash;

    public Text txt_info;
    public Text txt_count;

    public int current_item { get; set; }

    public int daily_reward_count {
        get {
            return _daily_reward_count;
        }
        set {
            _daily_reward_count = Mathf.Clamp(value, 0, 9999);
            PlayerPrefs.SetInt(daily_reward_count_savename, daily_reward_count);
            if (daily_reward_count>0) {
                reward_ruby = reward_ruby_origin;
            } else {
                reward_ruby = 0;
            }

            txt_count.text = string.Format("x{0}", daily_reward_count);
        }
    }

    GameManager gm;

    private void Awake() {
        gm = GameManager.instance;

        // Set before the property is assigned below, so the setter uses 300 when a saved stock is
        // positive.
        reward_ruby_origin = 300;
        package_reward = 1500;

        if (!PlayerPrefs.HasKey(daily_reward_count_savename))
            PlayerPrefs.SetInt(daily_reward_count_savename, 0);
        daily_reward_count = (PlayerPrefs.GetInt(daily_reward_count_savename));

        txt_info.text = string.Format("+"+gm.lm.ruby+" {0:N0}\n" 
            + "+"+gm.lm.bless_of_goddess +" x{1}", package_reward, data_daily_reward_count[1]);
    }

    public void Buy() {
        daily_reward_count += data_daily_reward_count[current_item];
        Manager.AddTotalCash(data_cash[current_item]);
    }
}
