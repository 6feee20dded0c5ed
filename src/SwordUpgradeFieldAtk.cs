/*
 * Holds the attack values of upgraded epic swords as strings, for field, pvp and passive attack at
 * ranks C, B, A and S. GetAttackValue returns the one matching the requested kind and rank, or "0"
 * after logging an error.
 */
using UnityEngine;
/// <summary>
/// 검을 변경강화한 검에대한 데미지 
/// </summary>
[System.Serializable]
public class SwordUpgradeFieldAtk
{
    /// <summary>
    /// Field attack per rank for an upgraded sword, returned for AtkStatType.Field.
    /// </summary>
    public string upg_equip_field_atk_c;
    public string upg_equip_field_atk_b;
    public string upg_equip_field_atk_a;
    public string upg_equip_field_atk_s;

    /// <summary>
    /// PvP attack per rank, returned for AtkStatType.Pvp.
    /// </summary>
    public string upg_equip_pvp_atk_c;
    public string upg_equip_pvp_atk_b;
    public string upg_equip_pvp_atk_a;
    public string upg_equip_pvp_atk_s;

    /// <summary>
    /// Passive attack per rank, returned for AtkStatType.Passive.
    /// </summary>
    public string upg_passive_atk_c;
    public string upg_passive_atk_b;
    public string upg_passive_atk_a;
    public string upg_passive_atk_s;

    public string GetAttackValue(EpicSwordRankType rankType,AtkStatType atkType)
    {
        // Every inner case returns directly, so no rank falls through into the next attack kind.
        // The lookup mirrors SwordLevelAtk.GetAttackValue, using the upg_ fields.
        switch (atkType)
        {
            case AtkStatType.Field:
                switch (rankType)
                {
                    case EpicSwordRankType.C:
                        return upg_equip_field_atk_c;
                    case EpicSwordRankType.B:
                        return upg_equip_field_atk_b;
                    case EpicSwordRankType.A:
                        return upg_equip_field_atk_a;
                    case EpicSwordRankType.S:
                        return upg_equip_field_atk_s;
                    default:
                        // An unknown rank or kind only logs an error and returns the string "0".
                        Debug.LogError("유효하지 않은 랭크타입이거나 , 공격력 타입입니다. ");
                        return "0";
                }
            case AtkStatType.Pvp:
                switch (rankType)
                {
                    case EpicSwordRankType.C:
                        return upg_equip_pvp_atk_c;
                    case EpicSwordRankType.B:
                        return upg_equip_pvp_atk_b;
                    case EpicSwordRankType.A:
                        return upg_equip_pvp_atk_a;
                    case EpicSwordRankType.S:
                        return upg_equip_pvp_atk_s;
                    default:
                        Debug.LogError("유효하지 않은 랭크타입이거나 , 공격력 타입입니다. ");
                        return "0";
                }
            case AtkStatType.Passive:
                switch (rankType)
                {
                    case EpicSwordRankType.C:
                        return upg_passive_atk_c;
                    case EpicSwordRankType.B:
                        return upg_passive_atk_b;
                    case EpicSwordRankType.A:
                        return upg_passive_atk_a;
                    case EpicSwordRankType.S:
                        return upg_passive_atk_s;
                    default:
                        Debug.LogError("유효하지 않은 랭크타입이거나 , 공격력 타입입니다. ");
                        return "0";
                }
            default:
                Debug.LogError("유효하지 않은 랭크타입이거나 , 공격력 타입입니다. ");
                return "0";
        }
    }
}
