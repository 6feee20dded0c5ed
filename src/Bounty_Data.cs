using UnityEngine;
using System;

/// <summary>
/// Bounty row; hp and badge cost are strings for large values, and badge stats 0 to 5 are int
/// bonuses in the order listed.
/// </summary>
[Serializable]
public class Bounty_Data {
    /// <summary>
    /// 현상범 몬스터 피해량
    /// </summary>
    public string bounty_mob_hp;

    /// <summary>
    /// 보상 비용
    /// </summary>
    public string bounty_badge_cost;

    /// <summary>
    /// 신청 보상 차원석 획득량%
    /// </summary>
    public int bounty_join_reward;

    /// <summary>
    /// 사냥 보상 차원석 획득량
    /// </summary>
    public int bounty_kill_reward;

    /// <summary>
    /// 뱃지 - 영혼 획득량
    /// </summary>
    public int bounty_badge_stat_0;

    /// <summary>
    /// 뱃지 - 치명공격 확률
    /// </summary>
    public int bounty_badge_stat_1;

    /// <summary>
    /// 뱃지 - 치명공격 배율
    /// </summary>
    public int bounty_badge_stat_2;

    /// <summary>
    /// 뱃지 - 일반공격 피해량
    /// </summary>
    public int bounty_badge_stat_3;

    /// <summary>
    /// 뱃지 - 운명의 장난 기회
    /// </summary>
    public int bounty_badge_stat_4;

    /// <summary>
    /// 뱃지 - 운명의 장난 치명타 확률
    /// </summary>
    public int bounty_badge_stat_5;
}
