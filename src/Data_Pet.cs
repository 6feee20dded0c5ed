using UnityEngine;

/// <summary>
/// Pet table row; the five grade fields are reward multipliers, and pet_stat_type picks which one a
/// pet upgrades.
/// </summary>
[System.Serializable]
public class Data_Pet
{
    /// <summary>
    /// 보상배수(영혼회수)
    /// </summary>
    public float pet_grade_1;

    /// <summary>
    /// 보상배수(킬)
    /// </summary>
    public float pet_grade_2;

    /// <summary>
    /// 보상배수(미션)
    /// </summary>
    public float pet_grade_3;

    /// <summary>
    /// 보상배수(라운지)
    /// </summary>
    public float pet_grade_4;

    /// <summary>
    /// 보상배수(명예)
    /// </summary>
    public float pet_grade_5;

    /// <summary>
    /// 해당하는 펫 강화 타입.
    /// </summary>
    public pet_stat_type pet_stat_type;
}
