using UnityEngine;

[System.Serializable]
public class EpicSword
{
    public string Id; // 어떤 검 정보인지
    public EpicSwordRankType RankType; // 등급
    public int Mastery; // 숙달도
    public int[] Perk_Level; // 퍽 레벨
    public int UpgradeCount; // 업그레이드 횟수
    public int Level; // 레벨
    public int Hon; // 진화
    public bool IsHave; // 소유 여부

    /// <summary>
    /// Perk_Level shares the same array, so changes show in both; IsHave is not copied and stays
    /// false.
    /// </summary>
    public EpicSword Copy()
    {
        return new EpicSword()
        {
            Id = Id,
            RankType = RankType,
            Mastery = Mastery,
            UpgradeCount = UpgradeCount,
            Perk_Level = Perk_Level,
            Level = Level,
            Hon = Hon
        };
    }
}
