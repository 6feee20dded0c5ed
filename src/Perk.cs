using UnityEngine;

[System.Serializable]
public class Perk
{
    public int perk_num;
    public string perk_name;
    public string perk_info;
    public bool core;
    public int lv;
    public int lv_max;

    // 데이터 표에서 가져온 값, 이 값에 곱하는 것으로 수치 표시
    public string amount;
    public string amount_2;

    // 데이터 표에서 가져온 값, 레벨에 따른 증가치
    public string[] data_amount;

    // 저장용 키값
    public string lv_savename;

    // 카운트 스텟 분류
    public ECountStatType count_stat_type;

    public string info()
    {
        // When perk_info contains a {1} placeholder, both amounts are filled in. For example, "{0}
        // and {1}" with "5" and "3" gives "5 and 3".
        if (perk_info.Contains("{1"))
            return string.Format(perk_info, amount, amount_2);
        else
            return string.Format(perk_info, amount);
    }
}
