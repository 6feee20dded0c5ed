using UnityEngine;

/// <summary>
/// Stage point table row; large values are held as strings so they can exceed the range of numeric
/// fields.
/// </summary>
[System.Serializable]  // Unity에서 시리얼라이즈 시킬 양식을 추가해줌.
public class Data_Stage_Point
{
    public string stg_atk;
    public string stg_soul_drop;

    public string stg_crit_atk;
    public string stg_soul_atk;

    public int stg_point_cost;
}
