using UnityEngine;
using Keiwando.BigInteger;

/// <summary>
/// Pairs an arbitrary-size integer with a unit word, so values larger than any fixed-width number
/// can be shown.
/// </summary>
[System.Serializable]

public class BIG_NUM
{
    /// <summary>
    /// 현재 숫자
    /// </summary>
    public BigInteger number;

    /// <summary>
    /// 숫자단위 단어
    /// </summary>
    public string tail;      

}
