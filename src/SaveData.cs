using System;

/// <summary>
/// Named save entry whose content is kept as a single string.
/// </summary>
[Serializable]
public class SaveData 
{
    /// <summary>
    /// 세이브 데이타 이름
    /// </summary>
    public string save_name;

    /// <summary>
    /// 세이브 데이타 내용
    /// </summary>
    public string save_data;
}
