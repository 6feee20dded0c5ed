/*
 * Serializable wrapper holding an array of BossInfo entries, with no logic.
 */
using UnityEngine;

[System.Serializable]  
public class MonsterInfo_t
{
    public BossInfo[] mob;
}
