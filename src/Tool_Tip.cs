using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Tooltip row pairing an image path with its message text.
/// </summary>
[System.Serializable]
public class Tool_Tip
{
    /// <summary>
    /// 이미지 파일경로
    /// </summary>
    public string img_path;

    /// <summary>
    /// 툴팁 메시지
    /// </summary>
    public string tip;
}
