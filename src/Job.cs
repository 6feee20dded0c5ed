/*
 * Holds one job skill's level. The lv setter clamps to 0..max_lv, saves under lv_savename and
 * redraws its label, so both fields must be set before lv is assigned. Select makes this item the
 * owning JobKind's current item and refreshes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Job : MonoBehaviour
{
    private GameManager gm;
    public string item_name;
    public JobKind jk;
    public JobType jt;
    public int num;
    public int lc_info;

    public int max_lv, require_lv;
    public Text txt_lv;
    int _lv;
    public string lv_savename;
    public int lv
    {
        get { return _lv; }
        set
        {
            _lv = Mathf.Clamp(value, 0, max_lv);
            PlayerPrefs.SetInt(lv_savename, lv);
            txt_lv.text = string.Format("Lv {0}", lv);
        }
    }
    void Awake()
    {
        gm = GameManager.instance;
    }
    public void Select()
    {
        jk.select_num = num;
        jk.current_item = this;
        jk.Refresh();
    }
}
