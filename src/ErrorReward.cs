using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;
using Keiwando.BigInteger;

/// <summary>
/// 게임 시스템상 오류가 있을 시 보상을 진행하는 클래스
/// - 잦은 빈도로 발생하지 않는 오류들 입니다
/// - 오류 보상이 다시 발생하지 않도록 핸들링 해줍니다
/// </summary>
public class ErrorReward : MonoBehaviour
{
    /// <summary>
    /// Holds only UI and save-key references; Awake caches GameManager.instance.
    /// </summary>
    GameManager gm;
    public GameObject btn_reward;
    public GameObject msg_reward;
    public string ruby_reward_savename;

    void Awake ()
    {
        gm = GameManager.instance;
    }
}
