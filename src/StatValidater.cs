/*
 * Keeps one lazily created shared instance that owns a list of stat factors gathered from
 * sword-related origin systems, plus one calculator per stat type. Callers pass a raw stat value
 * to the GetValidatedResult or GetValidatedIncrement overload that matches the stat's number type.
 * That overload picks the factors for the stat, applies them through the stat's calculator on top
 * of the raw value, and returns the calculated value. OnChangeOrigin must be called when an
 * origin's data changes: it removes that origin's old factors, collects fresh ones and marks the
 * affected stats unsynced, so the next getter call recalculates instead of reusing the cached
 * calculator result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 스탯들을 유효화 시키는 역할의 싱글턴클래스 
/// </summary>
public class StatValidater
{
    //유일할 필요는 없는데 나중에 서버에서 돌려본다는 가정하에 일단 유일하게 만든다
    static StatValidater instance;
    /// <summary>
    /// An object built directly with this constructor skips Init, so the calculators and sync flags
    /// exist only on the object returned by Instance.
    /// </summary>
    public StatValidater()
    {
    }

    /// <summary>
    /// 최종 검사에 사용될 스탯팩터들( 이 리스트를 통해 검사가 이루어짐 )
    /// </summary>
    List<StatFactor> CurrentFactorList = new List<StatFactor>();

    public static StatValidater Instance
    {
        get
        {
            // The first access creates the instance and runs Init once; every later access returns
            // that same object.
            if (instance == null)
            {
                instance = new StatValidater();
                instance.Init();
            }

            return instance;
        }
    }

    /// <summary>
    /// 연산기 관리하는 해쉬테이블
    /// </summary>
    Hashtable CalculatorSet = new Hashtable();

    /// <summary>
    /// 각 스탯의 팩터들 동기화 여부
    /// </summary>
    Dictionary<StatType, bool> IsStatFactorSync = new Dictionary<StatType, bool>();
    /// <summary>
    /// 출처에 속한 스탯팩터들을 구하는 도구
    /// </summary>
    List<StatFactor> GetFactors(OriginSystemType originSystemType)
    {
        // Builds a new list instead of handing out CurrentFactorList, so callers such as
        // ClearFactors can remove entries from CurrentFactorList while looping over the result.
        // Order follows insertion order in CurrentFactorList.
        List<StatFactor> findFactors = new List<StatFactor>();

        foreach (StatFactor factor in CurrentFactorList)
        {
            if (factor.GetOriginSystemType() == originSystemType)
            {
                findFactors.Add(factor);
            }
        }
        return findFactors;
    }

    /// <summary>
    /// 스탯에 속한 스탯팩터들을 구하는 도구
    /// </summary>
    List<StatFactor> GetFactors(StatType statType)
    {
        // Same linear scan keyed on stat. The getters apply the returned factors in the order they
        // were collected, and an empty list means the stat has no modifiers.
        List<StatFactor> findFactors = new List<StatFactor>();

        foreach (StatFactor factor in CurrentFactorList)
        {
            if (factor.GetStatType() == statType)
            {
                findFactors.Add(factor);
            }
        }
        return findFactors;
    }

    /// <summary>
    /// 최초1회 – 적절한 NumTypeIntance 구성필요(초기 설정 필요)
    /// </summary>
    void Init()
    {
        // Registers every StatType value. Each gets a sync flag starting at false, so the first
        // getter call for it always recalculates. Each also gets a calculator whose class is
        // picked by GetNumTypeOfStat. CalculatorSet is a non-generic Hashtable, so getters must
        // cast the entry back to the matching calculator class.
        StatType[] AllStatTypes = (StatType[])Enum.GetValues(typeof(StatType));

        foreach (StatType targetStatType in AllStatTypes)
        {
            IsStatFactorSync.Add(targetStatType, false);

            // GetNumTypeOfStat throws for any stat it does not map, so a StatType without a case
            // there makes Init throw, and with it the first Instance access. The default branch
            // here is reached only for a NumberDataType value outside these four.
            switch (GetNumTypeOfStat(targetStatType))
            {
                case NumberDataType.Int:
                    CalculatorSet.Add(targetStatType, new IntCalculator());
                    break;
                case NumberDataType.Ulong:
                    CalculatorSet.Add(targetStatType, new UlongCalculator());
                    break;
                case NumberDataType.Float:
                    CalculatorSet.Add(targetStatType, new FloatCalculator());
                    break;
                case NumberDataType.BigInteger:
                    CalculatorSet.Add(targetStatType, new BigIntegerCalculator());
                    break;
                default:
                    throw new Exception(" 그런 스탯 타입은 아직 넘버데이터 타입이 정의 안된거 같아 : " + targetStatType.ToString());
            }
        }
    }

    /// <summary>
    ///결과를 반환
    /// </summary>
    /// <param name="inputValue">나온 값</param>
    /// <returns></returns>
    public Keiwando.BigInteger.BigInteger GetValidatedResult(StatType targetStatType, Keiwando.BigInteger.BigInteger inputValue)
    {
        //등록되지 않은 스탯의 경우 바로 반환처리(컨펌이 더필요함)
        if (IsStatFactorSync.ContainsKey(targetStatType) == false)
        {
            return inputValue;
        }

        // The flag is false after ClearFactors or CollectFactors touched this stat's factors;
        // false forces a full recalculation below.
        bool isPass = IsStatFactorSync[targetStatType] == false;

        //타입에 따라서 계산기 처리
        var calculator = CalculatorSet[targetStatType] as BigIntegerCalculator;
        // The as cast yields null unless GetNumTypeOfStat maps this stat to BigInteger, so only
        // those stats may use this overload. A recalculation happens when the stat is unsynced or
        // the raw value differs from the base used last time; otherwise the cached calculator
        // result is reused.
        if (isPass || calculator.Base != inputValue)
        {
            // The base is stored before the factor check, so even with no factors the calculator
            // keeps this raw value for the next comparison.
            calculator.SetBase(inputValue);
            var findFactors = GetFactors(targetStatType);

            //찾는 타입의 스탯팩터 들이 없는 경우 처리
            if (findFactors.Count == 0)
            {
                return inputValue;
            }
            else
            {
                foreach (var factor in findFactors)
                {
                    // Each factor supplies its own calculation kind and a value read as
                    // BigInteger.
                    calculator.Add(factor.GetCalcType(),
                                    factor.GetValue<Keiwando.BigInteger.BigInteger>());
                }
                return calculator.Result;
            }
        }
        else
        {
            // A cached Result of 0 is taken as no calculation, and the raw value comes back
            // unchanged.
            if (calculator.Result == 0)
            {
                return inputValue;
            }
            else
            {
                return calculator.Result;
            }
        }
    }

    /// <summary>
    ///결과를 반환
    /// </summary>
    /// <param name="inputValue">나온 값</param>
    /// <returns></returns>
    public Keiwando.BigInteger.BigInteger GetValidatedIncrement(StatType targetStatType, Keiwando.BigInteger.BigInteger inputValue)
    {
        //등록되지 않은 스탯의 경우 바로 반환처리(컨펌이 더필요함)
        if (IsStatFactorSync.ContainsKey(targetStatType) == false)
        {
            return 0;
        }

        bool isPass = IsStatFactorSync[targetStatType] == false;

        //타입에 따라서 계산기 처리
        var calculator = CalculatorSet[targetStatType] as BigIntegerCalculator;
        // Same flow as GetValidatedResult, but returns only Increment, the calculator's value
        // beside the base, rather than Result. An unregistered stat, no factors or a cached Result
        // of 0 all give 0.
        if (isPass || calculator.Base != inputValue)
        {
            calculator.SetBase(inputValue);
            var findFactors = GetFactors(targetStatType);

            //찾는 타입의 스탯팩터 들이 없는 경우 처리
            if (findFactors.Count == 0)
            {
                return 0;
            }
            else
            {
                foreach (var factor in findFactors)
                {
                    calculator.Add(factor.GetCalcType(),
                                   factor.GetValue<Keiwando.BigInteger.BigInteger>());
                }
                return calculator.Increment;
            }
        }
        else
        {
            if (calculator.Result == 0)
            {
                return 0;
            }
            else
            {
                return calculator.Increment;
            }
        }
    }

    /// <summary>
    ///결과를 반환
    /// </summary>
    /// <param name="inputValue">나온 값</param>
    /// <returns></returns>
    public int GetValidatedResult(StatType targetStatType, int inputValue)
    {
        //등록되지 않은 스탯의 경우 바로 반환처리(컨펌이 더필요함)
        if (IsStatFactorSync.ContainsKey(targetStatType) == false)
        {
            return inputValue;
        }

        bool isPass = IsStatFactorSync[targetStatType] == false;

        //찾는 타입의 스탯팩터만 로드
        var findFactors = GetFactors(targetStatType);
        // Unlike the BigInteger overloads, factors are looked up before the calculator is touched,
        // so a stat without factors returns early and its calculator base is not updated.
        if (findFactors.Count == 0)
        {
            return inputValue;
        }

        //타입에 따라서 계산기 처리
        var calculator = CalculatorSet[targetStatType] as IntCalculator;

        // Exact int comparison of the stored base. IntCalculator exists only for stats
        // GetNumTypeOfStat maps to Int, such as Field_Ogre_Potion_Eff; for other stats the as cast
        // yields null.
        if (isPass || calculator.Base != inputValue )
        {
            calculator.SetBase(inputValue);

            foreach (var factor in findFactors)
            {
                calculator.Add(factor.GetCalcType(),
                               factor.GetValue<int>());
            }

            return calculator.Result;
        }
        else
        {
            if (calculator.Result == 0)
            {
                return inputValue;
            }
            else
            {
                return  calculator.Result;
            }
        }

    }

    /// <summary>
    ///결과를 반환
    /// </summary>
    /// <param name="inputValue">나온 값</param>
    /// <returns></returns>
    public ulong GetValidatedResult(StatType targetStatType, ulong inputValue)
    {
        //등록되지 않은 스탯의 경우 바로 반환처리(컨펌이 더필요함)
        if (IsStatFactorSync.ContainsKey(targetStatType) == false)
        {
            return inputValue;
        }

        bool isPass = IsStatFactorSync[targetStatType] == false;

        //찾는 타입의 스탯팩터만 로드
        var findFactors = GetFactors(targetStatType);
        if (findFactors.Count == 0)
        {
            return inputValue;
        }

        //타입에 따라서 계산기 처리
        var calculator = CalculatorSet[targetStatType] as UlongCalculator;

        // Mirrors the int overload with ulong values; the cast yields null unless the stat's
        // calculator is a UlongCalculator.
        if (isPass || calculator.Base != inputValue )
        {
            calculator.SetBase(inputValue);

            foreach (var factor in findFactors)
            {
                calculator.Add(factor.GetCalcType(),
                                factor.GetValue<ulong>());
            }

            return calculator.Result;
        }
        else
        {
            if (calculator.Result == 0)
            {
                return inputValue;
            }
            else
            {
                return  calculator.Result;
            }
        }
    }

    /// <summary>
    ///결과를 반환
    /// </summary>
    /// <param name="inputValue">나온 값</param>
    /// <returns></returns>
    public float GetValidatedResult(StatType targetStatType, float inputValue)
    {
        //찾는 타입의 스탯팩터만 로드
        var findFactors = GetFactors(targetStatType);
        // This overload has no registration check. The sync lookup below is reached only for stats
        // that have factors, and Init registers every StatType.
        if (findFactors.Count == 0)
        {
            return inputValue;
        }

        //계산기 처리
        bool isPass = IsStatFactorSync[targetStatType] == false;

        var calculator = CalculatorSet[targetStatType] as FloatCalculator;

        // Mathf.Epsilon is the smallest positive float, so in practice any change in the raw value
        // triggers a recalculation. For example, base 1.5 with input 1.5 reuses the cached result.
        if (isPass || Mathf.Abs( calculator.Base - inputValue ) > Mathf.Epsilon )
        {
            calculator.SetBase(inputValue);

            foreach (var factor in findFactors)
            {
                calculator.Add(factor.GetCalcType(),
                               factor.GetValue<float>());
            }

            return calculator.Result;
        }
        else
        {
            if (calculator.Result == 0)
            {
                return inputValue;
            }
            else
            {
                return  calculator.Result;
            }
        }
    }

    /// <summary>
    ///  구성요소가 바뀜을 감지 그 구성요소가 기존 팩터에 있었다면 , (특정) 그 구성요소의 팩터를 단순 대체
    ///  그 구성요소가 기존 팩터에 없었다면 , 전체 순회해서 계산 ( 팩터는 계속적으로 추가 ex 장비창착용/ 해제시  )
    /// </summary>
    /// <param name="targetOriginSystemType"></param>
    /// <param name="specific_factor_id"></param>
    public void OnChangeOrigin(OriginSystemType targetOriginSystemType,string specific_factor_id)
    {
        // Clearing has to come first because CollectFactors only appends; otherwise the old factor
        // with this id would stay next to the new one and both would be applied.
        ClearFactors(targetOriginSystemType, specific_factor_id);
        CollectFactors(targetOriginSystemType, specific_factor_id);
    }


    /// <summary>
    /// 출처 시스템 변경 감지 ( 특정 팩터를 안다루고 하나의 출처체계를 통채로 컨트롤 할 경우 )
    /// </summary>
    /// <param name="targetOriginSystemType"></param>
    public void OnChangeOrigin(OriginSystemType targetOriginSystemType)
    {
        // Removes every factor from this origin, then exports the origin's current set and appends
        // it.
        ClearFactors(targetOriginSystemType);
        CollectFactors(targetOriginSystemType);
    }


    /// <summary>
    /// 특정 출차에 대한 팩터만 삭제 ( 계속 덧붙는 구조이기 때문에 기존 팩터 삭제후 새로운 팩터 리스트 구축해서 추가해야함 )
    /// </summary>
    /// <param name="targetOriginSystemType"></param>
    /// <param name="specific_factor_id"></param>
    void ClearFactors(OriginSystemType targetOriginSystemType, string specific_factor_id)
    {
        // Loops over a copy from GetFactors, so removing from CurrentFactorList inside the loop is
        // allowed. The static string.Equals accepts a null id, and every factor with a matching
        // unique id is removed, not just the first.
        var findFactors = GetFactors(targetOriginSystemType);

        foreach (var removeFactor in findFactors)
        {
            if (string.Equals(specific_factor_id, removeFactor.GetUniqueId()) &&
               removeFactor.GetOriginSystemType() == targetOriginSystemType)
            {
                // Marking the stat unsynced makes the next getter call recalculate without this
                // factor.
                IsStatFactorSync[removeFactor.GetStatType()] = false;
                CurrentFactorList.Remove(removeFactor);
            }
        }
    }

    /// <summary>
    /// 해당 출처의 팩터들 클리어 ( 해당 스탯 동기 여부 false )
    /// </summary>
    /// <param name="targetOriginSystemType"></param>
    void ClearFactors(OriginSystemType targetOriginSystemType)
    {
        var findFactors = GetFactors(targetOriginSystemType);

        foreach (var removeFactor in findFactors)
        {
            IsStatFactorSync[removeFactor.GetStatType()] = false;
            CurrentFactorList.Remove(removeFactor);

            // The perk handler is told about each perk factor's stat after that factor has already
            // left the list.
            if (removeFactor.GetOriginSystemType() == OriginSystemType.EpicSword_EquipSwordPerk)
            {
                EpicSwordManager.instance.perkHandler.CountPerkRelatedStat(removeFactor.GetStatType());
            }
        }
    }
    /// <summary>
    /// 관리하는 모든 팩터를 제거
    /// </summary>
    void ClearFactors()
    {

        // Resets every stat's flag and drops all factors, whatever their origin.
        StatType[] AllStatTypes = (StatType[])Enum.GetValues(typeof(StatType));

        foreach (StatType targetStatType in AllStatTypes)
        {
            IsStatFactorSync[targetStatType] = false;
        }

        CurrentFactorList.Clear();
    }


    /// <summary>
    /// 팩터 긁어모으기
    /// 팩터는 계산에 필요한 부품( 각 시스템마다 팩터 생성 로직 개별 구현 )
    /// </summary>
    void CollectFactors(OriginSystemType targetOriginSystemType, string specific_factor_id)
    {
        // Only the passive branch uses the id; the equipped-sword branch re-exports both attack
        // factors of the current sword. Origins without a case, such as the perk buff, add
        // nothing.
        switch (targetOriginSystemType)
        {
            case OriginSystemType.EpicSword_EquipSword:

                //계산을 해서 반환된 직속 장착 검 스텟 팩터
                var field_Atkfactor = EpicSwordManager.instance.ExportCurSwordEquipStatFactor(StatType.Field_Atk);
                // The flag is reset before the null check, so the stat recalculates even when the
                // sword exports no factor. A null Field_Atk factor returns before Pvp_Atk is
                // exported or flagged.
                IsStatFactorSync[StatType.Field_Atk] = false;
                if (field_Atkfactor == null) return;

                CurrentFactorList.Add(field_Atkfactor);

                var pvp_Atk_factor = EpicSwordManager.instance.ExportCurSwordEquipStatFactor(StatType.Pvp_Atk);
                IsStatFactorSync[StatType.Pvp_Atk] = false;
                if (pvp_Atk_factor == null) return;

                CurrentFactorList.Add(pvp_Atk_factor);
                break;

            //검의 패시비티
            case OriginSystemType.EpicSword_Passive:

                // 계산을 해서 반환된 팩터
                var factor = EpicSwordManager.instance.ExportSwordPassiveStatFactor(specific_factor_id);
                // The exported factor's stat is flagged so the next getter call includes the new
                // value.
                IsStatFactorSync[factor.GetStatType()] = false;
                CurrentFactorList.Add(factor);
                break;

            //검의 퍽 시스템
            case OriginSystemType.EpicSword_EquipSwordPerk:
                // Perk factors are collected only for a whole origin. OnChangeOrigin with a perk
                // origin and an id therefore throws here, after ClearFactors has already removed
                // the matching factor.
                throw new Exception(" 퍽은 단독으로 스탯 팩터를 만들지 않음 !! ");
        }
    }

    /// <summary>
    /// 팩터 킬트( 모을 부품들 리스트 )를 통해서 컨트롤 하는 방식이 아니라 해당 출처 체계를 통체로 긁어모으는 구조( 주의 > 기존 팩터 존재시 추가 )
    /// </summary>
    /// <param name="targetOriginSystemType"></param>
    void CollectFactors(OriginSystemType targetOriginSystemType)
    {
        // Factors gather in a local list and are appended at the end. The caller must clear the
        // origin first, or the existing factors end up in the list twice.
        List<StatFactor> targetTypeStatFactorList = new List<StatFactor>();
        switch (targetOriginSystemType)
        {
            case OriginSystemType.EpicSword_EquipSword:
                //계산을 해서 반환된 직속 장착 검 스텟 팩터
                var field_Atkfactor = EpicSwordManager.instance.ExportCurSwordEquipStatFactor(StatType.Field_Atk);
                var pvp_Atk_factor = EpicSwordManager.instance.ExportCurSwordEquipStatFactor(StatType.Pvp_Atk);

                if (field_Atkfactor != null)
                {
                    targetTypeStatFactorList.Add(field_Atkfactor);
                }

                if (pvp_Atk_factor != null)
                {
                    targetTypeStatFactorList.Add(pvp_Atk_factor);
                }

                if (field_Atkfactor != null)
                {
                    IsStatFactorSync[field_Atkfactor.GetStatType()] = false;
                }

                if (pvp_Atk_factor != null)
                {
                    IsStatFactorSync[pvp_Atk_factor.GetStatType()] = false;
                }
                break;

            case OriginSystemType.EpicSword_Passive:
                // The exported list replaces the local one, and each of its stats is flagged
                // unsynced.
                targetTypeStatFactorList = EpicSwordManager.instance.ExportSwordPassiveStatFactors();
                foreach (var targetFactor in targetTypeStatFactorList)
                {
                    IsStatFactorSync[targetFactor.GetStatType()] = false;
                }
                break;

            // Perk and perk-buff exports are appended without resetting any sync flag here. Their
            // stats are flagged only when ClearFactors removes older factors of the same origin.
            case OriginSystemType.EpicSword_EquipSwordPerk:

                targetTypeStatFactorList = EpicSwordManager.instance.ExportPerkStatFactor();
                break;

            case OriginSystemType.EpicSword_EquipSwordPerkBuff:
                targetTypeStatFactorList = EpicSwordManager.instance.perkHandler.effectTigger.buffHandler.ExportStatFactors();
                break;
        }

        // An export may return null; then nothing is appended.
        if (targetTypeStatFactorList != null)
        {
            foreach (var factor in targetTypeStatFactorList)
            {
                CurrentFactorList.Add(factor);
            }
        }
    }

    void CollectFactors()
    {
        // Runs the whole-origin collection for every OriginSystemType value; the perk origin does
        // not throw on this path.
        OriginSystemType[] allOriginSystemType = (OriginSystemType[])Enum.GetValues(typeof(OriginSystemType));

        foreach (OriginSystemType targetOrigin in allOriginSystemType)
        {
            CollectFactors(targetOrigin);
        }
    }



    /// <summary>
    /// 스탯 타입에 맞는 넘버데이터타입 매핑 인터페이스
    /// </summary>
    /// <param name="statType"></param>
    /// <returns></returns>
    NumberDataType GetNumTypeOfStat(StatType statType)
    {
        // Every StatType needs a case here, since Init calls this for each enum value and the
        // default throws. The returned type decides which calculator Init stores, and so which
        // GetValidatedResult overload works for the stat.
        switch (statType)
        {
            case StatType.Pvp_Atk:
                return NumberDataType.BigInteger;
            case StatType.Field_Atk:
                return NumberDataType.BigInteger;
            case StatType.Field_Crit_Chance:
                return NumberDataType.Float;
            case StatType.Field_Crit_Dmg:
                return NumberDataType.BigInteger;
            //이레귤
            case StatType.Field_SoulAtk_Gauge_Charge:
                return NumberDataType.Float;
            case StatType.Field_SoulAtk_Dmg:
                return NumberDataType.BigInteger;
            //이레귤

            case StatType.Field_AtkSpd_Potion_Time:
                return NumberDataType.Float;
            case StatType.Field_Speed_Potion_Time:
                return NumberDataType.Float;
            case StatType.Field_Ogre_Potion_Time:
                return NumberDataType.Float;
            case StatType.Field_Ogre_Potion_Eff:
                return NumberDataType.Int;
            case StatType.Field_Rebirth_Swordsmanship_Lv:
                return NumberDataType.Float;
            case StatType.Field_SwordmanShip_Cost:
                return NumberDataType.BigInteger;
            case StatType.Field_Swordsmanship_Dmg:
                return NumberDataType.BigInteger;
            case StatType.Field_Drop_Soul_X10_Chance:
                return NumberDataType.Float;
            case StatType.Field_Drop_Soul_X10_Mult:
                return NumberDataType.Int;
            case StatType.Field_Soul_Gain:
                return NumberDataType.BigInteger;
            case StatType.Field_Dash_Atk:
                return NumberDataType.Int;
            case StatType.Field_Dash_Crit_Chance:
                return NumberDataType.Float;
            case StatType.Field_Rp_Mult:
                return NumberDataType.BigInteger;
            case StatType.Field_Mob_Skip_V2:
                return NumberDataType.Float;
            case StatType.Field_Stage_Jump_Chance:
                return NumberDataType.Float;
            //새로 추가된 검술 옵션.
            case StatType.Field_Bigsword_Cool:
                return NumberDataType.Float;
            case StatType.Field_Food_Dash_Time:
                return NumberDataType.Float;
            case StatType.Field_Bigsword_Dmg:
                return NumberDataType.BigInteger;
            case StatType.Field_Soulstrike_Cool:
                return NumberDataType.Float;
            case StatType.Field_Soulstrike_Dmg:
                return NumberDataType.BigInteger;
            case StatType.Field_Slashcut_Cool:
                return NumberDataType.Float;
            case StatType.Field_Slashcut_Dmg:
                return NumberDataType.BigInteger;
            case StatType.Field_Sonic_Cool:
                return NumberDataType.Float;
            case StatType.Field_Sonic_Dmg:
                return NumberDataType.BigInteger;
            case StatType.Field_Mob_Hp_Decrease:
                return NumberDataType.BigInteger;
            case StatType.Field_Timestop_Cool:
                return NumberDataType.Float;
            case StatType.Field_Timestop_Runtime:
                return NumberDataType.Float;
            case StatType.Field_Buff_Rush_Cool:
                return NumberDataType.Float;
            case StatType.Field_Buff_Rush_Time:
                return NumberDataType.Float;
            case StatType.Field_AtkSkill_Double:
                return NumberDataType.Int;
            default:
                throw new Exception("NotSupportException");
        }
    }


}
