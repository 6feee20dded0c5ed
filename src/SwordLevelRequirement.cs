using UnityEngine;

[System.Serializable]
public class SwordLevelRequirement
{
    /// <summary>
    /// Stored as text; parsing is left to the reader.
    /// </summary>
    public string req_lv_exp;  // 레벨별 요구 경험치
}
