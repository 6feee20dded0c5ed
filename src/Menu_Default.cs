using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Scene references for one menu entry, filled in through the Inspector rather than loaded from a
/// sheet.
/// </summary>
[Serializable]
public class Menu_Default
{
    /// <summary>
    /// 대상 메뉴
    /// </summary>
    public GameObject obj_menu;

    /// <summary>
    /// 메뉴 아이콘
    /// </summary>
    public Image img_icon;

    /// <summary>
    /// 메뉴 타이틀
    /// </summary>
    public Text txt_head;

    /// <summary>
    /// 메뉴 정보
    /// </summary>
    public Text txt_info;

    /// <summary>
    /// 메뉴 등록 비용 타입(재화인지 조건인지를 나타내는 아바타 이미지 종류)
    /// </summary>
    public Image img_cost_type;

    /// <summary>
    /// 등록 비용
    /// </summary>
    public Text txt_cost;
}
