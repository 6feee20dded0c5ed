/*
 * Base class for potion buffs. It holds the stock count, the on flag, UI references and timing
 * fields shared by the subclasses. It declares virtual use, buy, pause and resume methods with
 * empty bodies, which each potion overrides as needed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buff : MonoBehaviour
{
    [SerializeField]
    private int _ea_origin;
    [SerializeField]
    private bool _is_on;
    public Text txt_ea;
    public Text txt_name;
    public Text txt_info;
    public Text txt_cost;
    public Image img_time_gauge;
    public Image img_cost_type;
    public string save_name;
    public int cost;
    public float time_left;
    public float time_origin;
    public float time_origin_origin;
    public float run_time;

    public readonly int MAX_EA = 9999;

    #region 프로퍼티
    [SerializeField]
    virtual public int ea
    {
        get { return _ea_origin; }
        set
        {
            // Out-of-range values are stored as the nearest bound: -1 becomes 0 and 10000 becomes
            // 9999.
            _ea_origin = Mathf.Clamp(value, 0, MAX_EA);
        }
    }

    virtual public bool is_on
    {
        get { return _is_on; }
        set
        {
            _is_on = value;
        }
    }
    #endregion

    #region 버프 사용
    virtual public void Use()
    {

    }

    virtual public void ActivePotion()
    {

    }

    virtual public void Ask_Buy()
    {

    }

    virtual public void Buy()
    {

    }

    public void Potion_Sound()
    {
        // The integer Random.Range excludes its upper bound, so this plays Potion_0, Potion_1 or
        // Potion_2.
        int i = Random.Range(0, 3);
        GameManager.instance.Play_SoundEff("Potion_" + i);
    }

    virtual public void PausePotion()
    {

    }

    virtual public void ResumePotion()
    {

    }

    #endregion
}
