/*
 * Runs the perk system: it loads perk tables from the "perk_data" CSV and saved levels from
 * storage, then drives the perk window, equipping, level-ups, resets and experience gain. Setting
 * builds every PerkManager in perk_mgr and its perks, fills their table values through
 * Count_Amount, and equips the saved manager. After that, the button handlers change
 * select_perk_mgr and select_perk, save the new levels, recount amounts and redraw the UI.
 * current_perk_mgr is the one equipped manager whose perks count in IsPerkActive, and
 * global_perk_mgr is checked whatever is equipped. Setting is run again after resets to reload all
 * state from the saved values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class PerkSuperManager : MonoBehaviour
{
    [Header("Checkers")]
    public bool is_system_activate;
    // 기본값 Perk_Manager.None
    public PerkManager global_perk_mgr, // Global - 전역 퍼크
        current_perk_mgr, // 현재 적용중인 퍼크 (하나만 적용 중일 수 있음.)
        select_perk_mgr; // 선택된 퍼크
    /// <summary>
    /// The perk shown in the detail panel; View_Select_Perk, the unlock paths and level-ups all act
    /// on it.
    /// </summary>
    public Perk select_perk; // 선태된 퍼크
    /// <summary>
    /// The manager replaced by the latest Equip_Perk, kept so Off_Perk can be called on it after
    /// the swap.
    /// </summary>
    public PerkManager last_perk_mgr; // 최근 적용 퍼크
    /// <summary>
    /// Indexed by EPerkType: Setting gives entry i the type (EPerkType)i, so the inspector order
    /// must match the enum for GetAmount and the saved equip index.
    /// </summary>
    public PerkManager[] perk_mgr;
    #region GetComponent
    [Header("Perk_Component")]
    public Perk_Rage perk_rage;
    public Perk_Execute perk_execute;
    public Perk_SoulCrit perk_soulcrit;
    public Perk_Shadow perk_shadow;
    public Perk_DuelBlade perk_DuelBlade;
    #endregion
    #region ObjCaching
    [Header("Windows")]
    public GameObject win_perk_system;
    public GameObject win_perk_locker,
        win_perk;
    [Header("In_Window")]
    public GameObject tab_info;
    public GameObject tab_locked;
    public Image img_info_background;
    [Header("AttachedObject")]
    public Text txt_current_lv;
    public Text txt_current_info;
    public Image img_current_icon;
    public Text txt_current_point;
    public Image img_current_exp;
    public Text txt_current_total_lv,
        txt_current_exp;

    [Header("MgrAttachedObjcet")]
    public Text txt_current_perk_mgr_lv;
    public Text txt_global_perk_mgr_lv;
    public Image img_current_perk_mgr_exp_gauge,
        img_global_perk_mgr_exp_gauge;
    public Button btn_lvup,
        btn_equip;
    public Image img_equiped_icon;
    public GameObject[] btn_perk;
    public Text[] txt_lv;
    public Image[] img_icon;
    #endregion
    #region DATA
    [Header("Data")]
    public int[] data_mob_exp;
    public int[] data_perk_exp_require,
        data_global_perk_exp_require;
    /// <summary>
    /// Unlock level for the whole system, and the ruby prices of a reset and of an equip.
    /// </summary>
    public const int PERK_UNLOCK_LV = 100,
        PERK_RESET_COST = 250,
        PERK_EQUIP_COST = 100;
    /// <summary>
    /// One dictionary per CSV row; the same rows feed the exp tables and every perk's amount
    /// column.
    /// </summary>
    List<Dictionary<string, object>> csv_data;
    #endregion
    #region --Private--
    /// <summary>
    /// Reads the singleton on each access, so it cannot be used before GameManager.instance exists.
    /// </summary>
    private GameManager gm { get { return GameManager.instance; } }
    #endregion

    /// <summary>
    /// Set by Set_Perk_Icon_Position to the step in radians between outer icons; radius is the
    /// distance of those icons from the centre icon.
    /// </summary>
    public float angle, // 360도
                radius; 
    /// <summary>
    /// Experience from the latest Add_exp call, added to both the global and the equipped manager.
    /// </summary>
    public int current_mob_exp;

    // reset logic v2
    // true => root perk 를 제외한 리셋
    // false => root perk를 포함한 리셋
    public bool new_reset_logic;

    #region SavePoint
        /// <summary>
        /// Save key that holds the equipped manager's perk_mgr index.
        /// </summary>
        public readonly string CURRENT_PERK_MGR_SAVENAME = "current_perk_manager";
    #endregion

    private void Awake()
    {
        Setting();
    }

    /// <summary>
    /// Rebuilds all perk state from the CSV and saved values; it is safe to call again, and the
    /// resets depend on that to reload the levels they have just written.
    /// </summary>
    public void Setting()
    {
        csv_data = CSVReader.Read("perk_data"); // csv 읽는 함수 호출

        // 배열 초기화 ( 데이터 길이를 배열 길이로 초기화 )
        data_mob_exp = new int[101];
        // Indexes run from level 0 to 19 here and 0 to 29 below, to match the lv_max values set
        // later in this method.
        data_perk_exp_require = new int[20];
        data_global_perk_exp_require = new int[30];

        for (var i = 0; i < data_mob_exp.Length; i++)
            data_mob_exp[i] = (int)csv_data[i]["perk_exp_gain"];

        for (var i = 0; i < data_perk_exp_require.Length; i++)
            data_perk_exp_require[i] = (int)csv_data[i]["perk_exp_req"]; // Perk 최대 경험치 초기화 ( 0lv ~ 20lv )

        for (var i = 0; i < data_global_perk_exp_require.Length; i++)
            data_global_perk_exp_require[i] = (int)csv_data[i]["perk_exp_req_global"]; // Global Perk 최대 경험치 초기화 ( 0lv ~ 30lv )

        // initalize foreach mgr 
        for (var i = 0; i < perk_mgr.Length; i++)
        {
            // The type comes from the array position, which ties each manager to its save keys
            // perk_mgr_i_lv and perk_mgr_i_exp.
            perk_mgr[i].type = (EPerkType)i;
            perk_mgr[i].perkSuperMgr = this;

            #region Set Lv_max, Lv 
            // set limit for lv_max
            perk_mgr[i].lv_max = 20;

            // set lv save name
            perk_mgr[i].lv_savename = string.Format("perk_mgr_{0}_lv", i);
            perk_mgr[i].exp_savename = string.Format("perk_mgr_{0}_exp", i);

            // load lv for file
            perk_mgr[i].lv = gm.Load_Int_v3(perk_mgr[i].lv_savename, 0);

            // Runs after the level is loaded and before the saved exp is read back.
            perk_mgr[i].Refresh_List_Exp();

            perk_mgr[i].exp = gm.Load_Int_v3(perk_mgr[i].exp_savename, 0);

            #region Refresh List-info
            // Global has no list info row, so only class managers refresh it.
            if (perk_mgr[i].type != EPerkType.Global)
                perk_mgr[i].Refresh_List_Info();
            #endregion
            #endregion

            for (var j = 0; j < perk_mgr[i].perk.Length; j++)
            {
                // perk_num is the perk's position in its manager; Count_Amount and the icon arrays
                // index by it.
                perk_mgr[i].perk[j].perk_num = j;

                #region Set Perk_name, info, data_amount, lv_max, lv, lv_savename
                // set lv_max for Perk
                perk_mgr[i].perk[j].lv_max = 5;

                // set lv_savename
                perk_mgr[i].perk[j].lv_savename = string.Format("perk_{0}_{1}_lv", i, j);

                // language perk name and info
                gm.Language_Changer(gm.ep.ld_perk_name[i], j, ref perk_mgr[i].perk[j].perk_name);
                // Names and descriptions come from the language tables, row i for the manager and
                // entry j for the perk.
                gm.Language_Changer(gm.ep.ld_perk_info[i], j, ref perk_mgr[i].perk[j].perk_info);

                // set data array
                perk_mgr[i].perk[j].data_amount = new string[6];

                // Six values, one for each level 0 to 5, taken from column perk_i_j of CSV rows 0
                // to 5; Count_Amount picks the entry for the current level, so level 0 gives the
                // row-0 value.
                for (var k = 0; k < perk_mgr[i].perk[j].data_amount.Length; k++)
                    perk_mgr[i].perk[j].data_amount[k] = csv_data[k]["perk_" + i + "_" + j].ToString();

                // load_i at lv_savename
                gm.Load_Int_v2(ref perk_mgr[i].perk[j].lv_savename, ref perk_mgr[i].perk[j].lv, 0);
                #endregion
            }

            // Count_Amount
            perk_mgr[i].Count_Amount_2();


            // Each perk's amount is set from its loaded level here, so the values are ready before
            // anything equips.
            for (var j = 0; j < perk_mgr[i].perk.Length; j++)
                Count_Amount(perk_mgr[i].perk[j]);
        }

        // 전역 퍼크
        global_perk_mgr.lv_max = 30;

        // Global exp is reloaded after the loop, with lv_max raised to 30 to match
        // data_global_perk_exp_require.
        global_perk_mgr.exp = gm.Load_Int_v3(global_perk_mgr.exp_savename, 0);

        // The saved index defaults to 0, so with no save the first entry of perk_mgr is equipped.
        current_perk_mgr = perk_mgr[gm.Load_Int_v3(CURRENT_PERK_MGR_SAVENAME, 0)];

        // Equips without charging rubies, unlike the Equip_Perk method of this class.
        current_perk_mgr.Equip_Perk();

        Refresh_Current_Perk_List();
    }

    public void Check_Perk_System_Activate()
    {
        // Example: a best level of 99 leaves the system locked, and 100 opens the window and runs
        // the one-time unlock.
        if (gm.sm.highest_lv >= PERK_UNLOCK_LV)
        {
            Unlock_Perk_System();
            is_system_activate = true;
            win_perk_locker.SetActive(false);
            win_perk_system.SetActive(true);
        }
        else
        {
            is_system_activate = false; 
        }
    }

    private void Unlock_Perk_System()
    {
        // The level check makes this run only once: after the first unlock the global level is at
        // least 1, so later calls skip it.
        if (global_perk_mgr.lv == 0)
        {
            #region Global Perk Initalize
            global_perk_mgr.lv = 1;
            // The level and the first perk's level are both saved at once, so the unlock persists
            // before the dialog shows.
            PlayerPrefs.SetInt(global_perk_mgr.lv_savename, global_perk_mgr.lv);

            // 첫 Perk 반짝
            select_perk = global_perk_mgr.perk[0];

            select_perk.lv = 1;
            PlayerPrefs.SetInt(select_perk.lv_savename, select_perk.lv);
            Count_Amount(select_perk);

            Refresh_Current_Perk_List();
            #endregion


            GameManager.instance.mm.Active_Dialog_V2("Perk", false);
        }
    }

    // Perk Activate F0  PerkMgr(EPerk type, int perk_num)
    public bool IsPerkActive(EPerkType perk_type, int perk_num)
	{
        // global이 아닐 경우
        if (perk_type != EPerkType.Global)
        {
            // A class perk counts only when its manager is the equipped one and that perk has a
            // level; global perks are checked on global_perk_mgr whatever is equipped.
            if (current_perk_mgr != null && current_perk_mgr.type == perk_type
            && current_perk_mgr.perk[perk_num].lv > 0)
                return true;
            else
                return false;
        }

        // global일 경우
        if (global_perk_mgr.perk[perk_num].lv > 0)
            return true;
        else
            return false;
    }

    // 퍼크 포인트 확인 (ref)
    int Remain_Perk_Point(PerkManager perk)
    {
        // Free points are the manager level minus the levels already spent. Example: manager level
        // 5 with perk levels 1, 2 and 0 leaves 2 points.
        int spentPerk = 0;

        for (var i = 0; i < perk.perk.Length; i++)
            spentPerk += perk.perk[i].lv;

        return perk.lv - spentPerk;
    }

    // Perk_manager에서 amount를 불러올때
    public T GetAmount<T>(EPerkType perk_type, int perk_num)
    {
        // Looks up the manager by casting the type to an index, so this relies on the order of
        // perk_mgr. The stored table text is converted with Convert.ChangeType, for example into a
        // float.
        if (perk_mgr[(int)perk_type].perk[perk_num] != null)
            return (T)Convert.ChangeType(perk_mgr[(int)perk_type].perk[perk_num].amount, typeof(T));
        else
            return default(T);
    }

    // Perk_manager에서 amount를 불러올때 (새 버전)
    public void Count_Amount(Perk perk)
    {
        // amount is the table entry for the current level, with indexes 0 to 5 matching lv_max 5.
        perk.amount = perk.data_amount[perk.lv];

        // Dependent stats are recounted only once gm.first_count is set; before that only amount
        // is stored.
        if (gm.first_count)
        {
            switch (perk.count_stat_type)
            {
                case ECountStatType.AttackPower:
                    gm.Count_Attack_Power();
                    break;

                case ECountStatType.CritChacne:
                    gm.Count_Critical_Chance();
                    break;

                case ECountStatType.SoulAtkPower:
                    gm.Count_SoulAtk();
                    break;

                case ECountStatType.CritAtkPower:
                    gm.Count_Critical_Damage(gm.Attack_power, ref gm.player_crit_dmg, ref gm.non_buffed_crit_dmg);
                    break;

                case ECountStatType.DashAtkPower:
                    gm.Count_Dash_Attack_Power();
                    break;

                case ECountStatType.MobSkipChance:
                    gm.Count_Monster_Skip_Chance();
                    break;

                case ECountStatType.SoulAtkCharge:
                    gm.Count_SoulAttack_Charge();
                    break;
                
                case ECountStatType.SwordsmanshipCost:
                    gm.st_swordsmanship.Refresh();
                    break;

                case ECountStatType.SoulCritChance:
                    gm.Count_SoulAtk_Crit_Chance();
                    break;

                case ECountStatType.DropSoulCritChance:
                    gm.Count_Drop_Soul_Crit_Chance();
                    break;
            }

            // The class-specific hooks are chosen by the equipped manager's type, and within it by
            // the perk's position.
            switch (current_perk_mgr.type)
            {
                case EPerkType.Shadow:
                    switch (perk.perk_num)
                    {
                        case 0:
                            perk_shadow.CountAttackDamage();
                            perk_shadow.CountAtkDelay();
                            break;

                        case 2:
                            perk_shadow.Active_Perk_2();
                            break;

                        case 3:
                            perk_shadow.Active_Perk_3();
                            break;
                    }
                    break;

                case EPerkType.DuelBlade:
                    switch (perk.perk_num)
                    {
                        case 0:
                            perk_DuelBlade.RefreshStack();
                            break;

                        case 1:
                            perk_DuelBlade.RefreshStack();
                            perk_DuelBlade.CountPerk_1();
                            break;

                        case 3:
                            perk_DuelBlade.CountPerk_3();
                            perk_DuelBlade.RefreshStack();
                            break;

                        case 4:
                            perk_DuelBlade.CountPerk_4();
                            break;
                    }
                    break;
            }
        }
    }

    void CountExtraStat()
    {
    }

    #region Mgr Buttonclick
    /// <summary>
    /// Shows the window for a manager: locked class managers (level 0) show the quest tab, unlocked
    /// ones and Global show the perk circle with the first perk selected, and None sends the player
    /// to menu window 1.
    /// </summary>
    public void Open_Perk(PerkManager perk)
    {
        // 책장 넘기는 소리
        GameManager.instance.Play_SoundEff("Paper");

        // The portrait is picked by the type number, for example perk_portrait/perk_3.
        img_info_background.sprite = Resources.Load<Sprite>("perk_portrait/perk_" + (int)perk.type);

        // The Esc listener is added only when the window is closed, so opening it again while it
        // is shown does not stack closers.
        if (!win_perk.activeSelf)
        {
            OnEsc onEsc = new OnEsc();

            onEsc.AddListener(() =>
            {
                win_perk.SetActive(false);
            });

            EscapeKeyHandler.instance.AddEscDelgate(onEsc);
        }
            
        //참고 : 각 퍼크 전용 UI 를 만든다면 여기서 구별하여 각각 호출.
        switch (perk.type)
        {
            // The listed class types share the default branch.
            case EPerkType.Rage:
            case EPerkType.Execute:
            case EPerkType.Carve:
            case EPerkType.SoulCrit:
            case EPerkType.Shadow:
            case EPerkType.DuelBlade:
            case EPerkType.Enhance:
            default:
                select_perk_mgr = perk;

                win_perk.SetActive(true);

                // 퍼크 레벨에 따른 잠금 해제.
                if (select_perk_mgr.lv > 0)
                {
                    Set_Perk_Icon_Position();
                    View_Select_Perk(0);
                    tab_info.SetActive(true);
                    tab_locked.SetActive(false);
                }
                else
                {
                    // The quest is checked before the locked tab is drawn, so a quest finished by
                    // now is reflected right away.
                    PerkQuestManager.instance.CheckPerkQuestComplete(perk.type);
                    tab_info.SetActive(false);
                    tab_locked.SetActive(true);
                    PerkQuestManager.instance.SetPerkQuestInfoUI(perk.type);
                }

                Refresh_Info_Window_Exp();
                break;

            case EPerkType.Global:

                select_perk_mgr = perk;

                win_perk.SetActive(true);

                Set_Perk_Icon_Position();
                View_Select_Perk(0);
                tab_info.SetActive(true);
                tab_locked.SetActive(false);
                Refresh_Info_Window_Exp();
                break;

            case EPerkType.None:
                // 퍼크 창에 표시될 퍼크 정보창이 꺼진 상태이구먼... 내가 다시 켜주지(?)
                Menu menu = win_perk_system.transform.parent.GetComponent<Menu>();
                // Opens menu window 1 and then drops the Esc closer that may have just been
                // registered for the perk window.
                menu.Open_Menu(menu.windows[1]);
                EscapeKeyHandler.instance.RemoveLastEscDel();
                break;
        }
    }

    public void Ask_Equip()
    {
        // On confirm, the dialog calls Equip_Perk, which does the ruby check itself.
        gm.mm.Open_Buy_Message(buy_message_type.equip, "loading_arrow", select_perk_mgr.perk[0].perk_name,
            "ruby", PERK_EQUIP_COST, new UnityEngine.Events.UnityAction(Equip_Perk));
        // The icon is set after opening the dialog, so it replaces whatever the dialog set.
        gm.mm.img_buymsg_icon.sprite = Resources.Load<Sprite>(string.Format("perk_icon/perk_{0}_0", (int)select_perk_mgr.type));
    }

    public void Equip_Perk()
    {
        // Closes the confirm dialog before the ruby check, so a failed purchase also closes it.
        gm.Close_Buy_Message();

        if (gm.ruby >= PERK_EQUIP_COST)
        {
            gm.ruby -= PERK_EQUIP_COST;

            if (current_perk_mgr != null)
            {
                // The old manager is turned off after current_perk_mgr is switched.
                last_perk_mgr = current_perk_mgr;
                current_perk_mgr = select_perk_mgr;
                last_perk_mgr.Off_Perk();
            }
            #region Equip_batch
            // 현재 퍼크는 바뀐 퍼크로 한다. (세이브)
            current_perk_mgr = select_perk_mgr;
            // Saves the type number, which Setting reads back as an index into perk_mgr.
            PlayerPrefs.SetInt(CURRENT_PERK_MGR_SAVENAME, (int)select_perk_mgr.type);

            current_perk_mgr.Equip_Perk();

            // Refresh List, Title lv
            View_Select_Perk(0);
            Refresh_Current_Perk_List();
            #endregion

            Manager.Messaging(string.Format("{0} {1}", select_perk_mgr.perk[0].perk_name, gm.lm.equip));
            GameManager.instance.Play_SoundEff("electric_2");
            Manager.SaveCloudData();
        }
        else
        {
            Manager.Messaging(gm.lm.not_enough_ruby);
        }
    }

    public void Open_Current_Perk()
    {
        Open_Perk(current_perk_mgr);
    }

    /// <summary>
    /// Places the selected manager's perk buttons: perk 0 stays at the centre and the rest go on a
    /// circle around it, clockwise from the top.
    /// </summary>
    public void Set_Perk_Icon_Position()
    {
        for (int i = 1; i < btn_perk.Length; i++)
            btn_perk[i].gameObject.SetActive(false);

        // off perk_icon
        for (int i = 0; i < btn_perk.Length; i++)
        {
            // All icons are dimmed first; Refresh_Perk_Info_SelectPerk_List brightens only the
            // perks that have a level.
            img_icon[i].color = new Color(0.3f, 0.3f, 0.3f);
            txt_lv[i].color = new Color(0.3f, 0.3f, 0.3f);
        }

        // The centre button's position is the origin of the circle.
        Vector3 current_pos = btn_perk[0].transform.position;

        // select_perk_mgr은 현재 선택된 퍼크.
        angle = 6.3f / (select_perk_mgr.perk.Length - 1);

        for (int i = 1; i < select_perk_mgr.perk.Length; i++)
        {
            // x uses sin and y uses cos, so i = 1 sits straight above the centre. Example: 6 perks
            // give angle 1.26, so the five outer icons are about 72 degrees apart.
            Vector3 off_set = new Vector3(Mathf.Sin(angle * (i - 1)), Mathf.Cos(angle * (i - 1))) * radius;
            btn_perk[i].transform.position = current_pos + off_set;
            btn_perk[i].gameObject.SetActive(true);
        }

        #region Refresh SelectPerkList V_
        Refresh_Perk_Info_SelectPerk_List();
        #endregion
    }

    /// <summary>
    /// The None manager has no perks to show, so it is skipped.
    /// </summary>
    public void View_Select_Perk(int perk_num)
    {
        if (select_perk_mgr.type != EPerkType.None)
        {
            select_perk = select_perk_mgr.perk[perk_num];

            Refresh_Perk_Info_SelectPerk_Detail();
        }
    }

    public void Refresh_Perk_Info_Window()
    {
        Refresh_Perk_Info_SelectPerk_Detail();
        Refresh_Perk_Info_SelectPerk_List();
    }

    /// <summary>
    /// Updates the detail panel for select_perk, and stores the manager's free points, which
    /// LvUp_Select_Perk later reads.
    /// </summary>
    public void Refresh_Perk_Info_SelectPerk_Detail()
    {
        if (select_perk_mgr.type != EPerkType.Global)
        {
            #region Refresh2 Show_Btns_lvup_equip
            // Buttons change only for a core perk: level-up if its manager is equipped, otherwise
            // equip. For other class perks the buttons keep their state.
            if (select_perk.core)
            {
                btn_lvup.gameObject.SetActive(false);
                btn_equip.gameObject.SetActive(false);

                if (current_perk_mgr == select_perk_mgr)
                    btn_lvup.gameObject.SetActive(true);
                else if (select_perk.lv >= 0)
                    btn_equip.gameObject.SetActive(true);
            }
            #endregion
        }
        else // case Global.
        {
            // Global can always be levelled and is never equipped.
            btn_lvup.gameObject.SetActive(true);
            btn_equip.gameObject.SetActive(false);
        }

        select_perk_mgr.perk_point = Remain_Perk_Point(select_perk_mgr);

        img_current_icon.sprite = img_icon[select_perk.perk_num].sprite;

        txt_current_lv.text = string.Format("Lv{0} {1}", select_perk.lv, select_perk.perk_name);

        txt_current_info.text = select_perk.info();

        txt_current_point.text = string.Format("{0}: {1}", gm.LanguageChanger_v2(gm.ep.ld_perk_quest, 3), select_perk_mgr.perk_point);
    }

    /// <summary>
    /// Redraws the level, exp bar and icon list of the selected manager.
    /// </summary>
    private void Refresh_Perk_Info_SelectPerk_List()
    {
        // 현재 선택된 퍼크의 레벨
        txt_current_total_lv.text = string.Format("Lv {0}", select_perk_mgr.lv);

        Refresh_Info_Window_Exp();

        for (var i = 0; i < select_perk_mgr.perk.Length; i++)
        {
            img_icon[i].sprite = Resources.Load<Sprite>(string.Format("perk_icon/perk_{0}_{1}", (int)select_perk_mgr.type, i));

            // 최소 1레벨 이상인 퍼크는
            if (select_perk_mgr.perk[i].lv > 0)
            {
                img_icon[i].color = new Color(1, 1, 1);
                txt_lv[i].color = new Color(1, 1, 1);// 원래 색으로.
            }
            // Shows level over max, for example "2/5".
            txt_lv[i].text = string.Format("{0}/{1}", select_perk_mgr.perk[i].lv, select_perk_mgr.perk[i].lv_max);
        }
    }

    /// <summary>
    /// Example: exp 30 of exp_max 120 gives a fill of 0.25 and the text "25.00%". Nothing happens
    /// while the window is hidden.
    /// </summary>
    public void Refresh_Info_Window_Exp()
    {
        if (win_perk.activeSelf)
        {
            float a = (float)select_perk_mgr.exp / (float)select_perk_mgr.exp_max;
            img_current_exp.fillAmount = a;
            txt_current_exp.text = string.Format("{0:N2}%", a * 100);
        }
        
    }

    /// <summary>
    /// Updates the equipped icon and the levels and exp lists of the global and the equipped
    /// manager.
    /// </summary>
    public void Refresh_Current_Perk_List()
    {
        img_equiped_icon.sprite = Resources.Load<Sprite>(string.Format("perk_icon/perk_{0}_0", (int)current_perk_mgr.type));


        txt_global_perk_mgr_lv.text = string.Format("Lv {0}", global_perk_mgr.lv);
        global_perk_mgr.Refresh_List_Exp();

        txt_current_perk_mgr_lv.text = string.Format("Lv {0}", current_perk_mgr.lv);
        current_perk_mgr.Refresh_List_Exp();
    }
    #endregion

    /// <summary>
    /// Needs a free point and a level below the perk's max. A core perk can level straight away;
    /// any other perk needs the manager's perk 0 to be at least level 1.
    /// </summary>
    public void LvUp_Select_Perk()
    {
        bool check = true;

        // perk_point is the value stored by the last detail refresh, not a fresh count.
        if (select_perk_mgr.perk_point > 0 && select_perk.lv_max > select_perk.lv)
        {
            bool condition = select_perk.core;
            if (condition != check)
            {
                if (select_perk_mgr.perk[0].lv > 0)
                {
                    Perk_LvUp_Behavioir();
                }
            }
            else if (condition == check)
            {
                Perk_LvUp_Behavioir();
            }
        }
    }

    /// <summary>
    /// Saves the new level, then recounts the manager and the perk before the UI refresh, so the
    /// window shows the new amounts.
    /// </summary>
    private void Perk_LvUp_Behavioir()
    {
        select_perk.lv += 1;

        PlayerPrefs.SetInt(select_perk.lv_savename, select_perk.lv);

        select_perk_mgr.Count_Amount_2();

        Count_Amount(select_perk);

        // 레벨업,  RefreshExp  
        Refresh_Perk_Info_Window();

        // icon의 lv.text
        txt_lv[select_perk.perk_num].text = string.Format("{0}/{1}", select_perk_mgr.perk[select_perk.perk_num].lv, select_perk_mgr.perk[select_perk.perk_num].lv_max);

        img_icon[select_perk.perk_num].color = new Color(1, 1, 1);
        txt_lv[select_perk.perk_num].color = new Color(1, 1, 1);

        GameManager.instance.mm.Active_Light_Pop(btn_lvup.transform.position, 2f);

        GameManager.instance.Play_SoundEff("unlock");
        Manager.SaveCloudData();
    }

    // 퍼크 언락
    public void Perk_Unlock_Behaviour()
    {
        // 퍼크 하나 보유
        select_perk_mgr.lv = 1;
        PlayerPrefs.SetInt(select_perk_mgr.lv_savename, select_perk_mgr.lv);

        // 첫 Perk 반짝
        select_perk = select_perk_mgr.perk[0];

        select_perk.lv = 1;
        PlayerPrefs.SetInt(select_perk.lv_savename, select_perk.lv);

        select_perk_mgr.Count_Amount_2();
        Count_Amount(select_perk);
        Refresh_Info_Window_Exp();

        select_perk_mgr.Refresh_List_Exp();

        select_perk_mgr.Refresh_List_Info();

        // refresh perk window
        Open_Perk(select_perk_mgr);

        // 퍼크 잠금 해제 다이얼로그
        GameManager.instance.mm.Active_Dialog_V2("Perk_" + (int)select_perk_mgr.type, false);

        // 퍼크 잠금 해제 반짝
        GameManager.instance.mm.Active_Light_Pop(win_perk.transform.position, 6f);

        // 퍼크 언락 사운드
        GameManager.instance.Play_SoundEff("unlock");
    }

    /// <summary>
    /// Takes experience from data_mob_exp by monster-level bracket. Example: monster level 250
    /// gives index (250 + 100) / 100 = 3; level 4899 gives 49; level 4900 and above gives 50.
    /// </summary>
    public void Add_exp()
    {
        if (GameManager.instance.sm.monster_lv < 4900)
            current_mob_exp = data_mob_exp[(GameManager.instance.sm.monster_lv + 100) / 100];
        else
            current_mob_exp = data_mob_exp[50];

        // Stops adding once the manager reaches lv_max, so exp does not build up past the max
        // level.
        if (global_perk_mgr.lv < global_perk_mgr.lv_max)
        {
            global_perk_mgr.exp += current_mob_exp;
            global_perk_mgr.SaveExp();
            global_perk_mgr.Check_LvUp();
        }

        // The equipped manager gains exp only once it is unlocked (level above 0).
        if (current_perk_mgr.lv > 0 && current_perk_mgr.lv < current_perk_mgr.lv_max)
        {
            current_perk_mgr.exp += current_mob_exp;
            current_perk_mgr.SaveExp();
            current_perk_mgr.Check_LvUp();
        }

        if (win_perk.activeSelf)
            Refresh_Perk_Info_SelectPerk_List();
    }

    public void Open_Portrait()
    {
        gm.mm.Open_Portrait("perk_portrait/perk_" + (int)select_perk_mgr.type);
    }

    // RESET계열
    public void Ask_Reset_Perk()
    {
        gm.mm.Open_Buy_Message(buy_message_type.use, "loading_arrow", gm.LanguageChanger_v2(gm.ep.ld_perk_quest, 5),
            "ruby", PERK_RESET_COST, new UnityEngine.Events.UnityAction(Reset_Perk));
    }

    /// <summary>
    /// Charges 250 rubies, writes perk 0 back to level 1 and all other perks to 0, then rebuilds
    /// from storage. The manager level stays, so the points come back: level 6 with perks 1, 3 and
    /// 2 becomes 1, 0 and 0 with 5 free points.
    /// </summary>
    public void Reset_Perk()
    {
        gm.Close_Buy_Message();

        if(gm.ruby >= PERK_RESET_COST)
        {
            gm.ruby -= PERK_RESET_COST;

            // 선택된 퍼크 기본퍼크 레벨 1로 초기화
            PlayerPrefs.SetInt(select_perk_mgr.perk[0].lv_savename, 1); // 기본 퍼크는 1렙 유지

            for (var i = 1; i < select_perk_mgr.perk.Length; i++)
                PlayerPrefs.SetInt(select_perk_mgr.perk[i].lv_savename, 0);

            // 데이터들 초기화
            Setting();

            // 리셋로직 체크

            if(new_reset_logic && current_perk_mgr == select_perk_mgr)
                current_perk_mgr.Off_Perk();
            // 선택 퍼크 창 닫기
            win_perk.SetActive(false);

            gm.Play_SoundEff("Cash");
            // Returns to the main screen so the views are rebuilt after the reset.
            gm.GoToMain();
        }
        else
            Manager.Messaging(gm.lm.not_enough_ruby);
    }

    /// <summary>
    /// Raises the selected manager by one level with no exp or cost, capped at lv_max.
    /// </summary>
    public void Cheat_LvUp_Perk()
    {
        if(select_perk_mgr.lv < select_perk_mgr.lv_max)
        {
            select_perk_mgr.lv += 1;
            PlayerPrefs.SetInt(select_perk_mgr.lv_savename, select_perk_mgr.lv);
            Refresh_Perk_Info_Window();
            Refresh_Current_Perk_List();
        }
    }

    /// <summary>
    /// Zeroes the selected manager and its perks, then switches to the None manager through
    /// Equip_Perk, which still needs and takes PERK_EQUIP_COST rubies.
    /// </summary>
    public void Cheat_Reset_lv()
    {
        select_perk_mgr.lv = 0;

        PlayerPrefs.SetInt(select_perk_mgr.lv_savename, select_perk_mgr.lv);

        for (var i = 0; i < select_perk_mgr.perk.Length; i++)
            PlayerPrefs.SetInt(select_perk_mgr.perk[i].lv_savename, 0);

        select_perk_mgr = perk_mgr[(int)EPerkType.None];
        Equip_Perk();

        // Reloads everything from the zeroed saves.
        Setting();

        win_perk.SetActive(false);

        gm.GoToMain();
    }

    public void Cheat_All_Reset_lv()
    {
        // Starts at index 1, so perk_mgr[0] keeps its levels.
        for (var i = 1; i < perk_mgr.Length; i++ )
        {
            perk_mgr[i].lv = 0;

            PlayerPrefs.SetInt(perk_mgr[i].lv_savename, perk_mgr[i].lv);

            for (var j = 0; j < perk_mgr[i].perk.Length; j++)
                PlayerPrefs.SetInt(perk_mgr[i].perk[j].lv_savename, 0);
        }

        select_perk_mgr = perk_mgr[(int)EPerkType.None];
        Equip_Perk();

        Setting();

        win_perk.SetActive(false);

        gm.GoToMain();
    }
}
