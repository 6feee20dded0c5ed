using UnityEngine;
using System;

/// <summary>
/// Daily reward entry: rk says which currency is given and reward gives the amount.
/// </summary>
[Serializable]
public class Daily_Reward
{
    /// <summary>
    /// 재화의 종류
    /// </summary>
    public reward_kind rk;

    /// <summary>
    /// 재화량
    /// </summary>
    public int reward;
}
