/*
 * Runs a perk unlock quest in which the player hands over resources, one requirement slot at a
 * time, until every slot of a perk is filled. Each perk has a fixed requirement table and a
 * matching array of completion flags, and the two are linked by slot index. Awake builds the flag
 * arrays and then restores them from PlayerPrefs. SetPerkQuestInfoUI must run before any
 * submission, because it records which perk the submission buttons act on. A successful submission
 * takes the resources, marks the slot, saves and refreshes the UI, and calls the perk unlock
 * behaviour once every flag is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PerkQuestManager : MonoBehaviour
{
    /// <summary>
    /// Assigned at the end of Awake, after SetUp and Load, so other scripts see null until this
    /// object has woken.
    /// </summary>
    public static PerkQuestManager instance;
    #region Unity아이콘 변수
    /// <summary>
    /// Written only by SetPerkQuestInfoUI and read by OnClickItemSubmission. Before the first call
    /// it holds the enum's default value.
    /// </summary>
    private EPerkType curClickedPerkType;                   // 탭에 있는 퍽 아이콘중에, 현재 클릭한 퍽타입.

    /// <summary>
    /// Created with new in SetUp rather than taken from the scene. All resource checks,
    /// subtractions and sprites go through it.
    /// </summary>
    private GameResourceManager resource_mgr;               // 세이브 , 로드용

    public Image PerkQuestIcon;                             // 퍽 아이콘
    public Text PerkQuestDesc;                              // 퍽 설명 
    public Text PerkQuestName;                              // 퍽 이름 

    /// <summary>
    /// Rebuilt in SetUp from the parent's children in hierarchy order, so slot i shows requirement
    /// i. SetRequireSlotInfo expects child 0 to hold an Image, child 1 a Text and child 3 the check
    /// mark.
    /// </summary>
    public List<GameObject> PerkQuestRqSlot;                         // 요구 재료 슬롯 UI 
    public GameObject PekrQuestRqSlotParent;                // 요구재료 슬롯 부모 

    public readonly string PerkQuest_savename = "PerkQuest_";                      // PlayerPref save name에 사용할 리터럴
    /// <summary>
    /// Key per slot is the perk enum name plus this text plus the slot index, for example
    /// Rage_PerkQuest_Requirement_2.
    /// </summary>
    public readonly string PerkQuest_Requirement_savename = "_PerkQuest_Requirement_";      //  퍽 퀘스트 재료 슬롯에 대한 savename

    #endregion


    #region 퍽 퀘스트 속성들... 
    /// <summary>
    /// Each table lists four requirements, and their order fixes the slot index and the save key
    /// index. Reordering entries would attach saved completion flags to different resources.
    /// </summary>
    public PerkQuestOrigin perkQuest_Execute = 
        new PerkQuestOrigin() {
        perkType = EPerkType.Execute,
        requirements = new List<QuestRequirement>() {
                new QuestRequirement(){ resourse_Type = Resourse_Type.fire_element, count=100 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.ultimate_stone, count = 50 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.rfp, count = 1000 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.ruby, count = 300 },
        }
    };
    public PerkQuestOrigin perkQuest_Rage =
        new PerkQuestOrigin()
        {
            perkType = EPerkType.Rage,
            requirements = new List<QuestRequirement>()
        {
                new QuestRequirement(){ resourse_Type = Resourse_Type.fire_element, count=100 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.ultimate_stone, count = 50 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.rfp, count = 1000 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.ruby, count = 300 },
        }
        };
    public PerkQuestOrigin perkQuest_SoulCrit =
        new PerkQuestOrigin()
        {
            perkType = EPerkType.SoulCrit,
            requirements = new List<QuestRequirement>()
        {
                new QuestRequirement(){ resourse_Type = Resourse_Type.earth_element, count=100 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.ultimate_stone, count = 50 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.rfp, count = 1000 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.ruby, count = 300 },
        }
        };
    public PerkQuestOrigin perkQuest_Shadow =
        new PerkQuestOrigin()
        {
            perkType = EPerkType.Shadow,
            requirements = new List<QuestRequirement>()
        {
                new QuestRequirement(){ resourse_Type = Resourse_Type.earth_element, count=100 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.ultimate_stone, count = 50 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.rfp, count = 1000 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.ruby, count = 300 },
        }
        };
    public PerkQuestOrigin perkQuest_DuelBlade =
        new PerkQuestOrigin()
        {
            perkType = EPerkType.DuelBlade,
            requirements = new List<QuestRequirement>()
        {
                new QuestRequirement(){ resourse_Type = Resourse_Type.water_element, count=100 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.ultimate_stone, count = 50 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.rfp, count = 1000 },
                new QuestRequirement(){ resourse_Type = Resourse_Type.ruby, count = 300 },
        }        
    };

    #endregion

    /// <summary>
    /// One entry per perk, each with a flag array as long as that perk's requirement list. Lookups
    /// scan it with GetQuestProgress.
    /// </summary>
    public List<PerkQuestProgress> cur_perk_quest_progress = new List<PerkQuestProgress>();

    private void Awake()
    {
        // SetUp must come first, because Load walks the progress list and flag arrays that SetUp
        // creates.
        SetUp();
        Load();
        instance = this;
    }

    private void SetUp()
    {
        resource_mgr = new GameResourceManager();
        cur_perk_quest_progress = new List<PerkQuestProgress>();

        // Sizing the array from the requirement count keeps flag i aligned with requirement i and
        // with slot UI i.
        cur_perk_quest_progress.Add(new PerkQuestProgress() { perkType = EPerkType.Rage, RequireSlotIndexCompleted = new bool[perkQuest_Rage.requirements.Count] });
        cur_perk_quest_progress.Add(new PerkQuestProgress() { perkType = EPerkType.Execute, RequireSlotIndexCompleted = new bool[perkQuest_Execute.requirements.Count] });
        cur_perk_quest_progress.Add(new PerkQuestProgress() { perkType = EPerkType.SoulCrit, RequireSlotIndexCompleted = new bool[perkQuest_SoulCrit.requirements.Count] });
        cur_perk_quest_progress.Add(new PerkQuestProgress() { perkType = EPerkType.Shadow, RequireSlotIndexCompleted = new bool[perkQuest_Shadow.requirements.Count] });
        cur_perk_quest_progress.Add(new PerkQuestProgress() { perkType = EPerkType.DuelBlade, RequireSlotIndexCompleted = new bool[perkQuest_DuelBlade.requirements.Count] });

        PerkQuestRqSlot = new List<GameObject>();
        for (int i = 0; i < PekrQuestRqSlotParent.transform.childCount; i++)
        {
            PerkQuestRqSlot.Add(PekrQuestRqSlotParent.transform.GetChild(i).gameObject);
        }


    }
    /// <summary>
    /// Only keys that exist overwrite a flag, so a slot never saved stays false. Any nonzero stored
    /// int converts to true.
    /// </summary>
    public void Load()
    {
        foreach(PerkQuestProgress progress in cur_perk_quest_progress)
        {
            var perkString = progress.perkType.ToString();
            for(int i =0; i < progress.RequireSlotIndexCompleted.Length; i++)
            {
                if (PlayerPrefs.HasKey(perkString + PerkQuest_Requirement_savename + i))
                {
                    progress.RequireSlotIndexCompleted[i] = System.Convert.ToBoolean(PlayerPrefs.GetInt(perkString + PerkQuest_Requirement_savename + i));
                }
            }
        }
    }

    /// <summary>
    /// Writes every flag of every perk as 0 or 1, not just the slot that changed.
    /// </summary>
    private void Save()
    {
        foreach (PerkQuestProgress progress in cur_perk_quest_progress)
        {
            var perkString = progress.perkType.ToString();
            for (int i = 0; i < progress.RequireSlotIndexCompleted.Length; i++)
            {
                PlayerPrefs.SetInt(perkString + PerkQuest_Requirement_savename + i, System.Convert.ToInt32(progress.RequireSlotIndexCompleted[i]));
            }
        }
    }
    /// <summary>
    /// Acts on the perk last shown by SetPerkQuestInfoUI. A filled slot returns silently. An index
    /// past the requirement list logs an error. A valid unfilled slot either consumes its resources
    /// or shows the not-enough-material message.
    /// </summary>
    public void OnClickItemSubmission(int rq_index)
    {
        PerkQuestProgress progress = GetQuestProgress(curClickedPerkType);

        // 이미 완료된 재료 슬롯이라면, 반환한다. 
        if(progress.RequireSlotIndexCompleted.Length > rq_index && progress.RequireSlotIndexCompleted[rq_index])
        {
            return;
        }

        PerkQuestOrigin perkQuest = GetPerkQuestOrigin(curClickedPerkType);
        // An index at or beyond the progress array also skips the earlier guard and ends in this
        // bounds check's error branch.
        if (rq_index < perkQuest.requirements.Count)            // 이 인덱스를 재료슬롯으로 취급하고  
        {
            Resourse_Type resourse_type = perkQuest.requirements[rq_index].resourse_Type;       // 요구 자원 타입  
            int count = perkQuest.requirements[rq_index].count;                                 // 요구한 카운트 

            // The amount is checked first and then subtracted. Either failure shows the same
            // not-enough-material message, and the slot stays unfilled.
            if (resource_mgr.IsCurResourceMoreOrEqual(resourse_type, count)) {                  // 자원이 요구량 이상이면
                if (resource_mgr.TrySubtractCurResource(resourse_type, count)){     // 요구량만큼 마이너스 시키고  
                    // 진행도 갱신 
                    progress.RequireSlotIndexCompleted[rq_index] = true;
                    // The flag is set before refreshing, so the check mark appears at once. The
                    // counts are rebuilt after the subtraction and show the new totals.
                    SetRequireSlotInfo(progress, perkQuest);

                    // 세이브 
                    Save();

                    // 파티클 파텀
                    GameManager.instance.mm.Active_Light_Pop(PerkQuestRqSlot[rq_index].transform.position, 2.0f);

                    GameManager.instance.Play_SoundEff("Cash");


                    // Unlock fires on the submission that fills the last slot. Later clicks on
                    // that perk return at the already-filled guard, so this branch is not reached
                    // again from here.
                    if (IsEveryRequireCompleted(progress)) {

                        GameManager.instance.perkSuperMgr.Perk_Unlock_Behaviour();

                    }

                    // Cloud save runs after every successful submission, whether or not the perk
                    // unlocked.
                    Manager.SaveCloudData();
                }
                else
                {
                    Manager.Messaging(GameManager.instance.lm.not_enough_metarial);     // 메시지 매니저 보단, 직접 메시지 적용. 
                }
            }
            else
            {
                Manager.Messaging(GameManager.instance.lm.not_enough_metarial);     // 메시지 매니저 보단, 직접 메시지 적용. 
            }
        }
        else
        {
            Debug.LogError(curClickedPerkType.ToString() + "에는 " + rq_index + "가 없습니다. ");
        }

    }

    /// <summary>
    /// 요구 재료를 모두 충족했는지 검사한다.
    /// </summary>
    private bool IsEveryRequireCompleted(PerkQuestProgress progress)
    {
        foreach(bool completed in progress.RequireSlotIndexCompleted)
        {
            if(completed == false)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Maps each of the five quest perk types to its table field. Any other value throws, so only
    /// these five perks can be shown or submitted.
    /// </summary>
    public PerkQuestOrigin GetPerkQuestOrigin(EPerkType perkType)
    {
        switch(perkType)
        {
            case EPerkType.Rage:
                return perkQuest_Rage;           
            case EPerkType.Execute:
                return perkQuest_Execute;           
            case EPerkType.SoulCrit:
                return perkQuest_SoulCrit;           
            case EPerkType.Shadow:
                return perkQuest_Shadow;           
            case EPerkType.DuelBlade:
                return perkQuest_DuelBlade;           
            default:
                throw new System.Exception("그런 퍽 퀘스트는 없다 : " +perkType.ToString());
        }
    }
    /// <summary>
    /// Returns the first entry whose type matches and throws when none does. The list is built with
    /// one entry per perk.
    /// </summary>
    public PerkQuestProgress GetQuestProgress(EPerkType perkType)
    {

        foreach(PerkQuestProgress progress in cur_perk_quest_progress)
        {
            if (progress.perkType == perkType)
            {
                return progress;
            }
        }
        throw new System.Exception("그런 퍽 진행상황은 없다 : " + perkType.ToString());
    }

    /// <summary>
    /// 퍽 퀘스트에 대한 정보를 UI에 적용시킨다.
    /// </summary>
    public void SetPerkQuestInfoUI(EPerkType perkType)
    {
        curClickedPerkType = perkType;
        PerkQuestOrigin perkQuestOrigin = GetPerkQuestOrigin(perkType);
        int RequireSlotCount = perkQuestOrigin.requirements.Count;      // 슬롯 갯수는 데이터 개수만큼 활성화시켜준다.

        PerkQuestProgress progress = GetQuestProgress(perkType);

        // Activation runs before filling, so a slot left over from a perk with more requirements
        // is hidden.
        SetQuestInfoRequireSlotActive(RequireSlotCount);            // 슬롯 갯수는 데이터 개수만큼 활성화시켜준다.
        SetRequireSlotInfo(progress, perkQuestOrigin);              // 해당 슬롯의 데이터에 대한 정보를 채워준다. 

        PerkQuestName.text = GameManager.instance.perkSuperMgr.select_perk_mgr.perk[0].perk_name;  // 선택한 퍽의 이름 
        PerkQuestDesc.text = GameManager.instance.LanguageChanger_v2(GameManager.instance.ep.ld_perk_quest, (int)GameManager.instance.perkSuperMgr.select_perk_mgr.type + 4);
        PerkQuestIcon.sprite = Resources.Load<Sprite>(string.Format("perk_icon/perk_{0}_{1}", (int)perkQuestOrigin.perkType, 0));
       
    }

    /// <summary>
    /// 재료 슬롯 정보 채워넣기. 
    /// </summary>
    private void SetRequireSlotInfo(PerkQuestProgress progress,  PerkQuestOrigin perkQuestOrigin)
    {
        for (int i = 0; i < perkQuestOrigin.requirements.Count; i++)
        {
            Image iconImage = PerkQuestRqSlot[i].transform.GetChild(0).gameObject.GetComponent<Image>();
            Text countText = PerkQuestRqSlot[i].transform.GetChild(1).gameObject.GetComponent<Text>();

            iconImage.sprite = resource_mgr.GetResourceSprite(perkQuestOrigin.requirements[i].resourse_Type);
            countText.text = GetString_PerkRequirement(perkQuestOrigin.requirements[i]);
            if (progress.RequireSlotIndexCompleted[i])
            {
                PerkQuestRqSlot[i].transform.GetChild(3).gameObject.SetActive(true);        // 체크표시 활성화. 
            }
            else
            {
                PerkQuestRqSlot[i].transform.GetChild(3).gameObject.SetActive(false);
            }
        }
    }



    /// <summary>
    /// 퍽 퀘스트의 슬롯중에, 필요한 갯수만큼만 활성화 시킨다. 
    /// </summary>
    private void SetQuestInfoRequireSlotActive(int count)       
    {
        // 모두 비활성화
        for (int i = 0; i < PerkQuestRqSlot.Count; i++)
        {
            PerkQuestRqSlot[i].SetActive(false);
        }

        // 원래 필요한 만큼만 활성화   
        for (int i = 0; i < count; i++)
        {
            PerkQuestRqSlot[i].SetActive(true);
        }
    }

    /// <summary>
    /// Shows current and required amounts, with the current one in rich-text colour. With 80 held
    /// and 100 required it yields a red 80 (FF0000) followed by / 100. At or above 100 the number
    /// is green (00FF00).
    /// </summary>
    private string GetString_PerkRequirement(QuestRequirement rq)
    {

        int cur_count = resource_mgr.GetCurResourceCount(rq.resourse_Type);
        int cur_count_riquire = rq.count;

        string str = string.Empty;

        if(cur_count >= cur_count_riquire)
        {
            str += "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">" + cur_count + "</color>" + " / " + cur_count_riquire;
        }
        else
        {
            str += "<color=#" + ColorUtility.ToHtmlStringRGB(Color.red) + ">" + cur_count + "</color>" + " / " + cur_count_riquire;
        }


        return str;
    }

    /// <summary>
    /// Runs the same unlock call as a final submission, without spending anything, whenever every
    /// flag of the given perk is already true.
    /// </summary>
    public void CheckPerkQuestComplete(EPerkType perkType)
    {
        PerkQuestProgress progress = GetQuestProgress(perkType);
        if (IsEveryRequireCompleted(progress))
        {
            GameManager.instance.perkSuperMgr.Perk_Unlock_Behaviour();
        }
    }

}

/// <summary>
/// Runtime and saved state for one perk: a flag per requirement slot, index-aligned with its
/// PerkQuestOrigin.
/// </summary>
[System.Serializable]
public class PerkQuestProgress
{
    public EPerkType perkType;
    public bool[] RequireSlotIndexCompleted;
}
/// <summary>
/// Fixed definition of one perk quest. The list order is the slot order used by UI, progress and
/// save keys.
/// </summary>
[System.Serializable]
public class PerkQuestOrigin
{
    public EPerkType perkType;
    public List<QuestRequirement> requirements;
}

/// <summary>
/// One slot's cost. The full count of the given resource is removed in a single submission.
/// </summary>
[System.Serializable]
public class QuestRequirement
{
    public Resourse_Type resourse_Type;
    public int count;
}
