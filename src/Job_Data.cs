/*
 * Serializable job row: an experience requirement held as a string, plus eight numbered int values
 * each for str, dex and wis, from 0 to 7.
 */
using UnityEngine;
using System;

[Serializable]
public class Job_Data 
{
    /// <summary>
    /// 필요 모험 경험치
    /// </summary>
    public string job_exp;

    /// <summary>
    /// 해당레벨의 힘
    /// </summary>
    public int job_str_0;

    /// <summary>
    /// Indices 1 to 7 continue the series begun by job_str_0.
    /// </summary>
    public int job_str_1;
    public int job_str_2;
    public int job_str_3;
    public int job_str_4;
    public int job_str_5;
    public int job_str_6;
    public int job_str_7;

    /// <summary>
    /// 해당레벨의 민첩
    /// </summary>
    public int job_dex_0;

    /// <summary>
    /// Same 1 to 7 numbering as the str group.
    /// </summary>
    public int job_dex_1;
    public int job_dex_2;
    public int job_dex_3;
    public int job_dex_4;
    public int job_dex_5;
    public int job_dex_6;
    public int job_dex_7;

    /// <summary>
    /// 해당레벨의 지혜
    /// </summary>
    public int job_wis_0;

    /// <summary>
    /// Same 1 to 7 numbering as the str and dex groups.
    /// </summary>
    public int job_wis_1;
    public int job_wis_2;
    public int job_wis_3;
    public int job_wis_4;
    public int job_wis_5;
    public int job_wis_6;
    public int job_wis_7;
}
