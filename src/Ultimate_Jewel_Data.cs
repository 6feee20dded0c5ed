using UnityEngine;
using System;

/// <summary>
/// Ultimate jewel parameters; jewel_sharp is a float multiplier and the rest are strings.
/// </summary>
[Serializable]
public class Ultimate_Jewel_Data {
    /// <summary>
    /// 최대 틱 딜
    /// </summary>
    public string jewel_power;

    /// <summary>
    /// 보스 몬스터에게 적은 피해를 입히게 된다
    /// </summary>
    public string jewel_hard;

    /// <summary>
    /// 보스 몬스터에게 입히는 피해가 20배가 된다
    /// </summary>
    public float jewel_sharp;

    /// <summary>
    /// 일반 몬스터를 잡을 때 영혼을 획득할 수 없게 된다
    /// </summary>
    public string jewel_soul;

    /// <summary>
    /// 대시 이벤트가 발생하면 1초마다 몬스터에게 타격을 입히게 된다
    /// (대시 공격 발동중에만)
    /// </summary>
    public string jewel_hunger;

    /// <summary>
    /// 치명타 확률 * (0-5) 난수
    /// 최성능 치명타 배율 * (3-6)난수
    /// </summary>
    public string jewel_crit;
}
