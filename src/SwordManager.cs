/*
 * Handles the sword's level, upgrade and look. The level is stored in PlayerPrefs under
 * ego_sword_lv_savename, and every five levels raise the grade by one. Refresh reads cost and
 * attack for the current level from gm.ep tables, updates the page texts and gauge, and calls
 * Sword_Change. Sword_Change picks sprites and animators for the equipped skin type, then resizes
 * the shared slash effects and switches their sounds and animators. Upgrade_Sword spends soul and
 * raises the level, then unlocks the new grade's skin key and refreshes the skin list, this page
 * and gm.sam.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Keiwando.BigInteger;

public class SwordManager : MonoBehaviour
{
    /// <summary>
    /// Level cap, set to 1025 in Awake; at the cap Upgrade_Sword does nothing and Refresh shows
    /// obj_lock.
    /// </summary>
    public int ego_sword_lv_max;
    public int ego_sword_lv;
    /// <summary>
    /// Attack value divided by ten with integer division, recomputed on each Refresh.
    /// </summary>
    public int ego_sword_lv_atk_repeat;
    public int ego_sword_grade;
    public string ego_sword_lv_savename;
    public BigInteger upgrade_cost;
    public GameObject obj_page;
    public GameObject obj_lock;
    public Text txt_cost;
    public Text txt_lv;
    public Text txt_dmg;
    public Animator sword_ani;
    public SpriteRenderer img_player_sword;
    public Image img_sword;
    public Image img_shadow;
    public Image img_gauge;
    public GameObject eff_round;
    public ParticleSystem effEpicSword;
    public GameObject objEffEpicSword;
    public Shake sword_shaker;
    /// <summary>
    /// While false, Refresh skips gm.Count_Attack_Power; SwordSkinManager.Start sets
    /// gm.swm.active_counter to true after its own first refresh.
    /// </summary>
    public bool active_counter;
    GameManager gm;
    public string str_dmg;

    public int current_sword_skin;
    public int current_sword_skin_size;
    public int current_sword_skin_kind;
    /// <summary>
    /// Scale factor applied to slash effects; it is kept between Sword_Change calls, so an
    /// unmatched skin size reuses the last value.
    /// </summary>
    float size_change;

    public RuntimeAnimatorController[] animator_sword_line;
    public RuntimeAnimatorController[] animator_laser_line;

    /// <summary>
    /// On first run the level key does not exist, so it is seeded with 1 and read back. Load then
    /// unlocks skin keys up to the current grade.
    /// </summary>
    private void Awake()
    {
        gm = GameManager.instance;
        ego_sword_lv_max = 1025;
        if (PlayerPrefs.HasKey(ego_sword_lv_savename))
        {
            ego_sword_lv = PlayerPrefs.GetInt(ego_sword_lv_savename);
        }
        else
        {
            PlayerPrefs.SetInt(ego_sword_lv_savename, 1);
            ego_sword_lv = PlayerPrefs.GetInt(ego_sword_lv_savename);
        }
        Load();
    }

    /// <summary>
    /// Shows the page and refreshes it, so cost, level and damage texts are current on open.
    /// </summary>
    public void Open()
    {
        obj_page.SetActive(true);
        Refresh();
        return;
    }

    /// <summary>
    /// Soul is taken before the roll, so a roll above the success rate still keeps the cost spent.
    /// list_zip_data_sword must have an entry at the current level.
    /// </summary>
    public void Upgrade_Sword()
    {
        if (ego_sword_lv < ego_sword_lv_max)
        {
            if (gm.soul >= upgrade_cost)
            {
                gm.soul -= upgrade_cost;
                var sword_lv_percent = Random.Range(0, 0f);
                var evo_success_rate = gm.ep.list_zip_data_sword[ego_sword_lv].evol_percent;

                // On success the effects restart first, then the new level is saved. The key for
                // the new grade's skin is written before gm.skm.Load runs.
                if (sword_lv_percent <= evo_success_rate)
                {
                    sword_shaker.shake = 0.5f;
                    // Turning the object off and on restarts it even when it is already active,
                    // because its on-enable logic runs again.
                    eff_round.SetActive(false);
                    eff_round.SetActive(true);

                    ego_sword_lv++;
                    // Grade is 1 + lv / 5 with integer division, so lv 4 gives 1, lv 5 gives 2 and
                    // lv 10 gives 3.
                    ego_sword_grade = 1 + ego_sword_lv / 5;
                    PlayerPrefs.SetInt(ego_sword_lv_savename, ego_sword_lv);
                    PlayerPrefs.SetInt("sword_skin_" + ego_sword_grade, 1);
                    gm.skm.Load();
                    Refresh();
                    gm.sam.Refresh();

                    gm.Play_SoundEff("lvup");

                    return;
                }
                else
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Recomputes everything that depends on the level, so it is called after any level, helper or
    /// skin change. The table is read at the current level even at the cap, so it needs an entry at
    /// index ego_sword_lv_max.
    /// </summary>
    public void Refresh()
    {
        var cost_sword = gm.ep.list_zip_data_sword[ego_sword_lv].evol_cost;

        // Stored as BigInteger so it can be compared with and subtracted from gm.soul in
        // Upgrade_Sword.
        upgrade_cost = new BigInteger(cost_sword);
        ego_sword_grade = 1 + ego_sword_lv / 5;
        var atk = gm.ep.list_zip_data_sword[ego_sword_lv].evol_atk;

        // The helper bonus applies only when that helper's grade is above zero.
        if (gm.melee_helper_mgr.helper[(int)Helper_Melee.helper_4].grade > 0)
        {
            // global_skill is a percentage, so a skill of 150 gives two and a half times atk.
            atk = atk * (100 + gm.melee_helper_mgr.helper[(int)Helper_Melee.helper_4].global_skill) / 100;
        }

        // Integer division drops the remainder, so atk 125 gives 12.
        ego_sword_lv_atk_repeat = atk / 10;

        txt_lv.text = string.Format("Lv {0}", ego_sword_lv);
        gm.nc.Changer(null, upgrade_cost, txt_cost);
        gm.Language_Changer(gm.ep.ld_global_info, 8, ref str_dmg);
        txt_dmg.text = string.Format(str_dmg + " +{0:N0}%", atk);
        // Fills in steps of 0.2 inside each grade: lv 7 gives 2 * 0.2 = 0.4, and lv 10 gives 0, so
        // the gauge empties each time the grade rises.
        img_gauge.fillAmount = (ego_sword_lv % 5) * 0.2f;
        if (active_counter)
        {
            gm.Count_Attack_Power();
        }

        // While rage is active the current look is left as it is, and the equipped skin is not
        // applied.
        if (gm.perkSuperMgr.perk_rage.is_rage_active == false)
        {
            Sword_Change();
        }

        // The lock is only ever shown here and is never hidden in this class.
        if (ego_sword_lv >= ego_sword_lv_max)
        {
            obj_lock.SetActive(true);
        }
    }

    /// <summary>
    /// The skin type comes from PlayerPrefs, not from a field, so equipping must save it before
    /// this runs. The first switch sets the UI sprites. The second sets the player's animator or a
    /// fallback sprite, plus skin size and kind. The later steps apply size and kind to the shared
    /// effects.
    /// </summary>
    public void Sword_Change()
    {
        var current_sword_skin_type = PlayerPrefs.GetInt("current_sword_skin_type");
        switch (current_sword_skin_type)
        {
            case (int)Sword_Skin_Type.none:
                // current_sword_skin 0 follows the grade-based sword, so a level-up changes the
                // look; any other value pins a fixed skin.
                if (current_sword_skin == 0)
                {
                    img_sword.sprite = Resources.Load<Sprite>("Sword/Sword_Img/sword_" + ego_sword_grade);
                    img_shadow.sprite = img_sword.sprite;
                }
                else
                {
                    img_sword.sprite = Resources.Load<Sprite>("Sword/Sword_Img/sword_" + current_sword_skin);
                    img_shadow.sprite = img_sword.sprite;
                }
                break;
            case (int)Sword_Skin_Type.rift:
                img_sword.sprite = Resources.Load<Sprite>("Rift_Sword/rift_sword_" + current_sword_skin);
                img_shadow.sprite = img_sword.sprite;
                break;
            case (int)Sword_Skin_Type.epic:
                var skinImage = gm.skm.equipSkin.img_icon.sprite;
                img_sword.sprite = skinImage;
                img_shadow.sprite = img_sword.sprite;
                break;
        }

        // Removes the particle object from an earlier epic skin, so at most one is kept in
        // objEffEpicSword across calls.
        if (objEffEpicSword != null)
        {
            Destroy(objEffEpicSword);
        }

        switch (current_sword_skin_type)
        {
            case (int)Sword_Skin_Type.none:
                if (current_sword_skin == 0)
                {
                    // When no animator controller exists at the path, the animator is cleared and
                    // a static sprite from the image folder is shown instead.
                    if (Resources.Load<RuntimeAnimatorController>("Sword/" + "sword_" + ego_sword_grade) != null)
                    {
                        sword_ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Sword/" + "sword_" + ego_sword_grade);
                    }
                    else
                    {
                        sword_ani.runtimeAnimatorController = null;
                        img_player_sword.sprite = Resources.Load<Sprite>("Sword/Sword_Img/" + "sword_" + ego_sword_grade);
                    }

                    // data_sword_skin needs an entry at the current grade; the size and kind read
                    // here drive the scaling and sound switches below.
                    current_sword_skin_size = gm.ep.data_sword_skin[ego_sword_grade].evol_skin_size;
                    current_sword_skin_kind = gm.ep.data_sword_skin[ego_sword_grade].evol_skin_kind;
                }
                else
                {
                    if (Resources.Load<RuntimeAnimatorController>("Sword/" + "sword_" + current_sword_skin) != null)
                    {
                        sword_ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Sword/" + "sword_" + current_sword_skin);
                    }
                    else
                    {
                        sword_ani.runtimeAnimatorController = null;
                        img_player_sword.sprite = Resources.Load<Sprite>("Sword/Sword_Img/" + "sword_" + current_sword_skin);
                    }
                    current_sword_skin_size = gm.ep.data_sword_skin[current_sword_skin].evol_skin_size;
                    current_sword_skin_kind = gm.ep.data_sword_skin[current_sword_skin].evol_skin_kind;
                }
                break;
            case (int)Sword_Skin_Type.rift:
                sword_ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Rift_Sword/" + "rift_sword_" + current_sword_skin);
                if (Resources.Load<RuntimeAnimatorController>("Rift_Sword/" + "rift_sword_" + current_sword_skin) != null)
                {
                    sword_ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Rift_Sword/" + "rift_sword_" + current_sword_skin);
                }
                else
                {
                    sword_ani.runtimeAnimatorController = null;
                    img_player_sword.sprite = Resources.Load<Sprite>("Rift_Sword/" + "rift_sword_" + current_sword_skin);
                }
                current_sword_skin_size = gm.ep.data_sword_skin[current_sword_skin].rift_skin_size;
                current_sword_skin_kind = gm.ep.data_sword_skin[current_sword_skin].rift_skin_kind;
                break;
            case (int)Sword_Skin_Type.epic:
                var swordId = gm.skm.equipSkin.skin_id;
                var animPath = "EpicSword/" + swordId;
                var particlePath = "EpicSwordParticle/" + swordId;

                // The same resource path is tried first as an animator controller and then as a
                // sprite.
                if (Resources.Load<RuntimeAnimatorController>(animPath) != null)
                {
                    sword_ani.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(animPath);
                }
                else
                {
                    sword_ani.runtimeAnimatorController = null;
                    img_player_sword.sprite = Resources.Load<Sprite>(animPath);
                }

                // Epic skins always use the middle size and the sword sound set.
                current_sword_skin_size = 1;
                current_sword_skin_kind = 0;

                if (Resources.Load<ParticleSystem>(particlePath) != null)
                {
                    objEffEpicSword = Instantiate(Resources.Load<GameObject>(particlePath),
                        Player.instace.obj_sword.transform);
                }

                break;
        }

        // In the jewel dungeon the sword look is replaced by a pickaxe sprite with middle size and
        // sword sounds, whatever skin is equipped.
        switch (gm.sm.gt)
        {
            case SpawnManager.game_type.jewel_dungeon:
                sword_ani.runtimeAnimatorController = null;
                img_player_sword.sprite = Resources.Load<Sprite>("pickaxe");
                current_sword_skin_size = 1;
                current_sword_skin_kind = 0;
                break;
        }

        // Size 0 gives 0.75, 1 gives 1 and 2 gives 1.25; with size_origin x of 2, size 2 sets a
        // local x scale of 2.5.
        switch (current_sword_skin_size)
        {
            case 0:
                size_change = 0.75f;
                break;
            case 1:
                size_change = 1;
                break;
            case 2:
                size_change = 1.25f;
                break;
        }
        // Each effect is scaled from its stored size_origin rather than its current scale, so
        // repeated calls never compound.
        for (int i = 0; i < gm.eff_sword_line_0.Count; i++)
        {
            gm.eff_sword_line_0[i].current_size = new Vector3(gm.eff_sword_line_0[i].size_origin.x * size_change,
            gm.eff_sword_line_0[i].size_origin.y * size_change, 1);
            gm.eff_sword_line_0[i].transform.localScale = gm.eff_sword_line_0[i].current_size;
        }
        for (int i = 0; i < gm.eff_sword_line_2.Count; i++)
        {
            var sw = gm.eff_sword_line_2[i];
            sw.current_size = new Vector3(sw.size_origin.x * size_change, sw.size_origin.y * size_change, 1);
            sw.transform.localScale = sw.current_size;
        }

        for (int i = 0; i < gm.eff_sword_line_3.Count; i++)
        {
            var sw = gm.eff_sword_line_3[i];
            sw.current_size = new Vector3(sw.size_origin.x * size_change, sw.size_origin.y * size_change, 1);
            sw.transform.localScale = sw.current_size;
        }

        for (int i = 0; i < gm.player.eff_dash_slash.Length; i++)
        {
            gm.player.eff_dash_slash[i].transform.localScale = new Vector3(gm.player.eff_dash_slash_size_origin[i].x * size_change,
gm.player.eff_dash_slash_size_origin[i].y * size_change);
        }

        // Kind 0 uses the Attack_/Crit_ sound prefixes at volume 0.5. Kind 1 uses the laser_
        // prefix for both at volume 1. Other kinds leave sounds and line animators unchanged.
        // as_crit must be at least as long as as_slash.
        switch (current_sword_skin_kind)
        {
            case 0:
                gm.slash_sound_path = "Sounds/Attack_";
                gm.crit_sound_path = "Sounds/Crit_";
                for (int i = 0; i < gm.as_slash.Length; i++)
                {
                    gm.as_slash[i].volume = 0.5f;
                    gm.as_crit[i].volume = 0.5f;
                }

                // Only entries 0, 2 and 3 of animator_sword_line and animator_laser_line are used,
                // one for each effect list.
                for (int i = 0; i < gm.eff_sword_line_0.Count; i++)
                {
                    Animator a_0 = gm.eff_sword_line_0[i].GetComponent<Animator>();
                    a_0.runtimeAnimatorController = animator_sword_line[0];
                }
                for (int i = 0; i < gm.eff_sword_line_2.Count; i++)
                {
                    Animator a_2 = gm.eff_sword_line_2[i].GetComponent<Animator>();
                    a_2.runtimeAnimatorController = animator_sword_line[2];
                }
                for (int i = 0; i < gm.eff_sword_line_3.Count; i++)
                {
                    Animator a_3 = gm.eff_sword_line_3[i].GetComponent<Animator>();
                    a_3.runtimeAnimatorController = animator_sword_line[3];
                }
                break;
            case 1:
                gm.slash_sound_path = "Sounds/laser_";
                gm.crit_sound_path = "Sounds/laser_";
                for (int i = 0; i < gm.as_slash.Length; i++)
                {
                    gm.as_slash[i].volume = 1f;
                    gm.as_crit[i].volume = 1f;
                }

                for (int i = 0; i < gm.eff_sword_line_0.Count; i++)
                {
                    Animator a_0 = gm.eff_sword_line_0[i].GetComponent<Animator>();
                    a_0.runtimeAnimatorController = animator_laser_line[0];
                }
                for (int i = 0; i < gm.eff_sword_line_2.Count; i++)
                {
                    Animator a_2 = gm.eff_sword_line_2[i].GetComponent<Animator>();
                    a_2.runtimeAnimatorController = animator_laser_line[2];
                }
                for (int i = 0; i < gm.eff_sword_line_3.Count; i++)
                {
                    Animator a_3 = gm.eff_sword_line_3[i].GetComponent<Animator>();
                    a_3.runtimeAnimatorController = animator_laser_line[3];
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Applies a size and sound set directly, without reading the equipped skin. Unlike
    /// Sword_Change, an unknown size falls back to 1, and the size_change field and stored skin
    /// size stay untouched.
    /// </summary>
    public void Change_Sword_Slash_Effect(int size, int sound_type)
    {
        var current_size_change = 1f;
        switch (size)
        {
            case 0:
                current_size_change = 0.75f;
                break;
            case 1:
                current_size_change = 1;
                break;
            case 2:
                current_size_change = 1.25f;
                break;
        }
        for (int i = 0; i < gm.eff_sword_line_0.Count; i++)
        {
            gm.eff_sword_line_0[i].current_size = new Vector3(gm.eff_sword_line_0[i].size_origin.x * current_size_change,
            gm.eff_sword_line_0[i].size_origin.y * current_size_change, 1);
            gm.eff_sword_line_0[i].transform.localScale = gm.eff_sword_line_0[i].current_size;
        }
        for (int i = 0; i < gm.eff_sword_line_2.Count; i++)
        {
            var sw = gm.eff_sword_line_2[i];
            sw.current_size = new Vector3(sw.size_origin.x * current_size_change, sw.size_origin.y * current_size_change, 1);
            sw.transform.localScale = sw.current_size;
        }

        for (int i = 0; i < gm.eff_sword_line_3.Count; i++)
        {
            var sw = gm.eff_sword_line_3[i];
            sw.current_size = new Vector3(sw.size_origin.x * current_size_change, sw.size_origin.y * current_size_change, 1);
            sw.transform.localScale = sw.current_size;
        }

        for (int i = 0; i < gm.player.eff_dash_slash.Length; i++)
        {
            gm.player.eff_dash_slash[i].transform.localScale = new Vector3(gm.player.eff_dash_slash_size_origin[i].x * current_size_change,
                gm.player.eff_dash_slash_size_origin[i].y * current_size_change);
        }

        switch (sound_type)
        {
            case 0:
                gm.slash_sound_path = "Sounds/Attack_";
                gm.crit_sound_path = "Sounds/Crit_";
                for (int i = 0; i < gm.as_slash.Length; i++)
                {
                    gm.as_slash[i].volume = 0.5f;
                    gm.as_crit[i].volume = 0.5f;
                }

                for (int i = 0; i < gm.eff_sword_line_0.Count; i++)
                {
                    Animator a_0 = gm.eff_sword_line_0[i].GetComponent<Animator>();
                    a_0.runtimeAnimatorController = animator_sword_line[0];
                }
                for (int i = 0; i < gm.eff_sword_line_2.Count; i++)
                {
                    Animator a_2 = gm.eff_sword_line_2[i].GetComponent<Animator>();
                    a_2.runtimeAnimatorController = animator_sword_line[2];
                }
                for (int i = 0; i < gm.eff_sword_line_3.Count; i++)
                {
                    Animator a_3 = gm.eff_sword_line_3[i].GetComponent<Animator>();
                    a_3.runtimeAnimatorController = animator_sword_line[3];
                }
                break;
            case 1:
                gm.slash_sound_path = "Sounds/laser_";
                gm.crit_sound_path = "Sounds/laser_";
                for (int i = 0; i < gm.as_slash.Length; i++)
                {
                    gm.as_slash[i].volume = 1f;
                    gm.as_crit[i].volume = 1f;
                }

                for (int i = 0; i < gm.eff_sword_line_0.Count; i++)
                {
                    Animator a_0 = gm.eff_sword_line_0[i].GetComponent<Animator>();
                    a_0.runtimeAnimatorController = animator_laser_line[0];
                }
                for (int i = 0; i < gm.eff_sword_line_2.Count; i++)
                {
                    Animator a_2 = gm.eff_sword_line_2[i].GetComponent<Animator>();
                    a_2.runtimeAnimatorController = animator_laser_line[2];
                }
                for (int i = 0; i < gm.eff_sword_line_3.Count; i++)
                {
                    Animator a_3 = gm.eff_sword_line_3[i].GetComponent<Animator>();
                    a_3.runtimeAnimatorController = animator_laser_line[3];
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The loop includes both 0 and the grade, so grade 3 marks sword_skin_0 through sword_skin_3
    /// as owned. This covers every grade skin up to the current level.
    /// </summary>
    private void Load()
    {
        ego_sword_grade = 1 + ego_sword_lv / 5;
        for (int i = 0; i <= ego_sword_grade; i++)
        {
            PlayerPrefs.SetInt("sword_skin_" + i, 1);
        }
    }
}
