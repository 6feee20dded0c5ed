using UnityEngine;

[System.Serializable]
public class SwordUpgradeRequirement
{
    /// <summary>
    /// Stored as text; parsing is left to the reader.
    /// </summary>
    public string req_upg_ego;    // 강화별 요구 강화정수    
}
