using UnityEngine;

[System.Serializable]
public class SwordEvolRequirement
{
    public string grade;  // 검 등급

    /// <summary>
    /// Each field ties a level step to the piece grade it needs.
    /// </summary>
    public int level_10_hon_c_req;  // 일반  조각 요구량  
    public int level_20_hon_b_req;  // 마법  조각 요구량
    public int level_30_hon_a_req;  // 고급  조각 요구량
    public int level_40_hon_s_req;  // 유니크  조각 요구량
}
