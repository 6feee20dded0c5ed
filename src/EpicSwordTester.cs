/*
 * A Unity immediate-mode GUI panel for testing EpicSwordManager, reached through its static
 * instance. Each OnGUI pass rebuilds the whole layout. It reads three text fields holding sword
 * ids and turns each button press into one manager call. Earning, selecting and equipping use the
 * typed ids. Upgrade, level-up and mastery use the manager's CurSelectingSwordId instead of any
 * field. A right-hand column shows the manager's status text, and a perk section appears only
 * while the select field names a sword found in the inventory.
 */
using System.Linq;
using UnityEngine;
using System;
using UnityEngine.Events;


public class EpicSwordTester : MonoBehaviour
{
    private GUIStyle style = new GUIStyle();
    /// <summary>
    /// Reference width for font scaling: with a 1280-pixel-wide screen, OnGUI sets fontSize to 14 *
    /// (1280 / 640) = 28.
    /// </summary>
    private Vector2 nativeSize = new Vector2(640, 480);
    private string tempInfo = string.Empty;
    /// <summary>
    /// BeginScrollView returns the updated offset, so it is kept here to preserve scrolling between
    /// passes.
    /// </summary>
    private Vector2 scroolPos = new Vector2();
    private string tempStr;
    /// <summary>
    /// The three id fields start as "none"; DrawPerkInvestUI draws nothing while the select field
    /// still holds that value.
    /// </summary>
    string swordIdInputToEarn = "none";
    string swordIdInputToSelect = "none";
    string swordIdInputToEquip = "none";

    /// <summary>
    /// Reads EpicSwordManager.instance on every access rather than caching it, so each call uses
    /// whatever instance is current.
    /// </summary>
    private EpicSwordManager epicSwrodManger
    {
        get
        {
            return EpicSwordManager.instance;
        }
    }
    string tempBigInt = string.Empty;
    /// <summary>
    /// Fills a width*height array with one colour. Apply uploads it, without which the SetPixels
    /// result would not show.
    /// </summary>
    private Texture2D MakeTex(int width, int height, Color col)
    {
        Color[] pix = new Color[width * height];
        for (int i = 0; i < pix.Length; ++i)
        {
            pix[i] = col;
        }
        var result = new Texture2D(width, height);
        result.SetPixels(pix);
        result.Apply();
        return result;
    }
    void Start()
    {
        var sword = epicSwrodManger.GetSwordInfoFromSheetData(EpicSwordRankType.S);
        Debug.Log("gndfjl" + sword.Count);
        Debug.Log("gndfjl" + sword[0]);

    }
    void OnGUI()
    {
        // Font size scales linearly with screen width, is truncated to int, and is recomputed
        // every pass.
        style.fontSize = (int)(14 * (Screen.width / nativeSize.x));
        style.stretchWidth = true;
        style.stretchHeight = true;
        style.alignment = TextAnchor.MiddleCenter;
        style.margin = new RectOffset(10, 10, 10, 10);
        style.border = new RectOffset(5, 5, 5, 5);
        // OnGUI can run several times per frame, so the 600x1 background texture is created once
        // and reused.
        if (style.normal.background == null)
            style.normal.background = MakeTex(600, 1, Color.white);
        style.normal.textColor = Color.black;
        style.wordWrap = true;

        GUILayout.FlexibleSpace();
        GUILayout.Space(120);
        // A 300-pixel inset is followed by a left column of input controls and a right column for
        // the status text.
        GUILayout.BeginHorizontal();
        GUILayout.Space(300);
        GUILayout.ExpandWidth(true);
        GUILayout.ExpandHeight(true);
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();


        GUILayout.BeginHorizontal();
        // TextField returns the edited text, so assigning it back is what keeps the tester's
        // typing between passes.
        swordIdInputToEarn = GUILayout.TextField(swordIdInputToEarn, style);

        OnClickButton("이 마검 얻기", AddEpicSword);
        OnClickButton("이 마검 혼 얻기", AddEpicSwordHon);
        GUILayout.EndHorizontal();

        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        swordIdInputToSelect= GUILayout.TextField(swordIdInputToSelect, style);
        OnClickButton("이 마검 선택 ( 소지 한 것 중 )", SelectHaveSword);
        GUILayout.EndHorizontal();


        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        swordIdInputToEquip = GUILayout.TextField(swordIdInputToEquip, style);
        OnClickButton("이 마검 장착 ( 소지 한 것 중 )", EquipSword);
        OnClickButton(" 마검 장착해제 ", UnEquipSword);
        OnClickButton("모든 혼 얻기", Earn_99999_Every_Hon);
        GUILayout.EndHorizontal();

        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        OnClickButton("선택된 마검 업글  ( 소지 한 것 중 )", UpgradeSword);
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        OnClickButton("선택된 마검 레벨업 ( 소지 한 것 중 )", LevelUpSword);
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        OnClickButton("선택된 마검 숙련도 업 ( 소지 한 것 중 )", MasteryUp);
        GUILayout.EndHorizontal();
        OnClickButton("보유 마검 초기화 ", ClearInven);
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        GUILayout.EndHorizontal();
        // Shows GetInfo's result: empty while the inventory is empty, otherwise tempStr.
        GUILayout.Label(GetInfo());

        DrawPerkInvestUI();

        OnClickButton("공격력 계산 ", GetInfoValue);





        GUILayout.EndHorizontal();

        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        OnClickButton("에픽 마검 정보 갱신 ! ", GetCurEPicsowrdStatud);

        // tempInfo only changes when GetCurEPicsowrdStatud runs, so the view shows the last
        // refreshed state.
        scroolPos = GUILayout.BeginScrollView(scroolPos, style);
        GUILayout.Label(tempInfo, style);
        GUILayout.EndScrollView();

        GUILayout.EndVertical();

        GUILayout.EndHorizontal();
    }


    public void ClearInven()
    {
        epicSwrodManger.ClearInventory();
    }

    /// <summary>
    /// Copies the manager's test string into the right-hand scroll view and logs it.
    /// </summary>
    public void GetCurEPicsowrdStatud()
    {
        tempInfo = epicSwrodManger.GetStringInfoForTest();
        Debug.Log(tempInfo);
    }
    string GetInfo()
    {
        if (epicSwrodManger.GetInventoryCount() == 0)
        {
            return string.Empty;
        }



        return tempStr;
    }

    /// <summary>
    /// Only clears tempStr, which is what GetInfo returns once the inventory has at least one
    /// sword.
    /// </summary>
    public void GetInfoValue()
    {
        tempStr = string.Empty;
    }
    /// <summary>
    /// Lists one row per entry in the selected sword's Perk_Level. Each row has the perk name and a
    /// "+" button. Rows at positions 0–3 get the names sword_perk_1 to sword_perk_4; later
    /// positions get only a button.
    /// </summary>
    void DrawPerkInvestUI()
    {
        if(swordIdInputToSelect == "none")
        {
            return;
        }

        if(epicSwrodManger.GetSwordOnInven(swordIdInputToSelect) == null)
        {
            return;
        }

        GUILayout.Label("선택 중인 마검의 퍽 상태 ", style);
        var targetSword = epicSwrodManger.GetSwordOnInven(swordIdInputToSelect);
        if (targetSword == null)
        {
            return;
        }
        // Perk names come from GetEpicSwordInfo with the typed id, while point counts and
        // investment use the inventory sword's Id.
        var swordPerkInfo = epicSwrodManger.GetEpicSwordInfo(swordIdInputToSelect);
        GUILayout.Label("이 마검의 남은 투자가능  퍽 포인트 :  " + epicSwrodManger.GetPerkPointHave(targetSword.Id), style);



        int index = 0;

        GUILayout.BeginVertical();

      
        foreach (var perkLevel in targetSword.Perk_Level)
        {
            GUILayout.BeginHorizontal();
            switch (index)
            {
                case 0:
                    GUILayout.Label(swordPerkInfo.sword_perk_1, style);
                    break;

                case 1:
                    GUILayout.Label(swordPerkInfo.sword_perk_2, style);
                    break;

                case 2:
                    GUILayout.Label(swordPerkInfo.sword_perk_3, style);
                    break;

                case 3:
                    GUILayout.Label(swordPerkInfo.sword_perk_4, style);
                    break;
            }
            if (GUILayout.Button("+", style, GUILayout.Width(100)))
            {
                // Passes the row's position, not the perk level, so pressing the third row's
                // button invests at index 2.
                epicSwrodManger.InvestPerkPoint(index, targetSword.Id);
            }

            index++;

            GUILayout.EndHorizontal();

        }
        GUILayout.EndVertical();


    }

    /// <summary>
    /// Adds 20 hon to each id returned by GetTotalAllSwordId.
    /// </summary>
    public void Earn_99999_Every_Hon()
    {
        var swordIds = epicSwrodManger.GetTotalAllSwordId();

        foreach(var swordId in swordIds)
        {
            epicSwrodManger.AddHon(swordId, 20);
        }
    }

    public void MasteryUp()
    {
        epicSwrodManger.TryMasteryUp(epicSwrodManger.CurSelectingSwordId);
    }

    public void LevelUpSword()
    {
        epicSwrodManger.TryLevelUp(epicSwrodManger.CurSelectingSwordId);
    }

    public void UpgradeSword()
    {
        epicSwrodManger.TryUpgrade(epicSwrodManger.CurSelectingSwordId);
    }

    public void UnEquipSword()
    {
        epicSwrodManger.UnEquip();
    }
    public void EquipSword()
    {
        epicSwrodManger.Equip(swordIdInputToEquip);
    }

    public void SelectHaveSword()
    {
        epicSwrodManger.Select(swordIdInputToSelect);
    }

    public void AddEpicSword()
    {
        epicSwrodManger.AddToInventory(swordIdInputToEarn);
    }

    public void AddEpicSwordHon()
    {
        // AddHon is called twice with the earn field's id, so one press makes two calls.
        epicSwrodManger.AddHon(swordIdInputToEarn);
        epicSwrodManger.AddHon(swordIdInputToEarn);
    }

    /// <summary>
    /// GUILayout.Button returns true on the pass that handles the click, so the action runs inside
    /// OnGUI during layout.
    /// </summary>
    void OnClickButton(string buttonTitle, UnityAction action)
    {
        if (GUILayout.Button(buttonTitle, style))
        {
            action();
        }
    }
}
