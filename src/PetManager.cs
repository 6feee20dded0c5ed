/*
 * Owns the pet roster, the three element currencies and the equipped pet index, all kept in
 * PlayerPrefs, and drives the pet menu. Awake runs in a fixed order: Setting loads saved keys and
 * per-pet data, and Refresh zeroes the pet stat totals, refreshes each pet and has GameManager
 * recompute derived values. Refresh_Equip_Image then sets the on-field pet visual, and
 * Set_Current_Pet selects a pet and starts PetAttack. Buying or upgrading goes from Ask_LvUp to a
 * buy message to the LvUp callback, while Equip toggles the selected pet on or off. Index 0 stands
 * for no pet equipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetManager : MonoBehaviour
{
    public PetAttack pa;

    // VALUE
    public float stat_skill_soulstrike_dmg;
    public float stat_swordsmanship_dmg;
    public float stat_speed_potion_time;
    public float stat_boss_time;
    public float stat_skill_timestop_runtime;
    public float stat_mob_hp_decrease;
    public float stat_mob_skip;
    public float stat_dash_atk;
    public float stat_skill_slashcut_dmg;
    public float stat_rebirth_swordsmanship_lv;
    public float stat_drop_soul_x10_chance;
    public float stat_soulatk_gauge_charge;
    public float stat_bigsword_dmg;
    public float stat_rebirth_stage;
    public float stat_pet_atk;
    public float stat_pet_strike_power;
    public float stat_crit_chance;
    public float stat_pet_strike_speed;
    public int stat_pet_rp_mult;
    public float stat_pet_stage_jump_chance;

    public int[] data_normal_cost;
    public int[] data_rare_cost;
    
    public string lv_savename_origin;
    public string currnt_pet_savename;
    public string fire_element_savename;
    /// <summary>
    /// Backing fields for the element currency properties. Write through the properties so the
    /// value is clamped, saved and displayed.
    /// </summary>
    int _fire_element;
    public string water_element_savename;
    int _water_element;
    public string earth_element_savename;
    int _earth_element;

    GameManager gm;
    
    public Pet select_pet;
    public Pet[] pet;
    public Button[] btn_pet;
    /// <summary>
    /// Index of the equipped pet. 0 means none, and both PetAttack.Start_Attack and
    /// Refresh_Equip_Image treat it as no pet.
    /// </summary>
    public int currnt_pet_num;

    public int select_pet_num { get; set; }

    public Animator ani_pet;
    public SpriteRenderer img_pet;

    public Image img_select_pet;

    public Text txt_name;
    public Text txt_info;
    public Text txt_equip;
    public Text txt_fire_element;
    public Text txt_water_element;
    public Text txt_earth_element;
    public Text txt_upgrade;
    public Text txt_dun_fire_element;
    public Text txt_dun_water_element;
    public Text txt_dun_earth_element;

    public GameObject btn_equip;

    public ParticleSystem eff_pet;

    public Image[] img_star;

    private void Awake()
    {
        Setting();
        Refresh();
        Refresh_Equip_Image();
        Set_Current_Pet();
    }

    private void Setting()
    {
        gm = GameManager.instance;
        lv_savename_origin = "pet_lv_";
        currnt_pet_savename = "current_pet";
        fire_element_savename = "fire_element";
        water_element_savename = "water_element";
        earth_element_savename = "earth_element";

        #region ELEMENT HAS KEY CHECK
        // A missing key is created with 0 so that the GetInt below reads a defined value on first
        // run.
        if (!PlayerPrefs.HasKey(fire_element_savename))
        {
            PlayerPrefs.SetInt(fire_element_savename, 0);
            txt_fire_element.text = string.Format("{0:N0}", fire_element);
            txt_dun_fire_element.text = string.Format("{0:N0}", fire_element);
        }
        fire_element = PlayerPrefs.GetInt(fire_element_savename);

        if (!PlayerPrefs.HasKey(water_element_savename))
        {
            PlayerPrefs.SetInt(water_element_savename, 0);
            txt_water_element.text = string.Format("{0:N0}", water_element);
            txt_dun_water_element.text = string.Format("{0:N0}", water_element);
        }
        water_element = PlayerPrefs.GetInt(water_element_savename);

        if (!PlayerPrefs.HasKey(earth_element_savename))
        {
            PlayerPrefs.SetInt(earth_element_savename, 0);
            txt_earth_element.text = string.Format("{0:N0}", earth_element);
            txt_dun_earth_element.text = string.Format("{0:N0}", earth_element);
        }
        earth_element = PlayerPrefs.GetInt(earth_element_savename);
        #endregion

        for (int i = 0; i < pet.Length; i++)
        {
            pet[i].num = i;
            // The per-pet save key is built from the index, so pet 3 uses "pet_lv_3". btn_pet and
            // gm.ep.data_pet are indexed with the same i, so both must be at least as long as pet.
            pet[i].lv_savename = lv_savename_origin + i;
            btn_pet[i].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Pet/pet_" + i);
            pet[i].pst = gm.ep.data_pet[i].pet_stat_type;
            gm.Language_Changer(gm.ep.ld_pet_name, i, ref pet[i].pet_name);
            // The stat type's enum value selects the localized stat label.
            gm.Language_Changer(gm.ep.ld_pet_stat, (int)pet[i].pst, ref pet[i].str_stat);
            pet[i].Setting_Stat_Tail();

            #region 여기
            // Pets with no saved level start at level 0, which the menu treats as not owned.
            if (!PlayerPrefs.HasKey(pet[i].lv_savename))
            {
                PlayerPrefs.SetInt(pet[i].lv_savename, 0);
            }
            pet[i].lv = PlayerPrefs.GetInt(pet[i].lv_savename);
            #endregion
        }

        if (!PlayerPrefs.HasKey(currnt_pet_savename))
        {
            PlayerPrefs.SetInt(currnt_pet_savename, 0);    
        }
        currnt_pet_num = PlayerPrefs.GetInt(currnt_pet_savename);
    }

    public void Set_Current_Pet()
    {
        // With no pet equipped, pet 1 is shown in the menu but no attack starts.
        if (currnt_pet_num != 0)
        {
            select_pet_num = currnt_pet_num;
            Select();
            pa.Start_Attack();
        }
        else
        {
            select_pet_num = 1;
            Select();
        }
    }

    /// <summary>
    /// Redraws the panel for select_pet: icon, name with level, damage and stat text, stars, and
    /// the buy, upgrade and summon labels.
    /// </summary>
    public void Refresh_Ui()
    {
        img_select_pet.sprite = Resources.Load < Sprite>("Pet/pet_" + select_pet.num);
        txt_name.text = "Lv" + select_pet.lv + " " + select_pet.pet_name;
        txt_info.text = gm.lm.elemental_dmg + " " + string.Format($"+{select_pet.pet_atk}%")
            + "\n" + select_pet.str_stat + string.Format($"{select_pet.stat}") + select_pet.str_tail;

        // 별 보여주기
        for (int i = 0; i < img_star.Length; i++)
        {
            // All stars go dark first, then the first lv stars are lit, so level 3 lights stars 0
            // to 2. img_star needs at least as many entries as the top level, 5.
            img_star[i].color = new Color(0f, 0f, 0f, 1f);
        }
        for (int i = 0; i < select_pet.lv; i++)
        {
            img_star[i].color = new Color(1f, 1f, 1f, 1f);
        }
       

        // Level 0 means the pet is not yet bought, so the equip button is hidden and the upgrade
        // button reads as buy.
        if (select_pet.lv > 0)
        {
            txt_upgrade.text = gm.lm.upgrade;
            btn_equip.SetActive(true);
            if (select_pet_num == currnt_pet_num)
            {
                txt_equip.text = gm.lm.unsummon;
            }
            else
            {
                txt_equip.text = gm.lm.summon;
            }
        }
        else
        {
            btn_equip.SetActive(false);
            txt_upgrade.text = gm.lm.buy;
        }
    }

    void Refresh()
    {
        // Totals are zeroed before the pets refresh, so only values set during this pass remain
        // when Count reads them.
        Reset_Pet_Stat();

        for (int i = 0; i < pet.Length; i++)
        {
            pet[i].Refresh();

            // 버튼 색렬 펫 레벨기준
            if (pet[i].lv > 0)
            {
                btn_pet[i].transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                btn_pet[i].transform.GetChild(0).GetComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
            }
        }

        // 공격력 크리티컬 등등 스텟 다시 계산
        Count();

        // UI Refresh();
        Refresh_Ui();
    }

    // 공격력 크리티컬 등등 스텟 다시 계산
    void Count()
    {
        // Attack power is always recomputed; the other values only when their stat is above zero.
        gm.Count_Attack_Power();

        if (stat_soulatk_gauge_charge > 0)
        {
            gm.Count_SoulAttack_Charge();
        }

        if (stat_crit_chance > 0)
        {
            gm.Count_Critical_Chance();
        }

        if (stat_mob_skip > 0)
        {
            gm.Count_Monster_Skip_Chance();
        }

        if (stat_drop_soul_x10_chance > 0)
        {
            gm.Count_Drop_Soul_Crit_Chance();
        }

        if (stat_pet_stage_jump_chance > 0)
        {
            gm.Count_Stage_Jump_Chance();
        }
    }

    public void Ask_LvUp()
    {
        // Level 5 is the cap, and at 5 no message opens.
        if (select_pet.lv < 5)
        {
            buy_message_type bmt;
            // Level 0 gets a buy message and higher levels an upgrade message; both confirm
            // through LvUp.
            if (select_pet.lv == 0)
            {
                bmt = buy_message_type.buy;
            }
            else
            {
                bmt = buy_message_type.upgrade;
            }

            // The currency key given to the message matches the pet's element, the same currency
            // that LvUp later spends.
            switch(select_pet.pe)
            {
                case pet_element.fire:
                    gm.mm.Open_Buy_Message(bmt, null, select_pet.pet_name, "fire_element", select_pet.cost, LvUp);
                    break;

                case pet_element.water:
                    gm.mm.Open_Buy_Message(bmt, null, select_pet.pet_name, "water_element", select_pet.cost, LvUp);
                    break;

                case pet_element.earth:
                    gm.mm.Open_Buy_Message(bmt, null, select_pet.pet_name, "earth_element", select_pet.cost, LvUp);
                    break;
            }

            gm.mm.img_buymsg_icon.sprite = Resources.Load<Sprite>("Pet/pet_" + select_pet.num);
        }
    }

    public void LvUp()
    {
        if(select_pet.lv < 5)
        {
            switch (select_pet.pe)
            {
                case pet_element.fire:
                    // Cost is checked before subtracting, so the property's clamp at 0 never
                    // limits the spend. If the player is short, nothing changes and the message
                    // stays open.
                    if (fire_element >= select_pet.cost)
                    {
                        fire_element -= select_pet.cost;
                        select_pet.lv += 1;
                        // The new level is saved at once. Refresh then rebuilds stats and UI with
                        // it before the cloud save runs.
                        PlayerPrefs.SetInt(select_pet.lv_savename, select_pet.lv);
                        Refresh();
                        gm.Close_Buy_Message();
                        gm.Play_SoundEff("lvup");
                        gm.cloud.SaveData();
                        gm.mm.Active_Light_Pop(img_select_pet.transform.position, 1.5f);
                    }
                    break;

                case pet_element.water:
                    if (water_element >= select_pet.cost)
                    {
                        water_element -= select_pet.cost;
                        select_pet.lv += 1;
                        PlayerPrefs.SetInt(select_pet.lv_savename, select_pet.lv);
                        Refresh();
                        gm.Close_Buy_Message();
                        gm.Play_SoundEff("lvup");
                        gm.cloud.SaveData();
                        gm.mm.Active_Light_Pop(img_select_pet.transform.position, 1.5f);
                    }
                    break;

                case pet_element.earth:
                    if (earth_element >= select_pet.cost)
                    {
                        earth_element -= select_pet.cost;
                        select_pet.lv += 1;
                        PlayerPrefs.SetInt(select_pet.lv_savename, select_pet.lv);
                        Refresh();
                        gm.Close_Buy_Message();
                        gm.Play_SoundEff("lvup");
                        gm.cloud.SaveData();
                        gm.mm.Active_Light_Pop(img_select_pet.transform.position, 1.5f);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Element currencies clamp to 0–99999 on every write, so 99990 + 20 stores 99999 and a
    /// negative result stores 0. Each write then saves to PlayerPrefs and updates both the menu
    /// label and the dungeon label.
    /// </summary>
    public int fire_element
    {
        get
        {
            return _fire_element;
        }
        set
        {
            _fire_element = Mathf.Clamp(value, 0, 99999);
            PlayerPrefs.SetInt(fire_element_savename, fire_element);
            txt_fire_element.text = string.Format("{0:N0}", fire_element);
            txt_dun_fire_element.text = string.Format("{0:N0}", fire_element);
        }
    }

    public int water_element
    {
        get
        {
            return _water_element;
        }
        set
        {
            _water_element = Mathf.Clamp(value, 0, 99999);
            PlayerPrefs.SetInt(water_element_savename, water_element);
            txt_water_element.text = string.Format("{0:N0}", water_element);
            txt_dun_water_element.text = string.Format("{0:N0}", water_element);
        }
    }

    public int earth_element
    {
        get
        {
            return _earth_element;
        }
        set
        {
            _earth_element = Mathf.Clamp(value, 0, 99999);
            PlayerPrefs.SetInt(earth_element_savename, earth_element);
            txt_earth_element.text = string.Format("{0:N0}", earth_element);
            txt_dun_earth_element.text = string.Format("{0:N0}", earth_element);
        }
    }

    public void Select()
    {
        // Passes the call to the pet at select_pet_num, which must be a valid index into pet.
        pet[select_pet_num].Select();
    }

    public void Equip()
    {
        // Picking a pet other than the equipped one equips it. Picking the equipped one unequips
        // it and sets the index to 0.
        if (currnt_pet_num != select_pet_num)
        {
            currnt_pet_num = select_pet.num;
            // Saved before Refresh_Equip_Image, because that method reads the equipped index back
            // from PlayerPrefs.
            PlayerPrefs.SetInt(currnt_pet_savename, currnt_pet_num);

            Refresh_Equip_Image();
            Refresh_Ui();
            // Start_Attack stops any running timer first, so switching pets restarts the cooldown
            // for the new pet.
            pa.Start_Attack();
        }
        else
        {
            currnt_pet_num = 0;
            PlayerPrefs.SetInt(currnt_pet_savename, currnt_pet_num);

            Refresh_Equip_Image();
            Refresh_Ui();

            if (pa.Currnt_Cor_Cooltimer != null)
                pa.Stop_Attack();

            // Empties the cooldown fill, since a stopped timer leaves its last value on the image.
            pa.img_cooltime.fillAmount = 0;
        }
    }

    public void Refresh_Equip_Image()
    {
        // Animated pets have an animator controller at "Pet/pet_N". If none loads, the controller
        // is cleared and the static sprite at the same path is used.
        if(Resources.Load<RuntimeAnimatorController>("Pet/pet_"+PlayerPrefs.GetInt(currnt_pet_savename)) != null)
        {
            ani_pet.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Pet/pet_" + PlayerPrefs.GetInt(currnt_pet_savename));
        }
        else
        {
            ani_pet.runtimeAnimatorController = null;
            img_pet.sprite = Resources.Load<Sprite>("Pet/pet_" + PlayerPrefs.GetInt(currnt_pet_savename));
        }

        if (currnt_pet_num != 0)
        {
            eff_pet.gameObject.SetActive(true);

            switch(pet[currnt_pet_num].pe)
            {
                default:
                    break;

                case pet_element.fire:
                    // The particle colours are orange, cyan and brown for fire, water and earth,
                    // the same colours Pet_Dungeon gives its gauge.
                    eff_pet.startColor = new Color(1f, 0.6f, 0f);
                    break;

                case pet_element.water:
                    eff_pet.startColor = new Color(0f, 0.7f, 0.8f);
                    break;

                case pet_element.earth:
                    eff_pet.startColor = new Color(0.6f, 0.5f, 0.4f);
                    break;
            }
            
            // Sprites 16 px tall or less are drawn at 8× and larger ones at 4×, so a 16 px sprite
            // and a 32 px sprite come out the same size.
            if(Resources.Load<Sprite>("Pet/pet_" + PlayerPrefs.GetInt(currnt_pet_savename)).rect.height <= 16)
            {
                img_pet.transform.localScale = new Vector3(8f, 8f, 1f);
            }
            else
            {
                img_pet.transform.localScale = new Vector3(4f, 4f, 1f);
            }
        }
        else
        {
            eff_pet.gameObject.SetActive(false);
        }
    }

    public void Reset_Pet_Stat()
    {
        // This includes stat_pet_strike_speed, which PetAttack reads for the cooldown. A reset
        // with no pet refresh after it would put the cooldown back to the full 2 s.
        stat_skill_soulstrike_dmg = 0;
        stat_swordsmanship_dmg = 0;
        stat_speed_potion_time = 0;
        stat_boss_time = 0;
        stat_skill_timestop_runtime = 0;
        stat_mob_hp_decrease = 0;
        stat_mob_skip = 0;
        stat_dash_atk = 0;
        stat_skill_slashcut_dmg = 0;
        stat_rebirth_swordsmanship_lv = 0;
        stat_drop_soul_x10_chance = 0;
        stat_soulatk_gauge_charge = 0;
        stat_bigsword_dmg = 0;
        stat_rebirth_stage = 0;
        stat_pet_atk = 0;
        stat_pet_strike_power = 0;
        stat_crit_chance = 0;
        stat_pet_strike_speed = 0;
        stat_pet_rp_mult = 0;
        stat_pet_stage_jump_chance = 0;
    }
}
