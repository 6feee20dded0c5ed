/*
 * Serializable row of monster values kept as strings; zip_data_monster's constructor copies every
 * field.
 */
using UnityEngine;

[System.Serializable]  // Unity에서 시리얼라이즈 시킬 양식을 추가해줌.
public class Data_Monster
{
    public string hp;
    public string hp_boss;
    public string rift_mob_hp;
    public string rift_boss_hp;
    public string drop_soul;
    public string rift_rp_boss_hp;
    public string rift_rp_drop;
}
