using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;
using Keiwando.BigInteger;

[Serializable]
public class EventStore201902
{
    public bool buyCountLimit;  // 구매 개수 제한 여부
    public string itemName;     // 아이템 이름
    public int itemCost;        // 구매 비용
    public int itemBuyCountMax; // 구매 가능 개수
    public int itemBuyCount;    // 현재까지 구매한 개수
    public string itemBuyCountSavename; // 구매 개수 세이브 이름
    public Text txt_info;       // 상점 판매 아이템 정보 텍스트
    public Text txt_cost;       // 상점 판매 아이템 가격 텍스트
}

/// <summary>
/// Event currency and shop; the count and the buy counts persist in PlayerPrefs.
/// </summary>
public class Event201902 : MonoBehaviour
{
    // event item
    public int _eventItem;
    public int eventItem
    {
        get
        {
            return _eventItem;
        }
        set
        {
            // Every write is clamped to 0..3000, so spending can't go negative and drops past the
            // cap are lost; the setter also saves and refreshes the label.
            _eventItem = Mathf.Clamp(value, 0, EVENT_ITEM_MAX);  // min 0 / max 3000 / event item count
            PlayerPrefs.SetInt(eventItem_savename, eventItem);
            RefreshEventItemEa();
        }
    }
    public string eventItem_savename;

    private const float EVENT_ITEM_DROP_CHANCE = 0.35f;  // [이벤트 1] event item 드롭 확률
    private const int EVENT_ITEM_MAX = 3000;
    
    // 이벤트 상점 세이브
    public string buyCount_savename_origin;

    // forge
    public bool isEventDate;    // true 이벤트 기간 | false 이벤트 종료

    // objs
    // ui
    public GameObject btn_event;
    public GameObject win_event;
    public Text txt_eventItem;
    public EventStore201902[] eventStore;

    // global variables 
    // 이벤트 기간
    public string[] activeDate;

    // singleton
    public static Event201902 instance;

    // component
    private GameManager gm
    {
        get
        {
            return GameManager.instance;
        }
    }

    private void Awake()
    {
        instance = this;

        // Save keys are set here and override any inspector value, so the UI loop below builds its
        // keys from these.
        eventItem_savename = "event201903_eventitem";
        buyCount_savename_origin = "event201903_buycount_";

        // [이벤트 정보] 아이템 이름 // 이벤트 상점에 관한 환경설정은 여기서 조정할 수 있습니다
        // reward item 0
        eventStore[0].itemName = gm.LanguageChanger_v2(gm.ep.ld_global_info, 146);
        // reward item 1
        eventStore[1].itemName = gm.LanguageChanger_v2(gm.ep.ld_helper, 20);
        // reward item 2
        eventStore[2].itemName = gm.LanguageChanger_v2(gm.ep.ld_helper, 19);
        // reward item 3
        eventStore[3].itemName = gm.lm.sp;
        // reward item 4
        eventStore[4].itemName = gm.lm.ruby + " x200";
        // reward item 5
        eventStore[5].itemName = gm.lm.stage_point + " x750";
        // reward item 6
        eventStore[6].itemName = gm.lm.all_potion + " x1";
        // reward item 7
        eventStore[7].itemName = gm.lm.ultimate_stone + " x10";

        // Fixed child path in the event window; changing the prefab hierarchy breaks this lookup
        // and the per-item ones below.
        GameObject shop = win_event.transform.GetChild(1).GetChild(1).GetChild(0).gameObject;
        for (int i = 0; i < eventStore.Length; i++)
        {
            // 이벤트 정보 UI
            eventStore[i].txt_info = shop.transform.GetChild(i).GetChild(1).GetComponent<Text>();
            eventStore[i].txt_cost = shop.transform.GetChild(i).GetChild(2).GetChild(1).GetComponent<Text>();
            // N0 gives grouped integer text, e.g. 3000 as "3,000" in an English culture.
            eventStore[i].txt_cost.text = string.Format("{0:N0}", eventStore[i].itemCost);

            // 구매제한이 있는 경우 구매한 수를 불러들인다
            eventStore[i].itemBuyCountSavename = buyCount_savename_origin + i;
            // Counts load before RefreshRewardItem so remaining purchases show correctly.
            eventStore[i].itemBuyCount = gm.Load_Int_v3(eventStore[i].itemBuyCountSavename, 0);

            RefreshRewardItem(i);
        }

        // 보유 중 이벤트 아이템 불러오기
        eventItem = gm.Load_Int_v3(eventItem_savename, 0);
    }

    // -------------------------------------------------------------------------------

    // 이벤트 발동 날짜인지 체크하여 UI에 반영 || 메인화면 시작시 호출
    public void IsActiveDate()
    {
        // Reset on each call; the buttons are only turned on here, never off.
        isEventDate = false;

        // 이벤트 기간이면 UI를 표시합니다
        for(var i = 0; i < activeDate.Length; i++)
        {
            // Exact string equality against the server date; the format must match activeDate
            // entries exactly.
            if (gm.daily_check.backgounrd_server_dt == activeDate[i])
            {
                // true 활성화
                // false 비활성화
                isEventDate = true;
                btn_event.SetActive(true);
                gm.om.btn_event.SetActive(true);
            }
        }
    }

    // [이벤트 1] 이벤트 아이템을 획득하는 함수
    public void CountEventItemDrop()
    {
        // About a 35% chance per call, and only during the event.
        if (isEventDate && Random.Range(0f, 1f) <= EVENT_ITEM_DROP_CHANCE)
        {
            // The int overload excludes the upper bound, so 1 to 3 items.
            eventItem += Random.Range(1, 4);
            gm.Effect_Get_Item("event_item_201903", null);  // 획득 연출
        }
    }

    // 이벤트 아이템을 갱신하는 함수
    public void RefreshEventItemEa()
    {
        // 이벤트 상점이 켜져 있을 때만 연산
        if (win_event.activeSelf)
        {
            // Text updates only while the shop window is open; opening it must refresh the label
            // separately.
            txt_eventItem.text = string.Format("{0:N0}" + " / " + "{1:N0}", eventItem, EVENT_ITEM_MAX);
        }
    }

    // [이벤트 1] 아이템 구매 시도
    public void BuyReward(int selectRewardNum)
    {
        bool purchase = false;
        // A class reference, so the increment below writes back into the array.
        EventStore201902 tempStore = eventStore[selectRewardNum];

        // 재화가 충분 & (구매 제한 & 구매 제한 초과)
        if (eventItem >= tempStore.itemCost)
        {
            // The currency check comes first, so an item at its cap with enough currency returns
            // silently.
            if (tempStore.buyCountLimit)
            {
                // 최대 치 제한를 초과했는지 아닌지로 구매 처리
                if(tempStore.itemBuyCountMax > tempStore.itemBuyCount)
                {
                    purchase = true;
                    eventItem -= tempStore.itemCost;
                }
            }
            else
            {
                purchase = true;
                eventItem -= tempStore.itemCost;
            }
        }
        else
        {
            // 개 돈 없다
            Manager.Messaging(gm.lm.not_enough_metarial);
            return;
        }

        if (purchase)
        {
            switch (selectRewardNum)
            {
                // 이하 arrow를 통해 구현된 상점 아이템들 ------------------------------------------------

                case 0  // 보스 5분컷
                    :
                    {
                        for (int i = 0; i < gm.food_mgr.food.Length; i++)
                        {
                            gm.food_mgr.food[i].Start_Eat();
                        }
                        break;
                    }
                case 1  // 몬스터 넘기는 데 치명적
                    :
                    {
                        // The cap is checked again; for unlimited items itemBuyCount stays 0, so
                        // itemBuyCountMax must be above 0 or the reward is skipped after payment.
                        if (tempStore.itemBuyCountMax > tempStore.itemBuyCount)
                        {
                            gm.helper_box_mgr.box[1].Open_Box();
                            gm.helper_box_mgr.obj_re_buy.SetActive(false);
                        }
                        break;
                    }
                case 2  // 보스 적에게 치명적
                    :
                    {
                        if (tempStore.itemBuyCountMax > tempStore.itemBuyCount)
                        {
                            gm.helper_box_mgr.box[0].Open_Box();
                            gm.helper_box_mgr.obj_re_buy.SetActive(false);
                        }
                        break;
                    }
                case 3  // 스킬 충전 주스 x1
                    :
                    {
                        if (tempStore.itemBuyCountMax > tempStore.itemBuyCount)
                        {
                            gm.mm.Get_Item(Resourse_Type.sp_boost, 0, 1);
                        }
                        break;
                    }
                case 4  // 루비 200개
                    :
                    {
                        if (tempStore.itemBuyCountMax > tempStore.itemBuyCount)
                        {
                            gm.mm.Get_Item(Resourse_Type.ruby, 0, 200);
                        }
                        break;
                    }
                case 5  // 스테이지 포인트 x750
                    :
                    {
                        if (tempStore.itemBuyCountMax > tempStore.itemBuyCount)
                        {
                            Manager.Get_Item(Resourse_Type.stage_point, 0, 750);
                        }
                        break;
                    }
                case 6  //  3종 포션 1개
                    :
                    {
                        if (tempStore.itemBuyCountMax > tempStore.itemBuyCount)
                        {
                            Manager.Get_Item(Resourse_Type.potion, 0, 1);
                            Manager.Get_Item(Resourse_Type.potion_time, 0, 1);
                            Manager.Get_Item(Resourse_Type.potion_atk_speed, 0, 1);
                        }
                        break;
                    }
                case 7  // 만능석 x10
                    :
                    {
                        if (tempStore.itemBuyCountMax > tempStore.itemBuyCount)
                        {
                            Manager.Get_Item(Resourse_Type.ultimate_stone, 0, 10);  // 만능석 10개
                        }
                        break;
                    }
            }

            // 구매 제한된 아이템
            if (tempStore.buyCountLimit)
            {
                tempStore.itemBuyCount++;
                // Saved right away, separate from the currency save in the eventItem setter.
                PlayerPrefs.SetInt(tempStore.itemBuyCountSavename, tempStore.itemBuyCount);
                RefreshRewardItem(selectRewardNum);
            }

            // 구매 연출용 자원 절약하기 puri.jpg
            gm.Play_SoundEff("Cash");
            // Disable then enable restarts the effect even when it is already active.
            gm.mm.eff_light_pop.SetActive(false);
            gm.mm.eff_light_pop.SetActive(true);
        }
    }
    // 이벤트 상점의 정보 갱신하기
    public void RefreshRewardItem(int rewardItemNum)
    {
        EventStore201902 tempStore = eventStore[rewardItemNum];

        if (tempStore.buyCountLimit)
        {
            // Shows remaining purchases out of the cap, e.g. max 5 with 2 bought shows "3 / 5".
            tempStore.txt_info.text = string.Format("{0}\n<color=#FFB300FF>{1} / {2}</color>", tempStore.itemName, tempStore.itemBuyCountMax - tempStore.itemBuyCount, tempStore.itemBuyCountMax);
        }
        else
        {
            tempStore.txt_info.text = string.Format("{0}", tempStore.itemName);
        }
    }
}
