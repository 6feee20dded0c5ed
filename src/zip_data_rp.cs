/*
 * Builds a serializable copy of a Data_Rp row. The constructor copies each of its string costs and
 * ulong values field by field. It also adds one extra field, _rp_acc, which the constructor never
 * sets.
 */
using System;
[Serializable]
public class zip_data_rp
{
    /// <summary>
    /// Each value is copied by a separate assignment: strings are immutable and ulongs are copied
    /// by value, so reassigning rp's fields later does not change this object. A null rp throws
    /// NullReferenceException.
    /// </summary>
    public zip_data_rp(Data_Rp rp)
    {
        this.rp_drop = rp.rp_drop;
        this.rp_acc = rp.rp_acc;
        this.rp_atk_cost = rp.rp_atk_cost;
        this.rp_crit_cost = rp.rp_crit_cost;
        this.rp_critmult_cost = rp.rp_critmult_cost;
        this.rp_tapsoul_cost = rp.rp_tapsoul_cost;
        this.rp_dropsoul_cost = rp.rp_dropsoul_cost;
        this.rp_productsoul_cost = rp.rp_productsoul_cost;
        this.rp_atk_2_cost = rp.rp_atk_2_cost;
        this.rp_atk_3_cost = rp.rp_atk_3_cost;
        this.rp_atk_4_cost = rp.rp_atk_4_cost;
        this.rp_atk_5_cost = rp.rp_atk_5_cost;
        this.rp_soulatk_cost = rp.rp_soulatk_cost;
        this.rp_atk = rp.rp_atk;
        this.rp_atk_2 = rp.rp_atk_2;
        this.rp_atk_3 = rp.rp_atk_3;
        this.rp_atk_4 = rp.rp_atk_4;
        this.rp_atk_5 = rp.rp_atk_5;
        this.rp_dropsoul = rp.rp_dropsoul;
        this.rp_dropsoul_2 = rp.rp_dropsoul_2;
        this.rp_dropsoul_3 = rp.rp_dropsoul_3;
        this.rp_dropsoul_4 = rp.rp_dropsoul_4;
        this.rp_dropsoul_2_cost = rp.rp_dropsoul_2_cost;
        this.rp_dropsoul_3_cost = rp.rp_dropsoul_3_cost;
        this.rp_dropsoul_4_cost = rp.rp_dropsoul_4_cost;

    }
    public string rp_drop;
    public string rp_acc;
    /// <summary>
    /// Not set by the constructor, so it stays null unless assigned after construction.
    /// </summary>
    public string _rp_acc;
    public string rp_atk_cost;
    public string rp_crit_cost;
    public string rp_critmult_cost;
    public string rp_tapsoul_cost;
    public string rp_dropsoul_cost;
    public string rp_productsoul_cost;
    public string rp_atk_2_cost;
    public string rp_atk_3_cost;
    public string rp_atk_4_cost;
    public string rp_atk_5_cost;
    public string rp_soulatk_cost;


    /// <summary>
    /// Same ulong type as the Data_Rp fields, so the constructor assigns them with no conversion.
    /// </summary>
    public ulong rp_atk;
    public ulong rp_atk_2;
    public ulong rp_atk_3;
    public ulong rp_atk_4;
    public ulong rp_atk_5;
    public ulong rp_dropsoul;
    public ulong rp_dropsoul_2;
    public ulong rp_dropsoul_3;
    public ulong rp_dropsoul_4;

    /// <summary>
    /// Any field added to Data_Rp needs its own assignment in the constructor here, or it stays at
    /// its default.
    /// </summary>
    public string rp_dropsoul_2_cost;
    public string rp_dropsoul_3_cost;
    public string rp_dropsoul_4_cost;
}
