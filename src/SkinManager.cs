/*
 * Drives one skin panel for a single Skin_Type. On start it loads ownership flags and the equipped
 * index from PlayerPrefs and builds the icon grid. It then fills each skin's stat from
 * GameManager's data table, scaled by the matching SkinUpgrade, applies the equipped skin to the
 * player and totals the stats of owned skins. Refresh redraws the name, stat text, cost and buy or
 * equip button for now_skin. Buy runs Check_Cost to deduct currency, then marks the skin owned,
 * recounts stats and saves to the cloud, while Equip_Change persists the choice and updates the
 * player's sprite or animator.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class SkinManager : MonoBehaviour
{

  

    public int select_skin;
    /// <summary>
    /// Setting the equipped index immediately redraws the panel through Refresh, which reads
    /// now_skin rather than this index.
    /// </summary>
    public int current_skin {
        get {
            return _current_skin;
        }
        set {
            _current_skin = value;
            Refresh();
        }
    }
    private int _current_skin;
    public int total_skin_stat;

    /// <summary>
    /// Divisor applied to the summed stat in Count_Stat; Start sets it to 10 and then to 1 for
    /// helmet, costume and back, and the effect type skips the division.
    /// </summary>
    public int skin_stat_amount;
    /// <summary>
    /// Rebuilt from zero on each Count_Stat call as the sum of the stats of owned skins.
    /// </summary>
    public int skin_stat_repeat;

    private GameManager gm;

    //UI
    public GameObject obj_check, obj_equip, obj_buy;
    public GameObject obj_base;
    public Image img_skin, img_skin_cost_type, img_outline;
    public Text txt_name, txt_cost, txt_stat;
    private Cost_Type select_cost_type;
    private string select_cost;

    public int skin_count;

    public Skin now_skin;

    public string str_skin_name;
    public Skin[] skin;
    public GameObject[] skin_row;
    public Skin_Type st;


    /// <summary>
    /// Prefix for per-skin ownership keys: skin i is stored under this prefix followed by i, with 1
    /// meaning owned.
    /// </summary>
    public string skin_savename;
    public string current_skin_savename;
    /// <summary>
    /// Resources path prefix: skin i's icon loads from this prefix plus i, and its outline from the
    /// same path with "_outline" appended.
    /// </summary>
    public string sprite_route;

    private int skin_have;
    private bool is_cost_enough;

    /// <summary>
    /// Hand tint per costume index, read by Equip, so it needs an entry for each costume skin.
    /// </summary>
    public Color[] data_hand_color;

    void Start()
    {
        gm = GameManager.instance;
        skin_stat_amount = 10;
        switch (st)
        {
            case Skin_Type.helmet:
                skin_stat_amount = 1;
                gm.info.total_helmet_skin = skin.Length;
                break;
            case Skin_Type.costume:
                skin_stat_amount = 1;
                gm.info.total_costume_skin = skin.Length;
                break;
            case Skin_Type.back:
                skin_stat_amount = 1;
                gm.info.total_back_skin = skin.Length;
                break;
        }

        // On first run nothing is saved yet, so skin 0 is recorded as both equipped and owned.
        if (!PlayerPrefs.HasKey(current_skin_savename))
        {
            current_skin = 0;
            PlayerPrefs.SetInt(current_skin_savename, current_skin);
            PlayerPrefs.SetInt(skin_savename + 0, 1);
        }
        current_skin = PlayerPrefs.GetInt(current_skin_savename);
        select_skin = current_skin;
        now_skin = skin[current_skin];

        // Setting loads ownership and stats before Equip and Count_Stat, which depend on them.
        Setting();

        Equip();
        Count_Stat();
    }

    void Setting()
    {


        RectTransform rect = obj_base.GetComponent<RectTransform>();

        // One row for every five skins, plus one, each 90 units tall; for 12 skins that is 3 rows
        // and a height of 270.
        int rows_temp = (skin.Length / 5) + 1;
        int origin_size = rows_temp * 90;
        rect.sizeDelta = new Vector2(450, origin_size);
        rect.localPosition = new Vector3(rect.localPosition.x, -1000, 0);

        for (int i = 0; i < rows_temp; i++)
        {
            // Row i's bottom offset is the total height minus 90 minus 180 per row; with 3 rows
            // this gives 180, 0 and -180.
            skin_row[i].GetComponent<RectTransform>().offsetMin = new Vector2(0, origin_size - 90 - (i * 180));
        }

        for (int i = 0; i < skin.Length; i++)
        {
            skin[i].num = i;
            skin[i].have_savename = skin_savename + i;
            skin[i].img_icon.sprite = Resources.Load<Sprite>(sprite_route + i);
            // GetInt returns 0 for a missing key, so skins never bought read as unowned and their
            // icons are blacked out below.
            skin[i].have = PlayerPrefs.GetInt(skin[i].have_savename);

            if (skin[i].have == 0)
            {
                skin[i].img_icon.color = Color.black;
            }
        }

        Insert_Skin_Stat();
    }

    /// <summary>
    /// Recomputes every skin's stat as the table value for its index plus that value times the
    /// upgrade multiplier, truncated to int: a base of 20 with total_amount 0.5 gives 20 + 10 = 30.
    /// Upgrade slots 0, 1 and 2 are read for helmet, costume and back, and the effect type leaves
    /// stats unchanged. SkinUpgrade reruns this after a level-up.
    /// </summary>
    public void Insert_Skin_Stat()
    {
        for (int i = 0; i < skin.Length; i++)
        {
            switch (st)
            {
                case Skin_Type.helmet:
                    skin[i].stat = gm.ep.data_skin[i].helmet_stat;
                    skin[i].stat += (int)(skin[i].stat * gm.skinUpgrade_mgr.skin_upgrade[0].total_amount);
                    break;
                case Skin_Type.costume:
                    skin[i].stat = gm.ep.data_skin[i].costume_stat;
                    skin[i].stat += (int)(skin[i].stat * gm.skinUpgrade_mgr.skin_upgrade[1].total_amount);

                    break;
                case Skin_Type.back:
                    skin[i].stat = gm.ep.data_skin[i].back_stat;
                    skin[i].stat += (int)(skin[i].stat * gm.skinUpgrade_mgr.skin_upgrade[2].total_amount);

                    break;
            }
        }

        Refresh();
    }

    /// <summary>
    /// Redraws the detail view for now_skin: unowned skins show only the buy button, owned ones the
    /// equip button and stat line. It also caches the cost type and cost string that
    /// Draw_Cost_By_Type and Check_Cost use, so Buy prices whichever skin was last refreshed.
    /// </summary>
    public void Refresh()
    {
        obj_equip.SetActive(false);
        obj_buy.SetActive(false);
        txt_stat.gameObject.SetActive(false);

        if (now_skin.have == 0)
        {
            obj_buy.SetActive(true);
        }
        else
        {
            obj_equip.SetActive(true);
            txt_stat.gameObject.SetActive(true);
        }

        img_skin.sprite = now_skin.img_icon.sprite;
        img_outline.sprite = Resources.Load<Sprite>(sprite_route + now_skin.num + "_outline");

        switch (st)
        {
            case Skin_Type.helmet:
                // Writes the localized name for this index into str_skin_name, which is copied
                // into txt_name after the switch.
                gm.Language_Changer(gm.ep.ld_helmet_skin_name, now_skin.num, ref str_skin_name);
                txt_stat.text = string.Format(gm.lm.skin_helmet_info + " +{0}%", now_skin.stat);

                select_cost_type = gm.ep.data_skin[now_skin.num].helmet_cost_type;
                select_cost = gm.ep.data_skin[now_skin.num].helmet_cost;
                break;
            case Skin_Type.costume:
                gm.Language_Changer(gm.ep.ld_costume_skin_name, now_skin.num, ref str_skin_name);
                txt_stat.text = string.Format(gm.lm.skin_costume_info + " +{0}%", now_skin.stat);

                select_cost_type = gm.ep.data_skin[now_skin.num].costume_cost_type;
                select_cost = gm.ep.data_skin[now_skin.num].costume_cost;
                break;
            case Skin_Type.back:
                gm.Language_Changer(gm.ep.ld_back_skin_name, now_skin.num, ref str_skin_name);
                txt_stat.text = string.Format(gm.lm.skin_back_info + " +{0}%", now_skin.stat);

                select_cost_type = gm.ep.data_skin[now_skin.num].back_cost_type;
                select_cost = gm.ep.data_skin[now_skin.num].back_cost;
                break;

            case Skin_Type.effect:
                txt_name.text = gm.ep.data_skin[now_skin.num].effect_name;
                txt_stat.text = string.Format("보유시 고정 공격력 증가 +{0:N0}", now_skin.stat);

                select_cost_type = gm.ep.data_skin[now_skin.num].effect_cost_type;
                select_cost = gm.ep.data_skin[now_skin.num].effect_cost;
                break;


        }
        txt_name.text = str_skin_name;



        Draw_Cost_By_Type();
    }


    /// <summary>
    /// Totals the stats of owned skins into skin_stat_repeat and counts them. Then, per type, it
    /// asks GameManager to recompute attack power or soul gain and updates the owned/total label.
    /// For two owned helmets with stats 30 and 45 the total is 75, divided by skin_stat_amount 1.
    /// </summary>
    public void Count_Stat()
    {
        skin_stat_repeat = 0;
        skin_have = 0;
        for (int i = 0; i < skin.Length; i++)
        {
            if (skin[i].have == 1)
            {
                skin_stat_repeat += skin[i].stat;

                skin_have++;
            }
        }
        switch (st)
        {
            case Skin_Type.helmet:
                skin_stat_repeat /= skin_stat_amount;
                gm.Count_Attack_Power();
                gm.info.txt_helmet_skin_have.text = string.Format("{0} / {1}", skin_have, gm.info.total_helmet_skin);
                break;
            case Skin_Type.costume:
                skin_stat_repeat /= skin_stat_amount;
                gm.Count_Get_Soul();
                gm.info.txt_costume_skin_have.text = string.Format("{0} / {1}", skin_have, gm.info.total_costume_skin);
                break;
            case Skin_Type.back:
                skin_stat_repeat /= skin_stat_amount;
                gm.info.txt_back_skin_have.text = string.Format("{0} / {1}", skin_have, gm.info.total_back_skin);
                break;
            case Skin_Type.effect:
                gm.Count_Attack_Power();
                break;
        }
    }

    /// <summary>
    /// Check_Cost both tests and deducts. Only when it succeeds is the skin marked owned and
    /// persisted, its icon restored from black to white and the flag cleared, so the next purchase
    /// must pass its own check.
    /// </summary>
    public void Buy()
    {
        Check_Cost();
        if (is_cost_enough)
        {
            now_skin.have = 1;
            PlayerPrefs.SetInt(now_skin.have_savename, now_skin.have);
            Refresh();
            Count_Stat();
            now_skin.img_icon.color = Color.white;
            is_cost_enough = false;
            gm.cloud.SaveData();
        }
    }

    /// <summary>
    /// Assigning current_skin triggers Refresh; the index is then persisted and applied to the
    /// player.
    /// </summary>
    public void Equip_Change()
    {
        current_skin = now_skin.num;
        PlayerPrefs.SetInt(current_skin_savename, now_skin.num);
        Equip();
    }

    /// <summary>
    /// Applies current_skin to the player: helmet and back load the sprite at sprite_route plus the
    /// index, and costume swaps the animator controller and hand colour. The effect type changes
    /// nothing here.
    /// </summary>
    public void Equip()
    {
        switch (st)
        {
            case Skin_Type.helmet:
                gm.player.img_helmet.sprite = Resources.Load<Sprite>(sprite_route + current_skin);
                break;

            case Skin_Type.costume:
                gm.p_ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Player/costume_" + current_skin);
                gm.player.img_hand.color = data_hand_color[current_skin];
                break;

            case Skin_Type.back:
                gm.player.img_back.sprite = Resources.Load<Sprite>(sprite_route + current_skin);
                break;
        }
    }

    /// <summary>
    /// Soul and rp costs are parsed as BigInteger and formatted by gm.nc.Changer; ms, rfp and ruby
    /// costs must parse as int and are shown with group separators.
    /// </summary>
    void Draw_Cost_By_Type()
    {
        switch (select_cost_type)
        {
            case Cost_Type.soul:
                img_skin_cost_type.sprite = Resources.Load<Sprite>("Icon/soul");
                gm.nc.Changer(null, new BigInteger(select_cost), txt_cost);
                break;
            case Cost_Type.rp:
                img_skin_cost_type.sprite = Resources.Load<Sprite>("Icon/rp");
                gm.nc.Changer(null, new BigInteger(select_cost), txt_cost);
                break;
            case Cost_Type.ms:
                img_skin_cost_type.sprite = Resources.Load<Sprite>("Icon/ms");
                txt_cost.text = string.Format("{0:N0}", int.Parse(select_cost));
                break;
            case Cost_Type.rfp:
                img_skin_cost_type.sprite = Resources.Load<Sprite>("Icon/rfp");
                txt_cost.text = string.Format("{0:N0}", int.Parse(select_cost));
                break;
            case Cost_Type.ruby:
                img_skin_cost_type.sprite = Resources.Load<Sprite>("Icon/ruby");
                txt_cost.text = string.Format("{0:N0}", int.Parse(select_cost));
                break;
        }
    }

    /// <summary>
    /// Deducts the cost from the matching currency and sets is_cost_enough only when the balance is
    /// at least the cost. Otherwise nothing changes and the flag keeps its previous value, which
    /// Buy clears after each success.
    /// </summary>
    void Check_Cost()
    {
        switch (select_cost_type)
        {
            case Cost_Type.soul:
                if (gm.soul >= new BigInteger(select_cost))
                {
                    gm.soul -= new BigInteger(select_cost);
                    is_cost_enough = true;
                }
                break;
            case Cost_Type.rp:
                if (gm.rm.rp >= new BigInteger(select_cost))
                {
                    gm.rm.rp -= new BigInteger(select_cost);
                    is_cost_enough = true;
                }
                break;
            case Cost_Type.ms:
                if (gm.rm.ms >= int.Parse(select_cost))
                {
                    gm.rm.ms -= int.Parse(select_cost);
                    is_cost_enough = true;
                }
                break;
            case Cost_Type.rfp:
                if (gm.rift_mgr.rfp >= int.Parse(select_cost))
                {
                    gm.rift_mgr.rfp -= int.Parse(select_cost);
                    is_cost_enough = true;
                }
                break;
            case Cost_Type.ruby:
                if (gm.ruby >= int.Parse(select_cost))
                {
                    gm.ruby -= int.Parse(select_cost);
                    is_cost_enough = true;
                }
                break;
        }
    }
}
