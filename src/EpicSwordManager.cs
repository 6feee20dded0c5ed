/*
 * Keeps the player's epic-sword list and the equipped sword id, saves both to PlayerPrefs (the
 * list as JSON), and turns them into stat factors. Start builds the sheet-backed data holder,
 * creates the perk handler, loads the save, then creates the hon dealer and resource holder. Most
 * sword-changing actions look up the sword by id, check costs through dataHolder and itemUtil,
 * change the sword, save, then tell StatValidater which origins changed and ask GameManager to
 * recount attack power. The equipped sword gives equip factors, and every entry with IsHave true
 * gives a passive factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using UnityEngine;

public class EpicSwordManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is only usable after this component has awakened; a second manager
    /// would replace it.
    /// </summary>
    public static EpicSwordManager instance;
    public EpicSwordUISystem uiSystem;

    [SerializeField]
    private List<EpicSword> userEpicSwordInventory = new List<EpicSword>(); //변수
    [HideInInspector]
    public List<EpicSword> UserEpicSwordInventory // 유저 마검 정보 리스트(속성)
    {
        get
        {
            return userEpicSwordInventory;
        }
    }

    [SerializeField]
    private string CurEqupippedSwordId = "none";//현재 장착중인 마검 Id
    [SerializeField]
    public string CurSelectingSwordId = "none";//현재 선택중인 마검 Id

    [SerializeField]
    private EpicSwordDataHolder dataHolder;
    private HonDealer honDealer;
    public PerkFunctionHandler perkHandler;
    public EpicSwordResourcesHolder resourceHolder;
    public ItemBundleUtility itemUtil = new ItemBundleUtility();
    public bool IsDataReady;
    /// <summary>
    /// These two keys are where saved data lives; renaming either makes Load miss existing saves.
    /// </summary>
    public readonly string curEquipSwordSaveName = "current_equip_sword_id";//마검 기능 세이브용 전역변수 아이디 고정
    public readonly string userEpicSwordInventorySaveName = "user_epicsword_inventory";//마검 기능 세이브용 전역변수 아이디 고정

    #region 마검 호닌 함수
    /// <summary>
    /// The hon helpers forward to honDealer, which is only created at the end of Start, so they
    /// work only after Start has run.
    /// </summary>
    public void RemoveHon(string id)
    {
        honDealer.Remove(id, 1);
    }

    public void AddHon(string id)
    {
        honDealer.Add(id, 1);
    }

    public void AddHon(string id, int count)
    {
        honDealer.Add(id, count);
    }

    public bool IsHaveOrMoreHon(string id, int count)
    {
        return honDealer.IsHaveOrMore(id, count);
    }
    #endregion

    #region 유니티 라이프 사이클 함수
    private void Awake()
    {
        instance = this;
        uiSystem = GetComponent<EpicSwordUISystem>();
    }

    private void Start()
    {
        // The data holder must exist first, because Load and every cost or stat lookup read from
        // it.
        SetDataHolder();
        IsDataReady = true;
        // Created before Load because Load ends by calling perkHandler.OnPerkChange.
        perkHandler = new PerkFunctionHandler(this);
        Load();
        honDealer = new HonDealer(this);
        resourceHolder = new EpicSwordResourcesHolder(this);
    }
    #endregion
    #region 제작 관련 함수

    /// <summary>
    /// Adds an entry if needed, then marks it owned. The id must have sheet info; otherwise
    /// AddToInventory adds nothing and GetSwordOnInven returns null here.
    /// </summary>
    public void CraftSword(string id)
    {
        if (IsOnInventory(id) == false)
            AddToInventory(id);

        GetSwordOnInven(id).IsHave = true;
        Save();
        GameManager.instance.skm.Load();
        EpicSwordUiEffect.instance.Effect_Craft();
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
        GameManager.instance.Count_Attack_Power();
    }
    #endregion

    #region 인벤토리 관련 함수

    public void ClearInventory()
    {
        // UnEquip saves locally only; the Save that follows writes to the cloud as well.
        userEpicSwordInventory.Clear();
        UnEquip();
        Save();
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSword);
        GameManager.instance.Count_Attack_Power();
        perkHandler.OnPerkChange();
    }

    public int GetInventoryCount()
    {
        return userEpicSwordInventory.Count;
    }

    /// <summary>
    /// Linear search that returns the first entry with a matching id, or null. Most callers below
    /// use the result without a null check, so they need an id that is already in the list.
    /// </summary>
    public EpicSword GetSwordOnInven(string id)
    {
        foreach (var item in userEpicSwordInventory)
        {
            if (item.Id == id)
                return item;
        }

        return null;
    }

    /// <summary>
    /// 인벤토리에 마검을 추가하는 유틸 기능,
    /// 이미 추가되어 있다면 아무런 행동을 하지 않음
    /// </summary>
    /// <param name="swordId"></param>
    public void AddToInventory(string swordId)
    {
        // An id of "none", or one with no sheet info, gives a null default, and the list is left
        // unchanged.
        if (IsOnInventory(swordId))
            return;

        var newSword = GetDefaultEpicSwordData(swordId);
        if (newSword == null)
            return;

        userEpicSwordInventory.Add(newSword);
        Save();
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
    }

    /// <summary>
    /// Returns true only for an entry with IsHave set. IsOnInventory also counts entries that are
    /// listed but not crafted.
    /// </summary>
    public bool IsHave(string swordId)
    {
        for (int i = 0; i < userEpicSwordInventory.Count; i++)
        {
            if (userEpicSwordInventory[i].Id == swordId)
            {
                if (userEpicSwordInventory[i].IsHave)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public bool IsOnInventory(string swordId)
    {
        for (int i = 0; i < userEpicSwordInventory.Count; i++)
        {
            if (userEpicSwordInventory[i].Id == swordId)
            {

                return true;
            }
        }
        return false;
    }
    #endregion
    #region 장착 관련 행동 ( 장착 Or 해제 )
    public void Equip(string swordId)
    {
        // Only crafted swords can be equipped. The save is local only (Save(false)).
        if (IsHave(swordId) == false)
            return;

        CurEqupippedSwordId = swordId;
        Save(false);
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSword);
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
        GameManager.instance.Count_Attack_Power();
        perkHandler.OnPerkChange();
        EpicSwordUiEffect.instance.Effect_Equip();
        EpicSwordAutoSkinChanger.instance.CheckAutoSkinChange();
    }

    public void UnEquip()
    {
        string before = CurEqupippedSwordId;
        CurEqupippedSwordId = "none";

        Save(false);
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSword);
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
        GameManager.instance.Count_Attack_Power();
        perkHandler.OnPerkChange();
    }
    #endregion

    #region  선택한 or 장착중인 마검 반환
    /// <summary>
    /// Returns null when the id is "none" or is not in the list.
    /// </summary>
    public EpicSword GetEquippedSword()
    {
        foreach (var item in userEpicSwordInventory)
        {
            if (item.Id == CurEqupippedSwordId)
                return item;
        }
        return null;
    }

    public EpicSword GetSelectedSword()
    {
        foreach (var item in userEpicSwordInventory)
        {
            if (item.Id == CurSelectingSwordId)
                return item;
        }
        return null;
    }

    public void Select(string swordId)
    {
        CurSelectingSwordId = swordId;
    }

    /// <summary>
    /// Spends the item bundle that the sheet gives for the next mastery level at this sword's rank,
    /// then raises mastery by one. Nothing changes if the bundle is not affordable.
    /// </summary>
    public void TryMasteryUp(string swordId)
    {
        if (IsHave(swordId) == false)
            return;

        var sword = GetSwordOnInven(swordId);
        var targetCount = sword.Mastery + 1;
        var reqBundle = dataHolder.GetBundleReqForMasteryUp(sword.RankType, targetCount);//1에 대한 마스터리 요구사항
        var isPass = itemUtil.IsHave(reqBundle); //1에 대한 요구사항이 충분한가?

        if (isPass)
        {
            itemUtil.Remove(reqBundle);
            MasteryUp(swordId);
        }
        else
        {
        }
    }

    /// <summary>
    /// Mastery is capped by level in steps of ten, using integer division. For example, Level 25
    /// gives a cap of 5 * 2 = 10, so Mastery 10 (target 11) fails; Level 9 gives a cap of 0, so no
    /// mastery is allowed.
    /// </summary>
    public bool IsPossibleMasteryUp(EpicSword epicSword)
    {
        var targetCount = epicSword.Mastery + 1;
        var treshold = 5 * (epicSword.Level / 10);

        if (treshold < targetCount)
            return false;

        var reqBundle = dataHolder.GetBundleReqForMasteryUp(epicSword.RankType, targetCount);//1에 대한 마스터리 요구사항
        var isPass = itemUtil.IsHave(reqBundle); //1에 대한 요구사항이 충분한가?

        if (isPass)
            return true;

        return false;
    }

    /// <summary>
    /// The cost is the exp for the target level plus an optional hon bundle for the rank. Nothing
    /// happens if the target is above the rank's maximum level. Once past that check, the stat and
    /// perk refresh below runs whether or not the cost was paid.
    /// </summary>
    public void TryLevelUp(string swordId)
    {
        if (IsHave(swordId) == false)
            return;

        var sword = GetSwordOnInven(swordId);
        var targetCount = sword.Level + 1;
        var reqExp = dataHolder.GetExpReqForLvUp(targetCount);//1에 대한 레벨 요구사항
        var reqHon = dataHolder.GetHonReqForLvUp(sword.RankType, targetCount);//1에 대한 레벨 요구사항
        var maxEvol = dataHolder.GetMaxTargetLevel(sword.RankType);

        if (maxEvol < targetCount)
            return;

        var bundleReq = new List<ItemBundle>();
        // Exp is wrapped as an item bundle with its amount as a string, so itemUtil can check and
        // remove it together with the hon cost.
        bundleReq.Add(new ItemBundle(Resourse_Type.exp, reqExp.ToString()));
        if (reqHon != null)
            bundleReq.Add(reqHon);

        var isPass = itemUtil.IsHave(bundleReq); //1에 대한 요구사항이 충분한가?

        if (isPass)
        {
            itemUtil.Remove(bundleReq);
            LevelUp(swordId);
        }
        else
        {
        }
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSwordPerk);
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
        GameManager.instance.Count_Attack_Power();
        perkHandler.OnPerkChange();
    }
    #endregion
    public EpicSwordDataHolder DataHolder
    {
        get
        {
            return dataHolder;
        }
    }
    /// <summary>
    /// Same flow as TryLevelUp. The upgrade cap comes from GetMaxUpgrade, which takes no rank, and
    /// the cost is the hon bundle for the sword's rank and the target count.
    /// </summary>
    public void TryUpgrade(string swordId)
    {
        if (IsHave(swordId) == false)
            return;

        var sword = GetSwordOnInven(swordId);
        var curUpg = sword.UpgradeCount;
        var targetUpg = curUpg + 1;
        var maxUpg = dataHolder.GetMaxUpgrade();


        if (maxUpg < targetUpg)
            return;

        var bundleReq = new List<ItemBundle>();
        bundleReq.Add(dataHolder.GetHonReqForUpg(sword.RankType, targetUpg));

        var isPass = itemUtil.IsHave(bundleReq); //1에 대한 요구사항이 충분한가?


        if (isPass)
        {
            itemUtil.Remove(bundleReq);
            Upgrade(swordId, 1);
        }
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSwordPerk);
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
        GameManager.instance.Count_Attack_Power();
        perkHandler.OnPerkChange();
    }


    /// <summary>
    /// Returns the cost of the next upgrade without checking the cap, so it still returns a value
    /// when the sword is already at the maximum.
    /// </summary>
    public ItemBundle GetUpradeRequirements(EpicSword epicSword)
    {
        var curUpg = epicSword.UpgradeCount;
        var targetUpg = curUpg + 1;

        return dataHolder.GetHonReqForUpg(epicSword.RankType, targetUpg);
    }

    #region 마검 퍽 관련 함수
    /// <summary>
    /// Perk points are not stored; they are worked out from mastery. For example, Mastery 4 with
    /// Perk_Level [2,1] leaves 1 point, so investing at index 1 gives [2,2] with 0 points left.
    /// </summary>
    public void InvestPerkPoint(int index, string epicSwordId)
    {
        var sword = GetSwordOnInven(epicSwordId);

        int perkPt = GetPerkPointHave(epicSwordId);

        if (IsPossiblePerkInvest(index, perkPt, sword))
        {
            sword.Perk_Level[index]++;

            Save();
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSwordPerk);
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
            GameManager.instance.Count_Attack_Power();
            perkHandler.OnPerkChange();
            GameManager.instance.Count_Attack_Power();
            EpicSwordUiEffect.instance.Effect_PerkLvUp();
        }
    }

    /// <summary>
    /// Sets every slot to zero but keeps the array length. All mastery becomes spendable again
    /// because GetPerkPointHave works it out.
    /// </summary>
    public void ResetPerkPoint(string epicSwordId)
    {
        var sword = GetSwordOnInven(epicSwordId);

        for (int i = 0; i < sword.Perk_Level.Length; i++)
        {
            sword.Perk_Level[i] = 0;
        }
        Save();
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSwordPerk);
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
        GameManager.instance.Count_Attack_Power();
        perkHandler.OnPerkChange();
    }

    /// <summary>
    /// Available points = Mastery minus the sum of all perk slot levels. The sword must be in the
    /// list.
    /// </summary>
    public int GetPerkPointHave(string swordId)
    {
        var sword = GetSwordOnInven(swordId);
        var mastery = sword.Mastery;
        var totalPerkpoint = 0;
        foreach (var item in sword.Perk_Level)
        {
            totalPerkpoint += item;
        }

        return mastery - totalPerkpoint;
    }

    #endregion

    #region 장착 수치
    /// <summary>
    /// Only Field_Atk and Pvp_Atk get operations from the data holder. Any other stat type gets a
    /// factor with an empty operations array. Returns null only when the equipped id matches no
    /// entry.
    /// </summary>
    public StatFactor ExportCurSwordEquipStatFactor(StatType statType)
    {
        var sword = GetSwordOnInven(CurEqupippedSwordId);

        if (sword == null)//마검이 없다.
            return null;

        NumericOperation[] operations = new NumericOperation[0];
        switch (statType)
        {
            case StatType.Field_Atk:
                operations = dataHolder.GetEuipSwordAtk(sword, AtkStatType.Field);
                break;
            case StatType.Pvp_Atk:
                operations = dataHolder.GetEuipSwordAtk(sword, AtkStatType.Pvp);
                break;
        }

        var newFactor = new StatFactor(sword.Id, statType, OriginSystemType.EpicSword_EquipSword, CalculationType.PercentIncrease, operations);
        return newFactor;
    }
    #endregion

    #region 패시브 수치

    public StatFactor ExportSwordPassiveStatFactor(string id)
    {
        var sword = GetSwordOnInven(id);

        if (sword == null)//마검이 없다.
            return null;

        // Passive factors always target Field_Atk as a percent increase, whatever the sword's own
        // rank or state.
        NumericOperation[] operations = dataHolder.GetEuipSwordAtk(sword, AtkStatType.Passive);
        var newFactor = new StatFactor(sword.Id, StatType.Field_Atk, OriginSystemType.EpicSword_Passive, CalculationType.PercentIncrease, operations, true);
        return newFactor;
    }

    /// <summary>
    /// One passive factor for each entry with IsHave set; listed but uncrafted entries add nothing.
    /// </summary>
    public List<StatFactor> ExportSwordPassiveStatFactors()
    {
        List<StatFactor> result = new List<StatFactor>();
        for (int i = 0; i < userEpicSwordInventory.Count; i++)
        {
            if (userEpicSwordInventory[i].IsHave)
            {
                var factor = ExportSwordPassiveStatFactor(userEpicSwordInventory[i]);
                if (factor != null)
                    result.Add(factor);
            }
        }
        return result;
    }
    private StatFactor ExportSwordPassiveStatFactor(EpicSword sword)
    {
        var sword2 = sword;

        if (sword2 == null)//마검이 없다.
            return null;

        NumericOperation[] operations = dataHolder.GetEuipSwordAtk(sword2, AtkStatType.Passive);
        var newFactor = new StatFactor(sword2.Id, StatType.Field_Atk, OriginSystemType.EpicSword_Passive, CalculationType.PercentIncrease, operations, true);
        return newFactor;
    }
    #endregion
    #region 통합 스탯팩터 제공
    /// <summary>
    /// Up to two equip factors for the equipped sword, plus one passive factor per crafted sword.
    /// For example, an equipped sword and three crafted swords give 2 + 3 = 5 factors.
    /// </summary>
    public List<StatFactor> ExportAllStatFactors()
    {
        List<StatFactor> result = new List<StatFactor>();
        if (CurEqupippedSwordId != "none")
        {
            StatFactor factor1 = ExportCurSwordEquipStatFactor(StatType.Field_Atk);
            if (factor1 != null)
                result.Add(factor1);

            StatFactor factor2 = ExportCurSwordEquipStatFactor(StatType.Pvp_Atk);
            if (factor2 != null)
                result.Add(factor2);
        }


        for (int i = 0; i < userEpicSwordInventory.Count; i++)
        {
            if (userEpicSwordInventory[i].IsHave)
            {
                StatFactor factor1 = ExportSwordPassiveStatFactor(userEpicSwordInventory[i]);
                if (factor1 != null)
                    result.Add(factor1);
            }
        }

        return result;
    }

    #endregion
    /// <summary>
    /// Writes the whole list and the equipped id on every call. isCloud=false skips the cloud
    /// upload, which Equip and UnEquip use.
    /// </summary>
    public void Save(bool isCloud = true)
    {
        var json = JsonWriter.Serialize(userEpicSwordInventory);
        Debug.Log(json);
        PlayerPrefs.SetString(userEpicSwordInventorySaveName, json);
        PlayerPrefs.SetString(curEquipSwordSaveName, CurEqupippedSwordId);
        if (isCloud)
            SaveCloud();
    }

    public void SaveCloud()
    {
        Manager.SaveCloudData();
    }

    /// <summary>
    /// Builds a text dump of the saved data. It also replaces the in-memory list and equipped id
    /// with the saved values, and it prints the selected id, which is never saved.
    /// </summary>
    public string GetStringInfoForTest()
    {
        string result = string.Empty;

        if (PlayerPrefs.HasKey(userEpicSwordInventorySaveName))
        {
            var jsonString = PlayerPrefs.GetString(userEpicSwordInventorySaveName);
            result += "\n" + jsonString;
            var epicSwords = JsonReader.Deserialize<EpicSword[]>(jsonString);
            userEpicSwordInventory = epicSwords.ToList<EpicSword>();
        }
        else
        {
            userEpicSwordInventory = new List<EpicSword>();
            result += "\n 소지 마검 0 ";
        }

        if (PlayerPrefs.HasKey(curEquipSwordSaveName))
        {
            var jsonString = PlayerPrefs.GetString(curEquipSwordSaveName);
            CurEqupippedSwordId = jsonString;
        }
        else
        {
            CurEqupippedSwordId = "none";
        }

        result += "\n 소지 마검  : " + CurEqupippedSwordId;
        result += "\n 선택 마검   : " + CurSelectingSwordId;
        return result;
    }
    /// <summary>
    /// A missing or empty key gives an empty list or "none". Ends by refreshing the stat origins
    /// and perks, so perkHandler must already exist.
    /// </summary>
    public void Load()
    {
        if (PlayerPrefs.HasKey(userEpicSwordInventorySaveName))
        {
            var jsonString = PlayerPrefs.GetString(userEpicSwordInventorySaveName);

            if (string.IsNullOrEmpty(jsonString))
            {
                userEpicSwordInventory = new List<EpicSword>();
            }
            else
            {
            Debug.Log(jsonString);
                var epicSwords = JsonReader.Deserialize<EpicSword[]>(jsonString);
                userEpicSwordInventory = epicSwords.ToList<EpicSword>();
            }
        }
        else
        {
            userEpicSwordInventory = new List<EpicSword>();
        }

        if (PlayerPrefs.HasKey(curEquipSwordSaveName))
        {
            var id = PlayerPrefs.GetString(curEquipSwordSaveName);

            if (string.IsNullOrEmpty(id))
            {
                CurEqupippedSwordId = "none";
            }
            else
            {
                CurEqupippedSwordId = id;
            }
        }
        else
        {
            CurEqupippedSwordId = "none";
        }

        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSword);
        StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
        GameManager.instance.Count_Attack_Power();
        perkHandler.OnPerkChange();
    }

    public EpicSwordInfo GetEpicSwordInfo(string id)
    {
        return dataHolder.GetEpicSwordInfo(id);
    }

    public List<StatFactor> ExportPerkStatFactor()
    {
        // perkHandler is only set in Start, so this throws if called before Start.
        if (perkHandler == null)
            throw new Exception(" 현재 퍽 핸들러가 Null 이다 ! ");

        return this.perkHandler.ExportEquipPerkStatFactors();
    }

    public Dictionary<string, SwordPerkInfo> GetPerkInfoDictionary()
    {
        return dataHolder.swordPerkInfo;
    }

    #region 내부 함수
    /// <summary>
    /// Matches the sheet's rank letter without regard to case. Any letter other than s, a, b or c
    /// throws and includes the value in the message.
    /// </summary>
    private EpicSwordRankType ParseToRankType(string rankId)
    {
        switch (rankId.ToLower())
        {
            case "s":
                return EpicSwordRankType.S;
            case "a":
                return EpicSwordRankType.A;
            case "b":
                return EpicSwordRankType.B;
            case "c":
                return EpicSwordRankType.C;
            default:
                throw new Exception(" 해당 랭크는 존재하지 않습니다. 시트 오류일 수 있습니다 . :" + rankId);
        }
    }

    /// <summary>
    /// Reads the parsed sheet tables from ExcelParser.instance, so that parser must have loaded
    /// before this manager's Start.
    /// </summary>
    private void SetDataHolder()
    {
        //데이터 홀더에 들어갈 요소들 ( 시트데이터 ) 
        var ins = ExcelParser.instance;
        dataHolder = new EpicSwordDataHolder(
                                ins.data_epic_sword_info,
                                ins.data_epic_sword_lv_atk,
                                ins.data_epic_sword_upgrade_atk,
                                ins.data_req_level,
                                ins.data_req_upg,
                                ins.data_req_mastery,
                                ins.data_req_evol,
                                ins.data_sword_perk_info);
    }

    /// <summary>
    /// Does the same steps as LevelUp(string) but plays no UI effects.
    /// </summary>
    private void LevelUp(EpicSword epicSword)
    {
        #region 로직 시작

        epicSword.Level++;

        var evolutionCount = epicSword.Level / 10;
        if (epicSword.Perk_Level.Length < evolutionCount)
        {
            var temp = epicSword.Perk_Level.ToList<int>();
            temp.Add(0);
            epicSword.Perk_Level = temp.ToArray();
        }

        Save();

        //만약 장착중인 칼이면
        if (CurEqupippedSwordId == epicSword.Id)
        {
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSword);
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
            perkHandler.OnPerkChange();
            GameManager.instance.Count_Attack_Power();
        }
        else
        {
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
            GameManager.instance.Count_Attack_Power();
        }
        #endregion
    }

    /// <summary>
    /// No ownership, cap or cost check is made here; TryLevelUp does those first. A perk slot is
    /// added each time Level/10 goes past the slot count. For example, going from level 19 to 20
    /// gives 2, so a one-slot array grows to [x,0]. Only one slot is added per call, which matches
    /// one level per call.
    /// </summary>
    public void LevelUp(string sword_id)
    {
        #region 로직 시작

        var epicSword = GetSwordOnInven(sword_id);

        epicSword.Level++;

        var evolutionCount = epicSword.Level / 10;
        if (epicSword.Perk_Level.Length < evolutionCount)
        {
            var temp = epicSword.Perk_Level.ToList<int>();
            temp.Add(0);
            epicSword.Perk_Level = temp.ToArray();
        }

        Save();

        //만약 장착중인 칼이면
        if (CurEqupippedSwordId == sword_id)
        {
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSword);
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
            perkHandler.OnPerkChange();
            GameManager.instance.Count_Attack_Power();
        }
        else
        {
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
            GameManager.instance.Count_Attack_Power();
        }

        EpicSwordUiEffect.instance.Effect_LevelUp();
        // Every tenth level also plays the evolution effect, at the same point where a new perk
        // slot appears.
        if (epicSword.Level % 10 == 0)
        {
            EpicSwordUiEffect.instance.Effect_Evolution();
        }
        #endregion
    }

    /// <summary>
    /// Adds count without checking the cap; TryUpgrade checks the cap and calls this with 1.
    /// </summary>
    public void Upgrade(string sword_id, int count = 1)
    {
        #region 로직 시작
        var epicSword = GetSwordOnInven(sword_id);
        epicSword.UpgradeCount += count;
        Save();

        //만약 장착중인 칼이면
        if (CurEqupippedSwordId == sword_id)
        {
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSword);
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
            perkHandler.OnPerkChange();
            GameManager.instance.Count_Attack_Power();
        }
        else
        {
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
            GameManager.instance.Count_Attack_Power();
        }
        EpicSwordUiEffect.instance.Effect_Upgrade(count);
        #endregion

    }

    private void MasteryUp(string sword_id)
    {
        #region 로직 시작
        var epicSword = GetSwordOnInven(sword_id);
        epicSword.Mastery++;
        Save();

        //만약 장착중인 칼이면
        if (CurEqupippedSwordId == sword_id)
        {
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_EquipSword);
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
            GameManager.instance.Count_Attack_Power();
            perkHandler.OnPerkChange();
        }
        else
        {
            StatValidater.Instance.OnChangeOrigin(OriginSystemType.EpicSword_Passive);
            GameManager.instance.Count_Attack_Power();
        }
        EpicSwordUiEffect.instance.Effect_MasteryUp();

        #endregion

    }

    /// <summary>
    /// Allows an investment only when there is at least one free point, the index is inside
    /// Perk_Level, and that slot is below level 5.
    /// </summary>
    private bool IsPossiblePerkInvest(int index, int curPoint, EpicSword epicSword)
    {
        if (curPoint > 0)
        {
            if (epicSword.Perk_Level.Length >= index + 1)
            {
                if (epicSword.Perk_Level[index] < 5)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
        else
            return false;
    }

    #endregion
    public int GetSwordIndex(string id)
    {
        return dataHolder.GetIndex(id);
    }

    public string GetAtkString(EpicSword sword, AtkStatType statType)
    {
        return dataHolder.GetSwordAtkString(sword, statType);
    }

    /// <summary>
    /// Builds fresh default records, not added to the list, for every sheet id whose sword is not
    /// crafted, including ones that are listed but not crafted. Every sheet id needs sheet info, or
    /// the default is null.
    /// </summary>
    public EpicSword[] GetTotalNotHaveEpicSwordAsDefault()
    {
        var totalData = dataHolder.GetTotalSwordIds();
        List<EpicSword> result = new List<EpicSword>();
        foreach (var item in totalData)
        {
            if (!IsHave(item))
            {
                var sword = this.GetDefaultEpicSwordData(item);
                sword.IsHave = false;
                result.Add(sword);
            }
        }
        return result.ToArray();
    }
    /// <summary>
    /// Entries that are in the list but not crafted.
    /// </summary>
    public EpicSword[] GetSwordUserOnlyHonHave()
    {
        List<EpicSword> result = new List<EpicSword>();

        foreach (var item in UserEpicSwordInventory)
        {
            if (item.IsHave == false)
            {
                result.Add(item);
            }
        }

        return result.ToArray();
    }

    #region 내부 유틸 함수
    /// <summary>
    /// New swords start at level 1 with no perk slots, no mastery, no upgrades and no hon. The rank
    /// comes from the sheet and throws on an unknown letter.
    /// </summary>
    private EpicSword GetDefaultEpicSwordData(string id)
    {
        if (id == "none")
            return null;

        var info = dataHolder.GetEpicSwordInfo(id);

        if (info == null)
            return null;

        return new EpicSword()
        {
            Id = id,
            Level = 1,
            Mastery = 0,
            Perk_Level = new int[0],
            UpgradeCount = 0,
            RankType = this.ParseToRankType(info.sword_rank),
            Hon = 0,
        };
    }
    #endregion
    /// <summary>
    /// Unlike GetTotalNotHaveEpicSwordAsDefault, this skips any id already in the list, whether or
    /// not it is crafted.
    /// </summary>
    public EpicSword[] GetTotalSwordNotHaveOrHonHaveAsDefault()
    {
        var totalData = dataHolder.GetTotalSwordIds();
        List<EpicSword> result = new List<EpicSword>();
        foreach (var item in totalData)
        {
            if (!IsOnInventory(item))
            {
                var sword = this.GetDefaultEpicSwordData(item);
                sword.IsHave = false;
                result.Add(sword);
            }
        }
        return result.ToArray();
    }
    public string[] GetTotalAllSwordId()
    {
        var totalData = dataHolder.GetTotalSwordIds();
        return totalData;
    }
    public List<EpicSwordInfo> GetSwordInfoFromSheetData(EpicSwordRankType rankType)
    {
        return dataHolder.GetTotalSwordInfo(rankType);
    }

	#region 보조 로직 코드
	/// <summary>
	/// Joins one "+upgrade/id/level/(hon)" token per sword, each followed by five spaces. For
	/// example, UpgradeCount 2, id a1, Level 15 and Hon 3 give "+2/a1/15/(3)     ".
	/// </summary>
	public string GetCustomStringForUploadData()
	{
		string result = string.Empty;
		for (int i = 0; i < this.userEpicSwordInventory.Count; i++)
		{
			var epicSword = this.userEpicSwordInventory[i];
			var id = epicSword.Id;
			var level = epicSword.Level;
			var upg = epicSword.UpgradeCount;
			var hon = epicSword.Hon;
			result += "+" + upg +"/"+ id +"/"+ level +"/("+hon +")     ";
		}

		return result;
	}
	#endregion
}
