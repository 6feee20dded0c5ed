using UnityEngine;
using System;

/// <summary>
/// Skin shop row with four parallel slots (helmet, costume, back, effect), each with a name, a cost
/// type, a cost and a stat.
/// </summary>
[Serializable]
public class Skin_Data 
{
    /// <summary>
    /// ## data_skin_cape
    /// 등록된 머리의 스킨 이팩트 이름들
    /// </summary>
    public string helmet_name;

    /// <summary>
    /// 구매 비용타입
    /// </summary>
    public Cost_Type helmet_cost_type;

    /// <summary>
    /// 구매 비용
    /// </summary>
    public string helmet_cost;

    /// <summary>
    /// 스탯+ 몇%
    /// </summary>
    public int helmet_stat;
    
    ///////////////////////////////////////////////////////////////////////

    /// <summary>
    /// ## data_skin_cape
    /// 등록된 코스튬의 스킨 이팩트 이름들
    /// </summary>
    public string costume_name;

    /// <summary>
    /// 구매 비용타입
    /// </summary>
    public Cost_Type costume_cost_type;

    /// <summary>
    /// 구매 비용
    /// </summary>
    public string costume_cost;

    /// <summary>
    /// 스탯+ 몇%
    /// </summary>
    public int costume_stat;

    ///////////////////////////////////////////////////////////////////////

    /// <summary>
    /// ## data_skin_cape
    /// 등록된 머리의 스킨 이팩트 이름들
    /// </summary>
    public string back_name;

    /// <summary>
    /// 구매 비용타입
    /// </summary>
    public Cost_Type back_cost_type;

    /// <summary>
    /// 구매 비용
    /// </summary>
    public string back_cost;

    /// <summary>
    /// 스탯+ 몇%
    /// </summary>
    public int back_stat;

    ///////////////////////////////////////////////////////////////////////

    /// <summary>
    /// ## data_skin_cape
    /// 등록된 이펙트 스킨 이믺이 이팩트 이름들
    /// </summary>
    public string effect_name;

    /// <summary>
    /// 구매 비용타입
    /// </summary>
    public Cost_Type effect_cost_type;

    /// <summary>
    /// 구매 비용
    /// </summary>
    public string effect_cost;

    /// <summary>
    /// 스탯+ 몇%
    /// </summary>
    public int effect_stat;
}
