/*
 * Maps each Resourse_Type value to the matching counter on GameManager or its rift_mgr and pm
 * sub-objects, so callers can read, compare, spend and show icons for a resource without knowing
 * where it lives. Only exp, ruby, rfp, ultimate_stone and the three element types are tied to
 * counters. Every other enum value reaches a default branch that logs an error. The read, compare
 * and subtract methods each repeat the same seven-way mapping, so adding a resource means
 * extending all three switches, plus the sprite switch if it needs an icon.
 */
using UnityEngine;

public class GameResourceManager
{
    /// <summary>
    /// Re-read from the singleton on every access, so the manager always works on whichever
    /// GameManager instance is current and holds no state of its own.
    /// </summary>
    private GameManager gm => GameManager.instance;

    // 현재 자원 수치 가져오기.
    public int GetCurResourceCount(Resourse_Type resourseType)
    {
        // Returns the live counter for the seven mapped types. Any other type logs in the default
        // branch, breaks out and then reaches the throw below, so callers must only ask for mapped
        // types.
        switch (resourseType)
        {
            case Resourse_Type.exp: return gm.exp;
            case Resourse_Type.ruby: return gm.ruby;
            case Resourse_Type.rfp: return gm.rift_mgr.rfp;
            case Resourse_Type.ultimate_stone: return gm.ultimate_stone;
            case Resourse_Type.fire_element: return gm.pm.fire_element;
            case Resourse_Type.water_element: return gm.pm.water_element;
            case Resourse_Type.earth_element: return gm.pm.earth_element;
            default:
                Debug.LogError("다음 자원이 리소스 매니저 시스템 항목에 없습니다. : " + resourseType); break;
        }

        throw new System.Exception("자원이 없엉");
    }

    // 현재 자원 수치 감소. (자원이 부족하거나 없으면 return false)
    public bool TrySubtractCurResource(Resourse_Type resourseType, int count)
    {
        // Each branch checks before subtracting, so a counter is only lowered when it covers the
        // full amount. For example, ruby 500 with count 300 leaves 200 and returns true, while
        // count 600 returns false and leaves 500. A count of zero always succeeds without change.
        switch (resourseType)
        {
            case Resourse_Type.exp:
                if (gm.exp >= count)
                {
                    gm.exp -= count;
                    return true;
                }
                // The exp branch breaks instead of returning, so a shortfall reaches the final
                // return false, the same result as the other branches.
                break;
            case Resourse_Type.ruby:
                if (gm.ruby >= count)
                {
                    gm.ruby -= count;
                    return true;
                }
                return false;
            case Resourse_Type.rfp:
                if (gm.rift_mgr.rfp >= count)
                {
                    gm.rift_mgr.rfp -= count;
                    return true;
                }
                return false;
            case Resourse_Type.ultimate_stone:
                if (gm.ultimate_stone >= count)
                {
                    gm.ultimate_stone -= count;
                    return true;
                }
                return false;
            case Resourse_Type.fire_element:
                if (gm.pm.fire_element >= count)
                {
                    gm.pm.fire_element -= count;
                    return true;
                }
                return false;
            case Resourse_Type.water_element:
                if (gm.pm.water_element >= count)
                {
                    gm.pm.water_element -= count;
                    return true;
                }
                return false;
            case Resourse_Type.earth_element:
                if (gm.pm.earth_element >= count)
                {
                    gm.pm.earth_element -= count;
                    return true;
                }
                return false;
            default:
                Debug.LogError("다음 자원이 리소스 매니저 시스템 항목에 없습니다. : " + resourseType); break;
        }
        // Reached by an exp shortfall or an unmapped type; no counter has been changed in either
        // case.
        return false;
    }

    // 현재 자원 수치 비교
    public bool IsCurResourceMoreOrEqual(Resourse_Type resourseType, int count)
    {
        // The same comparison as the subtract method but read-only, so it can gate a purchase
        // before anything is spent; unmapped types log and return false.
        switch (resourseType)
        {
            case Resourse_Type.exp:
                if (gm.exp >= count) return true;
                break;
            case Resourse_Type.ruby:
                if (gm.ruby >= count) return true;
                break;
            case Resourse_Type.rfp:
                if (gm.rift_mgr.rfp >= count) return true;
                break;
            case Resourse_Type.ultimate_stone:
                if (gm.ultimate_stone >= count) return true;
                break;
            case Resourse_Type.fire_element:
                if (gm.pm.fire_element >= count) return true;
                break;
            case Resourse_Type.water_element:
                if (gm.pm.water_element >= count) return true;
                break;
            case Resourse_Type.earth_element:
                if (gm.pm.earth_element >= count) return true;
                break;

            default:
                Debug.LogError("다음 자원이 리소스 매니저 시스템 항목에 없습니다. : " + resourseType);
                break;
        }

        return false;
    }

    /// <summary>
    /// Loads the icon from the Icon folder under Resources, named after the type. Exp and every
    /// type without a case get null, so callers must handle a missing sprite.
    /// </summary>
    public Sprite GetResourceSprite(Resourse_Type r_type)
    {
        switch (r_type)
        {
            case Resourse_Type.ruby:
                return Resources.Load<Sprite>("Icon/ruby");
            case Resourse_Type.rfp:
                return Resources.Load<Sprite>("Icon/rfp");
            case Resourse_Type.ultimate_stone:
                return Resources.Load<Sprite>("Icon/ultimate_stone");
            case Resourse_Type.fire_element:
                return Resources.Load<Sprite>("Icon/fire_element");
            case Resourse_Type.water_element:
                return Resources.Load<Sprite>("Icon/water_element");
            case Resourse_Type.earth_element:
                return Resources.Load<Sprite>("Icon/earth_element");

            default:
                return null;
        }
    }
}

/// <summary>
/// Only the first seven values are handled by the counter methods above; the rest fall to their
/// default branches.
/// </summary>
public enum Resourse_Type
{
    exp,
    ruby,
    rfp,
    ultimate_stone,
    fire_element,
    water_element,
    earth_element,
    melee_helper,
    range_helper,
    bp,
    stage_point,
    potion,
    potion_time,
    potion_atk_speed,
    bounty_ticket,
    rp_ticket,
    rift_ticket,
    jd_ticket,
    pet_ticket,
    food,
    sp_boost,
    epicSwordShard,
    sealedEpicSword,
    rp,
    soul,
    bless_of_goddess,
    hon_c,
    hon_b,
    hon_a,
    hon_s
}
