/*
 * Tracks a charge gauge that fills toward percent_origin and mirrors it on an image fill and a
 * percentage label. It flags is_ready when full and carries any overflow into the next charge.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoulAttack : MonoBehaviour
{
    public bool is_ready;

    public Image img_gauge;
    public Text txt_percent;
    public float percent_origin;
    private float _percent_current;

    /// <summary>
    /// Values at or above percent_origin are clamped to it and the excess is kept: with an origin
    /// of 100, setting 130 leaves 100, stores 30 and sets is_ready.
    /// </summary>
    public float percent_current
    {
        set
        {
            _percent_current = value;
            img_gauge.fillAmount = percent_current * 0.01f;
            if (_percent_current >= percent_origin)
            {
                last_surplus_percent_temp = percent_current - percent_origin;
                _percent_current = percent_origin;
                is_ready = true;
            }
            txt_percent.text = string.Format("{0:N1}%", percent_current);
        }
        get
        {
            return _percent_current;
        }
    }
    private float last_surplus_percent_temp;



    public static SoulAttack instace;
    GameManager gm;

    private void Awake()
    {
        instace = this;
        gm = GameManager.instance;
    }

    /// <summary>
    /// Empties the gauge, then refills it with any stored overflow, so the 30 left over above
    /// starts the next charge at 30.
    /// </summary>
    public void Reset_Soul_Gauge()
    {
        is_ready = false;
        percent_current = 0;


        if (last_surplus_percent_temp > 0)
        {
            float surplus_temp = last_surplus_percent_temp;
            last_surplus_percent_temp = 0;
            percent_current = surplus_temp;
        }
    }
}
