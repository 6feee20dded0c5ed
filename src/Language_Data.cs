using UnityEngine;
using System;

/// <summary>
/// One localized string, with a field for each supported language; field names are spelled as they
/// appear in the sheet columns.
/// </summary>
[Serializable]
public class Language_Data 
{
    /// <summary>
    /// 영어 텍스트
    /// </summary>
    public string eng;

    /// <summary>
    /// 한글 텍스트
    /// </summary>
    public string kor;


    /// <summary>
    /// 포르투갈 텍스트
    /// </summary>
    public string port;

    /// <summary>
    /// 프랑스 텍스트
    /// </summary>
    public string french;

    /// <summary>
    /// 독일어 텍스트
    /// </summary>
    public string german;

    /// <summary>
    /// 중국(간체) 텍스트
    /// </summary>
    public string china;

    /// <summary>
    /// 대만(번체) 텍스트
    /// </summary>
    public string taiwan;

    /// <summary>
    /// 일본어 텍스트
    /// </summary>
    public string japan;

    /// <summary>
    /// 러시아어 텍스트
    /// </summary>
    public string russia;

    /// <summary>
    /// 스페인 텍스트
    /// </summary>
    public string spain;

    /// <summary>
    /// 이탈리어 텍스트
    /// </summary>
    public string itallia;

    /// <summary>
    /// 덴마크 텍스트
    /// </summary>
    public string dansk;

    /// <summary>
    /// 네덜란드 텍스트
    /// </summary>
    public string dutch;

    /// <summary>
    /// 노르드 텍스트
    /// </summary>
    public string norsk;

    /// <summary>
    /// 스웨덴 텍스트
    /// </summary>
    public string svenska;

    /// <summary>
    /// 터키 텍스트
    /// </summary>
    public string turky;
}
