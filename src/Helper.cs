/*
 * Holds one helper's stats, UI references and save keys. The piece, grade and lv properties sit on
 * public backing fields, and each setter clamps the value, writes it to PlayerPrefs under the
 * matching savename, then refreshes dependent UI or stats. Writing an underscore field directly
 * skips both the clamp and the save.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Helper : MonoBehaviour
{
    public GameManager gm;
    public HelperManager helper_mgr;
    public HelperSkill skill;
    public Helper_Class helper_class;
    public int num; // 이미지와 이름에 영향
    public string helper_name; // 이 이름은 출력 포멧
    public int friendship;
    public float atk_speed;
    public ulong crit_dmg_percent;
    public ulong soul_dmg_percent;
    public int lv_atk;
    public float crit_chance;
    public ulong crit_mult_percent;
    public int global_skill;
    public float skill_cool;
    public Text txt_equip;

    public Text txt_piece;
    public Image piece_gauge;
    public Image[] star;
    public Animator[] swing;
    public Sprite img_piece;
    public BigInteger helper_dmg_origin;
    public BigInteger helper_dmg;
    public BigInteger helper_crit_dmg;
    public string piece_savename;
    public string grade_savename;
    public string lv_savename;
    public int lvup_cost;
    public int lvup_exp;
    public int upgrade_cost;
    public int upgrade_exp;
    public AudioClip[] sound_atk;

    public int _piece;
    public int piece
    {
        get { return _piece; }
        set
        {
            _piece = Mathf.Clamp(value, 0, 99999);
            PlayerPrefs.SetInt(piece_savename, piece);
            // Passes the backing field by ref, so the manager can read or adjust it without
            // running this setter again.
            GameManager.instance.melee_helper_mgr.Refresh_Piece_Gauge(txt_piece, piece_gauge, ref _piece, ref upgrade_cost);
        }
    }

    public int _grade;
    public int grade
    {
        get { return _grade; }
        set
        {
            _grade = Mathf.Clamp(value, 0, 10);
            PlayerPrefs.SetInt(grade_savename, grade);
            Refresh_Card();
            // Both grade-threshold skill refreshes run on every grade change, but only when a
            // skill is attached.
            if (skill != null)
            {
                skill.Refresh_Grade_5_Skill();
                skill.Refresh_Grade_10_Skill();
            }
        }
    }

    public int _lv;
    public int lv
    {
        get { return _lv; }
        set
        {
            // Clamped to 0..100 through max_lv. The inherit and damage recounts then run through
            // melee_helper_mgr with this component.
            _lv = Mathf.Clamp(value, 0, max_lv);
            PlayerPrefs.SetInt(lv_savename, lv);
            GameManager.instance.melee_helper_mgr.Count_Inherit(gameObject.GetComponent<Helper>());
            GameManager.instance.melee_helper_mgr.Count_Dmg(gameObject.GetComponent<Helper>());
        }
    }
    public const int max_lv = 100;

    public int[] crit_inherit;
    public int[] soul_inherit;
    public float[] data_atk_speed;
    public int[] data_crit_chance;
    public int[] data_crit_mult;
    public int[] data_global_skill;
    public float[] data_skill_cool;
    public string[] dialog_name;

    /// <summary>
    /// Redraws the stars for the current grade and the piece gauge without touching saved values.
    /// </summary>
    public void Refresh_Card()
    {
        GameManager.instance.melee_helper_mgr.Refresh_Star(ref star, grade);
        GameManager.instance.melee_helper_mgr.Refresh_Piece_Gauge(txt_piece, piece_gauge, ref _piece, ref upgrade_cost);
    }
}
