/*
 * Manages the relic inventory grid. Each slot's grade, type and level are stored in PlayerPrefs
 * under a prefix plus the slot index, and the on-screen slots are rebuilt from those keys. Actions
 * that change a relic or the row count (opening a box, selling, reforging, upgrading, leveling,
 * equipping, unlocking) write the new values first and then call Setting and Refresh, so the
 * stored keys decide what the slots show. Most actions work on the slot at current_relic and read
 * its old values from the in-memory relic before that rebuild. Box opening, reforging and
 * upgrading first run a shake coroutine and only apply the result once it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RelicInventory : MonoBehaviour {
    /// <summary>
    /// Unlockable row count, so a full grid has slot_lv_max + 1 rows of four slots.
    /// </summary>
    public int slot_lv_max;
    public int slot_lv;
    /// <summary>
    /// Index of the selected slot that box, sell, reforge, upgrade, level-up and equip actions work
    /// on.
    /// </summary>
    public int current_relic;

    /// <summary>
    /// Key prefixes: the slot index is appended, so slot 3's grade is stored under savename_grade +
    /// 3.
    /// </summary>
    public string savename_slot_lv;
    public string savename_lv;
    public string savename_type;
    public string savename_grade;

    public Relic now_relic;
    public Relic[] relic;
    /// <summary>
    /// One locker object per lockable row, indexed by slot_lv.
    /// </summary>
    public GameObject[] obj_locker;

    public GameObject win_unlock;
    public GameObject win_info;
    public GameObject btn_upgrade;
    public GameObject btn_lvup;
    public GameObject obj_check;

    public GameObject win_shop;
    public GameObject win_sell;
    public GameObject win_reforge;
    public GameObject win_upgrade;
    public GameObject win_lvup;
    public GameObject btn_reforge;

    public Text txt_unlock_cost;
    public Text txt_reforge_cost;
    public Text txt_Upgrade_cost;
    public Text txt_sell_reward;
    public Text txt_grade;
    public Text txt_name;
    public Text txt_info;
    public Text[] txt_box_cost;

    public Image img_icon;

    /// <summary>
    /// X positions of the four columns, so this needs at least four entries.
    /// </summary>
    public int[] pos_x;
    /// <summary>
    /// Ruby prices indexed by locker_num.
    /// </summary>
    public int[] unlock_cost;

    GameManager gm;
    Relic void_relic;

    int _locker_num;

    public GameObject ani_hammering;
            
    private void Awake() {
        gm = GameManager.instance;
        // Set here in code, so it replaces any value given in the editor.
        savename_lv = "inventory_jewel_lv_";

        // A new player starts with slot_lv 0, which shows one row of slots.
        if(!PlayerPrefs.HasKey(savename_slot_lv))
            PlayerPrefs.SetInt(savename_slot_lv, 0);
        slot_lv = PlayerPrefs.GetInt(savename_slot_lv);
        slot_lv_max = 5;

        // Setting has to run before Refresh because it resets every visible slot's state to empty,
        // and Refresh then reads that state to pick the icon.
        Setting();
        Refresh();
    }

    void Setting() {
        int n = 0;
        // Lays out slot_lv + 1 rows, 85 units apart from y = 220 downward. For example, slot_lv 2
        // gives rows at 220, 135 and 50 and activates relic[0] to relic[11], so relic must hold at
        // least 4 * (slot_lv + 1) entries.
        for (int i = 0; i < slot_lv + 1; i ++) {
            int pos_y = 220 - i * 85;
            for(int j = 0;j < 4; j++) {
                relic[n].gameObject.SetActive(true);
                relic[n].GetComponent<RectTransform>().localPosition = new Vector2(pos_x[j], pos_y);
                relic[n].rs = relic_state.empty;
                n++;
            }
        }
        // Shows the locker for the next row, unless every row is already open.
        if (slot_lv < slot_lv_max) {
            obj_locker[slot_lv].SetActive(true);
        }
    }

    public void Refresh() {
        // Covers every entry in relic, including slots in rows that are still locked, and creates
        // missing keys with 0.
        for(int i = 0; i < relic.Length; i++) {
            relic[i].num = i;
            if (!PlayerPrefs.HasKey(savename_grade + i))
                PlayerPrefs.SetInt(savename_grade + i, 0);
            relic[i].grade = PlayerPrefs.GetInt(savename_grade + i);
            relic[i].Refresh();

            if (PlayerPrefs.HasKey(savename_type + i)) {
                int temp = PlayerPrefs.GetInt(savename_type + i);
                relic[i].type = temp;
                // Converts the stored number into the enum. A value outside 0 to 6 leaves rt
                // unchanged.
                switch (temp) {
                    case 0:
                        relic[i].rt = relic_type.none;
                        break;
                    case 1:
                        relic[i].rt = relic_type.atk_mult;
                        break;
                    case 2:
                        relic[i].rt = relic_type.atk_bonus;
                        break;
                    case 3:
                        relic[i].rt = relic_type.crit_chance;
                        break;
                    case 4:
                        relic[i].rt = relic_type.soul_mult;
                        break;
                    case 5:
                        relic[i].rt = relic_type.soul_atk_charge;
                        break;
                    case 6:
                        relic[i].rt = relic_type.crit_mult;
                        break;
                }
                // Type 0 has no icon of its own. The grade and type pick the sprite, and a level
                // above 200 switches it to the ultimate variant.
                if (temp > 0) {
                    relic[i].img_icon.sprite = Resources.Load<Sprite>("Relic/stone_" + relic[i].grade + "_" + relic[i].type);
                    if(relic[i].lv > 200)
                        relic[i].img_icon.sprite = Resources.Load<Sprite>("Relic/ulti_stone_" + relic[i].type);
                }
                if (relic[i].rs == relic_state.empty) {
                    relic[i].img_icon.sprite = Resources.Load<Sprite>("Relic/stone_empty");
                }
            }
            else
                PlayerPrefs.SetInt(savename_type + i, 0);

            if (!PlayerPrefs.HasKey(savename_lv + i))
                PlayerPrefs.SetInt(savename_lv + i, 0);
            relic[i].lv = PlayerPrefs.GetInt(savename_lv + i);
        }
    }

    public void Equip() {
        // Looks for the first active, empty equipped slot and moves the selected relic into it.
        for (int i = 0; i < gm.rm.relic.Length; i ++) {
            if(gm.rm.relic[i].rs == relic_state.empty && gm.rm.relic[i].gameObject.activeSelf) {
                void_relic = now_relic;
                // Only the stored keys are cleared here, so the grade, type and level fields read
                // just below still hold the moved relic's values until Refresh runs.
                relic[current_relic].rs = relic_state.empty;
                PlayerPrefs.SetInt(savename_grade + current_relic, 0);
                PlayerPrefs.SetInt(savename_type + current_relic, 0);
                PlayerPrefs.SetInt(savename_lv + current_relic, 0);

                PlayerPrefs.SetInt("relic_grade_" + i, relic[current_relic].grade);
                PlayerPrefs.SetInt("relic_type_" + i, relic[current_relic].type);
                PlayerPrefs.SetInt(gm.rm.lv_savename + i, relic[current_relic].lv);

                // The equip manager reloads its slots and recomputes stats from the keys that were
                // just written.
                gm.rm.Load_Relic();
                gm.rm.Count_Relic_Stat();

                Setting();
                Refresh();
                relic[current_relic].On_Select();
                return;
            }
        }
        // Reached only when every active equipped slot is occupied.
        gm.mm.Pop_Message(gm.lm.not_enough_slot);


    }

    public int locker_num {
        get { return _locker_num; }
        set { _locker_num = value; }
    }

    public void Select_Unlock() {
        Close_All_Window();
        win_unlock.SetActive(true);
        // N0 adds thousands separators, so 15000 shows as "15,000".
        txt_unlock_cost.text = string.Format("{0:N0}", unlock_cost[locker_num]);
        gm.Play_SoundEff("locker");
    }

    public void Unlock() {
        // The price comes from locker_num, but the locker that gets hidden is the one for the
        // current slot_lv. With too few rubies nothing happens.
        if (gm.ruby >= unlock_cost[locker_num]) {
            gm.ruby -= unlock_cost[locker_num];
            obj_locker[slot_lv].SetActive(false);
            slot_lv ++;
            // Setting then activates the new row and shows the next locker.
            PlayerPrefs.SetInt(savename_slot_lv, slot_lv);
            Close_All_Window();
            Setting();
            Refresh();
            gm.Play_SoundEff("Cash");
        }
    }

    void Close_All_Window() {
        win_shop.SetActive(false);
        win_unlock.SetActive(false);
        win_info.SetActive(false);
    }

    public void Do_RpBox() {
        // Takes the price, turns off the escape handler and shows the box popup with its button
        // disabled, so it can't be dismissed until Open_Box re-enables both.
        if (gm.rm.rp >= (Keiwando.BigInteger.BigInteger)gm.rm.rp_box_cost) {
            gm.rm.rp -= (Keiwando.BigInteger.BigInteger)gm.rm.rp_box_cost;
            EscapeKeyHandler.instance.isOn = false;
            // An escape delegate is added only when the popup isn't already open, so repeated
            // purchases don't stack close handlers.
            if (!gm.rm.msg_open_box.activeSelf) {
                OnEsc _onEsc = new OnEsc();
                _onEsc.AddListener(() => {
                    gm.rm.msg_open_box.SetActive(false);
                });
                EscapeKeyHandler.instance.AddEscDelgate(_onEsc);

            }
            gm.rm.msg_open_box.SetActive(true);
            gm.rm.msg_open_box.GetComponent<Button>().enabled = false;
            gm.rm.img_msg_box.sprite = Resources.Load<Sprite>("Icon/box_rp");
            StartCoroutine(Cor_OpenBox(gm.rm.data_rp_box_chance));
        }
    }
    public void Do_RubyBox_0() {
        if (gm.ruby >= gm.rm.ruby_box_0_cost) {
            gm.ruby -= gm.rm.ruby_box_0_cost;
            EscapeKeyHandler.instance.isOn = false;
            if (!gm.rm.msg_open_box.activeSelf) {
                OnEsc _onEsc = new OnEsc();
                _onEsc.AddListener(() => {
                    gm.rm.msg_open_box.SetActive(false);
                });
                EscapeKeyHandler.instance.AddEscDelgate(_onEsc);


            }
            gm.rm.msg_open_box.SetActive(true);
            gm.rm.msg_open_box.GetComponent<Button>().enabled = false;
            gm.rm.img_msg_box.sprite = Resources.Load<Sprite>("Icon/box_ruby_0");
            StartCoroutine(Cor_OpenBox(gm.rm.data_ruby_box_0_chance));
        }
    }

    public void Do_RubyBox_1() {
        if(gm.ruby >= gm.rm.ruby_box_1_cost) {
            gm.ruby -= gm.rm.ruby_box_1_cost;
            EscapeKeyHandler.instance.isOn = false;
            if (!gm.rm.msg_open_box.activeSelf) {
                OnEsc _onEsc = new OnEsc();
                _onEsc.AddListener(() => {
                    gm.rm.msg_open_box.SetActive(false);
                });
                EscapeKeyHandler.instance.AddEscDelgate(_onEsc);
            }

            gm.rm.msg_open_box.SetActive(true);
            gm.rm.msg_open_box.GetComponent<Button>().enabled = false;
            gm.rm.img_msg_box.sprite = Resources.Load<Sprite>("Icon/box_ruby_1");
            StartCoroutine(Cor_OpenBox(gm.rm.data_ruby_box_1_chance));
        }
    }

    IEnumerator Cor_OpenBox(float[] data_chacne) {
        gm.rm.txt_popup_info.gameObject.SetActive(false);
        // The shake and the wait both scale with gm.time_mult, so the result appears just as the
        // shake ends.
        gm.rm.img_msg_box.GetComponent<Shake>().shake = gm.rm.shake_time * gm.time_mult;
        yield return new WaitForSeconds(gm.rm.shake_time * gm.time_mult);
        Open_Box(data_chacne);
    }

    public void Open_Box(float[] data_chance) {
        // Rolls 0 to 100 and walks cumulative thresholds built from data_chance[1] onward, and
        // entry 0 is never added. Grade i - 1 is chosen when the roll falls below the sum of
        // entries 1 to i - 1. With {_, 50, 30, 20}, a roll of 62 fails 50 but passes 80, which
        // gives grade 2. A roll at or above the total matches no grade and writes nothing.
        float range = Random.Range(0.0f, 100.0f);
        for (int i = 1; i <= data_chance.Length; i++) {
            float a = 0.0f;
            for (int j = 1; j < i; j++) {
                a += data_chance[j];
            }
            if (range < a) {
                gm.Play_SoundEff("box_open");
                string key = savename_grade + current_relic;
                // The result fills the slot at current_relic.
                PlayerPrefs.SetInt(key, i - 1);
                string key_type = savename_type + current_relic;
                // The integer Random.Range excludes its upper bound, so the type is 1 to 6 and
                // never 0 (none).
                PlayerPrefs.SetInt(key_type, Random.Range(1, 7));
                Setting();
                Refresh();
                relic[current_relic].On_Select();
                gm.cloud.SaveData();
                // The icon and name are read from now_relic after the rebuild and selection, so
                // they show the new relic.
                gm.rm.img_msg_box.sprite = Resources.Load<Sprite>("Relic/stone_" + now_relic.grade + "_" + now_relic.type);
                gm.rm.txt_popup_info.gameObject.SetActive(true);
                gm.rm.txt_popup_info.text = now_relic.relic_name + "!!";
                gm.rm.msg_open_box.GetComponent<Button>().enabled = true;
                gm.rm.img_msg_box.GetComponent<Animator>().SetTrigger("pop");
                gm.Play_SoundEff("box_open");
                gm.rm.eff_round.SetActive(true);
                EscapeKeyHandler.instance.isOn = true;
                break;
            }
        }
    }


    public int sell_reward;
    public void Ask_Sell() {
        win_sell.SetActive(true);
        OnEsc _onEsc = new OnEsc();
        _onEsc.AddListener(() => {
            win_sell.SetActive(false);
        });
        EscapeKeyHandler.instance.AddEscDelgate(_onEsc);

        // Only ultimate relics get a computed reward here. For any other grade, only the icon
        // changes and the reward text keeps whatever it held before.
        if(now_relic.rg == relic_grade.ultimate) {
            // Saved in the field because Sell_Relic pays this amount, so Ask_Sell must run first.
            sell_reward = gm.jd.SellReward(now_relic.lv);
            txt_sell_reward.text = string.Format("+{0:N0}", sell_reward);
            img_sell_reward.sprite = Resources.Load<Sprite>("Icon/ultimate_stone");
        }
        else {
            img_sell_reward.sprite = Resources.Load<Sprite>("Icon/ms");
        }
    }
    public Image img_sell_reward;

    public float shake_time;
    public void Sell_Relic() {
        win_sell.SetActive(false);
        // Removes the close handler that Ask_Sell added.
        EscapeKeyHandler.instance.RemoveLastEscDel();
        string key = savename_grade + current_relic;
        PlayerPrefs.SetInt(key, 0);
        string key_type = savename_type + current_relic;
        PlayerPrefs.SetInt(key_type, 0);
        PlayerPrefs.SetInt(savename_lv + current_relic, 0);
        // The keys are already cleared, but now_relic and relic[current_relic] still hold the sold
        // relic's grade until Refresh below, so the reward uses the right grade.
        if(now_relic.rg == relic_grade.ultimate) {
            gm.ultimate_stone += sell_reward;
            gm.mm.Get_Message(0.0f, "Icon/ultimate_stone", string.Format("+{0}", sell_reward));
        }
        else {
            gm.rm.ms += gm.rm.data_relic_sell_reward[relic[current_relic].grade];
            gm.mm.Get_Message(0.0f, "Icon/ms", string.Format("+{0}", gm.rm.data_relic_sell_reward[relic[current_relic].grade]));
        }
        Setting();
        Refresh();
        relic[current_relic].On_Select();

        
    }

    public void Do_Reforge() {
        // Checks the price before the shake starts. Reforge_Relic checks again when the shake ends
        // and only then takes the rubies.
        if(gm.ruby >= gm.rm.data_reforge_cost[now_relic.grade]) {
            StartCoroutine(Cor_Shake_Relic(win_reforge, Reforge_Relic));
            
        }
    }

    public void Reforge_Relic() {
        if (gm.ruby >= gm.rm.data_reforge_cost[now_relic.grade]) {
            gm.ruby -= gm.rm.data_reforge_cost[now_relic.grade];
            string key = savename_type + current_relic;
            // Rerolls until the type differs from the current one. For example, type 3 can become
            // 1, 2, 4, 5 or 6.
            int temp = Random.Range(1, 7);
            while(relic[current_relic].type == temp) {
                temp = Random.Range(1, 7);
            }
            PlayerPrefs.SetInt(key, temp);
            Setting();
            Refresh();
            relic[current_relic].On_Select();
            gm.cloud.SaveData();
        }
    }

    public void Do_Upgrade() {
        // Checks the price before the shake starts. Upgrade_Relic checks and deducts the cost once
        // the shake ends.
        if(gm.rm.ms >= gm.rm.data_upgrade_cost[now_relic.grade]) {
            StartCoroutine(Cor_Shake_Relic(win_upgrade, Upgrade_Relic));
        }
    }
    /// <summary>
    /// Closes the given window and shakes the selected icon, with img_cover shown for the whole
    /// wait. It then runs the callback and hides the cover.
    /// </summary>
    IEnumerator Cor_Shake_Relic(GameObject obj_window, System.Action callback) {
        obj_window.SetActive(false);
        img_icon.GetComponent<Shake>().shake = shake_time * gm.time_mult;
        gm.img_cover.SetActive(true);
        yield return new WaitForSeconds(shake_time * gm.time_mult);
        callback();
        gm.img_cover.SetActive(false);
    }
    public void Upgrade_Relic() {
        if(gm.rm.ms >= gm.rm.data_upgrade_cost[now_relic.grade]) {
            // The cost is taken before the roll, so a failed attempt still spends it and shows no
            // message.
            gm.rm.ms -= gm.rm.data_upgrade_cost[now_relic.grade];            
            

            float range = Random.Range(0.0f, 100.0f);
            // Succeeds when the roll is at or below the grade's chance. With a chance of 30, rolls
            // from 0 to 30 raise the grade by one.
            if(range <= gm.rm.data_relic_upgrade_chance[now_relic.grade]) {
                
                string key = savename_grade + current_relic;
                int temp = now_relic.grade + 1;
                PlayerPrefs.SetInt(key, temp);
                gm.mm.Pop_Message(gm.lm.upgrade_success + "!!");
                Setting();
                Refresh();
                relic[current_relic].On_Select();
                gm.cloud.SaveData();
            }
        }
    }

    public void Ask_LvUp() {
        // The buy dialog calls LvUp when it is confirmed.
        gm.mm.Open_Buy_Message(buy_message_type.upgrade, "Btn_1x1_Relic", txt_name.text, "ultimate_stone", gm.jd.ultiamte_lvup_cost, LvUp);
    }
    public void LvUp() {
        if (gm.ultimate_stone >= gm.jd.ultiamte_lvup_cost) {
            gm.ultimate_stone -= gm.jd.ultiamte_lvup_cost;
            // An epic relic moves up one grade, while an ultimate relic gains one level and keeps
            // its grade.
            if(now_relic.rg == relic_grade.epic) {
                int new_grade = now_relic.grade + 1;
                PlayerPrefs.SetInt(savename_grade + current_relic, new_grade);
            }
            else if(now_relic.rg == relic_grade.ultimate) {
                now_relic.lv++;
                PlayerPrefs.SetInt(savename_lv + current_relic, now_relic.lv);
            }
            Setting();
            Refresh();
            relic[current_relic].On_Select();
            img_icon.GetComponent<Shake>().shake = 0.5f * gm.time_mult;
            // Turning the object off and on restarts the hammering animation, even when it is
            // already playing.
            ani_hammering.SetActive(false);
            ani_hammering.SetActive(true);
            gm.Play_SoundEff("hammering");
            // The dialog is closed and opened again right away, so it shows current values and the
            // player can level up again.
            gm.Close_Buy_Message();
            Ask_LvUp();
            gm.cloud.SaveData();
        }
    }


    
}
