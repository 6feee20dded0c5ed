/*
 * Holds one relic slot's state and fills the relic detail panels when the slot is selected.
 * Refresh maps the numeric grade to a slot state and a grade enum, and On_Select branches on both
 * values. On_Select serves two hosts: equip slots drive the panels on rm, while inventory slots
 * drive those on gm.ri. Each branch hides its panels before showing the one that matches the
 * slot's state. For an owned relic, Grade_Changer, Type_Changer and Lv_Changer run in that order:
 * they bind the private button and text fields to the chosen panel, then fill in the grade colour,
 * the stat text and the level prefix.
 */
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.UI;

public class Relic : MonoBehaviour
{
    public bool is_locked;
    /// <summary>
    /// Relic manager holding the equip panel widgets and the grade-indexed cost and stat tables;
    /// inventory slots read its tables too.
    /// </summary>
    public RelicManager rm;
    public slot_type st;
    public Image img_icon;
    public GameObject img_slot_locker;
    public relic_state rs;
    public string relic_name;
    /// <summary>
    /// -1 means locked, 0 empty, and 1 to 7 the owned grades; Refresh turns it into rs and rg, and
    /// it indexes the cost, sell and stat tables.
    /// </summary>
    public int grade;
    public int type;
    /// <summary>
    /// Above 200, the icon switches to the ulti sprite and grade 7 uses the second shine
    /// controller; it also indexes data_ultimate_jewel.
    /// </summary>
    public int lv;
    public relic_grade rg;
    public relic_type rt;
    public int atk_mult;
    public int atk_bonus;
    public int is_open;
    public GameObject ani_shine;
    public string str_grade;
    public string str_name;
    public string str_info;
    public int max_lv;
    /// <summary>
    /// Slot index written to current_relic and, for locked slots, used to look up the slot opening
    /// cost.
    /// </summary>
    public int num;
    private GameManager gm;

    /// <summary>
    /// Rebound on each selection by Grade_Changer to the equip or inventory panel's widgets, then
    /// reused by Lv_Changer.
    /// </summary>
    private GameObject btn_upgrade;
    private GameObject btn_lvup;
    private GameObject btn_reforge;
    private Text txt_grade;
    private Text txt_name;
    private Text txt_info;

    private void Awake()
    {
        this.gm = GameManager.instance;
    }

    public void On_Select()
    {
        // The equip and inventory branches mirror each other, but inventory has no locked case, so
        // a locked inventory slot only hides the panels.
        switch (this.st)
        {
            case (slot_type.equip):
                this.rm.obj_info.SetActive(false);
                this.rm.obj_open.SetActive(false);
                this.rm.obj_shop.SetActive(false);
                this.rm.obj_get_ms.SetActive(false);
                this.rm.current_relic = this.num;
                this.rm.now_relic = this;
                // Moves the selection marker onto this slot.
                this.rm.obj_check.transform.localPosition = base.transform.localPosition;
                switch (this.rs)
                {
                    case (relic_state.empty):
                        this.rm.obj_shop.SetActive(true);
                        this.rm.txt_rp_box_ea.text = string.Format("{0}", this.rm.rp_box_cost);
                        this.rm.txt_ruby_box_0_ea.text = string.Format("{0}", this.rm.ruby_box_0_cost);
                        this.rm.txt_ruby_box_1_ea.text = string.Format("{0}", this.rm.ruby_box_1_cost);
                        gm.Play_SoundEff("bag_close");
                        return;
                    case (relic_state.have):
                        this.rm.obj_info.SetActive(true);
                        this.Grade_Changer();
                        this.Type_Changer();
                        this.Lv_Changer();
                        // The default sprite path uses grade and type; above level 200 the next
                        // lines replace it with the ulti sprite.
                        this.rm.img_icon.sprite = Resources.Load<Sprite>("Relic/stone_" + this.grade + "_" + this.type);
                        if (this.lv > 200)
                        {
                            this.rm.img_icon.sprite = Resources.Load<Sprite>("Relic/ulti_stone_" + this.type);
                        }
                        // Reforge and upgrade costs are refreshed only up to epic; for ultimate,
                        // those labels keep their previous text.
                        if (this.rg <= relic_grade.epic)
                        {
                            // N0 adds group separators, so for example 12345 shows as 12,345.
                            this.rm.txt_reforge_cost.text = string.Format("{0:N0}", this.rm.data_reforge_cost[this.grade]);
                            this.rm.txt_Upgrade_cost.text = string.Format("{0:N0}", this.rm.data_upgrade_cost[this.grade]);
                        }
                        // The sell reward is shown for every owned grade, with a leading plus.
                        this.rm.txt_sell_reward.text = string.Format("+{0:N0}", this.rm.data_relic_sell_reward[this.grade]);
                        // Only the equip branch refreshes the lock display.
                        this.rm.Refresh_Lock();
                        gm.Play_SoundEff("bag_close");
                        return;
                    case (relic_state.locked):
                        this.rm.obj_open.SetActive(true);
                        // The opening cost is looked up by slot index, not by grade.
                        this.rm.txt_slot_cost.text = string.Format("{0}", this.rm.data_slot_open_cost[this.num]);
                        gm.Play_SoundEff("locker");
                        return;
                    default:
                        return;
                }

            case (slot_type.inventory):
                this.gm.ri.current_relic = this.num;
                this.gm.ri.win_unlock.SetActive(false);
                this.gm.ri.win_info.SetActive(false);
                this.gm.ri.win_shop.SetActive(false);
                this.gm.ri.now_relic = this;
                this.gm.ri.obj_check.transform.localPosition = base.transform.localPosition;
                switch (this.rs)
                {
                    case (relic_state.empty):
                        this.gm.ri.win_shop.SetActive(true);
                        // Box prices come from rm even in the inventory branch.
                        this.gm.ri.txt_box_cost[0].text = string.Format("{0}", this.rm.rp_box_cost);
                        this.gm.ri.txt_box_cost[1].text = string.Format("{0}", this.rm.ruby_box_0_cost);
                        this.gm.ri.txt_box_cost[2].text = string.Format("{0}", this.rm.ruby_box_1_cost);
                        gm.Play_SoundEff("bag_close");
                        return;
                    case (relic_state.have):
                        this.gm.ri.win_info.SetActive(true);
                        this.Grade_Changer();
                        this.Type_Changer();
                        this.Lv_Changer();
                        // This branch picks one sprite with if/else, so only one sprite is loaded.
                        if (this.lv > 200)
                        {
                            this.gm.ri.img_icon.sprite = Resources.Load<Sprite>("Relic/ulti_stone_" + this.type);
                        }
                        else
                        {
                            this.gm.ri.img_icon.sprite = Resources.Load<Sprite>("Relic/stone_" + this.grade + "_" + this.type);
                        }
                        if (this.rg <= relic_grade.epic)
                        {
                            this.gm.ri.txt_reforge_cost.text = string.Format("{0:N0}", this.rm.data_reforge_cost[this.grade]);
                            this.gm.ri.txt_Upgrade_cost.text = string.Format("{0:N0}", this.rm.data_upgrade_cost[this.grade]);
                        }
                        this.gm.ri.txt_sell_reward.text = string.Format("+{0:N0}", this.rm.data_relic_sell_reward[this.grade]);
                        gm.Play_SoundEff("bag_close");
                        return;
                    default:
                        return;
                }
        }
    }

    public void Refresh()
    {
        // The shine is hidden first so that only grade 7 shows it.
        this.ani_shine.SetActive(false);
        switch (this.grade)
        {
            // Locked and empty only set rs; rg keeps whatever it held before.
            case -1:
                this.rs = relic_state.locked;
                break;

            case 0:
                this.rs = relic_state.empty;
                break;

            case 1:
                this.rg = relic_grade.normal;
                break;

            case 2:
                this.rg = relic_grade.magic;
                break;

            case 3:
                this.rg = relic_grade.rare;
                break;

            case 4:
                this.rg = relic_grade.unique;
                break;

            case 5:
                this.rg = relic_grade.legend;
                break;

            case 6:
                this.rg = relic_grade.epic;
                break;

            case 7:
                this.rg = relic_grade.ultimate;
                this.ani_shine.SetActive(true);
                // Levels above 200 get the second shine controller.
                if (this.lv > 200)
                {
                    this.ani_shine.GetComponent<Animator>().runtimeAnimatorController = this.rm.animShine_1;
                }
                else
                {
                    this.ani_shine.GetComponent<Animator>().runtimeAnimatorController = this.rm.animShine_0;
                }
                break;
        }
        // Every positive grade marks the slot as owned, overriding any earlier state.
        if (this.grade > 0)
        {
            this.rs = relic_state.have;
        }
    }

    private void Grade_Changer()
    {
        // Binds the shared fields to this slot type's panel; the equip branch also sets the
        // default button layout that the grade cases then adjust.
        switch (this.st)
        {
            case (slot_type.equip):
                this.txt_grade = this.rm.txt_grade;
                this.btn_upgrade = this.rm.obj_upgrade;
                this.btn_reforge = this.gm.rm.btn_reforge;
                this.btn_lvup = this.rm.btn_lvup;
                this.btn_upgrade.SetActive(true);
                this.btn_lvup.SetActive(false);
                this.btn_reforge.SetActive(true);
                this.gm.rm.btn_reforge_ultimate.SetActive(false);
                break;

            case (slot_type.inventory):
                this.btn_upgrade = this.gm.ri.btn_upgrade;
                this.txt_grade = this.gm.ri.txt_grade;
                this.btn_lvup = this.gm.ri.btn_lvup;
                this.btn_reforge = this.gm.ri.btn_reforge;
                break;
        }
        switch (this.rg)
        {
            case (relic_grade.normal):
                this.txt_grade.color = Color.gray;
                break;

            case (relic_grade.magic):
                this.txt_grade.color = Color.blue;
                break;

            case (relic_grade.rare):
                this.txt_grade.color = Color.yellow;
                break;

            case (relic_grade.unique):
                this.txt_grade.color = Color.green;
                break;

            case (relic_grade.legend):
                this.txt_grade.color = Color.red;
                break;

            // Epic swaps upgrade for level-up, but only on the equip panel.
            case (relic_grade.epic):
                this.txt_grade.color = Color.black;
                if (this.st == slot_type.equip)
                {
                    this.btn_upgrade.SetActive(false);
                    this.btn_lvup.SetActive(true);
                }
                break;

            // Ultimate hides upgrade and reforge on either panel; the ultimate reforge and
            // level-up buttons are shown only on equip.
            case (relic_grade.ultimate):
                this.txt_grade.color = new Color(1f, 0.5f, 0f);
                this.btn_upgrade.SetActive(false);
                this.btn_reforge.SetActive(false);
                if (this.st == slot_type.equip)
                {
                    this.gm.rm.btn_reforge_ultimate.SetActive(true);
                    this.btn_lvup.SetActive(true);
                }
                break;
        }
        // These lines run after the grade switch for every slot, so the inventory panel's three
        // buttons end up hidden whatever the grade.
        this.gm.ri.btn_upgrade.SetActive(false);
        this.gm.ri.btn_lvup.SetActive(false);
        this.gm.ri.btn_reforge.SetActive(false);
        // The grade name is looked up with the enum value minus one as the index and cached in
        // str_grade.
        this.gm.Language_Changer(this.gm.ep.ld_magicate_grade, ((int) this.rg) - 1, ref this.str_grade);
        this.txt_grade.text = this.str_grade;
    }

    private void Type_Changer()
    {
        switch (this.st)
        {
            case (slot_type.equip):
                this.txt_name = this.rm.txt_name;
                this.txt_info = this.rm.txt_info;
                break;

            case (slot_type.inventory):
                this.txt_name = this.gm.ri.txt_name;
                this.txt_info = this.gm.ri.txt_info;
                break;
        }
        // Puts the localized description into str_info, indexed by relic type minus one.
        this.gm.Language_Changer(this.gm.ep.ld_magicate_info, ((int) this.rt) - 1, ref this.str_info);
        // Up to epic, values come from rm tables indexed by grade; ultimate uses
        // data_ultimate_jewel indexed by lv instead.
        if (this.rg <= relic_grade.epic)
        {
            switch (this.rt)
            {
                case (relic_type.atk_mult):
                    this.txt_info.text = string.Format(this.str_info + " +{0:N0}%", this.gm.rm.data_atk_mult[this.grade]);
                    break;

                case (relic_type.atk_bonus):
                    // One value fills both lines: {0} appears twice, once after the crit damage
                    // label and once after the soul attack label.
                    this.txt_info.text = string.Format("{1} +{0:N0}%\n{2} +{0:N0}%", this.gm.rm.data_atk_bonus[this.grade], this.gm.lm.crit_dmg, this.gm.lm.soulatk_dmg);
                    break;

                case (relic_type.crit_chance):
                    this.txt_info.text = this.str_info + " +" + this.gm.rm.data_crit_chance[this.grade] + "%";
                    break;

                case (relic_type.soul_mult):
                    this.txt_info.text = string.Format("{0} +{1}%", this.gm.lm.stat_drop_soul, this.gm.rm.data_soul_mult[this.grade]);
                    break;

                case (relic_type.soul_atk_charge):
                    this.txt_info.text = string.Format("{0} +{1}%", this.gm.lm.soulatk_dmg, this.gm.rm.data_soul_atk_charge[this.grade]);
                    break;

                case (relic_type.crit_mult):
                    this.txt_info.text = string.Format("{0} +{1}%", this.gm.lm.crit_dmg, this.gm.rm.data_crit_mult[this.grade]);
                    break;
            }
        }
        if (this.rg == relic_grade.ultimate)
        {
            switch (this.rt)
            {
                case (relic_type.atk_mult):
                    // Large values are shortened by ConverToAbridgedStr before formatting.
                    this.txt_info.text = string.Format(this.str_info + " +{0}%", this.gm.bigIntStringfier.ConverToAbridgedStr(this.gm.ep.data_ultimate_jewel[this.lv].jewel_power));
                    break;

                case (relic_type.atk_bonus):
                    this.txt_info.text = string.Format("{1} +{0}%\n{2} +{0}%", this.gm.bigIntStringfier.ConverToAbridgedStr(new BigInteger(this.gm.ep.data_ultimate_jewel[this.lv].jewel_hard)), this.gm.lm.crit_dmg, this.gm.lm.soulatk_dmg);
                    break;

                case (relic_type.crit_chance):
                    // Crit chance is shown with one decimal place.
                    this.txt_info.text = string.Format(this.str_info + " +{0:N1}%", this.gm.ep.data_ultimate_jewel[this.lv].jewel_sharp);
                    break;

                case (relic_type.soul_mult):
                    this.txt_info.text = string.Format(this.str_info + " +{0}%", this.gm.bigIntStringfier.ConverToAbridgedStr(this.gm.ep.data_ultimate_jewel[this.lv].jewel_soul));
                    break;

                case (relic_type.soul_atk_charge):
                    this.txt_info.text = string.Format(this.gm.lm.soulatk_dmg + " +{0}%", this.gm.bigIntStringfier.ConverToAbridgedStr(this.gm.ep.data_ultimate_jewel[this.lv].jewel_hunger));
                    break;

                case (relic_type.crit_mult):
                    this.txt_info.text = string.Format(this.gm.lm.crit_dmg + " +{0}%", this.gm.bigIntStringfier.ConverToAbridgedStr(this.gm.ep.data_ultimate_jewel[this.lv].jewel_crit));
                    break;
            }
        }
        // The name is set last, which resets txt_name so that Lv_Changer can prefix it afresh.
        this.gm.Language_Changer(this.gm.ep.ld_magicate_name, ((int) this.rt) - 1, ref this.relic_name);
        this.txt_name.text = this.relic_name;
    }

    private void Lv_Changer()
    {
        // Only ultimate relics show a level; for example, lv 150 on a name X gives "+150 X". This
        // relies on Type_Changer having just reset the name, otherwise the prefix would stack on
        // each selection.
        if (this.rg == relic_grade.ultimate)
        {
            this.txt_name.text = string.Format("+{0} " + this.txt_name.text, this.lv);
            // At max_lv, the upgrade, level-up and reforge buttons are hidden and the ultimate
            // reforge button on gm.rm is shown, whichever panel is open.
            if (this.lv >= this.max_lv)
            {
                this.btn_upgrade.SetActive(false);
                this.btn_lvup.SetActive(false);
                this.btn_reforge.SetActive(false);
                this.gm.rm.btn_reforge_ultimate.SetActive(true);
            }
        }
    }
}
