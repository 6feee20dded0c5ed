/*
 * Runs the equipped relic panel. It loads each slot's grade, type, level and lock flag from
 * PlayerPrefs into the Relic components and sums their bonuses into stat totals. It also lets the
 * player open boxes, reforge, upgrade, level up, sell, lock and move relics to the inventory. Most
 * actions follow one path: check and spend a currency (rp, ms, ruby or ultimate stones), write new
 * values under the per-slot keys, then call Load_Relic, which rebuilds the slots from those keys
 * and ends with Count_Relic_Stat. Confirmation windows push an Esc delegate that the confirming
 * method pops again, and timed effects run through coroutines scaled by gm.time_mult.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;
using UnityEngine.Events;

/// <summary>
/// Holds references to the UI it drives and the per-grade data tables; fields not assigned in Awake
/// keep their inspector values.
/// </summary>
public class RelicManager : MonoBehaviour {

    public Image img_icon;
    public Text txt_name;
    public Text txt_grade;
    public Text txt_info;
    public Text txt_Upgrade_cost;
    public Text txt_reforge_cost;
    public Text txt_sell_reward;
    public Text txt_rp;
    public Text txt_ms;
    public Text txt_slot_cost;
    public Text txt_popup_info;
    public Text txt_get_ms;
    public Text txt_takeoff_cost;

    public GameObject obj_relic;
    public GameObject obj_info;
    public GameObject obj_open;
    public GameObject obj_shop;
    public GameObject obj_get_ms;
    public GameObject obj_check;
    public GameObject obj_upgrade;

    public GameObject btn_lvup;
    public GameObject btn_reforge;
    public GameObject btn_reforge_ultimate;

    public GameObject win_reforge;
    public GameObject win_sell;
    public GameObject win_upgrade;
    public GameObject msg_get_ms;
    public GameObject win_lvup;
    public GameObject eff_round;
    public GameObject win_equip;
    public GameObject win_inventory;

    public GameObject win_take_off;

    /// <summary>
    /// _rp is a BigInteger and _ms an int. Their properties below save and redraw on each
    /// assignment, so write through rp and ms rather than these fields.
    /// </summary>
    [SerializeField]
    private BigInteger _rp;
    [SerializeField]
    private int _ms;

    /// <summary>
    /// Setting rp saves it as a decimal string under "rp", because PlayerPrefs has no big-integer
    /// type, and redraws txt_rp through gm.nc.Changer. Compound assignments such as rp -= cost also
    /// pass through this setter.
    /// </summary>
    public BigInteger rp {
        get { return _rp; }
        set {
            _rp = value;
            PlayerPrefs.SetString("rp", string.Format("{0}", rp));

            gm.nc.Changer(null, rp, txt_rp);
        }
    }
    
    /// <summary>
    /// Setting ms saves it as an int and shows it with group separators, so 12345 is drawn as
    /// 12,345 in an English culture.
    /// </summary>
    public int ms {
        get { return _ms; }
        set {
            _ms = value;
            PlayerPrefs.SetInt("ms", ms);
            txt_ms.text = string.Format("{0:N0}", ms);
        }
    }

    /// <summary>
    /// ms_box_cost and txt_ms_box_cost are parallel arrays indexed by ms_box_num. Awake walks
    /// ms_box_cost's length, so txt_ms_box_cost must be at least as long.
    /// </summary>
    public int[] ms_box_cost;
    public Text[] txt_ms_box_cost;

    public int rp_box_cost;
    public int ruby_box_0_cost;
    public int ruby_box_1_cost;

    public Text txt_rp_box_ea;
    public Text txt_ruby_box_0_ea;
    public Text txt_ruby_box_1_ea;
    
    /// <summary>
    /// current_relic is the index of the selected slot and is used to build the per-slot
    /// PlayerPrefs keys. now_relic is read as the selected Relic, so the two are expected to refer
    /// to the same slot.
    /// </summary>
    public int current_relic;
    public int slot_count;

    public Relic now_relic;
    public Relic[] relic;

    /// <summary>
    /// Running totals that Count_Relic_Stat rebuilds from zero on each call.
    /// </summary>
    public BigInteger atk_mult;
    public BigInteger atk_bonus;
    public float crit_chance;
    public BigInteger soul_mult;
    public BigInteger soul_atk_charge;
    public BigInteger crit_mult;
    /// <summary>
    /// While slot_count is below max_slot, Load_Relic shows relic[slot_count] as a locked slot, so
    /// relic needs more than slot_count entries in that case.
    /// </summary>
    public int max_slot;

    public int take_off_cost;

    public RuntimeAnimatorController animShine_0;
    public RuntimeAnimatorController animShine_1;

    /// <summary>
    /// data_slot_open_cost is indexed by slot number; the stat tables below are indexed by a
    /// relic's grade.
    /// </summary>
    public int[] data_slot_open_cost;
    public int[] data_atk_mult;
    public int[] data_atk_bonus;
    public float[] data_crit_chance;
    public int[] data_soul_mult;
    public int[] data_soul_atk_charge;
    public int[] data_crit_mult;

    /// <summary>
    /// Sell, upgrade and reforge tables, each indexed by the relic's current grade.
    /// </summary>
    public int[] data_relic_sell_reward;
    public float[] data_relic_upgrade_chance;
    public int[] data_upgrade_cost;
    public int[] data_reforge_cost;

    /// <summary>
    /// Odds tables passed to Open_Box. Entry k (k ≥ 1) is the percentage weight of grade k - 1, and
    /// entry 0 is not read.
    /// </summary>
    public float[] data_rp_box_chance;
    public float[] data_ruby_box_0_chance;
    public float[] data_ruby_box_1_chance;

    /// <summary>
    /// Stays false until Awake ends, so Count_Relic_Stat skips the GameManager recalculations
    /// during the first load.
    /// </summary>
    private bool active_counter;

    /// <summary>
    /// Key prefixes: a slot's level is stored under lv_savename + index and its lock flag under
    /// lock_savename + index.
    /// </summary>
    public string lv_savename;
    public string lock_savename;

    private GameManager gm;

    public GameObject msg_open_box;
    public Image img_msg_box;

    //리롤 비용
    private int reforge_cost;
    public Image img_sell_reward;

    /// <summary>
    /// Computed by Ask_Sell for an ultimate relic and paid out by Sell_Relic, so Ask_Sell must run
    /// first.
    /// </summary>
    public int sell_reward;

    public float shake_time;
    public GameObject ani_hammering;

    /// <summary>
    /// ms_box_num selects which ms box Get_Ms buys; ms_chance keeps the amount last rolled.
    /// </summary>
    private int _ms_box_num;
    private int ms_chance;
    public int ms_box_num {
        get { return _ms_box_num; }
        set { _ms_box_num = value; }
    }

    private Relic void_relic;

    public Text txt_ms_owner_chat;
    public GameObject obj_ms_owner_chat_bubble;

    public string[] data_ms_owner_chat;

    public Image img_is_lock;

    private int current_reforge_ultimate_cost;
    public GameObject win_jewel_select;
    public GameObject img_reforge_check;
    public Image img_current_jewel;
    public Image img_result_jewel;
    public Text txt_current_jewel;
    public Text txt_result_jewel;
    public Text txt_reforge_ultimate_cost;

    public Button[] btn_select_jewel;

    /// <summary>
    /// Holds the 1-based relic type chosen in the ultimate reforge window.
    /// Refresh_Reforge_Ultiamte_Jewel reads button current_select_jewel_type - 1.
    /// </summary>
    public int current_select_jewel_type { get; set; }

    /// <summary>
    /// Needs gm before anything else, because the rp setter and the cost labels both go through
    /// gm.nc.
    /// </summary>
    private void Awake() {
        gm = GameManager.instance;

        lv_savename = "jewel_lv_";

        // Fills one localized NPC chat line per entry of gm.ep.ld_npc_relic, written in place
        // through the ref argument.
        data_ms_owner_chat = new string[gm.ep.ld_npc_relic.Count];
        for (int i = 0; i < gm.ep.ld_npc_relic.Count; i++) {
            gm.Language_Changer(gm.ep.ld_npc_relic, i, ref data_ms_owner_chat[i]);
        }

        // A missing "rp" key is first created as 0, so the read below always finds a key and
        // parses it back.
        if (!PlayerPrefs.HasKey("rp")) {
            rp = new BigInteger("0");
            PlayerPrefs.SetString("rp", string.Format("{0}", rp));
        }
        if (PlayerPrefs.HasKey("rp")) {
            string temp = PlayerPrefs.GetString("rp");
            rp = new BigInteger(temp);
        }
        gm.nc.Changer(null, rp, txt_rp);

        // Without a saved "ms" key, the serialized _ms value stays and txt_ms is not redrawn here.
        if (PlayerPrefs.HasKey("ms")) {
            ms = PlayerPrefs.GetInt("ms");
        }

        for(int i = 0; i < ms_box_cost.Length; i++) {
            gm.nc.Changer(null, ms_box_cost[i], txt_ms_box_cost[i]);
        }

        // The take-off price is fixed at 50 rubies on every start.
        take_off_cost = 50;
        txt_takeoff_cost.text = string.Format("{0}", take_off_cost);

        // Load_Relic already ends with Count_Relic_Stat. Both run while active_counter is still
        // false.
        Load_Relic();
        Count_Relic_Stat();

        active_counter = true;
    }

    /// <summary>
    /// Appending string.Empty turns rp into the same decimal string form that the rp setter stores.
    /// </summary>
    public void Save_Rp() {
        string saved_rp = rp + string.Empty;
        PlayerPrefs.SetString("rp", saved_rp);
    }

    IEnumerator Cor_Save_Rp() {
        Save_Rp();
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(Cor_Save_Rp());
    }

    /// <summary>
    /// Opening the panel always selects slot 0.
    /// </summary>
    public void Open() {
        relic[0].On_Select();
    }

    /// <summary>
    /// Rebuilds every Relic from PlayerPrefs and creates any missing key with 0, so on a fresh save
    /// each slot reads as grade 0, type 0, level 0 and unlocked. Callers change keys first and then
    /// call this method to apply them.
    /// </summary>
    public void Load_Relic() {
        for (int i = 0; i < relic.Length; i++) {
            relic[i].num = i;
            // The level cap is reset to 400 on each load; Ask_LvUp compares against it.
            relic[i].max_lv = 400;

            if (!PlayerPrefs.HasKey(lock_savename + i)) 
                PlayerPrefs.SetInt(lock_savename + i, 0);

            // Only 0 and 1 are mapped; any other stored value leaves is_locked as it was.
            switch (PlayerPrefs.GetInt(lock_savename + i)) {
                case 0: 
                    relic[i].is_locked = false;
                    break;
                case 1:
                    relic[i].is_locked = true;
                    break;
            } relic[i].img_slot_locker.SetActive(relic[i].is_locked);
            
            if (!PlayerPrefs.HasKey(lv_savename + i)) 
                PlayerPrefs.SetInt(lv_savename + i, 0);
            relic[i].lv = PlayerPrefs.GetInt(lv_savename + i);

            string savename_grade = "relic_grade_" + i;

            if (PlayerPrefs.HasKey(savename_grade)) {
                int temp_grade = PlayerPrefs.GetInt(savename_grade);
                relic[i].grade = temp_grade;
            } else PlayerPrefs.SetInt(savename_grade, 0);
            // Refresh runs once grade and level are applied, before the type below is read.
            relic[i].Refresh();

            string savename_type = "relic_type_" + i;

            if (PlayerPrefs.HasKey(savename_type)) {
                int temp_type = PlayerPrefs.GetInt(savename_type);

                relic[i].type = temp_type;

                // Stored types 1 to 6 map to the six stat kinds and 0 maps to none. Get_Relic,
                // Open_Box and Reforge_Relic roll types with Random.Range(1, 7), whose int form
                // never returns 7.
                switch (temp_type) {
                    case 0: relic[i].rt = relic_type.none; break;
                    case 1: relic[i].rt = relic_type.atk_mult; break;
                    case 2: relic[i].rt = relic_type.atk_bonus; break;
                    case 3: relic[i].rt = relic_type.crit_chance; break;
                    case 4: relic[i].rt = relic_type.soul_mult; break;
                    case 5: relic[i].rt = relic_type.soul_atk_charge; break;
                    case 6: relic[i].rt = relic_type.crit_mult; break;
                }

                if (temp_type > 0) {
                    // The sprite path combines grade and type, so grade 3 with type 2 loads
                    // Relic/stone_3_2. Above level 200 the ultimate sprite for the type replaces
                    // it.
                    relic[i].img_icon.sprite = Resources.Load<Sprite>("Relic/stone_" + relic[i].grade + "_" + relic[i].type);
                    if (relic[i].lv > 200) {
                        relic[i].img_icon.sprite = Resources.Load<Sprite>("Relic/ulti_stone_" + relic[i].type);
                    }
                }

                // These state checks run only when a type key already existed.
                if (relic[i].rs == relic_state.empty) {
                    relic[i].img_icon.sprite = Resources.Load<Sprite>("Relic/stone_empty");
                }

                if (relic[i].rs == relic_state.locked) {
                    relic[i].img_icon.color = Color.red;
                }
            }
        
            else PlayerPrefs.SetInt(savename_type, 0);
        }

        //슬롯 로드/세이브
        if (PlayerPrefs.HasKey("slot_count")) {
            // A new save starts with 2 open slots.
            slot_count = PlayerPrefs.GetInt("slot_count");
        }
        else {
            PlayerPrefs.SetInt("slot_count", 2);
            slot_count = PlayerPrefs.GetInt("slot_count");
        }

        // Open slots are shown. The next slot, if below max_slot, is also shown as a purchasable
        // locked slot with the locker sprite.
        for (int i = 0; i < slot_count; i++) {
            relic[i].gameObject.SetActive(true);
        }
        if (slot_count < max_slot) {
            relic[slot_count].gameObject.SetActive(true);
            relic[slot_count].rs = relic_state.locked;
            relic[slot_count].img_icon.sprite = Resources.Load<Sprite>("UI/Locker");
        }

        // The current slot is reselected, refreshing its detail view, only when the relic panel is
        // visible.
        if (obj_relic.activeSelf == true) {
            relic[current_relic].On_Select();
        }

        Count_Relic_Stat();
    }
    
    public void Refresh_Info() {
        for (int i = 0; i < slot_count; i++) {

        } 
    }

    /// <summary>
    /// Sums each relic's bonus by its type. Below ultimate grade the value comes from the data_
    /// tables at the relic's grade; at ultimate grade it comes from gm.ep.data_ultimate_jewel at
    /// the relic's level. Values divided by 10 use integer division, so a table entry of 25 adds 2.
    /// </summary>
    public void Count_Relic_Stat() {
        atk_mult = 0;
        atk_bonus = 0;
        crit_chance = 0.0f;
        soul_mult = 0;
        soul_atk_charge = 0;
        crit_mult = 0;

        for (int i = 0; i < relic.Length; i++) {
            if (relic[i].rg < relic_grade.ultimate) {
                switch (relic[i].rt) {
                    case relic_type.atk_mult: atk_mult += data_atk_mult[relic[i].grade] / 10; break;
                    case relic_type.atk_bonus: soul_atk_charge += data_atk_bonus[relic[i].grade]; crit_mult += data_atk_bonus[relic[i].grade] / 10; break;
                    case relic_type.crit_chance: crit_chance += data_crit_chance[relic[i].grade]; break;
                    case relic_type.soul_mult: soul_mult += data_soul_mult[relic[i].grade]; break;
                    case relic_type.soul_atk_charge: soul_atk_charge += data_soul_atk_charge[relic[i].grade]; break;
                    case relic_type.crit_mult: crit_mult += data_crit_mult[relic[i].grade] / 10; break;
                }
            }
            else if (relic[i].rg == relic_grade.ultimate) {
                switch (relic[i].rt) {
                    case relic_type.atk_mult: atk_mult += new BigInteger(gm.ep.data_ultimate_jewel[relic[i].lv].jewel_power) / 10; break;
                    case relic_type.atk_bonus: soul_atk_charge += new BigInteger(gm.ep.data_ultimate_jewel[relic[i].lv].jewel_hard); crit_mult += new BigInteger(gm.ep.data_ultimate_jewel[relic[i].lv].jewel_hard) / 10; break;
                    case relic_type.crit_chance: crit_chance += gm.ep.data_ultimate_jewel[relic[i].lv].jewel_sharp; break;
                    case relic_type.soul_mult: soul_mult += new BigInteger(gm.ep.data_ultimate_jewel[relic[i].lv].jewel_soul); break;
                    case relic_type.soul_atk_charge: soul_atk_charge += new BigInteger(gm.ep.data_ultimate_jewel[relic[i].lv].jewel_hunger); break;
                    case relic_type.crit_mult: crit_mult += new BigInteger(gm.ep.data_ultimate_jewel[relic[i].lv].jewel_crit) / 10; break;
                }
            }
        }

        // Pushes the new totals into the game's derived stats once Awake has finished.
        if (active_counter == true) {
            gm.Count_Attack_Power();
            gm.Count_Critical_Chance();
            gm.Count_AutoSoul();
            gm.Count_SoulAttack_Charge();
        }
    }
    
    /// <summary>
    /// Gives the selected slot a random grade and type, each from 1 to 6, then reloads.
    /// </summary>
    public void Get_Relic() {
        string savename_grade = "relic_grade_" + current_relic;

        PlayerPrefs.SetInt(savename_grade, Random.Range(1, 7));

        string savename_type = "relic_type_" + current_relic;

        PlayerPrefs.SetInt(savename_type, Random.Range(1, 7));

        Load_Relic();
    }

    /// <summary>
    /// Pays rp up front. It then shows the box popup with its button disabled and the Esc handler
    /// off, so the popup cannot be dismissed until Open_Box finishes. The Esc delegate is added
    /// only when the popup was closed, so repeated opens don't stack close handlers.
    /// </summary>
    public void Do_RpBox() {
        if(rp >= rp_box_cost) {
            rp -= rp_box_cost;

            EscapeKeyHandler.instance.isOn = false;
            if (msg_open_box.activeSelf != true) {
                OnEsc action = new OnEsc();
                action.AddListener(() => {
                    msg_open_box.SetActive(false);
                });
                EscapeKeyHandler.instance.AddEscDelgate(action);
            }
            msg_open_box.SetActive(true);
            msg_open_box.GetComponent<Button>().enabled = false;

            img_msg_box.sprite = Resources.Load<Sprite>("Icon/box_rp");

            StartCoroutine(Cor_OpenBox(data_rp_box_chance));
        }
    }

    /// <summary>
    /// Same flow as Do_RpBox, paid in rubies and using the first ruby box's odds.
    /// </summary>
    public void Do_RubyBox_0() {
        if (gm.ruby >= ruby_box_0_cost) {
            gm.ruby -= ruby_box_0_cost;

            EscapeKeyHandler.instance.isOn = false;
            if (msg_open_box.activeSelf != true) {
                OnEsc action = new OnEsc();
                action.AddListener(() => {
                    msg_open_box.SetActive(false);
                });
                EscapeKeyHandler.instance.AddEscDelgate(action);
            }
            msg_open_box.SetActive(true);
            msg_open_box.GetComponent<Button>().enabled = false;

            img_msg_box.sprite = Resources.Load<Sprite>("Icon/box_ruby_0");

            StartCoroutine(Cor_OpenBox(data_ruby_box_0_chance));
        }
    }

    /// <summary>
    /// Same flow as Do_RpBox, paid in rubies and using the second ruby box's odds.
    /// </summary>
    public void Do_RubyBox_1() {
        if (gm.ruby >= ruby_box_1_cost) {
            gm.ruby -= ruby_box_1_cost;

            EscapeKeyHandler.instance.isOn = false;
            if (msg_open_box.activeSelf != true) {
                OnEsc action = new OnEsc();
                action.AddListener(() => {
                    msg_open_box.SetActive(false);
                });
                EscapeKeyHandler.instance.AddEscDelgate(action);
            }
            msg_open_box.SetActive(true);
            msg_open_box.GetComponent<Button>().enabled = false;

            img_msg_box.sprite = Resources.Load<Sprite>("Icon/box_ruby_1");

            StartCoroutine(Cor_OpenBox(data_ruby_box_1_chance));
        }
    }

    /// <summary>
    /// Shakes the box for shake_time scaled by gm.time_mult, waits that long, then rolls the
    /// result.
    /// </summary>
    private IEnumerator Cor_OpenBox(float[] data_chacne) {
        txt_popup_info.gameObject.SetActive(false);

        img_msg_box.GetComponent<Shake>().shake = shake_time * gm.time_mult;
        yield return new WaitForSeconds(shake_time * gm.time_mult);
        Open_Box(data_chacne);
    }

    /// <summary>
    /// Rolls 0 to 100 and stops at the first i where the sum of data_chance[1..i-1] exceeds the
    /// roll, then stores grade i - 1. With {any, 50, 30, 20}, a roll of 40 stops at i = 2 (sum 50)
    /// for grade 1, and a roll of 70 stops at i = 3 (sum 80) for grade 2. At i = 1 the sum is 0, so
    /// grade 0 is never chosen.
    /// </summary>
    public void Open_Box(float[] data_chance) {
        float current_percent = UnityEngine.Random.Range(0.0f, 100.0f);

        for (int i = 1; i <= data_chance.Length; i++) {
            float min_per = 0;
            for (int j = 1; j < i; j++) {
                min_per += data_chance[j];
            }
            if (current_percent < min_per) {
                gm.Play_SoundEff("box_open");

                string savename_grade = "relic_grade_" + current_relic;

                PlayerPrefs.SetInt(savename_grade, i - 1);

                string savename_type = "relic_type_" + current_relic;

                PlayerPrefs.SetInt(savename_type, Random.Range(1, 7));

                // The popup reads now_relic's sprite and name only after Load_Relic has reloaded
                // the slots.
                Load_Relic();
                gm.cloud.SaveData();

                img_msg_box.sprite = Resources.Load<Sprite>("Relic/stone_" + now_relic.grade + "_" + now_relic.type);
                txt_popup_info.gameObject.SetActive(true);
                txt_popup_info.text = now_relic.relic_name + "!!";

                msg_open_box.GetComponent<Button>().enabled = true;
                img_msg_box.GetComponent<Animator>().SetTrigger("pop");
                gm.Play_SoundEff("box_open");

                eff_round.SetActive(true);

                // Input comes back only here, after the result is shown.
                EscapeKeyHandler.instance.isOn = true;
                return;
            }
        }
    }

    /// <summary>
    /// Sets reforge_cost for the confirm step: 1500 rubies for an ultimate relic, otherwise
    /// data_reforge_cost at the relic's grade. A locked relic gets a message instead.
    /// </summary>
    public void Ask_Reforge() {
        if (now_relic.is_locked == false) {
            win_reforge.SetActive(true);
            OnEsc action = new OnEsc();
            action.AddListener(() => {
                win_reforge.SetActive(false);
            });
            EscapeKeyHandler.instance.AddEscDelgate(action);

            switch(now_relic.rg) {
                case relic_grade.ultimate:
                    reforge_cost = 1500;
                    break;
                default:
                    reforge_cost = data_reforge_cost[now_relic.grade];
                    break;
            }
            txt_reforge_cost.text = string.Format("{0:N0}", reforge_cost);
        }
        else {
            Manager.Messaging(gm.lm.jewel_is_locked);
        }
    }

    /// <summary>
    /// This ruby check only gates the animation; Reforge_Relic checks again after the shake delay.
    /// </summary>
    public void Do_Reforge() {
        if(gm.ruby >= reforge_cost) {
            StartCoroutine(Cor_Shake_Relic(win_reforge, Reforge_Relic));
        }
    }

    /// <summary>
    /// Rerolls the type from 1 to 6 until it differs from the current one, so a paid reforge always
    /// changes the type. With an empty type of 0, the first roll is kept.
    /// </summary>
    public void Reforge_Relic() {
        if (gm.ruby >= reforge_cost) {
            gm.ruby -= reforge_cost;

            string savename_type = "relic_type_" + current_relic;
            int reforged_type = Random.Range(1, 7);
            while(relic[current_relic].type == reforged_type) {
                reforged_type = Random.Range(1, 7);
            }

            PlayerPrefs.SetInt(savename_type, reforged_type);

            Load_Relic();
            gm.cloud.SaveData();

            gm.mm.Active_Light_Pop(img_icon.transform.position, 1.5f);
        }
    }

    /// <summary>
    /// The price is data_slot_open_cost at the selected slot's num. On success slot_count grows by
    /// one, and Load_Relic opens that slot and shows the next one as locked.
    /// </summary>
    public void Open_Relic_Slot() {
        if (slot_count <= max_slot) {
            if (gm.ruby >= data_slot_open_cost[now_relic.num]) {
                gm.Play_SoundEff("Cash");
                gm.ruby -= data_slot_open_cost[now_relic.num];
                slot_count += 1;
                PlayerPrefs.SetInt("slot_count", slot_count);
                Load_Relic();
            }
        }
    }

    /// <summary>
    /// For an ultimate relic, the ultimate-stone reward is computed from its level and shown. For
    /// other grades only the reward icon changes here.
    /// </summary>
    public void Ask_Sell() {
        if(now_relic.is_locked == false) {
            win_sell.SetActive(true);
            OnEsc action = new OnEsc();
            action.AddListener(() => {
                win_sell.SetActive(false);
            });
            EscapeKeyHandler.instance.AddEscDelgate(action);

            if (now_relic.rg == relic_grade.ultimate) {
                sell_reward = gm.jd.SellReward(now_relic.lv);
                txt_sell_reward.text = string.Format("+{0:N0}", sell_reward);
                img_sell_reward.sprite = Resources.Load<Sprite>("Icon/ultimate_stone");
            }
            else {
                img_sell_reward.sprite = Resources.Load<Sprite>("Icon/ms");
            }
        }
        else {
            Manager.Messaging(gm.lm.jewel_is_locked);
        }
    }

    /// <summary>
    /// Pops the Esc delegate that Ask_Sell pushed, then zeroes the slot's grade, type and level
    /// keys. The reward is read from now_relic and relic[current_relic] before Load_Relic, while
    /// they still hold the sold relic's values; after the reload the grade would read as 0.
    /// </summary>
    public void Sell_Relic() {
        win_sell.SetActive(false);
        EscapeKeyHandler.instance.RemoveLastEscDel();
        string savename_grade = "relic_grade_" + current_relic;

        PlayerPrefs.SetInt(savename_grade, 0);

        string savename_type = "relic_type_" + current_relic;

        PlayerPrefs.SetInt(savename_type, 0);
        PlayerPrefs.SetInt(lv_savename + current_relic, 0);
        if(now_relic.rg == relic_grade.ultimate) {
            gm.ultimate_stone += sell_reward;
            gm.mm.Get_Message(0.0f, "Icon/ultimate_stone", string.Format("+{0}", sell_reward));
        }
        else {
            // A grade 2 relic, for example, pays data_relic_sell_reward[2] ms.
            ms += data_relic_sell_reward[relic[current_relic].grade];
            gm.mm.Get_Message(0.0f, "Icon/ms", string.Format("+{0}", data_relic_sell_reward[relic[current_relic].grade]));
        }
        Load_Relic();
    }

    public void Ask_Upgrade() {
        if (now_relic.is_locked == false) {
            win_upgrade.SetActive(true);
            OnEsc action = new OnEsc();
            action.AddListener(() => {
                win_upgrade.SetActive(false);
            });
            EscapeKeyHandler.instance.AddEscDelgate(action);
        }
        else {
            Manager.Messaging(gm.lm.jewel_is_locked);
        }
    }

    /// <summary>
    /// Checks the lock flag and the ms cost before the shake; Upgrade_Relic repeats the cost check
    /// once the delay ends.
    /// </summary>
    public void Do_Upgrade() {
        if (now_relic.is_locked == false) {
            if (ms >= data_upgrade_cost[now_relic.grade]) {
                StartCoroutine(Cor_Shake_Relic(win_upgrade, Upgrade_Relic));
            }
        }
    }

    /// <summary>
    /// Charges data_upgrade_cost at the current grade and stores grade + 1, so a grade 3 relic pays
    /// data_upgrade_cost[3] and becomes grade 4.
    /// </summary>
    public void Upgrade_Relic() {
        if (ms >= data_upgrade_cost[now_relic.grade]) {
            ms -= data_upgrade_cost[now_relic.grade];
            string savename_grade = "relic_grade_" + current_relic;

            int current_grade = now_relic.grade + 1;

            PlayerPrefs.SetInt(savename_grade, current_grade);
            
            gm.mm.Pop_Message(gm.lm.upgrade_success + "!!");

            Load_Relic();

            gm.Play_SoundEff("box_open");

            gm.cloud.SaveData();

            gm.mm.Active_Light_Pop(img_icon.transform.position, 1.5f);
        }
    }

    /// <summary>
    /// Closes the confirm window, shakes the icon and shows gm.mm.imgCoverInvisible during the
    /// wait. It then runs callback and hides the cover only after callback returns.
    /// </summary>
    IEnumerator Cor_Shake_Relic(GameObject obj_window, System.Action callback) {
        obj_window.SetActive(false);

        img_icon.GetComponent<Shake>().shake = shake_time * gm.time_mult;

        gm.mm.imgCoverInvisible.gameObject.SetActive(true);
        yield return new WaitForSeconds(shake_time * gm.time_mult);
        callback();
        gm.mm.imgCoverInvisible.gameObject.SetActive(false);
    }

    /// <summary>
    /// Below max_lv, computes the next step's cost with gm.jd.CountUltimateCost. A buy prompt bound
    /// to LvUp opens only when ultimate_stone covers that cost; otherwise nothing is shown.
    /// </summary>
    public void Ask_LvUp() {
        if (now_relic.is_locked == false) {
            if (now_relic.lv < now_relic.max_lv) {
                gm.jd.CountUltimateCost(now_relic.lv);

                if (gm.ultimate_stone >= gm.jd.ultiamte_lvup_cost)
                    gm.mm.Open_Buy_Message(buy_message_type.upgrade, "Btn_1x1_Relic", txt_name.text,
                        "ultimate_stone", gm.jd.ultiamte_lvup_cost, LvUp);
            }
        }
        else {
            Manager.Messaging(gm.lm.jewel_is_locked);
        }
    }

    /// <summary>
    /// An epic relic moves up one grade; an ultimate relic gains one level. The buy prompt is then
    /// closed and Ask_LvUp is called again, which reopens it for the next step while stones last.
    /// </summary>
    public void LvUp() {
        if (now_relic.is_locked == false) {
            if (gm.ultimate_stone >= gm.jd.ultiamte_lvup_cost) {
                gm.ultimate_stone -= gm.jd.ultiamte_lvup_cost;
                
                if (now_relic.rg == relic_grade.epic) {
                    string savename_grade = "relic_grade_" + current_relic;

                    int current_grade = now_relic.grade + 1;

                    PlayerPrefs.SetInt(savename_grade, current_grade);

                    Load_Relic();
                }
                else if (now_relic.rg == relic_grade.ultimate) {
                    now_relic.lv += 1;
                    // The level is saved under lv_savename + slot so that Load_Relic reads it
                    // back.
                    PlayerPrefs.SetInt(lv_savename + current_relic, now_relic.lv);
                    Load_Relic();
                }
                // Turning ani_hammering off and then on restarts it even if it was still active.
                img_icon.GetComponent<Shake>().shake = 0.5f * gm.time_mult;
                ani_hammering.SetActive(false);
                ani_hammering.SetActive(true);
                gm.Play_SoundEff("hammering");
                gm.Close_Buy_Message();
                Ask_LvUp();
                gm.cloud.SaveData();
                gm.mm.Active_Light_Pop(img_icon.transform.position, 1.5f);
            }
        }
        else {
            Manager.Messaging(gm.lm.jewel_is_locked);
        }
    }

    /// <summary>
    /// Spends rp on box ms_box_num and adds a random ms amount. Random.Range with ints excludes the
    /// upper bound, so box 0 gives 25 to 30, box 1 gives 96 to 120 and box 2 gives 240 to 300.
    /// </summary>
    public void Get_Ms() {
        if(rp >= ms_box_cost[ms_box_num]) {
            rp -= ms_box_cost[ms_box_num];

            switch(ms_box_num) {
                case 0:
                    ms_chance = Random.Range(25, 31);
                    break;
                case 1:
                    ms_chance = Random.Range(96, 121);
                    break;
                case 2:
                    ms_chance = Random.Range(240, 301);
                    break;
            }

            ms += ms_chance;

            gm.mm.Get_Message(0, "Icon/ms", "+" + ms_chance);
            gm.Play_SoundEff("Cash");
        }
    }

    public void Open_Equip() {
        win_equip.SetActive(true);
        obj_get_ms.SetActive(false);
        win_inventory.SetActive(false);
    }

    /// <summary>
    /// Refreshes gm.ri and reselects its current slot so the inventory detail matches what is
    /// shown.
    /// </summary>
    public void Open_Inventory() {
        win_equip.SetActive(false);
        obj_get_ms.SetActive(false);
        win_inventory.SetActive(true);
        gm.ri.Refresh();
        gm.ri.relic[gm.ri.current_relic].On_Select();
    }

    public void Open_Get_Ms() {
        win_equip.SetActive(false);
        win_inventory.SetActive(false);
        obj_get_ms.SetActive(true);
        Ms_Owner_Chat();
    }

    /// <summary>
    /// Opens the take-off confirm only for an unlocked relic when the ruby balance covers
    /// take_off_cost.
    /// </summary>
    public void Ask_Take_off() {
        if (now_relic.is_locked == false) {
            if (gm.ruby >= take_off_cost) {
                win_take_off.SetActive(true);
                OnEsc action = new OnEsc();
                action.AddListener(() => {
                    win_take_off.SetActive(false);
                });
                EscapeKeyHandler.instance.AddEscDelgate(action);
            }
            else {
                gm.mm.Pop_Message(gm.lm.not_enough_ruby);
            }
        }
        else {
            Manager.Messaging(gm.lm.jewel_is_locked);
        }
    }

    /// <summary>
    /// Moves the selected relic into the first empty, active inventory slot among the first 4 +
    /// gm.ri.slot_lv * 4, which is 8 slots when slot_lv is 1. Rubies are charged only when such a
    /// slot is found; otherwise not_enough_slot is shown.
    /// </summary>
    public void Take_Off_Relic() {
        if(now_relic.is_locked == false) {
            if (gm.ruby >= take_off_cost) {
                win_take_off.SetActive(false);
                EscapeKeyHandler.instance.RemoveLastEscDel();
                for (int i = 0; i < 4 + (gm.ri.slot_lv * 4); i++) {
                    if (gm.ri.relic[i].rs == relic_state.empty && gm.ri.relic[i].gameObject.activeSelf) {
                        gm.ruby -= take_off_cost;
                        void_relic = now_relic;
                        relic[current_relic].rs = relic_state.empty;
                        // The equip keys are cleared first, but relic[current_relic] still holds
                        // grade, type and level in memory until Load_Relic runs. Those in-memory
                        // values are what get copied to the inventory keys.
                        PlayerPrefs.SetInt("relic_grade_" + current_relic, 0);
                        PlayerPrefs.SetInt("relic_type_" + current_relic, 0);
                        PlayerPrefs.SetInt(lv_savename + current_relic, 0);

                        PlayerPrefs.SetInt(gm.ri.savename_grade + i, relic[current_relic].grade);
                        PlayerPrefs.SetInt(gm.ri.savename_type + i, relic[current_relic].type);
                        PlayerPrefs.SetInt(gm.ri.savename_lv + i, relic[current_relic].lv);

                        Load_Relic();
                        Count_Relic_Stat();
                        gm.ri.Refresh();
                        // Points the inventory selection at the slot that was just filled.
                        gm.ri.current_relic = i;
                        return;
                    }
                }
                gm.mm.Pop_Message(gm.lm.not_enough_slot);
            }
            else {
                gm.mm.Pop_Message(gm.lm.not_enough_ruby);
            }
        }
        else {
            Manager.Messaging(gm.lm.jewel_is_locked);
        }
    }

    /// <summary>
    /// Restarts the chat bubble by turning it off and on, then shows a random line; Random.Range(0,
    /// Length) never returns Length.
    /// </summary>
    void Ms_Owner_Chat() {
        obj_ms_owner_chat_bubble.SetActive(false);
        obj_ms_owner_chat_bubble.SetActive(true);
        int random_chat = Random.Range(0, data_ms_owner_chat.Length);
        txt_ms_owner_chat.text = data_ms_owner_chat[random_chat];
    }

    /// <summary>
    /// Flips the lock and stores 1 or 0 under lock_savename + num, the same values Load_Relic maps
    /// back.
    /// </summary>
    public void Switch_Lock() {
        switch (now_relic.is_locked) {
            case false:
                now_relic.is_locked = true;
                PlayerPrefs.SetInt(lock_savename + now_relic.num, 1);
                Manager.Messaging(now_relic.relic_name + " " + gm.lm.locked);
                break;
            case true:
                now_relic.is_locked = false;
                PlayerPrefs.SetInt(lock_savename + now_relic.num, 0);
                Manager.Messaging(now_relic.relic_name + " " + gm.lm.unlocked);
                break;
        }
        Refresh_Lock();
        now_relic.img_slot_locker.SetActive(now_relic.is_locked);
        gm.Play_SoundEff("click");
    }

    public void Refresh_Lock() {
        switch (now_relic.is_locked) {
            case false:
                img_is_lock.sprite = Resources.Load<Sprite>("Icon/lock_off");
                break;
            case true:
                img_is_lock.sprite = Resources.Load<Sprite>("Icon/lock_on");
                break;
        }
    }

    /// <summary>
    /// Opens the type picker. Each button's listeners are cleared before action is added, so
    /// repeated openings don't stack calls. Button i shows type i + 1, with ultimate art above
    /// level 200. The cost is fixed at 1500 rubies, and both level labels show the current level
    /// because this reforge changes only the type.
    /// </summary>
    public void Active_Select_Jewel(UnityAction action) {
        win_jewel_select.SetActive(true);
        OnEsc actionEsc = new OnEsc();
        actionEsc.AddListener(() => {
            win_jewel_select.SetActive(false);
        });
        EscapeKeyHandler.instance.AddEscDelgate(actionEsc);
        for (int i = 0; i < btn_select_jewel.Length; i++) {
            btn_select_jewel[i].onClick.RemoveAllListeners();
            btn_select_jewel[i].onClick.AddListener(action);
            int number = i + 1;
            if (now_relic.lv > 200) {
                btn_select_jewel[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Relic/ulti_stone_" + number);
            }
            else {
                btn_select_jewel[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Relic/stone_7_" + number);
            }
        }

        current_reforge_ultimate_cost = 1500;
        txt_reforge_ultimate_cost.text = string.Format("{0:N0}", current_reforge_ultimate_cost);

        if (now_relic.lv > 200) {
            img_current_jewel.sprite = Resources.Load<Sprite>("Relic/ulti_stone_" + now_relic.type);
        }
        else {
            img_current_jewel.sprite = Resources.Load<Sprite>("Relic/stone_" + now_relic.grade + "_" + now_relic.type);
        }

        txt_current_jewel.text = string.Format("+{0}", now_relic.lv);
        txt_result_jewel.text = string.Format("+{0}", now_relic.lv);
    }

    /// <summary>
    /// Binds the picker buttons to the refresh method, starts the selection at the relic's current
    /// type and draws the marker there.
    /// </summary>
    public void Open_Reforge_Ultimate_Jewel_Select() {
        if (now_relic.is_locked == false) {
            Active_Select_Jewel(Refresh_Reforge_Ultiamte_Jewel);
            current_select_jewel_type = now_relic.type;
            Refresh_Reforge_Ultiamte_Jewel();
            gm.Play_SoundEff("Paper");
        }
        else {
            Manager.Messaging(gm.lm.jewel_is_locked);
        }
    }

    /// <summary>
    /// Moves the check mark to the button for current_select_jewel_type and copies its sprite as
    /// the preview. The type must lie between 1 and btn_select_jewel.Length.
    /// </summary>
    public void Refresh_Reforge_Ultiamte_Jewel() {
        img_reforge_check.transform.localPosition = btn_select_jewel[current_select_jewel_type - 1].GetComponent<Transform>().localPosition;
        img_result_jewel.sprite = btn_select_jewel[current_select_jewel_type - 1].GetComponent<Image>().sprite;
    }

    /// <summary>
    /// Rejects the type the relic already has. Otherwise it charges rubies, stores the chosen type,
    /// reloads and pops the Esc delegate that Active_Select_Jewel pushed.
    /// </summary>
    public void Reforge_Ultimate_Jewel() {
        if((int)now_relic.rt != current_select_jewel_type) {
            if (gm.ruby >= current_reforge_ultimate_cost) {
                gm.ruby -= current_reforge_ultimate_cost;

                win_jewel_select.SetActive(false);

                string savename_type = "relic_type_" + current_relic;

                PlayerPrefs.SetInt(savename_type, current_select_jewel_type);

                Load_Relic();
                gm.cloud.SaveData();

                gm.mm.Active_Light_Pop(img_icon.transform.position, 1.5f);
                gm.Play_SoundEff("unlock");
                EscapeKeyHandler.instance.RemoveLastEscDel();
            }
            else {
                Manager.Messaging(gm.lm.not_enough_ruby);
            }
        }
        else {
            Manager.Messaging(gm.LanguageChanger_v2(gm.ep.ld_global_info, 154));
        }
    }
}
