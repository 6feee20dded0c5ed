/*
 * Loads pending events from a JSON string set on the component, waits until the background server
 * time is known, then drops ended events from both dumps and moves started events from the pending
 * dump into the current one. It then builds one clickable icon for each current event. Each icon
 * opens the quest panel through EventQuestPanelManager, which resizes slot and reward lists to
 * match the quest data, draws progress bars from event item counts and wires reward buttons.
 * Claiming a reward marks the quest entry complete on the manager and redraws the focused quest,
 * so the panel manager depends on the static instance set in Awake.
 */
using System.Collections;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;


using System.IO;
using System;
using System.Collections.Generic;

/// <summary>
/// One scene object is expected: Awake overwrites the static instance, and the panel manager reads
/// counts, focus and completion state back through it.
/// </summary>
public class SpecialEventManager : MonoBehaviour
{
    // 이벤트 추가시 할 일
    // 1. JsonDataForPreEventDump 칸에 json문자열 복붙

    public static SpecialEventManager instance;
    /// <summary>
    /// preEventDump holds events that have not started; curEventDump holds live events and must
    /// have non-null arrays before the waiter runs, because filtering and every ToList call
    /// dereference each array.
    /// </summary>
    public SpecialEventDump preEventDump;
    public SpecialEventDump curEventDump;

    /// <summary>
    /// Calls GetBackgroundServerTime before each read, then returns the stored string, so every
    /// date check uses the value stored after that call.
    /// </summary>
    string BackgroundServerDate { get { GameManager.instance.daily_check.GetBackgroundServerTime(); return GameManager.instance.daily_check.backgounrd_server_dt; } }
    
    /// <summary>
    /// JSON for the pending dump; right double quotation marks are turned into plain double quotes
    /// before parsing.
    /// </summary>
    public string JsonDataForPreEventDump;


    public Transform EventIconLayoutGroupParent;
    readonly string iconPrefabPath = "SpecialEvent/ui_prefabs/icon_prefab";
    GameObject iconPrefab;

    readonly string eventIconSpriteRootPath = "SpecialEvent/icon_sprites";

    EventQuestPanelManager questPanelManger;

    public GameObject EventPanel;

    /// <summary>
    /// Set by OpenQuestInfoPanel each time a panel opens, so RefreshQuestUI redraws the quest shown
    /// last.
    /// </summary>
    public EventQuest curFocusedQuest;

    private void Awake()
    {
        // The panel manager holds only resource paths, so creating it here is all the setup it
        // needs.
        questPanelManger = new EventQuestPanelManager();
        instance = this;
    }
    IEnumerator ServerItemWaiter()
    {
        // WaitUntil re-checks the server time string once per frame; nothing below runs until it
        // is non-empty, so no icons appear while it stays empty.
        yield return new WaitUntil(()=>
        {
            return !string.IsNullOrEmpty(GameManager.instance.daily_check.backgounrd_server_dt);
        });
        string json = JsonDataForPreEventDump.Replace('”', '"');
        preEventDump = JsonFx.Json.JsonReader.Deserialize<SpecialEventDump>(json);
        // Ended events are removed from both dumps before any move, so an event whose end time has
        // passed is never moved into the current dump, and stale live events are pruned before new
        // ones are added.
        FilterOutDatedEventDump(ref preEventDump);
        FilterOutDatedEventDump(ref curEventDump);
        CheckEventToLive(ref preEventDump, ref curEventDump);

        // Icons are built only after the move, so they reflect events that started before this
        // session as well as those that started since.
        SetLivingEventIcons();
    }


    private void Start()
    {
        // 이벤트는 재접속마다 체크해서 진행해야함
        iconPrefab = Resources.Load<GameObject>(iconPrefabPath);
        // The prefab is loaded before the coroutine starts, because SetLivingEventIcons
        // instantiates it.
        StartCoroutine(ServerItemWaiter());
    }

    /// <summary>
    /// Deletes every event in the dump for which TimeUtility.IsLaterThan(server time, end time)
    /// returns true, together with its shop, quest and item entries.
    /// </summary>
    private void FilterOutDatedEventDump(ref SpecialEventDump targetEventDump)
    {
        string curDate = BackgroundServerDate;
        DateTime targetDate = TimeUtility.ConvertValsalinTimeStringToDateTime(curDate);
        List<string> deletionTargets = new List<string>();
        // Ids are collected in a first pass and deleted in a second, because
        // DeleteEventRelatedData rebuilds and reassigns the dump's arrays.
        List<EventInfo> infos = targetEventDump.EventInfoArray.ToList();

        foreach (EventInfo eInfo in infos)
        {
            string end = eInfo.TimeEnded;
            DateTime endTime = TimeUtility.ConvertValsalinTimeStringToDateTime(end);
            bool isEndDateOver = TimeUtility.IsLaterThan(targetDate, endTime);
            
            if (!isEndDateOver)
            {
                continue;
            }

            // If two infos share an id, the id is added twice; the second delete finds nothing
            // left and changes nothing.
            deletionTargets.Add(eInfo.EventId);
        }

        foreach (string eventId in deletionTargets)
        {
            DeleteEventRelatedData(eventId, ref targetEventDump);
        }
    }

    /// <summary>
    /// For every pending event whose start time has arrived, appends its shop, quest, item and info
    /// entries to curDump and then removes all entries with that id from preDump. The entries keep
    /// their preDump order and are added after the existing curDump entries.
    /// </summary>
    private void CheckEventToLive(ref SpecialEventDump preDump, ref SpecialEventDump curDump)
    {
        string curDate = BackgroundServerDate;
        List<string> addTargets = new List<string>();
        DateTime targetDate = TimeUtility.ConvertValsalinTimeStringToDateTime(curDate);
        // Ids are gathered before anything moves, so this loop reads preDump.EventInfoArray before
        // DeleteEventRelatedData replaces it.
        foreach (EventInfo eInfo in preDump.EventInfoArray)
        {
            // This reads TimeStarted. The test below compares the server time against the start
            // time.
            string start = eInfo.TimeStarted;
            DateTime startTime = TimeUtility.ConvertValsalinTimeStringToDateTime(start);

            Debug.Log(targetDate + "," + startTime);
            // An event qualifies when the server time is the same as or later than startTime, as
            // judged by TimeUtility.
            bool isStartTimeNow = TimeUtility.IsSameOrLaterThan(targetDate, startTime);

            if (!isStartTimeNow)
            {
                continue;
            }

            Debug.Log(eInfo.EventId);

            addTargets.Add(eInfo.EventId);
        }

        // Each id is handled in full, collect, append, then delete, before the next id is
        // processed.
        foreach (string eventId in addTargets)
        {
            // 이 이벤트 아이디에 연관된 프리 데이터들 전부 뺏어오기
            List<EventShop> targetEventShop = new List<EventShop>();
            List<SpecialEventItem> targetItem = new List<SpecialEventItem>();
            List<EventQuest> targetEventQquest = new List<EventQuest>();
            List<EventInfo> targetEventInfo = new List<EventInfo>();

            foreach (EventShop eShop in preDump.EventShopArray)
            {
                if (eShop.EventId == eventId)
                {
                    targetEventShop.Add(eShop);
                }
            }
            foreach (EventQuest eQuest in preDump.EventQuestArray)
            {
                if (eQuest.EventId == eventId)
                {
                    targetEventQquest.Add(eQuest);
                }
            }
            foreach (SpecialEventItem eItem in preDump.EventItemDataArray)
            {
                if (eItem.RelatedEventId == eventId)
                {
                    targetItem.Add(eItem);
                }
            }
            // 뺏어온 애들 현재 덤프에 복사.
            foreach (EventShop eShop in targetEventShop)
            {
                // Each added entry rebuilds the whole array from a list; curDump's arrays must be
                // non-null here or ToList throws.
                List<EventShop> targetDumpList = curDump.EventShopArray.ToList();
                targetDumpList.Add(eShop);
                curDump.EventShopArray = targetDumpList.ToArray();
            }
            foreach (EventQuest eQuest in targetEventQquest)
            {
                List<EventQuest> targetDumpList = curDump.EventQuestArray.ToList();
                targetDumpList.Add(eQuest);
                curDump.EventQuestArray = targetDumpList.ToArray();
            }
            foreach (SpecialEventItem eItem in targetItem)
            {
                List<SpecialEventItem> targetDumpList = curDump.EventItemDataArray.ToList();
                targetDumpList.Add(eItem);
                curDump.EventItemDataArray = targetDumpList.ToArray();
            }
            // Info entries are moved after the content entries; they live in a separate array, so
            // this order does not change the result.
            foreach (EventInfo eInfo in preDump.EventInfoArray)
            {
                if (eInfo.EventId == eventId)
                {
                    targetEventInfo.Add(eInfo);
                }
            }
            foreach (EventInfo eInfo in targetEventInfo)
            {
                List<EventInfo> targetDumpList = curDump.EventInfoArray.ToList();
                targetDumpList.Add(eInfo);
                curDump.EventInfoArray = targetDumpList.ToArray();
            }
            // 프리 덤프에서 해당 아이디 데이터 전부 제거.
            DeleteEventRelatedData(eventId, ref preDump);
        }
    }

    /// <summary>
    /// Removes from the given dump every shop, quest, item and info entry tied to the id. Matches
    /// are collected first, then each is removed from a fresh list and the array is reassigned;
    /// when nothing matches, the arrays are left as they were.
    /// </summary>
    private void DeleteEventRelatedData(string eventIdToDelete, ref SpecialEventDump targetEventDump)
    {
        List<EventShop> eShopList = new List<EventShop>();
        List<SpecialEventItem> eItemList = new List<SpecialEventItem>();
        List<EventQuest> eQuestList = new List<EventQuest>();
        List<EventInfo> eInfoList = new List<EventInfo>();

        foreach (EventShop eShop in targetEventDump.EventShopArray)
        {
            if (eShop.EventId == eventIdToDelete)
            {
                eShopList.Add(eShop);
            }
        }
        foreach (EventQuest eShop in targetEventDump.EventQuestArray)
        {
            if (eShop.EventId == eventIdToDelete)
            {
                eQuestList.Add(eShop);
            }
        }
        foreach (SpecialEventItem eItem in targetEventDump.EventItemDataArray)
        {
            if (eItem.RelatedEventId == eventIdToDelete)
            {
                eItemList.Add(eItem);
            }
        }
        foreach (EventShop eShop in eShopList)
        {
            List<EventShop> targetDumpList = targetEventDump.EventShopArray.ToList();
            // List.Remove matches by reference, since these classes do not override Equals, so
            // each collected object is removed once even if another entry has equal field values.
            targetDumpList.Remove(eShop);
            targetEventDump.EventShopArray = targetDumpList.ToArray();
        }
        foreach (EventQuest eQuest in eQuestList)
        {
            List<EventQuest> targetDumpList = targetEventDump.EventQuestArray.ToList();
            targetDumpList.Remove(eQuest);
            targetEventDump.EventQuestArray = targetDumpList.ToArray();
        }
        foreach (SpecialEventItem eItem in eItemList)
        {
            List<SpecialEventItem> targetDumpList = targetEventDump.EventItemDataArray.ToList();
            targetDumpList.Remove(eItem);
            targetEventDump.EventItemDataArray = targetDumpList.ToArray();
        }

        foreach (EventInfo eInfo in targetEventDump.EventInfoArray)
        {
            if (eInfo.EventId == eventIdToDelete)
            {
                eInfoList.Add(eInfo);
            }
        }
        foreach (EventInfo eInfo in eInfoList)
        {
            List<EventInfo> targetDumpList = targetEventDump.EventInfoArray.ToList();
            targetDumpList.Remove(eInfo);
            targetEventDump.EventInfoArray = targetDumpList.ToArray();
        }
    }
    
    /// <summary>
    /// Creates one icon for each EventInfo in curEventDump and binds it to the first quest with the
    /// same id. Icons are only added here and never cleared, so a second call would add a second
    /// set.
    /// </summary>
    private void SetLivingEventIcons()
    {
        // 1. 현재 필요한 아이콘 수는 몇개인지 파악
        EventInfo[] eventInfoArray = curEventDump.EventInfoArray;
        int count = eventInfoArray.Length;

        for (int i = 0; i < count; i++)
        {
            // 2. 해당 아이콘 수만큼 아이콘을 띄워주기.(폴더 우측에 있도록)
            GameObject iconObject = CreateEventIconObject(EventIconLayoutGroupParent);
            string eventId = eventInfoArray[i].EventId;

            // 지금은 더미밖에 들어가 있지 않음
            string nameText = "이벤트아이콘";
            // Every icon loads the same sprite path under the icon sprite root, whatever the event
            // id.
            string fileName = Path.Combine(eventIconSpriteRootPath, "test_dummy");
            Sprite iconSprite = Resources.Load<Sprite>(fileName);

            EventQuest eventQuest = GetEventQuestOnCurDump(eventId);
            // A missing quest is only logged; the null quest is still bound to the icon's click.
            if (eventQuest == null)
            {
                Debug.LogError(" 그런 퀘스트 없다 : " + eventId);
            }
            SetIconSpecific(eventQuest, iconObject, nameText, iconSprite);
        }
    }

    /// <summary>
    /// Linear search that returns the first quest with the id, or null when none matches.
    /// </summary>
    private EventQuest GetEventQuestOnCurDump(string eventId)
    {
        EventQuest result = null;

        foreach (EventQuest eq in curEventDump.EventQuestArray)
        {
            if (eq.EventId == eventId)
            {
                result = eq;
                return result;
            }
        }

        return result;
    }

    private GameObject CreateEventIconObject(Transform parent)
    {
        GameObject result = Instantiate(iconPrefab, parent);

        return result;
    }

    /// <summary>
    /// Expects an Image on the icon's first child, a Text on that child's first child, and a Button
    /// on the root. Listeners are cleared before the new one is added, so a reused object opens
    /// only its own quest.
    /// </summary>
    private void SetIconSpecific(EventQuest targetQuest, GameObject iconObj, string nameText, Sprite iconSprite)
    {
        GameObject icon = iconObj.transform.GetChild(0).gameObject;
        GameObject title = icon.transform.GetChild(0).gameObject;
        icon.GetComponent<Image>().sprite = iconSprite;
        title.GetComponent<Text>().text = nameText;
        iconObj.GetComponent<Button>().onClick.RemoveAllListeners();
        iconObj.GetComponent<Button>().onClick.AddListener(() =>
        {
            // The lambda captures this call's targetQuest, so each icon opens the quest it was
            // built for.
            questPanelManger.OpenQuestInfoPanel(EventPanel, targetQuest);
            

        });

    }

    /// <summary>
    /// Returns the count of the first currency record for the event, whatever its item id, or 0
    /// with a log when none matches; the panel's item count text uses this overload.
    /// </summary>
    public int GetItemCount(string eventId)
    {
        foreach (SpecialEventItem seItem in curEventDump.EventItemDataArray)
        {
            if (seItem.RelatedEventId == eventId)
            {
                return seItem.CurrentCount;
            }
        }

        Debug.Log(" 그런 아이템이 없어요 : e" + eventId);
        return 0;
    }

    /// <summary>
    /// Same search, but the item id must also match; quest conditions and the reward claim check
    /// use this overload.
    /// </summary>
    public int GetItemCount(string eventId, string targetItemId)
    {
        foreach (SpecialEventItem seItem in curEventDump.EventItemDataArray)
        {
            if (seItem.RelatedEventId == eventId && seItem.ItemId == targetItemId)
            {
                return seItem.CurrentCount;
            }
        }

        Debug.Log(" 그런 아이템이 없어요 :" + targetItemId);
        return 0;
    }

    /// <summary>
    /// Sets the flag at the index in every quest that carries the id; an index outside a quest's
    /// content array throws IndexOutOfRangeException.
    /// </summary>
    public void SetQuestCompletedBool(string eventId, int index, bool isCompleted)
    {
        foreach (EventQuest eventQuest in curEventDump.EventQuestArray)
        {
            if (eventQuest.EventId == eventId)
            {
                eventQuest.EventQuestContentArray[index].isCompleted = isCompleted;
            }
        }
    }


    /// <summary>
    /// Reopens the panel for the last quest shown, which re-runs slot syncing, progress drawing and
    /// button wiring from current counts.
    /// </summary>
    public void RefreshQuestUI()
    {
        questPanelManger.OpenQuestInfoPanel(EventPanel, curFocusedQuest);
    }
}

/// <summary>
/// Redraws a quest panel from the data each time it opens; it keeps no record of what it drew and
/// reads counts and focus through SpecialEventManager.instance.
/// </summary>
public class EventQuestPanelManager
{
    readonly string evntQuestSlotPrefabPath = "SpecialEvent/ui_prefabs/quest_slot";
    readonly string itemDisplayPath = "UI_Prefabs/item_display";
    readonly string eventIconSpriteRootPath = "SpecialEvent/icon_sprites";

    public  EventQuestPanelManager()
    {

    }

    /// <summary>
    /// Records the quest as focused before drawing, so a later RefreshQuestUI redraws it. Expects
    /// Quest_Scroll_Panel under the panel's first child, and cur_item_panel and
    /// event_title/title_text under the panel; Transform.Find returns null when a name is missing.
    /// </summary>
    public void OpenQuestInfoPanel(GameObject panel, EventQuest eventQuest)
    {
        // 1. 필요한 edit 되어야 할 정보 요소 찾기
        // 2. 각 정보에 맞는 값 set
        SpecialEventManager.instance.curFocusedQuest = eventQuest;
        panel.SetActive(true);
        Transform slotParent = panel.transform.GetChild(0).Find("Quest_Scroll_Panel");

        // Slots are synced before they are filled, because SetQuestSlotList reads child i for each
        // content index i.
        SyncQuestSlotCount(slotParent.gameObject, eventQuest);

        SetQuestSlotList(eventQuest.EventId, slotParent.gameObject, eventQuest.EventQuestContentArray);

        Text currentItemCount = panel.transform.Find("cur_item_panel").GetChild(0).Find("cur_item_count").GetComponent<Text>();
        Text eventTitle = panel.transform.Find("event_title").Find("title_text").GetComponent<Text>();
        // 일단 더미

        currentItemCount.text = "X " + SpecialEventManager.instance.GetItemCount(eventQuest.EventId);
        // The title shows the raw event id text.
        eventTitle.text = eventQuest.EventId;
    }

    /// <summary>
    /// Makes the slot count equal the content count. Example: 5 contents and 3 slots create 2
    /// slots; 2 contents and 4 slots destroy children 3 and 2. Object.Destroy takes effect after
    /// the current update, so childCount still counts those slots until then.
    /// </summary>
    private void SyncQuestSlotCount(GameObject slotParent, EventQuest eventQuest)
    {
        int countToCreateOrDelete = eventQuest.EventQuestContentArray.Length - slotParent.transform.childCount;
        Debug.Log(eventQuest.EventId + "," + countToCreateOrDelete + "," + eventQuest.EventQuestContentArray.Length + "," + slotParent.transform.childCount + "ssss");
        if (countToCreateOrDelete < 0)
        {// 슬롯을 줄여야 하는 경우
            for (int i = slotParent.transform.childCount - 1; i >= eventQuest.EventQuestContentArray.Length; i--)
            {
                UnityEngine.Object.Destroy(slotParent.transform.GetChild(i).gameObject);
            }
        }
        else
        {
            // 슬롯을 늘려야 하는 경우
            GameObject questSlot = Resources.Load<GameObject>(evntQuestSlotPrefabPath);


            // When the counts already match, the difference is 0 and no slot is created.
            for (int i = 0; i < countToCreateOrDelete; i++)
            {
                GameObject obj = GameObject.Instantiate(questSlot, slotParent.transform);
            }
        }
    }
    
    /// <summary>
    /// Picks a progress method by slot position. Example with conditions 10, 20 and 30: slot 0 gets
    /// previous 0 and next 20; slot 1 gets previous 10 and next 30; slot 2 uses the last-slot
    /// method with previous 20. A single slot uses the method that measures from 0. Every Count
    /// must parse as int.
    /// </summary>
    private void SetQuestSlotList(string eventId, GameObject slotParent, EventQuestContent[] questArray)
    {
        for (int i = 0; i < questArray.Length; i++)
        {
            EventQuestContent content = questArray[i];
            GameObject targetSlot = slotParent.transform.GetChild(i).gameObject;
            SetQuestSlot(eventId, targetSlot, content);

            if (i != 0 && i != questArray.Length - 1)
            {
                SetQuestSlotProgress(i, targetSlot, eventId, content, int.Parse(questArray[i - 1].Condition.Count), int.Parse(questArray[i + 1].Condition.Count));
            }
            else if (i == 0 && questArray.Length == 1)
            {
                SetQuestSlotProgressFirstAndLast(i, targetSlot, eventId, content);
            }
            else if (i == 0)
            {
                SetQuestSlotProgress(i, targetSlot, eventId, content, 0, int.Parse(questArray[1].Condition.Count));
            }
            else
            {
                SetQuestSlotProgressLast(i, targetSlot, eventId, content, int.Parse(questArray[i - 1].Condition.Count));
            }
        }
    }

    /// <summary>
    /// Every slot gets the same header text, built from the event id, and the same sprite; rewards
    /// are drawn under reward_info/Rewaord_Scroll.
    /// </summary>
    private void SetQuestSlot(string eventId, GameObject slotObject, EventQuestContent targetContent)
    {
        string name = " 테스트 이벤트 :  " + eventId;
        string fileName = Path.Combine(eventIconSpriteRootPath, "test_dummy");
        Sprite sprite =  Resources.Load<Sprite>(fileName);
        SetQuestSlotHeader(slotObject, name, sprite);

        Transform rewardInfoParent = slotObject.transform.Find("reward_info").Find("Rewaord_Scroll");

        SetQuestSlotRewardInfo(rewardInfoParent, targetContent.Rewards);
    }

    private void SetQuestSlotHeader(GameObject targetSlot, string nameString, Sprite iconSprite)
    {
        Image icon = targetSlot.transform.Find("condition_info").GetChild(0).GetComponent<Image>();
        Text condition = targetSlot.transform.Find("condition_info").GetChild(0).Find("condition_text").GetComponent<Text>();

        condition.text = nameString;
        icon.sprite = iconSprite;
    }


    /// <summary>
    /// Resizes the reward list to the reward count in the same way as the quest slots, then fills
    /// each child: the Image on child 0 gets the sprite "Icon/" plus the enum name, and the Text on
    /// child 1 gets the count.
    /// </summary>
    private void SetQuestSlotRewardInfo(Transform rewardListParent, ItemBundle[] rewards)
    {
        int countToCreateOrDelete = rewards.Length - rewardListParent.childCount;
        if (countToCreateOrDelete < 0)
        {// 슬롯을 줄여야 하는 경우
            for (int i = rewardListParent.childCount - 1; i >= rewards.Length; i--)
            {
                UnityEngine.Object.Destroy(rewardListParent.GetChild(i).gameObject);
            }
        }
        else
        {
            // 슬롯을 늘려야 하는 경우
            GameObject questSlot = Resources.Load<GameObject>(itemDisplayPath);


            for (int i = 0; i < countToCreateOrDelete; i++)
            {
                GameObject obj = GameObject.Instantiate(questSlot, rewardListParent);
            }
        }

        for (int i = 0; i < rewards.Length; i++)
        {
            GameObject target = rewardListParent.GetChild(i).gameObject;
            // Because the sprite name comes from the enum, an unmapped item id shows the ruby
            // icon.
            Resourse_Type resourceType = rewards[i].GetItemTypeAsResources_Type();
            target.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/" + resourceType.ToString());
            target.transform.GetChild(1).GetComponent<Text>().text = string.Format("{0:N0}", rewards[i].Count);
        }
    }

    /// <summary>
    /// Draws a two-part bar, fill = rhs + lhs. rhs covers the way from the previous threshold to
    /// this one and lhs covers the way from this threshold to the next. Example with thresholds 10,
    /// 20 and 30 at index 1 and 19 items: rhs = 0.9 - 0.5 = 0.4, scaled to 0.32; lhs = (10 - 11)/10
    /// clamps to 0; fill 0.32.
    /// </summary>
    private void SetQuestSlotProgress(int index, GameObject targetSlot, string eventId, EventQuestContent targetContent, int preConditionCount, int nextConditionCount)
    {
        Image progress = targetSlot.transform.Find("progress").GetComponent<Image>();
        GameObject clear = targetSlot.transform.Find("progress").Find("complete").gameObject;
        int currentCondition = int.Parse(targetContent.Condition.Count);

        int currentItemCount = SpecialEventManager.instance.GetItemCount(eventId, targetContent.Condition.ItemId);
        // Clears the slot when the matching event item count reaches this slot's condition; the
        // same test decides whether the reward button can be shown.
        if (currentItemCount >= currentCondition)
        {
            clear.SetActive(true);
            SetRewardButton(targetContent.isCompleted, true, targetSlot, targetContent.Rewards, targetContent.Condition, index, eventId);
        }
        else
        {
            clear.SetActive(false);
            SetRewardButton(targetContent.isCompleted, false, targetSlot, targetContent.Rewards, targetContent.Condition, index, eventId);

                
        }


        float lhs = 0;
        float rhs = 0;
        // The first slot halves its ratio, so 5 of 10 items gives 0.25 before scaling. Other slots
        // subtract 0.5, so only progress past the midway point between the thresholds shows.
        if (index == 0)
        {
            //내가 현재 보유중인 퀘스트 카운트와.
            int lhsCondition = currentCondition - preConditionCount;
            int lhsItemCount = currentItemCount - preConditionCount;
            if (lhsItemCount < 0)
                lhsItemCount = 0;
            float ratio = (float)lhsItemCount / (float)lhsCondition;
            // 현재 이 녀석이 해당하는 퀘스트의 몇 퍼센드 진행상황이냐.
            rhs = ratio * 0.5f;
            if (rhs < 0)
                rhs = 0;
        }
        else
        {
            //내가 현재 보유중인 퀘스트 카운트와.
            int rhsCondition = currentCondition - preConditionCount;
            int rhsItemCount = currentItemCount - preConditionCount;
            if (rhsItemCount < 0)
                rhsItemCount = 0;
            float ratio = (float)rhsItemCount / (float)rhsCondition;
            // 현재 이 녀석이 해당하는 퀘스트의 몇 퍼센드 진행상황이냐.
            rhs = ratio - 0.5f;

            if (rhs < 0)
                rhs = 0;
        }

        // Progress toward the next threshold: with 22 items between 20 and 30, (10 - 8)/10 = 0.2.
        // Below this slot's threshold the value is negative and is clamped to 0 further down.
        int lhsCond = nextConditionCount - currentCondition;
        Debug.Log(lhsCond + "/" + index);
        int lhsItemCount2 = lhsCond - (nextConditionCount - currentItemCount);
        Debug.Log(lhsItemCount2);

        float rhsRatio = (float)lhsItemCount2 / (float)lhsCond;
        lhs = rhsRatio;

        // Values above 0.499 snap to exactly 0.5, so this half never overfills.
        if (lhs > 0.499f)
            lhs = 0.5f;
        if (rhs < 0)
            rhs = 0;

        // A cleared slot shows its first half full. Otherwise rhs is scaled by 0.8, so an
        // unfinished slot shows less than 0.4 there; with 22 items the fill is 0.5 + 0.2 = 0.7.
        if (clear.activeSelf)
        {
            rhs = 0.5f;
        }
        else
        {
            rhs *= 0.8f;
        }
        if (lhs < 0)
            lhs = 0;


        Debug.Log(lhs + "/" + rhs + "/" + index);
        progress.fillAmount = rhs + lhs;
    }

    /// <summary>
    /// Last slot: the base image is always half filled, and progress shows only the second half of
    /// the way from the previous threshold. Example with previous 20 and condition 30: 28 items
    /// give 0.8 - 0.5 = 0.3; 24 items give 0; 30 or more are capped at 0.5. Unlike the middle
    /// slots, there is no 0.8 scaling and clearing does not force a value.
    /// </summary>
    private void SetQuestSlotProgressLast(int index, GameObject targetSlot, string eventId, EventQuestContent targetContent, int preConditionCount)
    {
        Image progress = targetSlot.transform.Find("progress").GetComponent<Image>();
        Image progressBase = targetSlot.transform.Find("progress_base").GetComponent<Image>();
        GameObject clear = targetSlot.transform.Find("progress").Find("complete").gameObject;
        int currentCondition = int.Parse(targetContent.Condition.Count);

        int currentItemCount = SpecialEventManager.instance.GetItemCount(eventId, targetContent.Condition.ItemId);
        if (currentItemCount >= currentCondition)
        {
            clear.SetActive(true);
            SetRewardButton(targetContent.isCompleted, true, targetSlot, targetContent.Rewards, targetContent.Condition, index, eventId);
        }
        else
        {
            clear.SetActive(false);
            SetRewardButton(targetContent.isCompleted, false, targetSlot, targetContent.Rewards, targetContent.Condition, index, eventId);


        }


        float lhs = 0;
        float rhs = 0;

        //내가 현재 보유중인 퀘스트 카운트와.
        int rhsCondition = currentCondition - preConditionCount;
        int rhsItemCount = currentItemCount - preConditionCount;
        if (rhsItemCount < 0)
            rhsItemCount = 0;

        float ratio = (float)rhsItemCount / (float)rhsCondition;

        rhs = ratio - 0.5f;

        if (rhs < 0)
            rhs = 0;

        lhs = 0.5f;

        if (rhs < 0)
            rhs = 0;

        if (rhs > 0.5f)
            rhs = 0.5f;

        if (rhs < 0)
            rhs = 0;

        if (lhs > 0.5f)
            lhs = 0.5f;

        progressBase.fillAmount = lhs;

        // The 0.5 was used only for the base image; the progress image shows rhs alone.
        lhs = 0f;

        if (rhs < 0)
            rhs = 0;

        if (rhs > 0.5f)
            rhs = 0.5f;

        if (lhs < 0f)
            lhs = 0f;
        if (lhs > 0.5f)
            lhs = 0.5f;

        progress.fillAmount = rhs + lhs;
    }

    /// <summary>
    /// Single-slot case: like the last-slot method, but progress is measured from 0. Example: 7 of
    /// 10 items gives 0.7 - 0.5 = 0.2 on top of the half-filled base.
    /// </summary>
    private void SetQuestSlotProgressFirstAndLast(int index, GameObject targetSlot, string eventId, EventQuestContent targetContent)
    {
        Image progress = targetSlot.transform.Find("progress").GetComponent<Image>();
        Image progressBase = targetSlot.transform.Find("progress_base").GetComponent<Image>();
        GameObject clear = targetSlot.transform.Find("progress").Find("complete").gameObject;
        int currentCondition = int.Parse(targetContent.Condition.Count);

        int currentItemCount = SpecialEventManager.instance.GetItemCount(eventId, targetContent.Condition.ItemId);
        if (currentItemCount >= currentCondition)
        {
            clear.SetActive(true);
            SetRewardButton(targetContent.isCompleted, true, targetSlot, targetContent.Rewards, targetContent.Condition, index, eventId);
        }
        else
        {
            clear.SetActive(false);
            SetRewardButton(targetContent.isCompleted, false, targetSlot, targetContent.Rewards, targetContent.Condition, index, eventId);


        }


        float lhs = 0;
        float rhs = 0;

        //내가 현재 보유중인 퀘스트 카운트와.
        int rhsCondition = currentCondition;
        int rhsItemCount = currentItemCount;
        if (rhsItemCount < 0)
            rhsItemCount = 0;

        float ratio = (float)rhsItemCount / (float)rhsCondition;
        // 현재 이 녀석이 해당하는 퀘스트의 몇 퍼센드 진행상황이냐.
        rhs = ratio - 0.5f;

        if (rhs < 0)
            rhs = 0;

        lhs = 0.5f;

        if (rhs < 0)
            rhs = 0;

        if (rhs > 0.5f)
            rhs = 0.5f;

        if (rhs < 0)
            rhs = 0;

        if (lhs > 0.5f)
            lhs = 0.5f;

        progressBase.fillAmount = lhs;

        lhs = 0f;

        if (rhs < 0)
            rhs = 0;

        if (rhs > 0.5f)
            rhs = 0.5f;

        if (lhs < 0f)
            lhs = 0f;
        if (lhs > 0.5f)
            lhs = 0.5f;

        progress.fillAmount = rhs + lhs;
    }


    /// <summary>
    /// Hides the button first. An already claimed quest returns at once and leaves any earlier
    /// listeners on the hidden button. An unfinished quest clears the listeners and stays hidden.
    /// Only a finished, unclaimed quest shows the button with a claim handler.
    /// </summary>
    private void SetRewardButton(bool isAlreadyReceived, bool isDone, GameObject targetSlot, ItemBundle[] rewards, ItemBundle condition, int index, string eventId)
    {
        Button rewardButton = targetSlot.transform.Find("reward_btn").GetComponent<Button>();
        rewardButton.gameObject.SetActive(false);

        if (isAlreadyReceived)
            return;

        rewardButton.onClick.RemoveAllListeners();
        Debug.Log("GGGGG");

        if (!isDone)
            return;

        rewardButton.gameObject.SetActive(true);
        rewardButton.onClick.AddListener(() =>
        {
        });

        // Copied into locals that the claim handler below captures.
        int questIndex = index;
        string eventIdTemp = eventId;
        rewardButton.onClick.AddListener(() =>
        {
            // Re-checks the count when clicked, against the condition's item id and count, so the
            // claim goes ahead only if the condition still holds. Each reward count is parsed with
            // int.Parse, and a non-numeric count throws before the rewards after it are granted.
            if (SpecialEventManager.instance.GetItemCount(eventId, condition.ItemId) >= int.Parse(condition.Count))
            {
                foreach (ItemBundle ibundle in rewards)
                {
                    int countInt = int.Parse(ibundle.Count);
                    Resourse_Type resourceType = ibundle.GetItemTypeAsResources_Type();
                    Manager.Get_Item(resourceType, 0, countInt);

                    SetEventQuestComplted(eventIdTemp, questIndex);
                }
            }
        });
    }

    /// <summary>
    /// Marks the quest entry complete and redraws the panel; the redraw passes isCompleted true, so
    /// the button is hidden again.
    /// </summary>
    private void SetEventQuestComplted(string eventId, int index)
    {
        SpecialEventManager.instance.SetQuestCompletedBool(eventId, index, true);
        SpecialEventManager.instance.RefreshQuestUI();
    }
}
