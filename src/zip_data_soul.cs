/*
 * Copies the two cost strings of a Soul into a serializable object. _sword_lvup_cost and
 * _tap_soul_cost stay null unless set after construction.
 */
using System;

/// <summary>
/// 잡다구리한 데이타 정보
/// </summary>
[Serializable]
public class zip_data_soul
{
    public zip_data_soul(Soul soul)
    {
        this.sword_lvup_cost = soul.sword_lvup_cost;
        this.tap_soul_cost = soul.tap_soul_cost;
    }

    public string sword_lvup_cost;
    public string tap_soul_cost;
    public string _sword_lvup_cost;
    public string _tap_soul_cost;

}
