using UnityEngine;
using System;

/// <summary>
/// Mail sender record; character_script holds all of this character's lines, one per element.
/// </summary>
[Serializable]
public class Mail_Character 
{
    /// <summary>
    /// 캐릭터 코드
    /// </summary>
    public string character_code;

    /// <summary>
    /// 캐릭터 이름
    /// </summary>
    public string character_name;

    /// <summary>
    /// 캐릭터 대사
    /// </summary>
    public string[] character_script;
}
