using UnityEngine;

[System.Serializable]
public class SwordPerkInfo
{
    public string perk_id;      // 퍽 ID
    public string perk_name;      // 퍽 이름
    public string perk_img;      // 퍽 사진

    /// <summary>
    /// Each stat is a type, operator and value kept as text, applied by the reader.
    /// </summary>
    public string stat_1_type;        // 퍽 스탯 1 타입
    public string stat_1_opreator;    // 퍽 스탯 1 연산자
    public string stat_1_value;       // 퍽 스탯 1 value

    public string stat_2_type;          // 퍽 스텟 2 타입
    public string stat_2_opreator;      // 퍽 스텟 2 연산자
    public string stat_2_value;         // 퍽 스텟 2 value

    public string perk_desc;                   // 퍽 설명
    public string perk_language;
}
