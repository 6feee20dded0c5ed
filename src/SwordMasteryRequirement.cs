using UnityEngine;

[System.Serializable]
public class SwordMasteryRequirement
{
    /// <summary>
    /// All requirements are text; each grade pairs an eternal and an elemental amount.
    /// </summary>
    public string req_mastery_rfp_c;           // 일반 이터널요구량
    public string req_mastery_elemental_c;      // 일반 원소요구량
    public string req_mastery_rfp_b;          // 마법 이터널요구량
    public string req_mastery_elemental_b;       // 마법 원소요구량
    public string req_mastery_rfp_a;           // 고급 이터널요구량
    public string req_mastery_elemental_a;        // 고급 원소요구량
    public string req_mastery_rfp_s;           // 유니크 이터널요구량
    public string req_mastery_elemental_s;          // 유니크 원소요구량
}
