/*
 * Serializable row of rp values. Costs and the drop and acc values are strings, while the rp_atk
 * and rp_dropsoul levels are ulong. zip_data_rp's constructor copies each field of this class by
 * name, so a field added here also needs an assignment there.
 */
using UnityEngine;

[System.Serializable]  // Unity에서 시리얼라이즈 시킬 양식을 추가해줌.
public class Data_Rp
{
    public string rp_drop;
        public string rp_acc;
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
    /// Unsigned 64-bit fields, so these values cannot be negative.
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

    public string rp_dropsoul_2_cost;
    public string rp_dropsoul_3_cost;
    public string rp_dropsoul_4_cost;
}
