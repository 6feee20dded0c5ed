/*
 * Manages the sword skin menu across three arrays: grade skins, rift skins and epic skins. Awake
 * reads the saved skin type and index. Start fills the slots, selects the equipped slot, applies
 * it through gm.swm and turns on attack-power recounts. Selecting a slot updates the preview.
 * Equip_Skin saves the choice and refreshes gm.swm, and Buy_Skin spends rift points on rift skins
 * only.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwordSkinManager : MonoBehaviour
{
    public int current_skin_type;
    public int select_skin;

    public int current_skin;
    public int total_skin_stat;
    /// <summary>
    /// Divisor for skin_stat_repeat; it is set to 1 in Awake, so the total passes through
    /// unchanged.
    /// </summary>
    public int skin_stat_amount;
    public int skin_stat_repeat;

    public Menu menuSwordSkin;

    public GameObject obj_check;
    public GameObject obj_check_rift;
    public GameObject objSelectEpic;
    public GameObject equipMark_Epic;
    public GameObject obj_equip;
    public GameObject obj_buy;
    public GameObject tabEpicSkin;

    public Text txt_stat;

    public Image img_sword;
    public Text txt_name;
    public Text txt_cost;

    public SwordSkin now_skin;

    public SwordSkin equipSkin;
    public SwordSkin[] skin;
    public SwordSkin[] rift_skin;
    public SwordSkin[] epicSkin;

    bool active_counter;
    GameManager gm;

    int skin_have;
    public string str_swordname;

    void Awake()
    {
        gm = GameManager.instance;
        // Turns off automatic layout on the epic tab, so the slot positions stay where they are.
        tabEpicSkin.GetComponent<ContentSizeFitter>().enabled = false;
        tabEpicSkin.GetComponent<GridLayoutGroup>().enabled = false;

        skin_stat_amount = 1;
        DataLoad();
    }

    /// <summary>
    /// Order matters: slots must be filled by Load before SetEquipSwordSkin indexes them. Select in
    /// there sets now_skin, which Refresh needs. Counters are enabled last, so the first refreshes
    /// skip gm.Count_Attack_Power.
    /// </summary>
    void Start()
    {
        Load();
        SetEquipSwordSkin();
        gm.swm.Sword_Change();
        Refresh();
        active_counter = true;
        gm.swm.Refresh();
        gm.swm.active_counter = true;
    }

    /// <summary>
    /// On first run the type is saved as 0 and skin index 0 is saved, and grade skins 0 and 1 are
    /// marked owned. Without a saved index, gm.swm.current_sword_skin is not set here.
    /// </summary>
    void DataLoad()
    {
        if (PlayerPrefs.HasKey("current_sword_skin_type"))
        {
            current_skin_type = PlayerPrefs.GetInt("current_sword_skin_type");
        }
        else
        {
            PlayerPrefs.SetInt("current_sword_skin_type", 0);
        }
        if (PlayerPrefs.HasKey("current_sword_skin"))
        {
            current_skin = PlayerPrefs.GetInt("current_sword_skin");
            gm.swm.current_sword_skin = current_skin;
        }
        else
        {
            current_skin = 0;
            PlayerPrefs.SetInt("current_sword_skin", current_skin);
            PlayerPrefs.SetInt("sword_skin_" + 0, 1);
            PlayerPrefs.SetInt("sword_skin_" + 1, 1);
        }
        select_skin = current_skin;
        // The skin total shown in the info panel counts rift skins only, matching the owned count
        // summed in Refresh.
        gm.info.total_sword_skin = rift_skin.Length;
    }

    /// <summary>
    /// The saved type picks the array and current_skin indexes it, so the saved index must be valid
    /// for that type's array. Only epic skins get the separate equip marker.
    /// </summary>
    public void SetEquipSwordSkin()
    {
        equipMark_Epic.transform.GetChild(0).gameObject.SetActive(false);

        var current_sword_skin_type = PlayerPrefs.GetInt("current_sword_skin_type");
        switch (current_sword_skin_type)
        {
            case (int)Sword_Skin_Type.none:
                equipSkin = skin[current_skin];
                break;
            case (int)Sword_Skin_Type.rift:
                equipSkin = rift_skin[current_skin];
                break;
            case (int)Sword_Skin_Type.epic:
                equipSkin = epicSkin[current_skin];
                equipMark_Epic.transform.GetChild(0).gameObject.SetActive(true);
                equipMark_Epic.transform.localPosition = equipSkin.transform.localPosition;
                break;
        }
        equipSkin.Select();
    }

    public void Load()
    {
        for (int i = 0; i < skin.Length; i++)
        {
            skin[i].num = i;
            skin[i].img_icon.sprite = Resources.Load<Sprite>("Sword/Sword_Img/" + "sword_" + i);
            // A saved key turns the icon white, but a saved value of 0 is then overridden to black
            // by the check below.
            if (PlayerPrefs.HasKey("sword_skin_" + i))
            {
                skin[i].have = PlayerPrefs.GetInt("sword_skin_" + i);
                skin[i].img_icon.color = Color.white;
            }
            if (skin[i].have == 0)
            {
                skin[i].img_icon.color = Color.black;
            }
        }
        for (int i = 0; i < rift_skin.Length; i++)
        {
            rift_skin[i].num = i;
            rift_skin[i].img_icon.sprite = Resources.Load<Sprite>("Rift_Sword/" + "rift_sword_" + i);
            // Cost comes from data_sword_skin by slot index, so that table needs at least as many
            // entries as rift_skin.
            rift_skin[i].cost = gm.ep.data_sword_skin[i].rift_skin_cost;
            if (PlayerPrefs.HasKey("rift_sword_skin_" + i))
            {
                rift_skin[i].have = PlayerPrefs.GetInt("rift_sword_skin_" + i);
            }
            switch (rift_skin[i].have)
            {
                case 0:
                    rift_skin[i].img_icon.color = Color.black;
                    break;
                case 1:
                    rift_skin[i].img_icon.color = Color.white;
                    break;
                default:
                    break;
            }
        }

        for (int i = 0; i < epicSkin.Length; i++)
        {
            epicSkin[i].num = i;
            // Ownership and id come from EpicSwordManager, not PlayerPrefs; swordList must be at
            // least as long as epicSkin.
            epicSkin[i].skin_id = EpicSwordManager.instance.DataHolder.swordList[i].sword_img;
            epicSkin[i].img_icon.sprite = Resources.Load<Sprite>("EpicSword/" + epicSkin[i].skin_id);

            if (EpicSwordManager.instance.IsHave(epicSkin[i].skin_id))
            {
                epicSkin[i].have = 1;
            }
            else
            {
                epicSkin[i].have = 0;
            }

            switch (epicSkin[i].have)
            {
                case 0:
                    epicSkin[i].img_icon.color = Color.black;
                    break;
                case 1:
                    epicSkin[i].img_icon.color = Color.white;
                    break;
                default:
                    break;
            }
        }

        Refresh_Stat();
    }

    /// <summary>
    /// Each stat is rebuilt from the table on every call, so bonuses never stack across calls. The
    /// upgrade bonus is applied first and truncated, then the helper percentage is taken from the
    /// upgraded stat.
    /// </summary>
    public void Refresh_Stat()
    {
        // global_skill is a percentage: 250 adds two and a half times the stat.
        var helper_skill_value = gm.melee_helper_mgr.helper[2].global_skill;

        for (int i = 0; i < rift_skin.Length; i++)
        {
            rift_skin[i].stat = gm.ep.data_sword_skin[i].rift_skin_stat;

            if (gm.skinUpgrade_mgr.skin_upgrade[3].lv > 0)
            {
                // With stat 10 and a total_amount of 0.5 this adds 5, giving 15.
                rift_skin[i].stat +=
                    (int)(rift_skin[i].stat * gm.skinUpgrade_mgr.skin_upgrade[3].total_amount);
            }

            if (gm.melee_helper_mgr.IsPassiveSkill_On(2))
            {
                rift_skin[i].stat += rift_skin[i].stat * helper_skill_value / 100;
            }
        }
    }

    /// <summary>
    /// Hides the equip and buy buttons and the stat text, then shows what the selected type allows.
    /// Only rift skins can show a buy button. select_skin indexes the array of now_skin's type.
    /// </summary>
    public void Refresh()
    {
        obj_equip.SetActive(false);
        obj_buy.SetActive(false);
        txt_stat.gameObject.SetActive(false);
        Refresh_Stat();
        switch (now_skin.st)
        {
            case Sword_Skin_Type.none:
                txt_stat.gameObject.SetActive(false);
                if (skin[select_skin].have == 1)
                {
                    img_sword.sprite = Resources.Load<Sprite>("Sword/Sword_Img/" + "sword_" + select_skin);
                    obj_equip.SetActive(true);
                    gm.Language_Changer(gm.ep.ld_sword_skin_name, select_skin, ref str_swordname);
                    txt_name.text = str_swordname;
                }
                else
                {
                    img_sword.sprite = Resources.Load<Sprite>("Sword/Sword_Img/" + "sword_unkown");
                    txt_name.text = "???";
                }
                break;

            case Sword_Skin_Type.rift:
                img_sword.sprite = Resources.Load<Sprite>("Rift_Sword/" + "rift_sword_" + select_skin);
                if (rift_skin[select_skin].have == 1)
                {
                    obj_equip.SetActive(true);

                    txt_stat.gameObject.SetActive(true);
                    txt_stat.text = string.Format(gm.lm.skin_sword_info + " +{0:N0}%",
                        now_skin.stat);
                    gm.Language_Changer(gm.ep.ld_sword_rift_skin_name, select_skin, ref str_swordname);
                    txt_name.text = str_swordname;
                }
                else
                {
                    obj_buy.SetActive(true);
                    txt_cost.text = string.Format("{0:N0}", now_skin.cost);
                    txt_name.text = "???";
                }
                break;
            case Sword_Skin_Type.epic:
                var currentSword = epicSkin[select_skin];
                img_sword.sprite = currentSword.img_icon.sprite;
                txt_stat.gameObject.SetActive(false);
                if (currentSword.have == 1)
                {
                    obj_equip.SetActive(true);
                    txt_name.text = EpicSwordManager.instance.GetEpicSwordInfo(currentSword.skin_id).sword_name;
                }
                else
                {
                    obj_equip.SetActive(false);
                    txt_name.text = "???";
                }
                break;
        }
        // Only owned rift skins add to the total: owned stats of 15 and 20 give 35.
        total_skin_stat = 0;
        skin_have = 0;

        for (int i = 0; i < rift_skin.Length; i++)
        {
            if (rift_skin[i].have == 1)
            {
                total_skin_stat += rift_skin[i].stat;
                skin_have++;
            }
        }
        skin_stat_repeat = total_skin_stat / skin_stat_amount;
        if (active_counter)
        {
            gm.Count_Attack_Power();
        }

        gm.info.txt_sword_skin_have.text = string.Format("{0} / {1}", skin_have, gm.info.total_sword_skin);
    }

    /// <summary>
    /// The literals 0, 1 and 2 saved here are compared elsewhere with (int)Sword_Skin_Type values,
    /// so they must stay equal to them. SetEquipSwordSkin then re-reads the saved type, and
    /// gm.swm.Refresh applies the look unless rage is active.
    /// </summary>
    public void Equip_Skin()
    {
        switch (now_skin.st)
        {
            case Sword_Skin_Type.none:
                current_skin = select_skin;
                current_skin_type = (int)Sword_Skin_Type.none;
                PlayerPrefs.SetInt("current_sword_skin_type", 0);
                PlayerPrefs.SetInt("current_sword_skin", current_skin);
                gm.swm.current_sword_skin = current_skin;
                break;
            case Sword_Skin_Type.rift:
                current_skin = select_skin;
                current_skin_type = (int)Sword_Skin_Type.rift;
                PlayerPrefs.SetInt("current_sword_skin_type", 1);
                PlayerPrefs.SetInt("current_sword_skin", current_skin);
                gm.swm.current_sword_skin = current_skin;
                break;
            case Sword_Skin_Type.epic:
                current_skin = select_skin;
                current_skin_type = (int)Sword_Skin_Type.epic;
                PlayerPrefs.SetInt("current_sword_skin_type", 2);
                PlayerPrefs.SetInt("current_sword_skin", current_skin);
                gm.swm.current_sword_skin = current_skin;
                break;
        }
        SetEquipSwordSkin();
        gm.swm.Refresh();
    }

    public void EquipSkinV2(SwordSkin targetSkin)
    {
        // Select runs first so now_skin and select_skin point at the target before Equip_Skin
        // reads them.
        targetSkin.Select();
        Equip_Skin();
    }

    /// <summary>
    /// Only rift skins can be bought; with too few rift points nothing happens. Ownership is saved
    /// before Refresh, so the panel switches from buy to equip.
    /// </summary>
    public void Buy_Skin()
    {
        if (now_skin.st == Sword_Skin_Type.rift)
        {
            if (gm.rift_mgr.rfp >= now_skin.cost)
            {
                gm.rift_mgr.rfp -= now_skin.cost;
                PlayerPrefs.SetInt("rift_sword_skin_" + select_skin, 1);
                now_skin.have = 1;
                gm.Play_SoundEff("Cash");
                Refresh();
                rift_skin[now_skin.num].img_icon.color = Color.white;
            }
        }
    }

    public void OpenCurrentEquipSkinMenu()
    {
        // current_skin_type also changes on Select, so this opens the window of the last selected
        // type, which may differ from the equipped one.
        menuSwordSkin.Open_Menu(menuSwordSkin.windows[current_skin_type]);
    }
}
