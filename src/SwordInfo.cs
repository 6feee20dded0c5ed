using UnityEngine;
using System;

/// <summary>
/// Sword awakening row; cost and required level are strings to hold large values, while percent and
/// attack stay numeric.
/// </summary>
[Serializable]
public class SwordInfo
{
    /// <summary>
    /// 각성 비용
    /// </summary>
    public string evol_cost;

    /// <summary>
    /// 각성 확률
    /// </summary>
    public float evol_percent;

    /// <summary>
    /// 요구 검술레벨
    /// </summary>
    public string swordsmanship_amount;

    /// <summary>
    /// 각성 검 공격력
    /// </summary>
    public int evol_atk;
}
