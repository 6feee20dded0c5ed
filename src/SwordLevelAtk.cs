/*
 * Holds the per-level attack values of an epic sword as strings, one for each of three attack
 * kinds (field, pvp, passive) and four ranks (C, B, A, S). GetAttackValue picks the field matching
 * the requested kind and rank. An unknown kind or rank logs an error and yields "0".
 */
using UnityEngine;
/// <summary>
/// 검의 레벨에 따른 기본 원본데미지,
/// </summary>
[System.Serializable]
public class SwordLevelAtk
{
    /// <summary>
    /// Field attack per rank, stored as text and returned unchanged.
    /// </summary>
    public string lv_equip_field_atk_c;
    public string lv_equip_field_atk_b;
    public string lv_equip_field_atk_a;
    public string lv_equip_field_atk_s;

    /// <summary>
    /// PvP attack per rank, selected by AtkStatType.Pvp.
    /// </summary>
    public string lv_equip_pvp_atk_c;
    public string lv_equip_pvp_atk_b;
    public string lv_equip_pvp_atk_a;
    public string lv_equip_pvp_atk_s;

    /// <summary>
    /// Passive attack per rank, selected by AtkStatType.Passive.
    /// </summary>
    public string lv_passive_atk_c;
    public string lv_passive_atk_b;
    public string lv_passive_atk_a;
    public string lv_passive_atk_s;

    public string GetAttackValue(EpicSwordRankType rankType, AtkStatType atkType)
    {
        // Each matched rank assigns one field and breaks out, while unmatched ranks or kinds
        // return "0" directly, so result is only returned after a match.
        string result = "";
        switch (atkType)
        {
            case AtkStatType.Field:
                {
                    // Example: Field with rank S returns lv_equip_field_atk_s.
                    switch (rankType)
                    {
                        case EpicSwordRankType.C:
                            result = lv_equip_field_atk_c;
                            break;
                        case EpicSwordRankType.B:
                            result = lv_equip_field_atk_b;
                            break;
                        case EpicSwordRankType.A:
                            result = lv_equip_field_atk_a;
                            break;
                        case EpicSwordRankType.S:
                            result = lv_equip_field_atk_s;
                            break;
                        default:
                            Debug.LogError("유효하지 않은 랭크타입이거나 , 공격력 타입입니다. ");
                            // The error is only logged, and the caller receives the string "0".
                            return "0";
                    }
                }
                break;
            case AtkStatType.Pvp:
                {
                    switch (rankType)
                    {
                        case EpicSwordRankType.C:
                            result = lv_equip_pvp_atk_c;
                            break;
                        case EpicSwordRankType.B:
                            result = lv_equip_pvp_atk_b;
                            break;
                        case EpicSwordRankType.A:
                            result = lv_equip_pvp_atk_a;
                            break;
                        case EpicSwordRankType.S:
                            result = lv_equip_pvp_atk_s;
                            break;
                        default:
                            Debug.LogError("유효하지 않은 랭크타입이거나 , 공격력 타입입니다. ");
                            return "0";
                    }
                }
                break;
            case AtkStatType.Passive:
                {
                    switch (rankType)
                    {
                        case EpicSwordRankType.C:
                            result = lv_passive_atk_c;
                            break;
                        case EpicSwordRankType.B:
                            result = lv_passive_atk_b;
                            break;
                        case EpicSwordRankType.A:
                            result = lv_passive_atk_a;
                            break;
                        case EpicSwordRankType.S:
                            result = lv_passive_atk_s;
                            break;
                        default:
                            Debug.LogError("유효하지 않은 랭크타입이거나 , 공격력 타입입니다. ");
                            return "0";
                    }
                }
                break;
            default:
                Debug.LogError("유효하지 않은 랭크타입이거나 , 공격력 타입입니다. ");
                return "0";
        }

        return result;
    }
}
