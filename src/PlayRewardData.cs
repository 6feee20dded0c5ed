using UnityEngine;
using System;

/// <summary>
/// Play reward thresholds; each pr_ field is the count of an action needed to earn pr_reward once.
/// </summary>
[Serializable]
public class PlayRewardData 
{
    /// <summary>
    /// ## 한번당 보상
    /// </summary>
    public int pr_reward;

    /// <summary>
    /// 터치
    /// </summary>
    public int pr_touch;

    /// <summary>
    /// 몹 킬
    /// </summary>
    public int pr_mob_kill;

    /// <summary>
    /// 접속시간 (단위 : 시간)
    /// </summary>
    public int pr_play_time;

    /// <summary>
    /// 자동환생 (0개 1개)
    /// </summary>
    public int pr_rebirth;

    /// <summary>
    /// 영웅의 포상 퀘스트 보상 (1개)
    /// </summary>
    public int pr_quest;

    /// <summary>
    /// 우편 System 보상 (1개)
    /// </summary>
    public int pr_mail;

    /// <summary>
    /// 천리검 사용횟수
    /// </summary>
    public int pr_skill;

    /// <summary>
    /// 루비비행 보상 (30NC)
    /// </summary>
    public int pr_ruby_fly;

    /// <summary>
    /// 포션 사용 (10개)
    /// </summary>
    public int pr_potion;

    /// <summary>
    /// 광고보상사용
    /// </summary>
    public int pr_ads;

    /// <summary>
    /// 보스마리핏 수락
    /// </summary>
    public int pr_boss_kill;

    /// <summary>
    /// 스테이지 포인트  수치(예 26이면 100의 26%, 즉 0.26개) -> 
    /// </summary>
    public int pr_stage;

    /// <summary>
    /// 검술 레벨
    /// </summary>
    public int pr_swordsmanship;

    /// <summary>
    /// 루비 조각 보상 (1개)
    /// </summary>
    public int pr_rift;

    /// <summary>
    /// 지옥 퇴치 보상 (1개)
    /// </summary>
    public int pr_dungeon;

    /// <summary>
    /// Epic gacha count, handled like the other pr_ thresholds.
    /// </summary>
    public int pr_epicgacha;
}
