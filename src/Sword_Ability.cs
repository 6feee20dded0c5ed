using UnityEngine;

/// <summary>
/// Sword ability values, held both as the ability array and as named fields.
/// </summary>
[System.Serializable]
public class Sword_Ability
{
    public int[] ability;

    /// <summary>
    /// 능력치 - 공격력 상승
    /// </summary>
    public int atk_boost;

    /// <summary>
    /// 능력치 - 공격력 보완
    /// </summary>
    public int atk_bonus;

    /// <summary>
    /// 능력치 - 치명타 배율 추가
    /// </summary>
    public int crit_mult;

    /// <summary>
    /// 능력치 - 터치당 영혼 추가
    /// </summary>
    public int tap_soul;

    /// <summary>
    /// 능력치 - 킬 영혼 보상 증가
    /// </summary>
    public int sword_drop_soul;

    /// <summary>
    /// 능력치 - 영혼딜 약화
    /// </summary>
    public int soul_atk_boost;

    /// <summary>
    /// 능력치 - 대시 공격력 상승
    /// </summary>
    public int dash_atk_boost;
}
