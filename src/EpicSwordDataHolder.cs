/*
 * Holds the epic sword tables loaded from sheet data and answers game queries about them: attack
 * values, level, upgrade and mastery costs, perk text, and id and index lookups. The constructor
 * does all the setup. It indexes swords by id and evolution requirements by rank, filters perks
 * into a dictionary, and writes localized names, stories and perk text onto the shared info
 * objects. The query methods then read those structures and never change them. Rank comes in two
 * forms, grade strings such as "grade_s" and letters such as "S". Each form has its own converter,
 * and an unknown value in either throws.
 */
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using Keiwando.BigInteger;

[System.Serializable]
public class EpicSwordDataHolder
{
    /// <summary>
    /// Rows are indexed by upgrade count in GetUpgardeAtk; each row picks its value by rank and
    /// attack type.
    /// </summary>
    [SerializeField] List<SwordUpgradeFieldAtk> upg_sword_atk = new List<SwordUpgradeFieldAtk>();
    /// <summary>
    /// Rows are indexed by sword level in GetLevelAtk, the same way as the upgrade rows.
    /// </summary>
    [SerializeField] List<SwordLevelAtk> lv_sword_atk = new List<SwordLevelAtk>();
    /// <summary>
    /// Keyed by sword_id; when ids repeat, the first entry wins and later ones are skipped.
    /// </summary>
    [SerializeField] Dictionary<string ,EpicSwordInfo> swordInfoDictionary = new Dictionary<string, EpicSwordInfo>();
    [SerializeField] List<SwordLevelRequirement> req_level = new List<SwordLevelRequirement>(); // will not be sorted.
    [SerializeField] List<SwordUpgradeRequirement> req_upg = new List<SwordUpgradeRequirement>(); // will not be sorted.
    [SerializeField] List<SwordMasteryRequirement> req_mastery = new List<SwordMasteryRequirement>(); // will not be sorted.
    /// <summary>
    /// Keyed by the rank converted from each row's grade string, so there is at most one row per
    /// rank.
    /// </summary>
    [SerializeField] Dictionary<EpicSwordRankType, SwordEvolRequirement> req_evol = new Dictionary<EpicSwordRankType, SwordEvolRequirement>(); // will not be sorted.
    /// <summary>
    /// Only perks with a non-empty perk_id and a stat_1_type other than "0" are stored here.
    /// </summary>
    [SerializeField] public Dictionary<string, SwordPerkInfo> swordPerkInfo = new Dictionary<string, SwordPerkInfo>();

    /// <summary>
    /// This is the same list object that was passed in, so it still holds entries the dictionary
    /// skipped, and the localization below edits those objects in place.
    /// </summary>
    [SerializeField] public List<EpicSwordInfo> swordList = new List<EpicSwordInfo>();
    [SerializeField] List<SwordPerkInfo> swordPerkList = new List<SwordPerkInfo>();

    public EpicSwordDataHolder(List<EpicSwordInfo> sword_infos, List<SwordLevelAtk> lv_atks, List<SwordUpgradeFieldAtk> upg_atks, List<SwordLevelRequirement> req_lv_temp, List<SwordUpgradeRequirement> req_upg_temp, List<SwordMasteryRequirement> req_mastery_temp, List<SwordEvolRequirement> req_evol_temp, List<SwordPerkInfo> perkInfo)
    {
        upg_sword_atk = upg_atks;
        lv_sword_atk = lv_atks;        
        swordInfoDictionary = new Dictionary<string, EpicSwordInfo>();
        foreach (EpicSwordInfo sword_info in sword_infos)
        {
            // Skips null or empty ids and duplicates, so a bad sheet row cannot make
            // Dictionary.Add throw here.
            if (sword_info.sword_id !=null && !string.IsNullOrEmpty(sword_info.sword_id) && !swordInfoDictionary.ContainsKey(sword_info.sword_id))
            {
                swordInfoDictionary.Add(sword_info.sword_id, sword_info);
            }
        }

        req_level = req_lv_temp;
        req_upg = req_upg_temp;
        req_mastery = req_mastery_temp;
        req_evol = new Dictionary<EpicSwordRankType, SwordEvolRequirement>();
        // evol.
        foreach (SwordEvolRequirement s in req_evol_temp)
        {
            if (!string.IsNullOrEmpty(s.grade))
            {
                // Add throws on a second row with the same grade, and ConvertGradeToRankType
                // throws on an unknown grade.
                req_evol.Add(ConvertGradeToRankType(s.grade), s);
            }
        }
        
        foreach (SwordPerkInfo p in perkInfo)
        {
            if (string.IsNullOrEmpty(p.perk_id))
            {
                continue;
            }
            if (p.stat_1_type == "0")
            {
                continue;
            }
            // Add throws if two kept perks share a perk_id.
            swordPerkInfo.Add(p.perk_id, p);
        }

        swordList = sword_infos;
        swordPerkList = perkInfo;

        //다국어
        for (int i = 0; i < GameManager.instance.ep.ld_epicSwordName.Count; i++)
        {
            // The loop runs to the count of the localized name table, so swordList must have at
            // least that many entries. sword_num is the position as a string, for example "2" for
            // the third entry.
            swordList[i].sword_num = i.ToString();
            swordList[i].sword_name = GameManager.instance.LanguageChanger_v2(GameManager.instance.ep.ld_epicSwordName, i);
            swordList[i].sword_story = GameManager.instance.LanguageChanger_v2(GameManager.instance.ep.ld_epicSwordStory, i);
        }

        foreach (KeyValuePair<string, SwordPerkInfo> swordPerk in swordPerkInfo)
        {
            // perk_language is parsed as the row index into the localized perk tables; a
            // non-numeric value throws FormatException.
            swordPerk.Value.perk_desc = GameManager.instance.LanguageChanger_v2(GameManager.instance.ep.ld_epicSwordPerkDesc, int.Parse(swordPerk.Value.perk_language));
            swordPerk.Value.perk_name = GameManager.instance.LanguageChanger_v2(GameManager.instance.ep.ld_epicSwordPerkName, int.Parse(swordPerk.Value.perk_language));
        }
    }

    /// <summary>
    /// Returns the dictionary keys with empty ids skipped, which the constructor has already
    /// filtered out.
    /// </summary>
    public string[] GetTotalSwordIds() 
    {
        Dictionary<string, EpicSwordInfo>.KeyCollection keys = this.swordInfoDictionary.Keys;
        List<string> result = new List<string>();
        foreach(string id in keys)
        {
            if (!string.IsNullOrEmpty(id))
            {
                result.Add(id);
            }
        }
        return result.ToArray();
    }
    /// <summary>
    /// Filters swords by the letter rank in sword_rank. A single sword with an unknown rank throws
    /// for every query.
    /// </summary>
    public List<EpicSwordInfo> GetTotalSwordInfo(EpicSwordRankType rankType)
    {
        List<EpicSwordInfo> result = new List<EpicSwordInfo>();
        foreach(EpicSwordInfo epic in this.swordInfoDictionary.Values)
        {
            EpicSwordRankType curRank = ParseToRankType(epic.sword_rank);
            if(curRank == rankType)
            {
                result.Add(epic);
            }
        }
        return result;
    }
    /// <summary>
    /// Converts only the four evolution-sheet grade strings, matched exactly with case; anything
    /// else throws.
    /// </summary>
    private EpicSwordRankType ConvertGradeToRankType(string id)
    {
        switch (id)
        {
            case "grade_s": return EpicSwordRankType.S;
            case "grade_a": return EpicSwordRankType.A;
            case "grade_b": return EpicSwordRankType.B;
            case "grade_c": return EpicSwordRankType.C;
            default : throw new Exception("Wrong_RankTypeString_Exception");
        }
    }


    /// <summary>
    /// Uses the rank stored on the sword object. It passes four operations to StatFactor in this
    /// order: add the upgrade attack, add 100, multiply by the level attack, divide by 100. The
    /// result is returned as a BigInteger string.
    /// </summary>
    public string GetSwordAtkString (EpicSword sword, AtkStatType atkType)
    {
        EpicSwordRankType rank = sword.RankType;
        string levelAtk = GetLevelAtk(sword.Level, rank, atkType);
        string upAtk = GetUpgardeAtk(sword.UpgradeCount, rank, atkType);

        StatFactor stat = new StatFactor
            (StatType.Field_Atk, OriginSystemType.EpicSword_EquipSword, CalculationType.AddCalculation,
            new NumericOperation().Set(upAtk, CalculationType.AddCalculation),
            new NumericOperation().Set("100", CalculationType.AddCalculation),//2019-07-18 기획 변경 : 폐검 공격력 강화가 기본 공격력을 100% 더해주는게 아니라 마스터리 강화는 별도(100%)
            new NumericOperation().Set(levelAtk, CalculationType.MulitplyCalculation),
            new NumericOperation().Set("100", CalculationType.DivideCalculation));

        string result = stat.GetValue<BigInteger>().ToString();
        return result;
    }

    /// <summary>
    /// Result[0] = UpgradeCount And Atk Value;
    /// Result[1] = base Atk 100%;
    /// Result[2] = LevelAtk incl. Mastery;
    /// Result[3] = 100% Denominator;
    /// </summary>
    public NumericOperation[] GetEuipSwordAtk(EpicSword sword, AtkStatType atkType)
    {
        // Builds the same four operations as GetSwordAtkString, but reads the rank from the
        // sheet's sword_rank and returns the operations without combining them.
        EpicSwordInfo swordInfo = GetEpicSwordInfo(sword.Id);
        EpicSwordRankType rank = ParseToRankType(swordInfo.sword_rank);
        string levelAtk = GetLevelAtk(sword.Level, rank, atkType);
        string upAtk = GetUpgardeAtk(sword.UpgradeCount, rank, atkType);

        NumericOperation[] result = new NumericOperation[]
        {
            new NumericOperation().Set(upAtk, CalculationType.AddCalculation),
            new NumericOperation().Set("100", CalculationType.AddCalculation),//2019-07-18 기획 변경 : 폐검 공격력 강화가 기본 공격력을 100% 더해주는게 아니라 마스터리 강화는 별도(100%)
            new NumericOperation().Set(levelAtk, CalculationType.MulitplyCalculation),
            new NumericOperation().Set("100", CalculationType.DivideCalculation)
        };
        return result;
    }

    /// <summary>
    /// Throws both when the dictionary is missing and when the id is unknown; it never returns
    /// null.
    /// </summary>
    public EpicSwordInfo GetEpicSwordInfo(string id)
    {
        if (this.swordInfoDictionary == null)
        {
            throw new Exception(id + " 이런 이름의 마검은 현재 데이터에 없습니다 ."); 
        }

        if(this.swordInfoDictionary.ContainsKey(id))
        {
            return swordInfoDictionary[id];
        }
        throw new Exception(id + " 이런 이름의 마검은 현재 데이터에 없습니다 .");
    }

    public string GetEpicSwordStoryString(string id)
    {
        if (this.swordInfoDictionary == null)
        {
            throw new Exception(id + " 이런 이름의 마검은 현재 데이터에 없습니다 .");
        }

        if (this.swordInfoDictionary.ContainsKey(id))
        {
            return swordInfoDictionary [id].sword_story;
        }
        throw new Exception(id + " 이런 이름의 마검은 현재 데이터에 없습니다 .");
    }

    /// <summary>
    /// Level cap per rank, for example 30 for A. An unlisted rank gets 0.
    /// </summary>
    public int GetMaxTargetLevel(EpicSwordRankType rankType)
    {
        switch(rankType)
        {
            case EpicSwordRankType.C : return 10;
            case EpicSwordRankType.B: return 20;
            case EpicSwordRankType.A: return 30;
            case EpicSwordRankType.S: return 40;
            default: return 0;
        }
    }

    /// <summary>
    /// Table rows are zero-based, so target level 1 reads req_level[0]. A target of 0 gives index
    /// -1 and throws. An unparsable value throws with the raw text in the message.
    /// </summary>
    public int GetExpReqForLvUp(int targetLevel)
    {
        int i = targetLevel-1;
        int result = int.MaxValue;
        if (!int.TryParse(req_level[i].req_lv_exp, out result))
        {
            throw new Exception(" 숫자가 아님 : " + req_level[i].req_lv_exp);
        }
        return result;
    }

    /// <summary>
    /// True for every multiple of ten, for example 20 is true and 25 is false; zero also counts.
    /// </summary>
    public bool IsHonNeedLvUp(int targetLevel)
    {
        if (targetLevel%10 == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Only levels 10, 20, 30 and 40 have a count, read from that rank's evolution row. Any other
    /// level throws, and a rank with no row throws KeyNotFoundException.
    /// </summary>
    public int GetHonReqCountForLvUp(EpicSwordRankType rankType, int targetLevel)
    {
        if (targetLevel == 10)
        {
            int result = this.req_evol[rankType].level_10_hon_c_req;
            return result;
        }
        else if (targetLevel == 20)
        {
            int result = this.req_evol[rankType].level_20_hon_b_req;
            return result;
        }
        else if (targetLevel == 30)
        {
            int result = this.req_evol[rankType].level_30_hon_a_req;
            return result;
        }
        else if (targetLevel == 40)
        {
            int result = this.req_evol[rankType].level_40_hon_s_req;
            return result;
        }
        throw new Exception(" 뭔가 문제가 생김 . 시트에 혼 카운트가 없는거 아님 ? " + rankType.ToString() + targetLevel);
    }

    /// <summary>
    /// Gives the hon rank spent at each ten-level step: 10 uses C, 20 B, 30 A and 40 S, matching
    /// the column read in GetHonReqCountForLvUp.
    /// </summary>
    public EpicSwordRankType GetHonReqTypeForLvUp(int targetLevel)
    {
        if (targetLevel == 10)
        {
            return EpicSwordRankType.C;
        }
        else if (targetLevel == 20)
        {
            return EpicSwordRankType.B;
        }
        else if (targetLevel == 30)
        {
            return EpicSwordRankType.A;
        }
        else if (targetLevel == 40)
        {
            return EpicSwordRankType.S;
        }
        throw new Exception(" 뭔가 문제가 생김 . 시트에 혼 카운트가 없는거 아님 ? " + targetLevel);
    }

    /// <summary>
    /// Returns null when the sheet count is zero or the level is not 10, 20, 30 or 40. Unlike the
    /// count method above, it does not throw for other levels.
    /// </summary>
    public ItemBundle GetHonReqForLvUp(EpicSwordRankType rankType, int targetLevel)
    {
        ItemBundle hon = null;

        if (targetLevel == 10)
        {
            int req = this.req_evol[rankType].level_10_hon_c_req;
            if (req == 0)
            {
                return null;
            }
            hon = new ItemBundle(Resourse_Type.hon_c, req.ToString());
        }
        else if (targetLevel == 20)
        {
            int req = this.req_evol[rankType].level_20_hon_b_req;
            if (req == 0)
            {
                return null;
            }
            hon = new ItemBundle(Resourse_Type.hon_b, req.ToString());
        }
        else if (targetLevel == 30)
        {
            int req = this.req_evol[rankType].level_30_hon_a_req;
            if (req == 0)
            {
                return null;
            }
            hon = new ItemBundle(Resourse_Type.hon_a, req.ToString());
        }
        else if (targetLevel == 40)
        {
            int req = this.req_evol[rankType].level_40_hon_s_req;
            if (req == 0)
            {
                return null;
            }
            hon = new ItemBundle(Resourse_Type.hon_s, req.ToString());
        }
        return hon;
    }

    public int GetMaxUpgrade()
    {
        return 100;
    }

    /// <summary>
    /// Rows are zero-based, so target upgrade 1 reads req_upg[0]. Convert.ToInt32 turns a null
    /// string into 0 and throws FormatException on non-numeric text.
    /// </summary>
    public int GetHonReqForUpgCount(EpicSwordRankType rankType, int targetUpgrade)
    {
        targetUpgrade--;
        int result = System.Convert.ToInt32(req_upg[targetUpgrade].req_upg_ego);
        return result;
    }

    /// <summary>
    /// The count comes from the same row for every rank; only the hon resource type depends on the
    /// sword's rank.
    /// </summary>
    public ItemBundle GetHonReqForUpg(EpicSwordRankType rankType, int targetUpgrade)
    {
        targetUpgrade--;
        int req = System.Convert.ToInt32(req_upg[targetUpgrade].req_upg_ego);
        Resourse_Type type = Resourse_Type.hon_c;
        switch (rankType)
        {
            case EpicSwordRankType.C:
                type = Resourse_Type.hon_c;
                break;
            case EpicSwordRankType.B:
                type = Resourse_Type.hon_b;
                break;
            case EpicSwordRankType.A:
                type = Resourse_Type.hon_a;
                break;
            case EpicSwordRankType.S:
                type = Resourse_Type.hon_s;
                break;
            default: throw new Exception("NoRankMatchException");
        }
        ItemBundle result = new ItemBundle(type, req.ToString());
        return result;
    }

    /// <summary>
    /// Mastery cap per rank, for example 15 for A. An unlisted rank gets 0.
    /// </summary>
    public int GetMaxMastery(EpicSwordRankType rankType)
    {
        switch(rankType)
        {
            case EpicSwordRankType.C: return 5;
            case EpicSwordRankType.B: return 10;
            case EpicSwordRankType.A: return 15;
            case EpicSwordRankType.S: return 20;
            default: return 0;
        }
    }

    /// <summary>
    /// Indexes req_mastery directly by the target mastery level, without the minus one used by the
    /// level and upgrade lookups. An unlisted rank keeps both counts at "0", so bundles of "0" are
    /// still added.
    /// </summary>
    public List<ItemBundle> GetBundleReqForMasteryUp(EpicSwordRankType rankType, int targetMatseryLv)
    {
        List<ItemBundle> result = new List<ItemBundle>();

        string reqElementCount = "0";
        string reqRfpCount = "0";

        switch(rankType)
        {
            case EpicSwordRankType.C:
                reqElementCount = req_mastery[targetMatseryLv].req_mastery_elemental_c;
                reqRfpCount = req_mastery[targetMatseryLv].req_mastery_rfp_c;
                break;
            case EpicSwordRankType.B:
                reqElementCount = req_mastery[targetMatseryLv].req_mastery_elemental_b;
                reqRfpCount = req_mastery[targetMatseryLv].req_mastery_rfp_b;
                break;
            case EpicSwordRankType.A:
                reqElementCount = req_mastery[targetMatseryLv].req_mastery_elemental_a;
                reqRfpCount = req_mastery[targetMatseryLv].req_mastery_rfp_a;
                break;
            case EpicSwordRankType.S:
                reqElementCount = req_mastery[targetMatseryLv].req_mastery_elemental_s;
                reqRfpCount = req_mastery[targetMatseryLv].req_mastery_rfp_s;
                break;
        }

        // All three element bundles use the same element count. An empty or null sheet cell drops
        // those bundles instead of adding a zero.
        if (!string.IsNullOrEmpty(reqElementCount))
        {
            result.Add(new ItemBundle(Resourse_Type.fire_element, reqElementCount));
        }
        if (!string.IsNullOrEmpty(reqElementCount))
        {
            result.Add(new ItemBundle(Resourse_Type.earth_element, reqElementCount));
        }
        if (!string.IsNullOrEmpty(reqElementCount))
        {
            result.Add(new ItemBundle(Resourse_Type.water_element, reqElementCount));
        }
        if (!string.IsNullOrEmpty(reqRfpCount))
        {
            result.Add(new ItemBundle(Resourse_Type.rfp, reqRfpCount));
        }
        return result;
    }

    /// <summary>
    /// The match ignores case, so "S" and "s" are both accepted. A null rankId throws before the
    /// switch.
    /// </summary>
    private EpicSwordRankType ParseToRankType(string rankId)
    {
        switch (rankId.ToLower())
        {
            case "s": return EpicSwordRankType.S;
            case "a": return EpicSwordRankType.A;
            case "b": return EpicSwordRankType.B;
            case "c": return EpicSwordRankType.C;
            default : throw new Exception(" 해당 랭크는 존재하지 않습니다. 시트 오류일 수 있습니다 . :" + rankId);
        }
    }

    /// <summary>
    /// Only the upper bound is checked here; a negative count throws from the list indexer.
    /// </summary>
    private string GetUpgardeAtk(int count, EpicSwordRankType rankType, AtkStatType atkType)
    {
        if (count >= this.upg_sword_atk.Count)
        {
            throw new Exception(" 해당 번째 에픽마검의 업그레이드 공격력 데이터가 존재하지 않는다 : " + count);
        }

        return upg_sword_atk[count].GetAttackValue(rankType, atkType);
    }

    private string GetLevelAtk(int count, EpicSwordRankType rankType, AtkStatType atkType)
    {
        if (count >= this.lv_sword_atk.Count)
        {
            throw new Exception(" 해당 번째 에픽마검의 레벨  공격력 데이터가 존재하지 않는다 : " + count);
        }

        return lv_sword_atk[count].GetAttackValue(rankType, atkType);
    }

    /// <summary>
    /// Counts keys in dictionary enumeration order, the same order GetSwordId walks. An unknown id
    /// returns the dictionary count instead of throwing.
    /// </summary>
    public int GetIndex(string swordId)
    {
        int index = 0;
        foreach (KeyValuePair<string, EpicSwordInfo> swordPair in swordInfoDictionary)
        {

            if (swordPair.Key == swordId)
            {
                break;
            }
            index++;
        }
        return index;
    }
    public SwordPerkInfo GetSwordPerkInfo(string perkId)
    {
        if (swordPerkInfo.ContainsKey(perkId))
        {
            return swordPerkInfo[perkId];
        }

        return null;
    }

    /// <summary>
    /// The base value is stat_1_value times (1 + level), formatted into perk_desc. Perk text rows
    /// 15 and 19 add 200: with value 5 and level 2 the default gives 15, while rows 15 and 19 give
    /// 215.
    /// </summary>
    public string GetPerkStatDesc(SwordPerkInfo perkInfo, int level)
    {
        int value = int.Parse(perkInfo.stat_1_value); 
        string result = string.Empty;
        switch(int.Parse(perkInfo.perk_language))
        {
            case 15:
                int tmpValue = 200 + value * (1 + level);
                result = string.Format(perkInfo.perk_desc, tmpValue);
                break;
            case 19:
                int tmpValue2 = 200 + value * (1 + level);
                result = string.Format(perkInfo.perk_desc, tmpValue2);
                break;
            default:
                result = string.Format(perkInfo.perk_desc, value * (1 + level));
                break;
        }

        return result;
    }
    /// <summary>
    /// ScriptableObject 로 데이터 전달 시키기전에 , 기존 라이브와 서버 데이터가 안 섞이게 마검 id 가 index 로 들어옴.
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public string GetSwordId(int index)
    {
        // Walks the keys in the same order as GetIndex, so the two methods convert back and forth;
        // an index past the end throws.
        int count = 0;
        foreach (KeyValuePair<string, EpicSwordInfo> swordPair in swordInfoDictionary)
        {
            if (count == index)
            {
                return swordPair.Key;
            }
            count++;
        }
        throw new Exception(" no epic Sword index : " + index);
    }
}
