/*
 * Keeps a static reference to itself, set in Awake, and offers boss-kill and normal-kill hooks.
 * Both hook bodies are empty, so calling them does nothing yet.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;
using Keiwando.BigInteger;

public class EventHub : MonoBehaviour
{
    // global variables singletone
    public static EventHub instance;

    // object caching
    private GameManager gm
    {
        get
        {
            return GameManager.instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    // 보스킬 이벤트 -----------------------------------------------------------
    // Boss
    public void BossKill()
    {

    }

    // 일반 처치 이벤트 ---------------------------------------------------------
    // Normal
    public void MonsterKill()
    {

    }
}
