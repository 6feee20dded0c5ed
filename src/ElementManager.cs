/*
 * Keeps the element scroll count and starts a timed element mode. Awake sets the defaults and
 * loads the saved count before use. Use spends one scroll and opens the selection window. Select
 * then casts select_element to Element_Type, closes the window and starts the timer coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ElementManager : MonoBehaviour
{
    GameManager gm;

    [SerializeField]
    private int _element_scroll;

    // 현재 원소화 타입
    public Element_Type current_element;

    // 원소화 활성화 여부
    public bool is_on;

    // 원소화 남은 시간
    public int element_time;

    // 최초 원소화 시간
    public int element_time_origin;

    // 원소화 오브젝트 틀
    public GameObject win_select;

    // 선택된 원소화 타입
    public int select_element { get; set; }

    // 보유 중인 원소화 주문서
    public int element_scroll
    {
        get { return _element_scroll; }
        // Every write is clamped to 0–999 and saved right away; for example, assigning 1200 stores
        // 999.
        set { _element_scroll = Mathf.Clamp(value, 0, 999); PlayerPrefs.SetInt(element_scroll_ea_savename, element_scroll); }
    }

    public string element_scroll_ea_savename;

    public int time_gap;

    IEnumerator Cor_Currnt_Timer;

    private void Awake()
    {
        gm = GameManager.instance;

        element_time_origin = 60;
        time_gap = 1;
        element_scroll_ea_savename = "element_scroll_ea";
        
        Setting();
    }

    void Setting()
    {
        // Loads the saved count straight into the backing field, passing 1 as the default.
        gm.Load_Int_v2(ref element_scroll_ea_savename, ref _element_scroll, 1);
    }

    // 원소폭주 주문서 사용
    public void Use()
    {
        // With no scrolls left nothing happens and the window stays closed.
        if (element_scroll > 0)
        {
            win_select.SetActive(true);
            element_scroll--;
        }
    }

    // 원소폭주 활성화
    public void Select()
    {
        current_element = (Element_Type)select_element;
        win_select.SetActive(false);
        Start_Timer();
    }

    public void Refresh()
    {

    }

    public void Start_Timer()
    {
        // Keeps the enumerator in Cor_Currnt_Timer so the running timer can be referenced later.
        Cor_Currnt_Timer = Cor_Timer();
        StartCoroutine(Cor_Currnt_Timer);
    }


    IEnumerator Cor_Timer()
    {
        // Waits time_gap × gm.time_mult seconds of scaled time, for example 1 × 2 = 2, and then
        // ends.
        yield return new WaitForSeconds(time_gap * gm.time_mult);
    }
}
