using UnityEngine;
using System;

/// <summary>
/// Sword skin row; the rift_ fields describe the dimension sword and the evol_ fields describe the
/// awakened sword.
/// </summary>
[Serializable]
public class Sword_Skin 
{
    /// <summary>
    /// 기본 검 이름
    /// </summary>
    public string skin_name;

    /// <summary>
    /// 차원검 이름
    /// </summary>
    public string rift_skin_name;

    /// <summary>
    /// 차원검 비용
    /// </summary>
    public int rift_skin_cost;

    /// <summary>
    /// 추가되는 차원석 양
    /// </summary>
    public int rift_skin_stat;


    /// <summary>
    /// 검의 크기
    /// </summary>
    public int rift_skin_size;
    
    /// <summary>
    /// 검의 종과 이펙트 타입
    ///  최대값 30
    /// </summary>
    public int rift_skin_kind;

    /// <summary>
    /// 각성 검 사이즈
    /// </summary>
    public int evol_skin_size;

    /// <summary>
    /// 각성 검 종류
    /// </summary>
    public int evol_skin_kind;
}
