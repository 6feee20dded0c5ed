/*
 * Copies the seven string values of a Data_Monster into a serializable object of its own. The
 * constructor sets only those seven, so _drop_soul, _hp_boss and _hp stay null unless assigned
 * after construction.
 */
using System;

[Serializable]
public class zip_data_monster
{
    /// <summary>
    /// A null data_monster throws NullReferenceException on the first field read.
    /// </summary>
    public zip_data_monster(Data_Monster data_monster)
    {
        this.hp = data_monster.hp;
        this.hp_boss = data_monster.hp_boss;
        this.rift_mob_hp = data_monster.rift_mob_hp;
        this.rift_boss_hp = data_monster.rift_boss_hp;
        this.drop_soul = data_monster.drop_soul;
        this.rift_rp_boss_hp = data_monster.rift_rp_boss_hp;
        this.rift_rp_drop = data_monster.rift_rp_drop;
    }
    public string hp;
    public string hp_boss;
    public string rift_mob_hp;
    public string rift_boss_hp;
    public string drop_soul;
    public string rift_rp_boss_hp;
    public string rift_rp_drop;
    public string _drop_soul;
    public string _hp_boss;
    public string _hp;
}
