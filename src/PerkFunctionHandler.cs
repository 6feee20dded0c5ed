/*
 * Turns the perks of the equipped epic sword into stat factors and tracks which game stats must be
 * recounted afterwards. OnPerkChange clears the functional-perk list and asks StatValidater to
 * recompute the EpicSword_EquipSwordPerk origin. It then filters that list, hands it to the
 * PerkEffectTrigger and flushes the pending stats. ExportEquipPerkStatFactors reads each perk slot
 * of the equipped sword: stat perks become StatFactor entries and queue their StatType as pending,
 * while other perks go into triggerPerkList. Pending stats are finally sent through
 * CountPerkRelatedStat to the matching GameManager recount method.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
/// <summary>
/// 사용할 퍽을 검증하고, 
/// 스텟 증감관계에 영향을 미치는 퍽을 관리해준다.
/// 직접 스텟검증에 영향을 미치지는 않으며, 퍽에 따른 스텟을 주방식으로 넘겨준다.
/// </summary>
public class PerkFunctionHandler
{
    /// <summary>
    /// Supplies the equipped sword, its per-slot perk levels, the sword info table and the perk
    /// dictionary.
    /// </summary>
    EpicSwordManager epicSworManager;
    /// <summary>
    /// Added by the constructor as a component on the manager's GameObject; it receives the
    /// filtered functional perks in OnPerkChange.
    /// </summary>
    public PerkEffectTrigger effectTigger; // 스텟 적용이 아닌 , 기능적으로 부가되는 부분 
    /// <summary>
    /// Filled during factor export with perks whose stat type does not name a StatType, and cleared
    /// at the start of each OnPerkChange.
    /// </summary>
    List<EpicSwordPerk> triggerPerkList = new List<EpicSwordPerk>(); // 스텟에 영향을 미치지 않는 퍽들의 리스트 
    /// <summary>
    /// Holds the stats whose factors changed and whose derived values still need recounting;
    /// FlushNotYetAppliedStat empties it, while RefreshNotYetAppliedStat keeps it.
    /// </summary>
    List<StatType> NotYetCalculatedStats = new List<StatType>();
    public PerkFunctionHandler(EpicSwordManager epicSwordManagerInput)
    {
        epicSworManager = epicSwordManagerInput;
        // AddComponent runs on every construction, so each new handler attaches another
        // PerkEffectTrigger to the same GameObject.
        effectTigger = epicSworManager.gameObject.AddComponent<PerkEffectTrigger>();
    }

    public void Add_NotYetCalcStats(StatType stat)
    {
        // Keeps each StatType at most once, so a flush recounts it a single time.
        if (!NotYetCalculatedStats.Contains(stat))
        {
            NotYetCalculatedStats.Add(stat);
        }
    }

    public void FlushNotYetAppliedStat()
    {
        // Recounts every pending stat and then empties the list, so the next flush only sees stats
        // added after this one.
        foreach (var item in NotYetCalculatedStats)
        {
            Debug.Log(item.ToString() + " 다시연산 ~ ");

            CountPerkRelatedStat(item);
        }

        NotYetCalculatedStats.Clear();
    }

    public void RefreshNotYetAppliedStat()
    {
        // Does the same recount as FlushNotYetAppliedStat but leaves the list intact, so the same
        // stats are recounted again on later calls.
        foreach (var item in NotYetCalculatedStats)
        {
            Debug.Log(item.ToString() + " 다시연산 ~ ");

            CountPerkRelatedStat(item);
        }
    }

    public void OnPerkChange()
    {
        Debug.Log(" 퍽 갱신 ");
        // Emptied before the validator runs, so functional perks from the previous perk set do not
        // carry over.
        triggerPerkList.Clear();

        // 스텟을 연산해주는것은 , 스탯밸리데이터에게 위임한다. 
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSwordPerk);

        // Walks backwards so RemoveAt does not shift entries still to be checked. Entries whose Id
        // equals a normalized StatType name are dropped as plain stat perks.
        for (int i = triggerPerkList.Count-1; i >= 0; i--)
        {
            if(IsNormalPerkPerkType(triggerPerkList[i].Id))
            {
                triggerPerkList.RemoveAt(i);
            }
        }

        // The trigger gets only the functional perks, and the pending stats are recounted last,
        // after the validator has rebuilt the perk factors.
        effectTigger.Set(triggerPerkList);
        FlushNotYetAppliedStat();
    }

    #region Util Method : ExportAllEquipPerkStatFactors , For Stat Factor Generate  
    /// <summary>
    /// 현재 장착되어있는 모든 검의 모든 "스탯부여형" 퍽의 효과를 반환해준다. 
    /// 스텟을 적용하는 퍽들의 스탯효과만 다룬다. 
    /// </summary>
    public List<StatFactor> ExportEquipPerkStatFactors()
    {
        // Returned empty when no sword is equipped, so both return paths give a list rather than
        // null.
        List<StatFactor> resultStats = new List<StatFactor>();

        EpicSword equippedSword = epicSworManager.GetEquippedSword();
        if (equippedSword == null)
        {
            return resultStats;
        }

        // Perk_Level holds one level per perk slot. The loop indexes the four-entry perk id array
        // with it, so it must have at most four entries.
        var equippedSwordLevel = equippedSword.Perk_Level;
        var equippedSwordInfo = epicSworManager.GetEpicSwordInfo(equippedSword.Id);
        // Slot order matters: level i belongs to the perk id at position i, from sword_perk_1 to
        // sword_perk_4.
        var equippedSwordPerks = new string[4] { equippedSwordInfo.sword_perk_1, equippedSwordInfo.sword_perk_2, equippedSwordInfo.sword_perk_3, equippedSwordInfo.sword_perk_4 };

        // < Array : 퍽들 > 을 일대일로 대응되는 퍽을 실제 퍽의 
        for (int i = 0; i < equippedSwordLevel.Length; i++)
        {
            int index = i;

            string perk_id = equippedSwordPerks[index];
            int perk_lv = equippedSwordLevel[index];

            var swordPerkFactors = ExportEquipPerkStatFactor(equippedSword.Id, perk_id, perk_lv);

            // Concat builds a new list on each pass, appending this slot's factors after those of
            // earlier slots.
            resultStats = resultStats.Concat(swordPerkFactors).ToList();
        }

        return resultStats;
    }

    /// <summary>
    /// 특정 검의 , 특정 퍽의 스탯팩터를 반환한다. .
    /// </summary>
    List<StatFactor> ExportEquipPerkStatFactor(string sword_id, string perk_id, int perk_lv)
    {
        var totalPerkDictionary = epicSworManager.GetPerkInfoDictionary();

        // An unknown perk id throws instead of being skipped, which aborts the whole export.
        if (totalPerkDictionary.ContainsKey(perk_id) == false)
        {
            throw new System.Exception("NoMathcedPerkIdEception");
        }

        var equippedPerk = totalPerkDictionary[perk_id];

        // A type of "0" marks an unused stat slot of the perk, and the checks below skip it.
        string stat_1_type = equippedPerk.stat_1_type;
        string stat_2_type = equippedPerk.stat_2_type;

        var statFactors = new List<StatFactor>();

        #region Operator Cacluate
        /// 스탯 종료별로 증감 , 소모량을 반환 
        /// 증가치를 계산하는 통합예외처리 
        /// * 은 퍼센트증가 , + 은 숫자증가 
        /// === 임시로 스탯 연산문은 다음과 같이 처리한다 , 문제는 없을 것 .  === 
        /// 
        /// 1번 비교 ( 퍼센트 증가는 곱연산 , 숫자증가는 더하기 연산으로 처리 ) ==> 만약 더하기 연산이라도 기존 스탯에 무언가가 붙는다면,  .. 일단은 곱하기 연산 ... 
        /// 2. 계산값 비교 --> 1. Base ( ( 회전검 강화 + 1차 더하기 연산 ) * 1차 곱하기 연산 ) * N차 곱하기 연산  // 이경우는 기존 스탯에 무언가가 붙는경우,
        /// 
        /// ==============================
        /// 
        /// double 형에 대한 사칙연산의 정확도 문제도 존재한다... 
        /// 

        // 퍽이 주능력치 증감이 아닌, 기능이 바뀌는 퍽이라면 .. (하드코딩중...)
        if (stat_1_type != "0") 
        {
            // A type that names a StatType (lowercase, without the Field_ prefix) becomes a stat
            // factor; any other type is treated as a functional perk.
            if (IsNormalPerkPerkType(stat_1_type))
            {
                #region 주기능 퍽 스텟의 처리
                Debug.LogError(stat_1_type +" ,.  "+(ParseToCalcType(equippedPerk.stat_1_opreator) +",lv : "+(perk_lv + 1).ToString())+ ", value "+ equippedPerk.stat_1_value+",, ");
                // The factor pairs the level, perk_lv + 1, as an add operation with the table
                // value as a multiply operation; for perk_lv 2 the level string is "3". The
                // operator string picks percent or flat through ParseToCalcType.
                StatFactor factor = new StatFactor(ParseToStatType(equippedPerk.stat_1_type), OriginSystemType.EpicSword_EquipSwordPerk, ParseToCalcType(equippedPerk.stat_1_opreator), 
                    // Lv --> 강화 수치 
                    // Value 는 퍼센트 , 혹은 증감치 
                    new NumericOperation().Set((perk_lv+1).ToString(),CalculationType.AddCalculation),
                    new NumericOperation().Set(equippedPerk.stat_1_value,CalculationType.MulitplyCalculation)
                    ); 

                statFactors.Add(factor);

                Debug.Log(factor.GetStatType() + " 가 적용 되었다 ");
                // Added without the Contains check used by Add_NotYetCalcStats, so the same stat
                // can be queued more than once and is then recounted once per entry.
                NotYetCalculatedStats.Add(factor.GetStatType());

                #endregion 
            }
            else
            {
                #region 특수기능 퍽  ==> 기능적으로 스텟에 영향을 미치지 않고, 기능적인 발동스킬과의 연계만 연산한다. 
                // Records the whole perk with its level and sword id; OnPerkChange later passes
                // the filtered list to the PerkEffectTrigger.
                triggerPerkList.Add(new EpicSwordPerk()
                {
                    Id = perk_id,
                    Info = equippedPerk,
                    Level = perk_lv,
                    SwordId = sword_id
                }); ;
                #endregion 
            }
        }

        // The second stat slot follows the same rules as the first. A perk whose two slots are
        // both functional is added to triggerPerkList twice.
        if (stat_2_type != "0")
        {
            #region 보조기능 퍽 스텟의 처리
            if (IsNormalPerkPerkType(stat_2_type))// 현재까지는 하드코딩되어있음.
            {
                // Built like the first-slot factor, but from the stat_2 fields.
                StatFactor factor = new StatFactor(ParseToStatType(equippedPerk.stat_2_type), OriginSystemType.EpicSword_EquipSwordPerk, ParseToCalcType(equippedPerk.stat_2_opreator), 
                    new NumericOperation().Set((perk_lv+1).ToString(),CalculationType.AddCalculation),
                    new NumericOperation().Set(equippedPerk.stat_2_value, CalculationType.MulitplyCalculation)
                    );

                statFactors.Add(factor);
                Debug.Log(factor.GetStatType() + " 가 적용 되었다 ");
                NotYetCalculatedStats.Add(factor.GetStatType());
            }

            else
            {
                #region 특수기능 퍽  ==> 기능적으로 스텟에 영향을 미치지 않고, 기능적인 발동스킬과의 연계만 연산한다.
                triggerPerkList.Add(new EpicSwordPerk()
                {
                    Id = perk_id,
                    Info = equippedPerk,
                    Level = perk_lv,
                    SwordId = sword_id
                });
                #endregion 
            }
            #endregion 
        }
        #endregion 

        return statFactors;
    }

    #endregion

    #region Util Method : Parse ..... ToWhat 
    private CalculationType ParseToCalcType(string caclString)
    {
        // Only "*" (percent increase) and "+" (flat add) are accepted. Any other operator string
        // throws, which stops the whole export.
        if (caclString == "*")
        {
            return CalculationType.PercentIncrease;
        }

        if (caclString == "+")
        {
            return CalculationType.AddCalculation;
        }

        throw new Exception("NotSupportedCalcTypeException : "+caclString);
    }

    /// <summary>
    /// 기존의 스탯코드에, 변경된 스탯코드에 따라 변경하는 이유는..  제대로된 컨벤션이 존재하지 않을 수 있기 때문이다. .
    /// </summary>
    private StatType ParseToStatType(string statId)
    {
        // Builds a parallel array of normalized enum names, turning Field_Crit_Chance into
        // crit_chance, so table ids in that form map back to the enum by position.
        var realStatkind = Enum.GetValues(typeof(StatType));
        string[] tempStatComparedId = new string[realStatkind.Length];

        int i = 0;
        // 원본 Enum 을 기준으로 .. 가중치를 검증해준다! 
        // 기존의 stat Id 형식을 + 연산으로 수용 할 수 있게 변경한다..
        foreach (var item in realStatkind)
        {
            string tempStatIdString = item.ToString();

            // 만약 필드 접두어가 붙은경우 , 잘라서 준다..
            if (tempStatIdString.Contains("Field_"))
            {
                // Replace removes every occurrence of Field_, not only a leading one.
                tempStatIdString = tempStatIdString.Replace("Field_", string.Empty);
            }
            Debug.Log(tempStatIdString);
            tempStatComparedId[i] = tempStatIdString.ToString().ToLower();

            i++;
        }

        Debug.Log(statId + " 에 해당하는 스탯 찾는.. ");
        i = 0;

        // The comparison is exact and case-sensitive, so statId must already be lowercase to
        // match.
        foreach (var item in tempStatComparedId)
        {
            Debug.Log(item + " 와 비교중 .. ");
            if (item == statId)
            {
                break;
            }

            i++;
        }

        // i is the index of the first match. When nothing matches, i equals the array length and
        // GetValue throws IndexOutOfRangeException.
        return (StatType)realStatkind.GetValue(i);
    }
    #endregion 

    #region Perk Function OnChange  : Updated Calcualte Trigger 
    // 타임기반 퍽 기능으로 스탯변경이 일어났을 때 
    public void OnChangeTimeBasedPerkFunction()
    {

    }
    #endregion 

    #region Util : StatTypeChecker 
    /// <summary>
    /// Compares against the enum names as they stand, without the lowercase and Field_
    /// normalization used for StatType.
    /// </summary>
    bool IsTimeBasedPerkType(string statTypeId)
    {
        var perkKind = Enum.GetValues(typeof(TimeBasePerkFunctionType));

        foreach (var item in perkKind)
        {
            if (statTypeId == item.ToString())
            {
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Uses the same normalization as ParseToStatType, so any id accepted here also finds a match
    /// there.
    /// </summary>
    bool IsNormalPerkPerkType(string statTypeId)
    {
        var perkKind = Enum.GetValues(typeof(StatType));

        foreach (var item in perkKind)
        {
            string stat = item.ToString();
            stat = stat.Replace("Field_", string.Empty);
            stat = stat.ToLower();

            if (statTypeId == stat)
            {
                return true;
            }
        }

        return false;
    }

    #endregion

    #region Count Perk-Real Value 
    /// <summary>
    /// Maps a stat to the GameManager recount that depends on it. Several stats share one recount:
    /// attack, crit damage and swordsmanship damage all call Count_Attack_Power. Cases with an
    /// empty body, and stats without a case, do nothing.
    /// </summary>
    public void CountPerkRelatedStat(StatType statType)
    {
        switch (statType)
        {
            #region Normal Perk
            case StatType.Field_Atk:
                {
                    GameManager.instance.Count_Attack_Power();
                    break;
                }
            case StatType.Pvp_Atk:
                {

                    break;
                }
            case StatType.Field_Crit_Chance:
                {
                    GameManager.instance.Count_Critical_Chance();
                    break;
                }
            case StatType.Field_Crit_Dmg:
                {
                    GameManager.instance.Count_Attack_Power();
                    break;
                }
            case StatType.Field_SoulAtk_Gauge_Charge:
                {
                    GameManager.instance.Count_SoulAttack_Charge();
                    break;
                }
            case StatType.Field_SoulAtk_Dmg:
                {
                    GameManager.instance.Count_SoulAtk();
                    break;
                }
            case StatType.Field_Rebirth_Swordsmanship_Lv:
                {
                    break;
                }
            case StatType.Field_SwordmanShip_Cost:
                {
                    GameManager.instance.st_swordsmanship.Refresh();
                    break;
                }
            case StatType.Field_Swordsmanship_Dmg:
                {
                    GameManager.instance.Count_Attack_Power();
                    break;
                }
            case StatType.Field_Drop_Soul_X10_Chance:
                {
                    GameManager.instance.Count_Drop_Soul_Crit_Chance();
                    break;
                }
            case StatType.Field_Drop_Soul_X10_Mult:
                {
                    GameManager.instance.Count_Drop_Soul();
                    break;
                }
            case StatType.Field_Soul_Gain:
                {
                    GameManager.instance.Count_Drop_Soul();
                    break;
                }
            case StatType.Field_Dash_Atk:
                {
                    GameManager.instance.Count_Dash_Attack_Power();
                    break;
                }
            case StatType.Field_Dash_Crit_Chance:
                {
                    GameManager.instance.Count_Dash_Crit_Chance();
                    break;
                }
            case StatType.Field_Rp_Mult:
                {
                    break;
                }
            case StatType.Field_Mob_Skip_V2:
                {
                    GameManager.instance.Count_Monster_Skip_Chance();
                    break;
                }
            case StatType.Field_Stage_Jump_Chance:
                {
                    GameManager.instance.Count_Stage_Jump_Chance();
                    break;
                }
            case StatType.Field_AtkSpd_Potion_Time:
                {
                    break;
                }
            case StatType.Field_Speed_Potion_Time:
                {
                    break;
                }
            case StatType.Field_Ogre_Potion_Time:
                {
                    break;
                }
            case StatType.Field_Ogre_Potion_Eff:
                {
                    break;
                }
            case StatType.Field_Food_Dash_Time:
                {
                    break;
                }
            // Skill array indices used below: 0 sonic, 1 bigsword, 2 slashcut, 3 timestop, 4
            // soulstrike.
            case StatType.Field_Bigsword_Cool:
                {
                    GameManager.instance.skill_mgr.skill[1].Count_CoolTime();
                    break;
                }
            case StatType.Field_Bigsword_Dmg:
                {
                    break;
                }
            case StatType.Field_Soulstrike_Cool:
                {
                    GameManager.instance.skill_mgr.skill[4].Count_CoolTime();
                    break;
                }
            case StatType.Field_Soulstrike_Dmg:
                {
                    break;
                }
            case StatType.Field_Slashcut_Cool:
                {
                    GameManager.instance.skill_mgr.skill[2].Count_CoolTime();
                    break;
                }
            case StatType.Field_Slashcut_Dmg:
                {
                    break;
                }
            case StatType.Field_Sonic_Cool:
                {
                    GameManager.instance.skill_mgr.skill[0].Count_CoolTime();
                    break;
                }
            case StatType.Field_Sonic_Dmg:
                {
                    break;
                }
            case StatType.Field_Mob_Hp_Decrease:
                {
                    break;
                }
            case StatType.Field_Timestop_Cool:
                {
                    GameManager.instance.skill_mgr.skill[3].Count_CoolTime();
                    break;
                }
            case StatType.Field_Timestop_Runtime:
                {
                    break;
                }


            case StatType.Field_Buff_Rush_Cool:
                {
                    break;
                }
            case StatType.Field_Buff_Rush_Time:
                {
                    break;
                }
            case StatType.Field_AtkSkill_Double:
                {
                    break;
                }
            #endregion
        }
    }
    #endregion 
}
