using UnityEngine;
using System;

/// <summary>
/// One dialog line; is_player is stored separately from actor and is not derived from it.
/// </summary>
[Serializable]
public class Dialog_Character
{
    /// <summary>
    /// ### 등록된 배우 리스트
    /// </summary>

    public enum Actor
    {
        player = 0,
        sword = 1,
        girl = 2,
        king = 3,
        guild = 4,
        system = 5,
        bounty_worker = 6,
        novice = 7,
        knight = 8,
        thief = 9,
        smith = 10,
        samurai = 11,
        katana = 12,
        cleric = 13,
        witch = 14,
        hunter = 15,
        battlemage = 16,
        alchemist = 17,
        musketeer = 18,
        crusader = 19,
        juggler = 20,
        lara = 21,
    }

    /// <summary>
    /// 이벤트 대화 배우
    /// </summary>
    public Actor actor;

    /// <summary>
    /// 이벤트 대화 라인
    /// </summary>
    public string line;

    /// <summary>
    /// 이벤트 대화에서 플레이어 여부를 체크함
    /// </summary>
    public bool is_player;
}
