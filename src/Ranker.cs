using System;

/// <summary>
/// One entry of the server's stage ranking.
/// </summary>
[Serializable]
public class Ranker
{
    public int rank_num;
    public string ranker_name;
    public int rank_score;
    /// <summary>
    /// "hat/mask/pant/swordType/swordRank", as Avatar.ChangeCostume reads it.
    /// </summary>
    public string rankger_costume;
}
