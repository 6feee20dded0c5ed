using UnityEngine;
using System;

/// <summary>
/// One boss entry; mob_kind tells a mini boss apart from the main boss.
/// </summary>
[Serializable]
public class BossInfo
{
    /// <summary>
    /// 몹 종류(boss = 미니보스, boss_boss 보스)
    /// </summary>
    public mob_list mob_kind;
    public string mob_code;
    public string mob_name;
    public Color dead_color;
    public Mob_Size size;
}
