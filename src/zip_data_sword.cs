using System;

/// <summary>
/// Save copy of a sword awakening row.
/// </summary>
[Serializable]
public class zip_data_sword{
    /// <summary>
    /// The underscore fields are not set here and start as null.
    /// </summary>
    public zip_data_sword(SwordInfo swordInfo)
    {
        this.evol_atk = swordInfo.evol_atk;
        this.evol_cost = swordInfo.evol_cost;
        this.evol_percent = swordInfo.evol_percent;
        this.swordsmanship_amount = swordInfo.swordsmanship_amount;
    }
    /// <summary>
    /// 각성 비용
    /// </summary>
    public  string evol_cost;
    public string _evol_cost;

    /// <summary>
    /// 각성 확률
    /// </summary>
    public float evol_percent;

    /// <summary>
    /// 요구 검술레벨
    /// </summary>
    public string swordsmanship_amount;
    public string _swordsmanship_amount;

    /// <summary>
    /// 각성 검 공격력
    /// </summary>
    public int evol_atk;
}
