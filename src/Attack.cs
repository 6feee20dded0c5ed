/*
 * Turns pointer presses on this object into attacks through gm.OneClick, in one of two modes
 * chosen by gm.push_attack. In tap mode each press fires one attack, up to touch_limit presses
 * held at once. In push mode the first press starts a coroutine that attacks every auto_atk_gap
 * real-time seconds while held. Releasing decrements the count and stops all coroutines. The
 * chosen mode is saved under push_atk_state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Attack : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool is_auto_atk_run = false;

    public bool is_click = false;
    public int touch_limit;

    [SerializeField]
    private int _touch_count = 0;
    public int touch_count
    {
        get
        {
            return _touch_count;
        }
        set
        {
            // Clamped to 0..touch_limit, so extra releases never drive it negative and presses
            // past the limit are ignored.
            _touch_count = Mathf.Clamp(value, 0, touch_limit);
        }
    }

    public float auto_atk_gap;

    // 자동 공격 Toggle 관련 정보.
    public GameObject btn_push_atk;
    public Text txt_push_atk;
    public WaitForSecondsRealtime AutoAtkWaitTime;
    // 현재 자동 공격 여부를 Toggle로 체크 해주는 역할. 
    // GameObject.Setactive(true, false)를 구분 해줘야만 해서 사용.
    public bool push_atk_on;

    GameManager gm;

    void Awake()
    {
        gm = GameManager.instance;
        // The coroutine waits with WaitForSecondsRealtime, so auto attack timing ignores
        // Time.timeScale.
        auto_atk_gap = 0.01f;

        //자동공격 상태 업데이트
        if (PlayerPrefs.HasKey("push_attack"))
        {
            btn_push_atk.SetActive(true);
            switch (PlayerPrefs.GetInt("push_atk_state"))
            {
                case 0:
                    push_atk_on = false;
                    gm.push_attack = false;
                    touch_limit = 2;
                    PlayerPrefs.SetInt("push_atk_state", 0);
                    txt_push_atk.text = gm.lm.on;
                    break;
                case 1:
                    push_atk_on = true;
                    gm.push_attack = true;
                    touch_limit = 1;
                    PlayerPrefs.SetInt("push_atk_state", 1);
                    txt_push_atk.text = gm.lm.off;
                    break;
            }
        }

        AutoAtkWaitTime = new WaitForSecondsRealtime(auto_atk_gap);
    }

    /// <summary>
    /// Repeats the Awake setup so the stored mode can be re-read later.
    /// </summary>
    public void Load()
    {
        //자동공격 상태 업데이트
        if (PlayerPrefs.HasKey("push_attack"))
        {
            btn_push_atk.SetActive(true);
            switch (PlayerPrefs.GetInt("push_atk_state"))
            {
                case 0:
                    push_atk_on = false;
                    gm.push_attack = false;
                    touch_limit = 2;
                    PlayerPrefs.SetInt("push_atk_state", 0);
                    txt_push_atk.text = gm.lm.on;
                    break;
                case 1:
                    push_atk_on = true;
                    gm.push_attack = true;
                    touch_limit = 1;
                    PlayerPrefs.SetInt("push_atk_state", 1);
                    txt_push_atk.text = gm.lm.off;
                    break;
            }
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
            is_click = true;

        if (gm.push_attack)
        {
            // Only the first press starts the coroutine. The push-mode limit of 1 keeps later
            // presses from raising the count.
            if (touch_count == 0 && is_auto_atk_run == false)
            {
                touch_count++;
                StartCoroutine(Cor_Auto_Attack());
                is_auto_atk_run = true;
            }
        }

        else if (gm.push_attack == false && touch_count < touch_limit)
        {
            touch_count++;
            gm.OneClick();
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        // Any release stops auto attack, even if another pointer is still down.
        touch_count--;

        if (touch_count <= 0)
        {
            is_click = false;
            is_auto_atk_run = false;
        }

        StopAllCoroutines();
    }

    private IEnumerator Cor_Auto_Attack()
    {
        while (true)
        {
            //clck은 연속클릭을 방지 하기 위한 체크 함수.
            if (is_click)
            {
                gm.OneClick();
            }

            yield return new WaitForSecondsRealtime(auto_atk_gap);
        }
    }

    /// <summary>
    /// Flips the mode, its touch limit (1 for push, 2 for tap) and the label, then saves the state.
    /// The label shows gm.lm.on while push mode is off.
    /// </summary>
    public void Push_Atk_OnOff()
    {
        if (push_atk_on)
        {
            push_atk_on = false;
            gm.push_attack = false;
            touch_limit = 2;
            PlayerPrefs.SetInt("push_atk_state", 0);
            txt_push_atk.text = gm.lm.on;
        }

        else
        {
            push_atk_on = true;
            gm.push_attack = true;
            touch_limit = 1;
            PlayerPrefs.SetInt("push_atk_state", 1);
            txt_push_atk.text = gm.lm.off;
        }
    }
}
