/*
 * Serializable data shapes for time-limited events. A dump groups event schedules, shop entries,
 * quest entries and per-event currency items as four parallel arrays, linked only by event id
 * strings. Quest and shop entries take their id fields from BaseEvent and hold content arrays
 * whose rewards, prices and conditions are ItemBundle pairs of an item id and a count kept as
 * text. Bind merges two dumps array by array, and ItemBundle maps its id text back to
 * Resourse_Type when rewards are granted and icons are looked up.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// EventId ties a quest or shop entry to its EventInfo and to SpecialEventItem.RelatedEventId; the
/// manager matches it with plain, case-sensitive string equality.
/// </summary>
[System.Serializable]
public class BaseEvent
{
    public string EventId;
    public string UniqueId;
}


[System.Serializable]
public class EventInfo
{
    public string EventId;
    /// <summary>
    /// Both times are text parsed by TimeUtility.ConvertValsalinTimeStringToDateTime when the
    /// manager decides whether an event has started or ended.
    /// </summary>
    public string TimeStarted;
    public string TimeEnded;
}

[System.Serializable]
public class SpecialEventDump
{
    // Dump에서 자료 하나를 열어보면 다음과 같은 구조로 되어 있음
    // 이 목록 보고 추가하면 통째로 json파일 만들 수 있음.

    public EventInfo[] EventInfoArray;
        // 이벤트 자체의 정보를 모아놓은 배열 (EventId / StartDate / EndDate)

    public EventShop[] EventShopArray;
        // 상점 보상을 모아놓은 배열

    public EventQuest[] EventQuestArray;
        // 퀘스트 보상을 모아놓은 배열

    public SpecialEventItem[] EventItemDataArray;
        // 이벤트용 화폐 시스템용 아이템 모음 배열.

    public SpecialEventDump Bind(SpecialEventDump dump)
    {
        // Copies this dump's arrays into new lists, so neither source dump's arrays are changed;
        // every array here and in the argument must be non-null, because the List constructor
        // throws ArgumentNullException on null.
        List<EventInfo> EventInfoArrayList = new List<EventInfo>(EventInfoArray);
        List<EventShop> EventShopArrayList = new List<EventShop>(EventShopArray);
        List<EventQuest> EventQuestArrayList = new List<EventQuest>(EventQuestArray);
        List<SpecialEventItem> EventItemDataArrayList = new List<SpecialEventItem>(EventItemDataArray);

        // Appends the argument's entries after this dump's, with no check for repeated event ids:
        // binding a dump to itself gives every entry twice, e.g. an EventInfo array of 3 becomes
        // 6.
        EventInfoArrayList = EventInfoArrayList.Concat(new List<EventInfo>(dump.EventInfoArray)).ToList();
        EventShopArrayList= EventShopArrayList.Concat(new List<EventShop>(dump.EventShopArray)).ToList();
        EventQuestArrayList = EventQuestArrayList.Concat(new List<EventQuest>(dump.EventQuestArray)).ToList();
        EventItemDataArrayList = EventItemDataArrayList.Concat(new List<SpecialEventItem>(dump.EventItemDataArray)).ToList();


        // The result is a new dump, but its elements are the same object references as in both
        // inputs, so editing an entry in the result also edits it in the source dump.
        SpecialEventDump temp = new SpecialEventDump
        {
            EventInfoArray = EventInfoArrayList.ToArray(),
            EventItemDataArray = EventItemDataArrayList.ToArray(),
            EventShopArray = EventShopArrayList.ToArray(),
            EventQuestArray = EventQuestArrayList.ToArray()
        };

        return temp;
    }
}

[System.Serializable]
public class EventQuest : BaseEvent
{
    public EventQuestContent[] EventQuestContentArray;
}

[System.Serializable]
public class EventShop : BaseEvent
{
    public EventShopContent[] EventShopContentArray;
}

[System.Serializable]
public class EventQuestContent
{
    public ItemBundle[] Rewards;
    public ItemBundle Condition;
    /// <summary>
    /// Set to true by SpecialEventManager.SetQuestCompletedBool after a reward is claimed; while
    /// true, the panel keeps the reward button hidden.
    /// </summary>
    public bool isCompleted;
}

[System.Serializable]
public class EventShopContent
{
    public ItemBundle[] Rewards;
    public ItemBundle[] Prices;
    public int MaxRestCount;
    public int CurRestCount;
}

[System.Serializable]
public class ItemBundle
{
    public string ItemId;
    /// <summary>
    /// Kept as text; callers run int.Parse on it, so a non-numeric value throws FormatException at
    /// the point of use.
    /// </summary>
    public string Count;

    public ItemBundle() { }
    public ItemBundle(string itemId, string count)
    {
        ItemId = itemId;
        Count = count;
    }

    /// <summary>
    /// Uses the enum member name as the id, so the bundle maps back through
    /// GetItemTypeAsResources_Type for every name listed in that switch.
    /// </summary>
    public ItemBundle(Resourse_Type resourceType, string count)
    {
        ItemId = resourceType.ToString();
        Count = count;
    }

    /// <summary>
    /// Matches the id text exactly and case-sensitively; any id not listed, including null, falls
    /// to the default and returns ruby, so an unknown reward is granted and drawn as ruby.
    /// </summary>
    public Resourse_Type GetItemTypeAsResources_Type()
    {
        switch (ItemId)
        {
            case "ruby": return Resourse_Type.ruby;
            case "bp": return Resourse_Type.bp;
            case "rfp": return Resourse_Type.rfp;
            case "ultimate_stone": return Resourse_Type.ultimate_stone;
            case "stage_point": return Resourse_Type.stage_point;
            case "potion": return Resourse_Type.potion;
            case "potion_time": return Resourse_Type.potion_time;
            case "potion_atk_speed": return Resourse_Type.potion_atk_speed;
            case "bounty_ticket": return Resourse_Type.bounty_ticket;
            case "rp_ticket": return Resourse_Type.rp_ticket;
            case "rift_ticket": return Resourse_Type.rift_ticket;
            case "jd_ticket": return Resourse_Type.jd_ticket;
            case "pet_ticket": return Resourse_Type.pet_ticket;
            case "food": return Resourse_Type.food;
            case "fire_element": return Resourse_Type.fire_element;
            case "water_element": return Resourse_Type.water_element;
            case "earth_element": return Resourse_Type.earth_element;
            case "melee_helper": return Resourse_Type.melee_helper;
            case "range_helper": return Resourse_Type.range_helper;
            case "sp_boost": return Resourse_Type.sp_boost;
            case "exp": return Resourse_Type.exp;
            case "rp": return Resourse_Type.rp;
            case "soul": return Resourse_Type.soul;
            case "bless_of_goddess": return Resourse_Type.bless_of_goddess;
            default: return Resourse_Type.ruby;
        }


    }
}


[System.Serializable]
public class SpecialEventItem
{
    /// <summary>
    /// Links this currency record to an event; GetItemCount returns CurrentCount of the first
    /// record whose RelatedEventId matches (and whose ItemId matches, when an item id is given).
    /// </summary>
    public string RelatedEventId;
    public string ItemId;
    public int CurrentCount;
}
