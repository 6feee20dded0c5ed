/*
 * Drives the job level. Exp_Invest spends gm.rm.rp in steps of one twentieth of the level's exp,
 * and LvUp grants one level and one job point, which JobKind.LvUp spends. exp, lv and jp are
 * properties that clamp or recompute, save to PlayerPrefs and redraw their labels on every set.
 * Reset_Jp zeroes every item in the three JobKind trees, returns points equal to the level, and
 * reloads the main scene after a delay. Start runs Format_Job_Lv, which, when a level is stored,
 * adds the spent exp back to rp and zeroes the level, exp and points.
 */
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

using System.Collections;
using System.Collections.Generic;

public class JobManager : MonoBehaviour
{
    private GameManager gm;
    private int _lv;
    public string lv_savename;

    private bool exp_save;
    public BigInteger max_exp, exp_per_invest;
    BigInteger exp_percent;
    [SerializeField]
    BigInteger _exp;
    public BigInteger exp
    {                       // 범용적으로 반드시 사용할 var가 있을 때만 get;set;으로 만들어 줍니다.
        get { return _exp; }
        set
        {
            _exp = value;
            gm.nc.Changer(null, exp, txt_exp);
            txt_exp.text += " / " + txt_exp_max.text;
            //늘 계산보다는 하나 하나 세밀하게 필요한 순간에만 계산해 줍니다.
            if (exp > 0)
            {
                // Integer division gives a whole percent, so exp 37 of max 200 is 3700/200 = 18
                // and the gauge fills to 0.18. This needs max_exp above zero whenever exp is
                // positive.
                exp_percent = exp * 100 / max_exp;
            }
            else
            {
                exp_percent = 0;
            }
            img_exp_gauge.fillAmount = float.Parse(exp_percent.ToString()) * 0.01f;
            // exp_save stays off during Awake, so the placeholder zero assigned there does not
            // overwrite the stored exp before it is read.
            if(exp_save)
            {
                PlayerPrefs.SetString(exp_savename, exp.ToString());
            }
        }
    }

    public string exp_savename;

    [SerializeField]
    int _jp;
    public string jp_savename, total_jp_savename;

    int max_lv, max_jp, reset_cost, total_jp;

    string str_jp;

    public Image img_exp_gauge;

    public Text txt_job_point, txt_exp, txt_exp_max, txt_exp_per_invest, txt_lv, txt_total_jp;
    public Text txt_str_lv, txt_dex_lv, txt_wis_lv;
    public Text txt_reset_cost;
    public GameObject[] menu;
    public int select_num { get; set; }
    public int lv
    {
        get { return _lv; }
        set
        {
            // The level is clamped to 0..max_lv (200). The total-points label shows the level,
            // which matches the one point each level grants.
            _lv = Mathf.Clamp(value, 0, max_lv);
            txt_lv.text = string.Format("lv {0}", lv);
            txt_total_jp.text = string.Format("{0}", lv);
            PlayerPrefs.SetInt(lv_savename, lv);

        }
    }

    public int jp
    {
        get { return _jp; }
        set
        {
            // Job points are clamped to 0..max_jp (240).
            _jp = Mathf.Clamp(value, 0, max_jp);
            txt_job_point.text = string.Format(str_jp + " {0:N0}", jp);
            PlayerPrefs.SetInt(jp_savename, jp);
        }
    }

    public Button_Over btn_lvup;

    public GameObject eff_round;

    public GameObject btn_locker;

    void Awake()
    {
        gm = GameManager.instance;
        max_lv = 200;
        max_jp = 240;
        reset_cost = 200;
        txt_reset_cost.text = string.Format("{0}", reset_cost);
        // This must run before jp is set, because the jp setter builds its label from str_jp.
        Language_Setting();
        if (!PlayerPrefs.HasKey(jp_savename)) { PlayerPrefs.SetInt(jp_savename, 0); }
        jp = PlayerPrefs.GetInt(jp_savename);
        if (!PlayerPrefs.HasKey(lv_savename)) { PlayerPrefs.SetInt(lv_savename, 0); }
        lv = PlayerPrefs.GetInt(lv_savename);
        // This sets max_exp for the loaded level before exp is assigned, because the exp setter
        // divides by it.
        Exp_Refresh();
        // btn_lvup invokes Exp_Invest through its action.
        btn_lvup.action = Exp_Invest;

		//경험치 int -> BigInteger
		if (!PlayerPrefs.HasKey(exp_savename)) { PlayerPrefs.SetString(exp_savename, "0"); }
        // exp is assigned zero first with saving off, then the stored value; only after that does
        // exp_save turn on.
        exp = new BigInteger("0");
        exp = new BigInteger(PlayerPrefs.GetString(exp_savename));
        exp_save = true;
        if (!PlayerPrefs.HasKey(total_jp_savename)) { PlayerPrefs.SetInt(total_jp_savename, 0); }
        total_jp = PlayerPrefs.GetInt(total_jp_savename);
    }
    void Start()
    {
        Format_Job_Lv();
    }
    public void Open_Menu()
    {
        for (int i = 0; i < menu.Length; i++)
        {
            menu[i].SetActive(false);
        }
        menu[select_num].SetActive(true);
    }
    public void Exp_Invest(){ 
        // Each invest costs and adds exp_per_invest, which is max_exp / 20, so a level takes about
        // twenty invests.
        if (gm.rm.rp >= exp_per_invest)
        {
            gm.rm.rp -= exp_per_invest;
            if (exp < max_exp)
            {
                exp += exp_per_invest;
                if (!gm.as_sound_eff.isPlaying)
                {
                    gm.Play_SoundEff("Potion_2");
                }
            }
            // The level rises when exp reaches max_exp, or when the percent reaches 99. For
            // example, max_exp 1010 gives steps of 50, so after 20 steps exp is 1000, which is 99
            // percent and counts as full.
            if (exp >= max_exp)
            {
				LvUp ();
            }
            else if (float.Parse(exp_percent.ToString()) >= 99f)
            {
                LvUp();
            }
        }
        else
        {
            gm.mm.Pop_Message(gm.lm.not_enough_rp);
            // A failed invest also clears btn_lvup.touch.
            btn_lvup.touch = false;
        }
    }
    public void LvUp()
    {
        gm.Play_SoundEff("lvup");
        eff_round.SetActive(true);
        lv++;
        jp++;
        total_jp++;
        PlayerPrefs.SetInt(total_jp_savename, total_jp);
        // exp is zeroed before Exp_Refresh loads the next level's max_exp.
        exp = 0;
        Exp_Refresh();
        gm.cloud.SaveData();
    }
    public void Open_Buy_Msg()
    {
        if (gm.ruby >= reset_cost)
        {
            gm.mm.Open_Buy_Message(buy_message_type.buy, "loading_arrow", gm.lm.reset_job, "ruby", reset_cost, Reset_Jp);
        }
        else
        {
            gm.mm.Pop_Message(gm.lm.not_enough_ruby);
        }
    }
    public void Reset_Jp()
    {
        // Ruby is checked again at confirm time, not only when the buy message opened.
        if (gm.ruby >= reset_cost)
        {
            gm.mm.win_buymsg.SetActive(false);
            gm.ruby -= reset_cost;
            for (int i = 0; i < gm.jobkind_str.item.Length; i++)
            {
                gm.jobkind_str.item[i].lv = 0;
            }
            for (int i = 0; i < gm.jobkind_dex.item.Length; i++)
            {
                gm.jobkind_dex.item[i].lv = 0;
            }
            for (int i = 0; i < gm.jobkind_wis.item.Length; i++)
            {
                gm.jobkind_wis.item[i].lv = 0;
            }

            gm.jobkind_str.total_lv = 0;
            gm.jobkind_str.Refresh();
            gm.jobkind_dex.total_lv = 0;
            gm.jobkind_dex.Refresh();
            gm.jobkind_wis.total_lv = 0;
            gm.jobkind_wis.Refresh();
            // Free points are restored to the stored level, one per level gained.
            jp = PlayerPrefs.GetInt(lv_savename);
            PlayerPrefs.SetInt(jp_savename, jp);
            gm.mm.Pop_Message(gm.lm.loading);
            StartCoroutine(Cor_GoToMain());
        }
    }
    IEnumerator Cor_GoToMain()
    {
        // The delay scales with gm.time_mult.
        yield return new WaitForSeconds(2*gm.time_mult);
        gm.GoToMain();
    }
    void Exp_Refresh()
    {
        // data_job is indexed by level, so it needs a row for every level up to max_lv.
        max_exp = new BigInteger(gm.ep.data_job[lv].job_exp);
        gm.nc.Changer(null, max_exp, txt_exp_max);
        // This gives twenty invests per level; BigInteger division truncates.
        exp_per_invest = max_exp / 20;
        gm.nc.Changer("+Exp ", exp_per_invest, txt_exp_per_invest);
        // At max level, btn_locker is shown and the max label shows 0.
        if (lv >= max_lv)
        {
            btn_locker.SetActive(true);
            txt_exp_max.text = "0";
        }
    }
    void Language_Setting()
    {
        gm.Language(gm.ep.language_data_job, 1);
        str_jp = gm.output;
    }

    public void Format_Job_Lv()
    {
        if (lv > 0)
        {
            // Sums the exp of every completed level plus the current exp. For example, table
            // values 100 and 150 at lv 2 with exp 30 give 280. That sum is added to rp at the end,
            // after all levels and points are zeroed.
            BigInteger sumExp = new BigInteger("0");
            for (int b = 0; b < lv; b++)
            {
                sumExp += new BigInteger(gm.ep.data_job[b].job_exp);
            }
            sumExp += exp;

            gm.mm.win_buymsg.SetActive(false);
            gm.ruby -= reset_cost;
            for (int i = 0; i < gm.jobkind_str.item.Length; i++)
            {
                gm.jobkind_str.item[i].lv = 0;
            }
            for (int i = 0; i < gm.jobkind_dex.item.Length; i++)
            {
                gm.jobkind_dex.item[i].lv = 0;
            }
            for (int i = 0; i < gm.jobkind_wis.item.Length; i++)
            {
                gm.jobkind_wis.item[i].lv = 0;
            }

            gm.jobkind_str.total_lv = 0;
            gm.jobkind_str.Refresh();
            gm.jobkind_dex.total_lv = 0;
            gm.jobkind_dex.Refresh();
            gm.jobkind_wis.total_lv = 0;
            gm.jobkind_wis.Refresh();
            jp = PlayerPrefs.GetInt(lv_savename);
            PlayerPrefs.SetInt(jp_savename, jp);
            gm.mm.Pop_Message(gm.lm.loading);
            StartCoroutine(Cor_GoToMain());

            total_jp = 0;
            jp = 0;
            exp = 0;
            lv = 0;
            PlayerPrefs.SetInt(total_jp_savename, 0);
            PlayerPrefs.SetInt(jp_savename, 0);
            PlayerPrefs.SetString(exp_savename, "0");
            PlayerPrefs.SetInt(lv_savename, 0);

            gm.rm.rp += sumExp;
        }
    }

}
