/*
 * Drives the window for browsing, crafting, equipping, upgrading, levelling and perk-training epic
 * swords. It reads and changes all sword data through EpicSwordManager.instance and draws the
 * results into a prefab hierarchy that it finds by child names. Start caches widgets at once, but
 * waits for the manager's IsDataReady before wiring the buttons. Every view change goes through
 * OnChangeView, which rebuilds the shared Sword_Inventory list and, for upgrade and evolution, the
 * Hon_Inventory and Hon_Slot lists that track material moved between the hon list and the slots.
 * The selected sword is the manager's CurSelectingSwordId, and the value "none" makes the window
 * fall back to the equipped sword or the first listed one.
 */
using System. Collections;
using System. Collections. Generic;
using System. Linq;
using UnityEngine;
using UnityEngine. UI;
using UnityEngine. Events;

/// <summary>
/// Holds cached widget references and the working lists that the display methods rebuild on each
/// view change, so most methods depend on Setting and InitializeOnlyOnce having filled these
/// fields.
/// </summary>
public class EpicSwordUISystem : MonoBehaviour
{

    /// <summary>
    /// Reads GameManager.instance on every access instead of caching it, so it reflects whichever
    /// instance is current when a label is localised or rubies are spent.
    /// </summary>
    private GameManager gm
    {
        get
        {
            return GameManager. instance;
        }
    }
    [SerializeField, Header(" 여기에 Swords 버튼 (창 여는 )  할당 ")]
    private Button Button_Open_Sword;
    [SerializeField, Header(" 여기에 에픽 마검 윈도우 할당 ")]
    GameObject EpicSwordWindowObject;
    [SerializeField, Header(" 여기에 마검 리스트 슬롯 부모 할당 ")]
    Transform SwordSlotParent;
    [SerializeField, Header(" 여기에  리스트 슬롯 부모 할당 ")]
    Transform HonSlotParent;
    /// <summary>
    /// Set by SetHonSlotMaxCount together with the length of Hon_Slot.
    /// </summary>
    int maxHonSlotCount;
    [SerializeField, Header(" 여기에 슬롯 프리팹  할당 ")]
    public GameObject SwordSlotOrigin;
    [SerializeField, Header(" 여기에 슬롯 프리팹  할당 ")]
    public GameObject HonSlotOrigin;
    [SerializeField]
    Color NotHaveSwordIamgeColor;
    EpicSwordManager epicSwordManager;

    /// <summary>
    /// Material ids that can be dropped into slots, with one entry per hon unit: a sword with Hon 3
    /// adds three identical entries. Moving a hon to a slot removes one entry, and moving it back
    /// appends one.
    /// </summary>
    [SerializeField]
    List<string> Hon_Inventory = new List<string>();
    /// <summary>
    /// Slot contents by position, where "none" marks an empty slot. The list length decides how
    /// many of the four HonSlotObject widgets are shown and how many materials an upgrade or
    /// evolution takes.
    /// </summary>
    [SerializeField]
    List<string> Hon_Slot = new List<string>();

    /// <summary>
    /// The list that the sword panel draws. It is replaced by RefreshDisplaySwordList or
    /// RefreshDisplaySwordForHon, and GetEpicSwordFromUIInventory also searches it for unowned
    /// swords, so its current contents affect which sword object a selection resolves to.
    /// </summary>
    [SerializeField]
    List<EpicSword> Sword_Inventory = new List<EpicSword>();
    [HideInInspector]
    public Image Info_Sword_Img;
    /// <summary>
    /// Original anchored position of the large sword image, captured in Setting and written back on
    /// each DisplayInfo_Main, so any movement of the image elsewhere is undone on the next draw.
    /// </summary>
    Vector3 anchorPosForSwordImg;
    Text Info_Sword_Txt;
    Image Info_Hon_Icon;
    Text Info_Hon_Txt;
    Transform Upg_Stat_Base;
    Transform LvUp_Stat_Base;


    /// <summary>
    /// Current view. DisplayHonSlot, OnClickSelecetHon and TryMoveSlotToHon branch on it to choose
    /// between upgrade labels and the evolution button.
    /// </summary>
    EpicSwordWindowStateType windowState;

    /// <summary>
    /// The four slot widgets under Upgrade_Metarial_List. Upgrade and evolution both use them.
    /// </summary>
    GameObject[] HonSlotObject;
    [SerializeField]
    EpicSwordRankType curSwordRankType;
    GameObject UpgradeButton;
    GameObject LvUpButton;
    GameObject UpradeTabWindow;
    GameObject Main_SubTab_Craft;
    GameObject Main_SubTab_Info;
    GameObject Tab_Main;
    Button Button_GoUpgrad;
    Button Button_GoLvUp;
    Button Button_GoStory;
    Button Button_GoPerk;
    Button Button_Back;

    Button Button_Craft;
    Menu Sword_Win_MenuBehaviour;
    ItemBundleUtility itemBundleUtility;
    /// <summary>
    /// Index into the compacted perk list and into Pekr_List_Icon, from 0 to 3. It is reset to 0
    /// whenever the mastery view opens.
    /// </summary>
    int curSelectedPerkIndex = -1;

    GameObject Filtering_Toggle;
    /// <summary>
    /// Four perk icon widgets, one for each sword_perk field that DisplayPerkList reads.
    /// </summary>
    GameObject[] Pekr_List_Icon;

    GameObject PerkSelectEffect;

    Text Text_Story;
    //sort
    SwordInventorySortingType curSortingType;

    //Filtering
    bool IsFilter_Rank_S = true;
    bool IsFilter_Rank_A = true;
    bool IsFilter_Rank_B = true;
    bool IsFilter_Rank_C = true;
    bool IsFilter_Have = true;
    bool IsFilter_NotHave = true;

    BigIntStringfier bigIntStringfier = new BigIntStringfier();

    /// <summary>
    /// Ruby price of a perk reset. The same value is shown in the confirmation prompt and deducted
    /// in ResetPerkPointInvest.
    /// </summary>
    readonly int PERK_RESET_COST = 100;
    /// <summary>
    /// Views switched by OnChangeView. The member spelled Upgarde is used under that name
    /// throughout the class.
    /// </summary>
    public enum EpicSwordWindowStateType
    {
        MainInfo,
        LevelUp,
        Upgarde,
        Mastery
    }

    /// <summary>
    /// Setting runs at once because it only needs the window hierarchy and localisation. Button
    /// wiring waits for the manager's data through the coroutine.
    /// </summary>
    private void Start()
    {
        epicSwordManager = EpicSwordManager. instance;
        curSelectedPerkIndex = 0;
        Hon_Inventory.Clear();
        Sword_Inventory.Clear();
        Setting();
        StartCoroutine(DelayUntillEpicSwordMangaerReady());
    }

    /// <summary>
    /// Polls once per frame until the manager reports its data ready. Start runs once per
    /// component, so InitializeOnlyOnce also runs once. Button_Open_Sword gets its listener only
    /// here, so clicks before the data is ready do nothing.
    /// </summary>
    IEnumerator DelayUntillEpicSwordMangaerReady()
    {
        yield return new WaitUntil(() => epicSwordManager. IsDataReady);
        InitializeOnlyOnce();
    }

    private void InitializeOnlyOnce()
    {

        // Looks up children by fixed names under Win_Sword. Renaming any of these objects in the
        // prefab makes Find return null and the chained call throw.
        Sword_Win_MenuBehaviour = EpicSwordWindowObject.transform. Find("Win_Sword"). gameObject. GetComponent<Menu>();

        UpradeTabWindow = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Upgrade"). gameObject;
        Tab_Main = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Main"). gameObject;
        Main_SubTab_Craft = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Main"). Find("Tab_Craft"). gameObject;
        Main_SubTab_Info = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Main"). Find("Tab_Info"). gameObject;

        Button_Craft = Main_SubTab_Craft.transform. Find("Button_CraftSword"). gameObject. GetComponent<Button>();

        Button_GoUpgrad = Tab_Main.transform. Find("Button_Upgrade"). gameObject. GetComponent<Button>();
        Button_GoLvUp = Tab_Main.transform. Find("Button_LvUp"). gameObject. GetComponent<Button>();
        Button_GoStory = Tab_Main.transform. Find("Button_Story"). gameObject. GetComponent<Button>();
        Button_GoPerk = Tab_Main.transform. Find("Button_Perk"). gameObject. GetComponent<Button>();

        // Listeners are added here, not replaced, so running this method a second time would make
        // each of these buttons fire its handler twice.
        Button_Open_Sword.onClick.AddListener(() => { OnClick_Button_Open_Main(); });
        Button_GoStory.onClick.AddListener(() => { OnClick_GoStroy(); });
        Button_GoUpgrad.onClick.AddListener(() => { OnClick_Button_Open_Upgrade_Window(); });
        Button_GoLvUp.onClick.AddListener(() => { OnClick_Button_Open_LvUp_Window(); });
        Button_GoPerk.onClick.AddListener(() => { OnClick_Button_Open_Perk_Window(); });


        itemBundleUtility = new ItemBundleUtility();

        Filtering_Toggle = EpicSwordWindowObject.transform.Find("Win_Sword").Find("Filtering_Toggle"). gameObject;

        Transform tab_Perk = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Perk");
        Transform perkControl = tab_Perk.Find("PerkControl");
        // Caches exactly four icons, which matches the four perk fields that DisplayPerkList can
        // fill.
        Pekr_List_Icon = new GameObject[4];
        for(int i = 0; i < 4; i++)
        {
            Pekr_List_Icon[i] = perkControl.Find("Perk_List"). GetChild(i). gameObject;
        }
        PerkSelectEffect = tab_Perk.Find("PerkControl"). Find("Image_Select_Mark"). gameObject;
        Transform perkResetButton = tab_Perk.Find("PerkControl").Find("Button_ResetPerk");
        // The reset button only opens a confirmation prompt. The ruby check and the reset itself
        // happen in ResetPerkPointInvest when the prompt confirms.
        perkResetButton. GetComponent<Button>(). onClick. AddListener(delegate { ResetCurEpicSwordPerkPoint(); });
        Text_Story = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Story"). Find("Mask_Story"). Find("Text_Story"). GetComponent<Text>();
    }


    /// <summary>
    /// Writes the story for the currently selected id into the story text. Showing the tab itself
    /// is not done here.
    /// </summary>
    public void OnClick_GoStroy()
    {
        string curSword = epicSwordManager. CurSelectingSwordId;
        string story = epicSwordManager. DataHolder. GetEpicSwordStoryString(curSword);
        Text_Story.text = story;
    }

    /// <summary>
    /// Picks a fallback selection in priority order: the equipped sword, then the first entry of
    /// the manager's inventory, then the first entry of Sword_Inventory. Each choice goes through
    /// OnClickSelectSword, so selecting also redraws the main view. When all three are empty,
    /// nothing is selected.
    /// </summary>
    void SelectIfNot()
    {
        EpicSword curEquippedSword = epicSwordManager. GetEquippedSword();
        if(curEquippedSword != null)
        {
            OnClickSelectSword(curEquippedSword.Id);
            return;
        }
        else if(epicSwordManager. GetInventoryCount() > 0)
        {
            if(epicSwordManager. UserEpicSwordInventory. Count > 0)
            {
                OnClickSelectSword(epicSwordManager. UserEpicSwordInventory[0].Id);
            }
        }
        else if(Sword_Inventory.Count > 0)
        {
            OnClickSelectSword(Sword_Inventory[0].Id);
        }
    }
    /// <summary>
    /// Builds Hon_Inventory from Sword_Inventory for the selected sword's rank only, adding one
    /// entry per hon unit. Example: X (rank A, Hon 2) and Y (rank B, Hon 1) with an A-rank sword
    /// selected give ["X", "X"]. It reads whatever Sword_Inventory holds at that moment, which is
    /// why OnChangeView refreshes it first.
    /// </summary>
    void CollectHonInventory()
    {
        EpicSwordRankType curRank = GetCurSelectedEpicSword().RankType;
        List<string> honInvenTemp = new List<string>();
        for(int i = 0; i < Sword_Inventory.Count; i++)
        {
            for(int j = 0; j < Sword_Inventory[i]. Hon; j++)
            {
                if(Sword_Inventory[i]. RankType == curRank)
                {
                    honInvenTemp. Add(Sword_Inventory[i].Id);
                }
            }
        }
        Hon_Inventory = honInvenTemp;
    }
    /// <summary>
    /// Same flattening for an explicit rank, used by evolution, where the required rank comes from
    /// the data holder. It refreshes Sword_Inventory itself first, so hon-only swords count even
    /// when the list filters would hide them.
    /// </summary>
    void CollectHonInventory(EpicSwordRankType rankForFiltering)
    {
        RefreshDisplaySwordForHon();
        List<string> honInvenTemp = new List<string>();
        for(int i = 0; i < Sword_Inventory.Count; i++)
        {
            for(int j = 0; j < Sword_Inventory[i]. Hon; j++)
            {
                if(Sword_Inventory[i]. RankType == rankForFiltering)
                {
                    honInvenTemp. Add(Sword_Inventory[i].Id);
                }
            }
        }
        Hon_Inventory = honInvenTemp;
    }
    /// <summary>
    /// Sizes the children of HonSlotParent to the Hon_Inventory count and fills child i from entry
    /// i. Each duplicate entry gets its own widget. Sword data is looked up in the manager's
    /// inventory by id, not in Sword_Inventory.
    /// </summary>
    void DisplayHonListPanel()
    {
        int hon_Inven_Count = Hon_Inventory.Count;
        CreateSwordSlotIfNotEnough(hon_Inven_Count, HonSlotParent, HonSlotOrigin);
        DestoryIfTooMany(hon_Inven_Count, HonSlotParent);

        for(int i = 0; i < hon_Inven_Count; i++)
        {
            GameObject honSlot = HonSlotParent. transform. GetChild(i). gameObject;
            EpicSword curHonSword = epicSwordManager. GetSwordOnInven(Hon_Inventory[i]);
            SetHonSpecific(honSlot, curHonSword);
        }
    }

    /// <summary>
    /// Empties every slot and resizes Hon_Slot to count. A hon placed earlier is dropped from the
    /// slots and only reappears in the list on the next collection. The default of 4 matches
    /// HonSlotObject, and 0 leaves no slots, which is used once a sword reaches its maximum
    /// upgrade.
    /// </summary>
    void SetHonSlotMaxCount(int count = 4)
    {
        maxHonSlotCount = count;
        Hon_Slot. Clear();
        for(int i = 0; i < count; i++)
        {
            Hon_Slot. Add("none");
        }
    }
    /// <summary>
    /// Hides all four slot widgets, then shows the first Hon_Slot.Count of them. Click listeners
    /// are cleared on each pass, so repeated redraws do not stack handlers.
    /// </summary>
    void DisplayHonSlot()
    {
        foreach(GameObject obj in HonSlotObject)
        {
            obj. SetActive(false);
        }
        for(int i = 0; i < Hon_Slot. Count; i++)
        {
            HonSlotObject[i]. SetActive(true);
            HonSlotObject[i]. GetComponent<Button>(). onClick. RemoveAllListeners();

            if(Hon_Slot[i] != "none")
            {
                // Copies the loop counter so each lambda captures its own slot index. The for-loop
                // variable is shared across iterations, so capturing i directly would give every
                // slot the last value.
                int index = i;
                HonSlotObject[i]. transform. GetChild(0). gameObject. SetActive(true);
                HonSlotObject[i]. GetComponent<Button>(). onClick. RemoveAllListeners();
                HonSlotObject[i]. GetComponent<Button>(). onClick. AddListener(() => TryMoveSlotToHon(index));
                HonSlotObject[i]. transform. GetChild(0). GetComponent<Image>(). sprite = epicSwordManager. resourceHolder. GetHonIconSprite(Hon_Slot[i]);
            }

            else
            {
                HonSlotObject[i]. transform. GetChild(0). gameObject. SetActive(false);
            }

            // Only the upgrade view shows a slot's bonus. A filled slot holding the selected
            // sword's own hon reads "+ 2", and any other hon reads "+ 1".
            if(windowState == EpicSwordWindowStateType. Upgarde)
            {
                if(Hon_Slot[i] == "none")
                {
                    HonSlotObject[i]. GetComponentInChildren<Text>(). text = string. Empty;
                }
                else
                {
                    HonSlotObject[i]. GetComponentInChildren<Text>(). text = "+ " + GetUpgCount(Hon_Slot[i]);
                }
            }
            else
            {

                HonSlotObject[i]. GetComponentInChildren<Text>(). text = string. Empty;
            }
        }
    }

    /// <summary>
    /// A hon of the sword being upgraded is worth 2 upgrade steps, and any other id is worth 1. The
    /// preview, the max-upgrade check and the applied upgrade all use this value, so they stay
    /// consistent.
    /// </summary>
    int GetUpgCount(string honId)
    {
        if(epicSwordManager. CurSelectingSwordId == honId)
        {
            return 2;
        }

        return 1;
    }

    /// <summary>
    /// Caches the info widgets and the four slot objects, and writes localised labels into the
    /// first four dropdown options and the dropdown's label. The dropdown must have at least four
    /// options.
    /// </summary>
    void Setting()
    {

        Info_Sword_Img = EpicSwordWindowObject.transform. Find("Win_Sword"). transform. Find("Image_Cur_Sword"). GetComponent<Image>();
        Info_Sword_Txt = EpicSwordWindowObject.transform. Find("Win_Sword"). transform. Find("Text_Cur_Name"). GetComponent<Text>();
        // Saved once so that DisplayInfo_Main can restore the image to this position on each draw.
        anchorPosForSwordImg = Info_Sword_Img. rectTransform. anchoredPosition3D;

        Transform Cur_Hon = EpicSwordWindowObject.transform. Find("Win_Sword"). transform. Find("Cur_Hon");
        Info_Hon_Icon = Cur_Hon.Find("Image_Icon_Hon"). GetComponent<Image>();
        Info_Hon_Txt = Cur_Hon.Find("Text_Hon_Count"). GetComponent<Text>();

        Transform hon_List = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Upgrade"). Find("Upgrade_Metarial_List");

        HonSlotObject = new GameObject[4];
        for(int i = 0; i < 4; i++)
        {
            HonSlotObject[i] = hon_List. GetChild(i). gameObject;
        }

        Dropdown dropdown = EpicSwordWindowObject.transform. Find("Win_Sword"). transform. Find("Filtering_Toggle"). transform. Find("Dropdown"). GetComponent<Dropdown>();

        // Option positions 0 to 3 are relabelled here. SetSortingType casts the received integer
        // straight to SwordInventorySortingType, so the option order must follow that enum's
        // order.
        dropdown. options[0]. text = gm.LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 갯수);
        dropdown. options[1]. text = gm.LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 강화);
        dropdown. options[2]. text = gm.LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 종류);
        dropdown. options[3]. text = gm.LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 레벨);

        dropdown. transform. Find("Label"). GetComponent<Text>(). text = gm.LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 갯수);

    }

    /// <summary>
    /// Fetches the upgrade button again, clears its listeners, and attaches TryUprgade only when a
    /// slot is filled on an owned sword that is still below GetMaxUpgrade. Otherwise the button
    /// keeps no action. This method can activate the button but does not hide it.
    /// </summary>
    void UpgradeButtonSetting()
    {

        UpgradeButton = EpicSwordWindowObject.transform. Find("Win_Sword"). transform. Find("Tab_Upgrade"). transform. Find("Button_Upgrade"). gameObject;
        UpgradeButton. GetComponent<Button>(). onClick. RemoveAllListeners();
        if(IsPossibleUpgrade())
        {
            UpgradeButton. SetActive(true);
            if(GetCurSelectedEpicSword(). UpgradeCount < epicSwordManager. DataHolder. GetMaxUpgrade())
            {
                UpgradeButton. GetComponent<Button>(). onClick. AddListener(() => { TryUprgade(); });
            }
        }


    }

    /// <summary>
    /// Uses LvUpButton as assigned by DisplayInfo_LvUp, so that method must have run in the
    /// evolution view first. The label becomes "Max" when the next level exceeds the rank's
    /// maximum. TryLvUp(false) is attached only when every slot holds a hon.
    /// </summary>
    void LvUpButtonSetting_JustForEvolution()
    {

        EpicSword Target = GetCurSelectedEpicSword();

        if(epicSwordManager. DataHolder. GetMaxTargetLevel(Target.RankType) < (Target.Level + 1))
        {
            LvUpButton. GetComponentInChildren<Text>(). text = "Max";
        }


        LvUpButton. GetComponent<Button>(). onClick. RemoveAllListeners();
        if(IsPossibleLvUp(false))
        {
            LvUpButton. SetActive(true);
            LvUpButton. GetComponent<Button>(). onClick. AddListener(() => { TryLvUp(false); });
        }


    }


    /// <summary>
    /// Appends to the list it is given, because result is the same reference, so the caller's list
    /// is changed. Hon-only swords come first and then the manager's default list, each block in
    /// the default sort order, after the owned swords that keep the chosen sort. Example: owned [P,
    /// Q], hon-only [R] and default [T] give [P, Q, R, T] before filtering.
    /// </summary>
    List<EpicSword> CollectSwordListUserNotHaveOrHonHave(List<EpicSword> epicSwords)
    {

        List<EpicSword> notHaveButHonHave = epicSwordManager. GetSwordUserOnlyHonHave(). ToList();
        notHaveButHonHave = SortDisplaySwordList(notHaveButHonHave, true);
        List<EpicSword> result = epicSwords;
        foreach(EpicSword sword in notHaveButHonHave)
        {
            result. Add(sword);
        }

        List<EpicSword> swordsDefault = epicSwordManager. GetTotalSwordNotHaveOrHonHaveAsDefault(). ToList();
        swordsDefault = SortDisplaySwordList(swordsDefault, true);
        foreach(EpicSword sword in swordsDefault)
        {
            result. Add(sword);
        }

        return result;
    }


    /// <summary>
    /// Sorting applies only to the owned block, while the filter step runs last over the combined
    /// list, so filters can hide owned and unowned swords alike.
    /// </summary>
    public void RefreshDisplaySwordList()
    {
        Sword_Inventory = CollectSwordListUserHave();
        //1. sort;
        Sword_Inventory = SortDisplaySwordList(Sword_Inventory);
        //2. 유저가 없거나 있는데 혼만있는 것 처리
        Sword_Inventory = CollectSwordListUserNotHaveOrHonHave(Sword_Inventory);

        //4. 필터링
        Sword_Inventory = FilterSwordInventory(Sword_Inventory);
    }


    /// <summary>
    /// Builds an unsorted, unfiltered list of owned swords plus hon-only swords and stores it as
    /// Sword_Inventory. Hon collection reads this list, so material counts do not depend on the
    /// sword panel's filters.
    /// </summary>
    public void RefreshDisplaySwordForHon()
    {

        List<EpicSword> sword_Inventory = CollectSwordListUserHave();

        List<EpicSword> notHaveButHonHave = epicSwordManager. GetSwordUserOnlyHonHave(). ToList();

        sword_Inventory = sword_Inventory.Concat(notHaveButHonHave).ToList();

        Sword_Inventory = sword_Inventory;
    }

    /// <summary>
    /// The integer is cast to the enum without a range check, and the whole sword panel is rebuilt
    /// with the new order.
    /// </summary>
    public void SetSortingType(int typeCount)
    {

        curSortingType = (SwordInventorySortingType)typeCount;
        DisplaySwordListPanel();
    }

    /// <summary>
    /// Each filter setter changes one flag and rebuilds the whole panel, re-reading every sword
    /// from the manager.
    /// </summary>
    public void SetFilter_Rank_S(bool isOn)
    {
        IsFilter_Rank_S = isOn;
        DisplaySwordListPanel();
    }

    public void SetFilter_Rank_A(bool isOn)
    {
        IsFilter_Rank_A = isOn;
        DisplaySwordListPanel();
    }

    public void SetFilter_Rank_B(bool isOn)
    {
        IsFilter_Rank_B = isOn;
        DisplaySwordListPanel();
    }

    public void SetFilter_Rank_C(bool isOn)
    {
        IsFilter_Rank_C = isOn;
        DisplaySwordListPanel();
    }

    public void SetFilter_Have(bool isOn)
    {
        IsFilter_Have = isOn;
        DisplaySwordListPanel();
    }

    public void SetFilter_NotHave(bool isOn)
    {
        IsFilter_NotHave = isOn;
        DisplaySwordListPanel();
    }

    /// <summary>
    /// Rebuilds Sword_Inventory, makes the slot count match the list length (creating first, then
    /// destroying), and fills slot i from entry i. Slots are reused by position, so each slot's
    /// text, images and click handler are rewritten on every call.
    /// </summary>
    void DisplaySwordListPanel()
    {
        RefreshDisplaySwordList();
        int sword_Count = Sword_Inventory.Count;
        CreateSwordSlotIfNotEnough(sword_Count, SwordSlotParent, SwordSlotOrigin);
        DestoryIfTooMany(sword_Count, SwordSlotParent);

        for(int i = 0; i < sword_Count; i++)
        {
            GameObject swordSlot = SwordSlotParent. transform. GetChild(i). gameObject;
            SetSwordSlotSpecific(swordSlot, Sword_Inventory[i]);
        }
    }


    /// <summary>
    /// Runs as the buy prompt's callback. Rubies are deducted only when the balance covers
    /// PERK_RESET_COST. With 99 rubies nothing changes and the prompt is not closed.
    /// </summary>
    public void ResetPerkPointInvest()
    {
        if(gm. ruby >= PERK_RESET_COST)
        {
            gm. ruby -= PERK_RESET_COST;
            // Resets points on the selected sword, then redraws the mastery panel and the perk
            // list so the freed points show at once.
            epicSwordManager. ResetPerkPoint(epicSwordManager. CurSelectingSwordId);
            DisplayInfo_Mastery();
            DisplayPerkList();
            gm. Close_Buy_Message();
        }
    }

    /// <summary>
    /// Unowned swords get no prompt. For owned ones, ResetPerkPointInvest is passed as the confirm
    /// action together with the price.
    /// </summary>
    public void ResetCurEpicSwordPerkPoint()
    {
        if(GetCurSelectedEpicSword(). IsHave)
        {
            GameManager. instance. mm. Open_Buy_Message(buy_message_type. use, "loading_arrow",
                            gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 포인트초기화), "ruby", PERK_RESET_COST, ResetPerkPointInvest);
        }

    }

    /// <summary>
    /// Removes surplus children from the front of baseTransform. Each child is detached with
    /// SetParent(null) before it is destroyed, because Destroy only takes effect at the end of the
    /// frame. Detaching updates childCount and GetChild(0) at once, so the loop takes a new child
    /// each time and the fill loop that follows sees only the kept slots. Example: 7 children and
    /// need 4, so three are detached and four remain.
    /// </summary>
    void DestoryIfTooMany(int needCountInput, Transform baseTransform)
    {
        int childCount = baseTransform. transform. childCount;
        int needCount = needCountInput;

        int tooMany = childCount - needCount;

        // 지우기
        List<GameObject> childObjs = new List<GameObject>();

        if(tooMany > 0)
        {
            for(int i = 0; i < tooMany; i++)
            {
                childObjs. Add(baseTransform. transform. GetChild(0). gameObject);
                baseTransform. transform. GetChild(0). SetParent(null);

            }
        }

        // Destruction happens after all detaching, so removing children here cannot shift the
        // indices that the loop above used.
        for(int i = childObjs. Count - 1; i >= 0; i--)
        {
            Destroy(childObjs[i]);
        }

    }

    /// <summary>
    /// Clones slotOrigin under baseTransform until childCount reaches the needed count. Example: 2
    /// children and need 5 give 3 clones. If the count is already enough, nothing is created.
    /// Paired with DestoryIfTooMany, the result is exactly the needed count.
    /// </summary>
    void CreateSwordSlotIfNotEnough(int needCountInput, Transform baseTransform, GameObject slotOrigin)
    {
        int childCount = baseTransform. transform. childCount;
        int needCount = needCountInput;
        GameObject swordSlotOrigin = slotOrigin;

        int shutCount = needCount - childCount;

        if(shutCount > 0)
        {
            for(int i = 0; i < shutCount; i++)
            {
                GameObject createdObj = Instantiate(swordSlotOrigin, baseTransform. transform);
            }
        }

    }



    /// <summary>
    /// Central view switch. windowState is set first, so every redraw below sees the new view.
    /// </summary>
    void OnChangeView(EpicSwordWindowStateType windowStatType)
    {

        windowState = windowStatType;
        switch(windowState)
        {
            case EpicSwordWindowStateType. MainInfo:

                //DisplaySwordListPanel를 먼저하고 갱신할 제일 처음 애를 li_sword에 저장하고 아래의 displayInfo_main에서 인자로 받아서 사용
                DisplaySwordListPanel();

                // The list is rebuilt before this call so that GetCurSelectedEpicSword can find an
                // unowned selection in the fresh Sword_Inventory.
                DisplayInfo_Main(GetCurSelectedEpicSword());

                OpenSowrdListWindow();
                break;
            // The order matters here. The inventory refresh comes before hon collection. The slots
            // are reset (to 0 at maximum upgrade, so no material can be added) before the button
            // and the preview read them.
            case EpicSwordWindowStateType. Upgarde:
                RefreshDisplaySwordForHon();

                if(IsMaxUpgrade(GetCurSelectedEpicSword(). UpgradeCount))
                {
                    SetHonSlotMaxCount(0);
                }
                else
                {
                    SetHonSlotMaxCount();
                }

                UpgradeButtonSetting();
                CollectHonInventory();

                OpenHonListWindow();
                DisplayInfo_Upgrade();
                DisplayHonListPanel();
                DisplayHonSlot();
                break;
            // DisplayInfo_LvUp itself decides between a normal level-up and an evolution and opens
            // the matching tab.
            case EpicSwordWindowStateType. LevelUp:
                RefreshDisplaySwordForHon();
                DisplayInfo_LvUp();
                break;

            // The perk index is reset to 0, and OnClickPerk(0) redraws the list with the first
            // perk selected, so the list is drawn twice on entry.
            case EpicSwordWindowStateType. Mastery:

                curSelectedPerkIndex = 0;
                DisplayInfo_Mastery();

                DisplayPerkList();
                OnClickPerk(0);
                break;
        }
    }


    /// <summary>
    /// Shows the sword list and its filter toggle and hides the hon list. Exactly one of the two
    /// lists is visible after either of these methods.
    /// </summary>
    void OpenSowrdListWindow()
    {
        EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Mask_SwordList"). gameObject. SetActive(true);
        EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Mask_HonList"). gameObject. SetActive(false);
        Filtering_Toggle. SetActive(true);
    }


    /// <summary>
    /// Shows the hon list and hides the sword list together with the filter toggle, since filters
    /// apply only to the sword list.
    /// </summary>
    void OpenHonListWindow()
    {
        EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Mask_HonList"). gameObject. SetActive(true);
        EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Mask_SwordList"). gameObject. SetActive(false);
        Filtering_Toggle. SetActive(false);
    }


    /// <summary>
    /// Draws the mastery panel: materials for the next mastery level, the current and capped
    /// mastery, remaining perk points, and the level-up button's label and action.
    /// </summary>
    void DisplayInfo_Mastery()
    {
        Transform tab_Perk = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Perk");
        Transform perkControl = tab_Perk.Find("PerkControl");
        Transform exp_Control = tab_Perk.Find("ExpControl");
        Transform requiedMaterial = exp_Control.Find("Required_Material");

        EpicSword cur_Sword = GetCurSelectedEpicSword();
        // Requests the materials for Mastery + 1. Bundle i is drawn into child i of
        // Required_Material, so the prefab needs at least as many children as the longest list.
        List<ItemBundle> materialList = epicSwordManager. DataHolder. GetBundleReqForMasteryUp(cur_Sword.RankType, cur_Sword.Mastery + 1);

        int i = 0;
        foreach(ItemBundle bundle in materialList)
        {
            Resourse_Type resType = bundle.GetItemTypeAsResources_Type();
            bool isHave = itemBundleUtility. IsHave(bundle);
            Image targetImage = requiedMaterial. GetChild(i). GetComponent<Image>();
            Text num_Text = targetImage. transform. GetChild(0). gameObject. GetComponent<Text>();

            num_Text. supportRichText = true;


            // Loads the icon from Resources at "Icon/" followed by the resource type's enum name,
            // so the sprite files must use those names.
            targetImage. sprite = Resources. Load<Sprite>("Icon/" + resType. ToString());


            int count = itemBundleUtility. GetCount(bundle);

            string color = "white";
            if(isHave)
            {
                color = "white";

            }
            else
            {
                color = "red";
            }
            // Example text: "<Color=red> 3</Color> / 5" when 3 of 5 are held. The held amount
            // turns red when the bundle check fails.
            num_Text. text = "<Color=" + color + "> " + count + "</Color> / " + bundle. Count;


            i++;
        }


        // Level-gated cap of 5 mastery per full ten levels, using integer division. Level 27 gives
        // 10, and level 9 gives 0.
        int maxMastery = 5 * (cur_Sword.Level / 10);
        Text mastery_Text = exp_Control.Find("Text_Lv"). GetComponent<Text>();
        mastery_Text. supportRichText = true;
        mastery_Text. text = gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 숙련도)
                + ". " + cur_Sword.Mastery.ToString() + " / " + maxMastery.ToString();


        // Remaining perk points are appended only for swords in the manager's inventory.
        if(epicSwordManager. IsOnInventory(cur_Sword.Id))
        {
            requiedMaterial. gameObject. SetActive(true);
            int perkPoint = epicSwordManager. GetPerkPointHave(cur_Sword.Id);
            mastery_Text. text += "\n" + gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 남은포인트) + " " + perkPoint;
        }

        Transform exp_Lv_Up = exp_Control.Find("Button_LvUp");
        exp_Lv_Up. GetComponent<Button>(). onClick. RemoveAllListeners();

        // When the rank's maximum mastery is reached, the materials are hidden and the label reads
        // "Max".
        if(cur_Sword.Mastery >= epicSwordManager. DataHolder. GetMaxMastery(cur_Sword.RankType))
        {
            requiedMaterial. gameObject. SetActive(false);
            exp_Lv_Up. GetComponentInChildren<Text>(). text = "Max";
        }
        else
        {
            requiedMaterial. gameObject. SetActive(true);
            exp_Lv_Up. GetComponentInChildren<Text>(). text = gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 레벨업);
        }

        // The click action depends only on the level cap, not on the rank maximum. At level 27
        // with mastery 10, the button keeps its level-up label but does nothing until the sword
        // levels up.
        if(maxMastery > cur_Sword.Mastery)
        {
            exp_Lv_Up. GetComponent<Button>(). onClick. AddListener(() => { OnClick_Masyery_Up(); });
        }

        exp_Lv_Up. gameObject. SetActive(true);
    }



    /// <summary>
    /// Hides all four icons, clears their listeners and blanks their text. Icons for missing perks
    /// stay hidden, and the redraw starts with empty listener lists.
    /// </summary>
    void HidePerkIcons()
    {
        foreach(GameObject icon in Pekr_List_Icon)
        {
            icon. SetActive(false);
            icon. GetComponent<Button>(). onClick. RemoveAllListeners();
            icon. GetComponentInChildren<Text>(). text = " ";
        }
    }


    /// <summary>
    /// Draws up to four perk icons for the selected sword, marks which ones are unlocked, wires
    /// their clicks, fills the detail panel for curSelectedPerkIndex, and then moves the selection
    /// mark.
    /// </summary>
    public void DisplayPerkList()
    {
        HidePerkIcons();

        EpicSword curSword = GetCurSelectedEpicSword();
        EpicSwordInfo curSwordInfo = epicSwordManager. DataHolder. GetEpicSwordInfo(curSword.Id);
        SwordPerkInfo perkInfo1 = epicSwordManager. DataHolder. GetSwordPerkInfo(curSwordInfo.sword_perk_1);
        SwordPerkInfo perkInfo2 = epicSwordManager. DataHolder. GetSwordPerkInfo(curSwordInfo.sword_perk_2);
        SwordPerkInfo perkInfo3 = epicSwordManager. DataHolder. GetSwordPerkInfo(curSwordInfo.sword_perk_3);
        SwordPerkInfo perkInfo4 = epicSwordManager. DataHolder. GetSwordPerkInfo(curSwordInfo.sword_perk_4);

        // Null perk infos are skipped, so the list is compacted. If sword_perk_2 has no info, perk
        // 3 appears on icon 1 and is read with Perk_Level[1].
        List<SwordPerkInfo> perkInfos = new List<SwordPerkInfo>();

        if(perkInfo1 != null)
        {
            perkInfos. Add(perkInfo1);
        }

        if(perkInfo2 != null)
        {
            perkInfos. Add(perkInfo2);
        }

        if(perkInfo3 != null)
        {
            perkInfos. Add(perkInfo3);
        }

        if(perkInfo4 != null)
        {
            perkInfos. Add(perkInfo4);
        }


        for(int i = 0; i < perkInfos. Count; i++)
        {
            Pekr_List_Icon[i]. SetActive(true);
            Pekr_List_Icon[i]. transform. Find("Mask"). Find("Image"). GetComponent<Image>(). sprite = epicSwordManager. resourceHolder. GetPerkIcon(perkInfos[i]. perk_img);
        }


        // Goes from the last icon to the first. An icon counts as unlocked when Perk_Level has an
        // entry at that index. Example: with a Perk_Level length of 2, icons 0 and 1 are white and
        // show "level/ 5", and icons 2 and 3 get the not-owned tint.
        for(int i = perkInfos. Count - 1; i >= 0; i--)
        {

            bool isUnlocked = false;
            EpicSword curSwordRealtime = GetCurSelectedEpicSword();
            if(curSword. Perk_Level. Length > i)
            {
                Pekr_List_Icon[i]. transform. Find("Mask"). Find("Image"). GetComponent<Image>(). color = Color. white;
                Pekr_List_Icon[i]. GetComponentInChildren<Text>(). text = curSwordRealtime.Perk_Level[i] + "/ 5";
                isUnlocked = true;
            }

            if(!isUnlocked)
            {
                Pekr_List_Icon[i]. transform. Find("Mask"). Find("Image"). GetComponent<Image>(). color = NotHaveSwordIamgeColor;
            }

            // Copies the index so each click lambda keeps its own icon number.
            int indexTemp = i;

            Pekr_List_Icon[i]. GetComponent<Button>(). onClick. AddListener(() =>
            {
                OnClickPerk(indexTemp);
            });

            // Only the selected icon drives the detail panel. A locked perk is shown at level 0
            // with its button left without an action.
            if(i == curSelectedPerkIndex)
            {

                SwordPerkInfo selectedPerkInfo = perkInfos[i];
                int perkLevel = 0;
                if(curSwordRealtime. Perk_Level. Length > i)
                {
                    perkLevel = curSwordRealtime.Perk_Level[i];
                }
                DisplayPerkInfoSpecific(selectedPerkInfo, perkLevel, isUnlocked);
            }
        }

        StartCoroutine(MoveSelectPerkEffectAfterFrame());
    }

    /// <summary>
    /// Waits one frame so that icons activated this frame have their layout positions before the
    /// mark copies one. It reads curSelectedPerkIndex after the wait, so the latest selection wins
    /// when several redraws happen in one frame.
    /// </summary>
    IEnumerator MoveSelectPerkEffectAfterFrame()
    {
        yield return null;
        PerkSelectEffect. transform. position = Pekr_List_Icon[curSelectedPerkIndex]. transform. position;
    }


    /// <summary>
    /// Stores the index and redraws the whole list, which also re-runs the detail panel and moves
    /// the mark.
    /// </summary>
    public void OnClickPerk(int index)
    {
        curSelectedPerkIndex = index;
        DisplayPerkList();
    }

    /// <summary>
    /// Shows the perk's name, icon, and the descriptions for perkLevel and perkLevel + 1. At level
    /// 2, for example, it shows the level 2 and level 3 texts. At level 5 the label reads "Max" and
    /// the next-level text is cleared.
    /// </summary>
    void DisplayPerkInfoSpecific(SwordPerkInfo perkInfo, int perkLevel, bool isUnLokced = true)
    {
        Transform tab_Perk = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Perk");
        Transform perkControl = tab_Perk.Find("PerkControl");

        Transform image_cur = perkControl.Find("Image_CurPerkIcon");
        Transform text_cur = perkControl.Find("Text_CurPerkName");
        Transform text_cur_Info = perkControl.Find("Mask_Stat"). Find("Base"). Find("Text_Info");
        Transform description_info = perkControl.Find("Mask_Stat"). Find("Base"). Find("Text_Info");
        Transform description_Next_info = perkControl.Find("Mask_Stat"). Find("Base"). Find("Text_Info_Next");


        text_cur. GetComponent<Text>(). text = perkInfo.perk_name + " Lv" + perkLevel;
        image_cur. GetComponent<Image>(). sprite = epicSwordManager.resourceHolder.GetPerkIcon(perkInfo.perk_img);
        text_cur_Info. GetComponent<Text>(). text = epicSwordManager. DataHolder. GetPerkStatDesc(perkInfo, perkLevel);
        description_Next_info. GetComponent<Text>(). text = epicSwordManager. DataHolder. GetPerkStatDesc(perkInfo, perkLevel + 1);


        Transform perkInvestButton = perkControl.Find("Button_PerkLvUp");
        perkInvestButton. GetComponent<Button>(). onClick. RemoveAllListeners();

        // The invest action is attached only for an unlocked perk on an owned sword. The button is
        // activated here but not hidden in the other case.
        if(isUnLokced && GetCurSelectedEpicSword(). IsHave)
        {

            Debug. Log(" 이것의 이름은 " + GetCurSelectedEpicSword(). Id);
            perkInvestButton. GetComponent<Button>(). onClick. AddListener(() => { OnClick_Perk_Invest(); });
            perkInvestButton. gameObject. SetActive(true);
        }

        // 5 is the cap that the icons also show as "/ 5".
        if(perkLevel < 5)
        {
            perkInvestButton. GetComponentInChildren<Text>(). text = gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 강화);
        }
        else
        {
            perkInvestButton. GetComponentInChildren<Text>(). text = "Max";
            description_Next_info. GetComponent<Text>(). text = string. Empty;
        }

    }

    /// <summary>
    /// Spends a point on the selected perk through the manager, then redraws the mastery panel and
    /// the list. OnClickPerk redraws the list once more with the same index.
    /// </summary>
    public void OnClick_Perk_Invest()
    {
        EpicSword curSword = GetCurSelectedEpicSword();
        epicSwordManager. InvestPerkPoint(curSelectedPerkIndex, curSword.Id);
        DisplayInfo_Mastery();
        DisplayPerkList();
        OnClickPerk(curSelectedPerkIndex);
    }

    /// <summary>
    /// Works on a copy, so working out the target mastery does not touch the live sword. If the
    /// materials are missing, only a message is shown and nothing is spent.
    /// </summary>
    public void OnClick_Masyery_Up()
    {
        // 내가 만들고 있는 무기 정보를 복사.
        EpicSword preview_upMasery_sword = GetCurSelectedEpicSword().Copy();
        int targetMastery = preview_upMasery_sword.Mastery + 1;

        // 특정 숙련도 레벨에 필요한 재료 번들을 추출
        List<ItemBundle> bundleReqs = epicSwordManager. DataHolder. GetBundleReqForMasteryUp(preview_upMasery_sword.RankType, targetMastery);

        // 재료가 있는지 체크
        if(epicSwordManager. itemUtil. IsHave(bundleReqs))
        {
            // 숙련도 레벨업 멤버 함수 호출
            epicSwordManager. TryMasteryUp(preview_upMasery_sword.Id);
            // 화면에 결과를 표시.
            DisplayInfo_Mastery();
            DisplayPerkList();
            OnClickPerk(curSelectedPerkIndex);
        }
        else
        {
            Manager. Messaging(GameManager. instance. lm.not_enough_metarial);
        }
    }

    /// <summary>
    /// Fills one slot of the sword panel. Example name text: "+3 Name(Lv.12)" for an upgraded
    /// sword, or "Name(Lv.12)" when UpgradeCount is 0.
    /// </summary>
    void SetSwordSlotSpecific(GameObject slotButton, EpicSword targetSword)
    {
        if(targetSword == null)
        {
            // 비어있을 경우 예외 처리
            epicSwordManager. CurSelectingSwordId = "none";
            SelectIfNot();
        }
        Transform maskSword = slotButton. transform. Find(EpicSwordWindowMemberObjectType. Mask_Sword. ToString());
        Transform Text_Info = slotButton. transform. Find(EpicSwordWindowMemberObjectType. Text_Info. ToString());
        Transform Image_Hon_Icon = slotButton. transform. Find(EpicSwordWindowMemberObjectType. Image_Hon_Icon. ToString());
        Transform swordImage = maskSword. transform. Find(EpicSwordWindowMemberObjectType. Image_Sword. ToString());
        Transform hon_count_text = Image_Hon_Icon. transform. Find(EpicSwordWindowMemberObjectType. Text_Hon_Count. ToString());

        GameObject equipMark = slotButton. transform. Find("Equip_Mark"). gameObject;
        equipMark. SetActive(false);
        // The equip mark is cleared first, then shown only on the slot whose id equals the
        // equipped sword's id, since slots are reused for different swords.
        if(epicSwordManager. GetEquippedSword() != null && epicSwordManager. GetEquippedSword(). Id == targetSword.Id)
        {
            equipMark. SetActive(true);
        }

        if(targetSword.UpgradeCount == 0)
        {
            Text_Info. GetComponent<Text>(). text = epicSwordManager. GetEpicSwordInfo(targetSword.Id). sword_name + "(Lv." + targetSword.Level + ")";
        }
        else
        {
            Text_Info. GetComponent<Text>(). text = "+" + targetSword.UpgradeCount + " " + epicSwordManager.GetEpicSwordInfo(targetSword.Id).sword_name + "(Lv." + targetSword.Level + ")";
        }
        // Unowned swords get the NotHaveSwordIamgeColor tint.
        if(targetSword.IsHave)
        {
            swordImage. GetComponent<Image>(). color = Color. white;
        }
        else
        {
            swordImage. GetComponent<Image>(). color = NotHaveSwordIamgeColor;
        }

        hon_count_text. GetComponent<Text>(). text = targetSword.Hon.ToString();
        Image_Hon_Icon. GetComponent<Image>(). sprite = epicSwordManager. resourceHolder. GetHonIconSprite(targetSword.Id);
        swordImage. GetComponent<Image>(). sprite = epicSwordManager. resourceHolder. GetSwrodSprite(targetSword.Id);
        // Copies the id for the closure. SetButtonAction replaces the listener, so a reused slot
        // does not keep the previous sword's click.
        string id = targetSword.Id;
        SetButtonAction(slotButton. GetComponent<Button>(), () => OnClickSelectSword(id));
    }

    /// <summary>
    /// Fills one hon-list entry. Duplicate entries of one id route the same id to
    /// OnClickSelecetHon, so it does not matter which duplicate is clicked.
    /// </summary>
    void SetHonSpecific(GameObject slotButton, EpicSword targetSword)
    {
        Transform maskSword = slotButton. transform. Find(EpicSwordWindowMemberObjectType. Mask_Sword. ToString());
        Transform Text_Info = slotButton. transform. Find(EpicSwordWindowMemberObjectType. Text_Info. ToString());
        Transform Image_Hon_Icon = slotButton. transform. Find(EpicSwordWindowMemberObjectType. Image_Hon_Icon. ToString());
        Transform swordImage = maskSword. transform. Find(EpicSwordWindowMemberObjectType. Image_Sword. ToString());
        Text_Info. GetComponent<Text>(). text = epicSwordManager. GetEpicSwordInfo(targetSword.Id). sword_name + gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 종류);

        Image_Hon_Icon. GetComponent<Image>(). sprite = epicSwordManager. resourceHolder. GetHonIconSprite(targetSword.Id);
        swordImage. GetComponent<Image>(). sprite = epicSwordManager. resourceHolder. GetSwrodSprite(targetSword.Id);
        string id = targetSword.Id;
        SetButtonAction(slotButton. GetComponent<Button>(), () => OnClickSelecetHon(id));
    }

    /// <summary>
    /// Calls Select first so that GetCurSelectedEpicSword and GetEpicSwordFromUIInventory resolve
    /// to the new sword. An owned sword shows the info subtab and an unowned one shows the craft
    /// subtab. Tab_Main is then opened and the main view fully rebuilt.
    /// </summary>
    public void OnClickSelectSword(string id)
    {
        epicSwordManager. Select(id);
        EpicSword selectedSword = GetEpicSwordFromUIInventory(id);
        Main_SubTab_Craft. SetActive(false);
        Main_SubTab_Info. SetActive(false);
        if(epicSwordManager. IsHave(id))
        {
            Main_SubTab_Info. SetActive(true);
            DisplayInfo_Main(GetCurSelectedEpicSword());
        }
        else
        {

            Main_SubTab_Craft. SetActive(true);
        }

        Sword_Win_MenuBehaviour. Open_Menu(Tab_Main);
        OnChangeView(EpicSwordWindowStateType. MainInfo);
    }

    /// <summary>
    /// A selection of "none" is resolved through SelectIfNot, which selects and redraws before this
    /// returns. The result can be null when nothing is selectable.
    /// </summary>
    public EpicSword GetCurSelectedEpicSword()
    {
        string curSwordId = epicSwordManager. CurSelectingSwordId;

        if(curSwordId == "none")
        {
            SelectIfNot();
            curSwordId = epicSwordManager. CurSelectingSwordId;
        }

        return GetEpicSwordFromUIInventory(curSwordId);
    }
    /// <summary>
    /// For an owned id, this returns the manager's current selection, not a lookup by id, so
    /// callers must pass the selected id or call Select first, as OnClickSelectSword does. Unowned
    /// ids are looked up in the lists, and the method returns null when no list holds the id.
    /// </summary>
    public EpicSword GetEpicSwordFromUIInventory(string id)
    {
        string curSwordId = id;

        if(curSwordId == "none")
        {
            SelectIfNot();
            curSwordId = epicSwordManager. CurSelectingSwordId;
        }

        if(epicSwordManager. IsHave(curSwordId))
        {
            return epicSwordManager. GetSelectedSword();
        }
        else
        {
            // Unowned swords come from the current UI list first. A sword hidden by the filters
            // is looked up in the manager's unfiltered lists.
            foreach(EpicSword sword in Sword_Inventory)
            {
                if(curSwordId == sword.Id)
                {
                    return sword;
                }
            }
            foreach(EpicSword sword in epicSwordManager. GetSwordUserOnlyHonHave(). Concat(epicSwordManager. GetTotalSwordNotHaveOrHonHaveAsDefault()))
            {
                if(curSwordId == sword.Id)
                {
                    return sword;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// In the upgrade view, a hon that would push the total past the maximum is ignored. Example:
    /// maximum 10, UpgradeCount 8, one other hon slotted (+1), and adding the sword's own hon (+2)
    /// gives 11, so the click is rejected. Evolution has no such check and only needs a free slot.
    /// </summary>
    public void OnClickSelecetHon(string id)
    {
        if(windowState == EpicSwordWindowStateType. Upgarde)
        {

            if(IsUpgCountMaxIfAdd(GetUpgCount(id)))
            {
                return;
            }
        }
        else if(windowState == EpicSwordWindowStateType. LevelUp)
        {
            // 노말 레벨업은 이 함수가 호출되지 않을 테니 생각하지 않겠다.
        }

        // The redraw happens only when the hon actually moved. With every slot full, the click
        // changes nothing.
        if(TryMoveHonToSlot(id))
        {
            if(windowState == EpicSwordWindowStateType. Upgarde)
            {
                Debug. Log("UPGGGGG");
                DisplayInfo_Upgrade();
                UpgradeButtonSetting();
            }
            else if(windowState == EpicSwordWindowStateType. LevelUp)
            {
                Debug. Log("LevelUpppp");
                LvUpButtonSetting_JustForEvolution();
            }

            DisplayHonListPanel();
            DisplayHonSlot();
        }

    }


    /// <summary>
    /// The loop keeps the last matching index. The entry is removed only after a slot accepts it,
    /// so full slots leave Hon_Inventory unchanged.
    /// </summary>
    bool TryMoveHonToSlot(string id)
    {

        int index_inven = -1;

        for(int i = 0; i < Hon_Inventory.Count; i++)
        {
            if(Hon_Inventory[i] == id)
            {
                index_inven = i;
            }
        }


        if(index_inven >= 0)
        {
            if(TryAddHonToSlot(id))
            {
                Hon_Inventory. RemoveAt(index_inven);
                return true;
            }
            else
            {
                return false;
            }
        }

        return false;
    }


    /// <summary>
    /// Returns true when targetLevel is at or above the maximum. With a maximum of 10, a value of
    /// 10 already counts as maxed.
    /// </summary>
    bool IsMaxUpgrade(int targetLevel)
    {

        if(epicSwordManager. DataHolder. GetMaxUpgrade() <= targetLevel)
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// Requires at least one filled slot and an owned selected sword.
    /// </summary>
    bool IsPossibleUpgrade()
    {
        bool possible = false;
        foreach(string honID in Hon_Slot)
        {
            if(honID != "none")
            {
                possible = true;
            }
        }
        if(GetCurSelectedEpicSword(). IsHave == false)
        {
            possible = false;
        }


        return possible;
    }

    /// <summary>
    /// A normal level-up compares GameManager exp with the requirement for Level + 1. An evolution
    /// requires every slot to be filled. With zero slots, the evolution check counts as possible.
    /// </summary>
    bool IsPossibleLvUp(bool isNoraml)
    {
        bool possible = true;
        EpicSword Target = GetCurSelectedEpicSword();

        if(isNoraml)
        {
            int expReq = epicSwordManager. DataHolder. GetExpReqForLvUp(Target.Level + 1);
            if(GameManager. instance. exp < expReq)
            {
                return false;
            }
        }
        else
        {
            foreach(string hondID in Hon_Slot)
            {
                if(hondID == "none")
                {
                    possible = false;
                }
            }
        }

        return possible;
    }

    /// <summary>
    /// A filled slot counts only if the manager still holds at least one of that hon and its sword
    /// has the selected sword's rank. Counted hons are consumed. Example: slots [own id, other id,
    /// none, none] give upgCount 3, applied in one Upgrade call. OnChangeView then resets the slots
    /// and collects the hons again.
    /// </summary>
    public void TryUprgade()
    {
        if(IsPossibleUpgrade())
        {
            int upgCount = 0;
            foreach(string honID in Hon_Slot)
            {
                if(epicSwordManager. IsHaveOrMoreHon(honID, 1) && epicSwordManager. GetSwordOnInven(honID). RankType == GetCurSelectedEpicSword(). RankType && honID != "none")
                {
                    upgCount += GetUpgCount(honID);
                    epicSwordManager. RemoveHon(honID);
                }
            }
            epicSwordManager. Upgrade(epicSwordManager. CurSelectingSwordId, upgCount);
            DisplayInfo_Mastery();
            DisplayInfo_Main(GetCurSelectedEpicSword());
            OnChangeView(EpicSwordWindowStateType. Upgarde);
        }
        else
        {
            Manager. Messaging(GameManager. instance. lm.not_enough_metarial);
        }
    }

    /// <summary>
    /// Returns a slotted hon to the end of Hon_Inventory. An empty slot is ignored. The slot and
    /// list redraw happens before the state-specific button refresh.
    /// </summary>
    public void TryMoveSlotToHon(int index)
    {
        if(Hon_Slot[index] == "none")
        {
            return;
        }

        string id = Hon_Slot[index];
        Hon_Slot[index] = "none";
        Hon_Inventory. Add(id);

        DisplayHonListPanel();
        DisplayHonSlot();


        if(windowState == EpicSwordWindowStateType. Upgarde)
        {
            Debug. Log("UPGGGGG");
            DisplayInfo_Upgrade();
            UpgradeButtonSetting();
        }
        else if(windowState == EpicSwordWindowStateType. LevelUp)
        {
            Debug. Log("LevelUpppp");
            LvUpButtonSetting_JustForEvolution();
        }
    }

    /// <summary>
    /// A normal level-up deducts the exp requirement for Level + 1 and calls LevelUp. An evolution
    /// consumes the hon in every slot, which IsPossibleLvUp(false) has confirmed are all filled,
    /// and empties each slot before LevelUp. On failure, only the not-enough-material message is
    /// shown.
    /// </summary>
    public void TryLvUp(bool isNormal)
    {

        EpicSword Target = GetCurSelectedEpicSword();
        // isNomarlLvUp이면 
        if(IsPossibleLvUp(isNormal))
        {

            // 노말 레벨업이면
            if(isNormal)
            {
                int lvUpReqCost = epicSwordManager. DataHolder. GetExpReqForLvUp(Target.Level + 1);
                GameManager. instance. exp -= lvUpReqCost;
                epicSwordManager. LevelUp(Target.Id);


                DisplaySwordListPanel();
                DisplayInfo_LvUp();
                DisplayInfo_Main(GetCurSelectedEpicSword());
            }
            // 진화 레벨업이면
            else
            {
                for(int i = 0; i < Hon_Slot. Count; i++)
                {
                    epicSwordManager. RemoveHon(Hon_Slot[i]);
                    Hon_Slot[i] = "none";
                }
                epicSwordManager. LevelUp(Target.Id);

                DisplayInfo_Mastery();
                DisplayInfo_LvUp();

                DisplaySwordListPanel();
                DisplayInfo_Main(GetCurSelectedEpicSword());
                // The evolution was shown on the upgrade tab, so the level-up tab is reopened
                // afterwards.
                Sword_Win_MenuBehaviour. Open_Menu(EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_LvUp"). gameObject);

            }
        }
        else
        {
            Manager. Messaging(GameManager. instance. lm.not_enough_metarial);
            return;
        }

    }


    /// <summary>
    /// Adds the current UpgradeCount, each filled slot's value and the candidate's value. It
    /// returns true only when the sum is strictly over the maximum, so reaching the maximum exactly
    /// is allowed. Example: maximum 10, count 7, slots +2, candidate +1 gives 10, which is
    /// accepted.
    /// </summary>
    bool IsUpgCountMaxIfAdd(int upgCount)
    {
        int CurSwordLevel = GetCurSelectedEpicSword(). UpgradeCount;
        foreach(string honID in Hon_Slot)
        {
            if(honID != "none")
            {
                CurSwordLevel += GetUpgCount(honID);
            }
        }

        CurSwordLevel += upgCount;


        if(CurSwordLevel > epicSwordManager. DataHolder. GetMaxUpgrade())
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Fills the first empty slot. Returns false when there is none, which includes the case of
    /// zero slots.
    /// </summary>
    bool TryAddHonToSlot(string id)
    {
        for(int i = 0; i < Hon_Slot. Count; i++)
        {
            if(Hon_Slot[i] == "none")
            {
                Hon_Slot[i] = id;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Replaces rather than adds listeners, so buttons that are reused across redraws do not pile
    /// up handlers.
    /// </summary>
    void SetButtonAction(Button slotButton, UnityAction onClickAction)
    {
        slotButton. onClick. RemoveAllListeners();
        slotButton. onClick. AddListener(onClickAction);
    }

    /// <summary>
    /// Draws the header (name, hon count, images) for any sword. For owned swords it also fills two
    /// stat rows and the equip button. For unowned swords it fills the craft cost and hides the
    /// upgrade and level-up buttons.
    /// </summary>
    void DisplayInfo_Main(EpicSword targetSword)
    {

        if(targetSword.UpgradeCount == 0)
        {
            Info_Sword_Txt. text = epicSwordManager. GetEpicSwordInfo(targetSword.Id). sword_name + "(Lv." + targetSword.Level + ")";
        }
        else
        {
            Info_Sword_Txt. text = "+" + targetSword.UpgradeCount + " " + epicSwordManager.GetEpicSwordInfo(targetSword.Id).sword_name + "(Lv." + targetSword.Level + ")";
        }
        Info_Hon_Txt. text = targetSword.Hon.ToString();
        Info_Sword_Img. sprite = epicSwordManager. resourceHolder. GetSwrodSprite(targetSword.Id);
        Info_Sword_Img. rectTransform. anchoredPosition3D = anchorPosForSwordImg;
        Info_Hon_Icon. sprite = epicSwordManager. resourceHolder. GetHonIconSprite(targetSword.Id);


        if(targetSword.IsHave)
        {
            Transform SubTab_Info = Main_SubTab_Info. transform. Find("Mask_Change_Stat"). Find("Base");

            string statAtkFieldTarget = epicSwordManager. GetAtkString(targetSword, AtkStatType. Field);
            string statAtkPassiveTarget = epicSwordManager. GetAtkString(targetSword, AtkStatType. Passive);

            // Makes sure at least two stat rows exist by cloning row 0. Rows beyond two are left
            // as they are.
            GameObject obj = SubTab_Info. GetChild(0). gameObject;
            int defaultCount = 2;
            int curCount = SubTab_Info. childCount;
            int makeCount = defaultCount - curCount;
            for(int i = 0; i < makeCount; i++)
            {
                Instantiate(obj, SubTab_Info);
            }

            DisplayShortenedStat(SubTab_Info. GetChild(0). gameObject. transform, gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 공격력), statAtkFieldTarget, string. Empty);
            DisplayShortenedStat(SubTab_Info. GetChild(1). gameObject. transform, gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 패시브), statAtkPassiveTarget, string. Empty);

            GameObject equipButton = Main_SubTab_Info.transform.Find("Button_Equip").gameObject;
            // Three equip states: nothing equipped gives Equip, another sword equipped gives
            // unequip then equip, and this sword equipped gives Unequip.
            if(epicSwordManager. GetEquippedSword() == null)
            {
                equipButton. transform. Find("Text"). GetComponent<Text>(). text = GameManager. instance.lm. equip;
                equipButton. GetComponent<Button>(). onClick. RemoveAllListeners();
                equipButton. GetComponent<Button>(). onClick. AddListener(() => { EquipSelectedSword(); });
            }
            else if(epicSwordManager. GetEquippedSword(). Id != targetSword.Id)
            {
                equipButton. transform. Find("Text"). GetComponent<Text>(). text = GameManager. instance.lm. equip;
                equipButton. GetComponent<Button>(). onClick. RemoveAllListeners();
                equipButton. GetComponent<Button>(). onClick. AddListener(() => { UnEquip(); EquipSelectedSword(); });

            }
            else
            {
                equipButton. transform. Find("Text"). GetComponent<Text>(). text = GameManager. instance. LanguageChanger_v2(GameManager. instance. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 장착해제);
                equipButton. GetComponent<Button>(). onClick. RemoveAllListeners();
                equipButton. GetComponent<Button>(). onClick. AddListener(() => { UnEquip(); });
            }
            Button_GoUpgrad. gameObject. SetActive(true);
            Button_GoLvUp. gameObject. SetActive(true);
        }
        else
        {
            Transform maskCraft = Main_SubTab_Craft.transform. Find("Required_Material");
            Image metarial = maskCraft. GetChild(0). gameObject. GetComponent<Image>();
            Text metarialCountText = metarial. transform. GetChild(0). gameObject. GetComponent<Text>();
            string color = "white";
            // Crafting costs one hon of the sword itself. Example: Hon 0 gives "<Color=red>
            // 0</Color> / 1".
            if(targetSword.Hon >= 1)
            {
                color = "white";
            }
            else
            {
                color = "red";
            }
            metarialCountText. text = "<Color=" + color + "> " + targetSword.Hon.ToString() + "</Color>" + " / " + 1;
            metarialCountText. supportRichText = true;
            metarial. sprite = epicSwordManager. resourceHolder. GetHonIconSprite(targetSword.Id);
            Button_Craft. onClick. RemoveAllListeners();
            Button_Craft. onClick. AddListener(() => { CraftSelectEpicSword(); });
            Button_GoUpgrad. gameObject. SetActive(false);
            Button_GoLvUp. gameObject. SetActive(false);
        }

        // Ownership is checked through the manager. An unowned sword is drawn as a black
        // silhouette without its shadow.
        if(epicSwordManager. IsHave(targetSword.Id))
        {
            Info_Sword_Img. color = Color. white;
            Info_Sword_Img. GetComponent<Shadow>(). enabled = true;
        }
        else
        {
            Info_Sword_Img. color = Color. black;
            Info_Sword_Img. GetComponent<Shadow>(). enabled = false;
        }

    }

    /// <summary>
    /// Crafts the selected sword only when at least one of its own hon is held. Otherwise the click
    /// does nothing and no message is shown.
    /// </summary>
    public void CraftSelectEpicSword()
    {
        string swordId = epicSwordManager. CurSelectingSwordId;



        if(epicSwordManager. IsHaveOrMoreHon(swordId, 1))
        {
            // The shard is removed before the sword is crafted, so the craft's save keeps both.
            // The window is then redrawn and reselected so the new sword shows the info tab.
            epicSwordManager. RemoveHon(swordId);
            epicSwordManager. CraftSword(swordId);
            DisplaySwordListPanel();

            OnChangeView(windowState);
            OnClickSelectSword(swordId);
        }
    }

    /// <summary>
    /// After unequipping, the info panel and the list are redrawn so the equip button label and the
    /// equip mark update.
    /// </summary>
    public void UnEquip()
    {
        epicSwordManager. UnEquip();
        DisplayInfo_Main(GetCurSelectedEpicSword());
        DisplaySwordListPanel();

    }
    /// <summary>
    /// Equips the selected id, then redraws the info panel and the list for the same reason as
    /// UnEquip.
    /// </summary>
    public void EquipSelectedSword()
    {
        epicSwordManager. Equip(epicSwordManager. CurSelectingSwordId);
        DisplayInfo_Main(GetCurSelectedEpicSword());
        DisplaySwordListPanel();
    }



    /// <summary>
    /// Draws the upgrade tab: current and preview upgrade count, attack and passive, followed by
    /// the slots and the hon list.
    /// </summary>
    void DisplayInfo_Upgrade()
    {
        EpicSword curSword = GetCurSelectedEpicSword();
        Upg_Stat_Base = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Upgrade"). Find("Mask_Change_Stat"). Find("Base");

        GameObject obj = Upg_Stat_Base.GetChild(0).gameObject;
        // Makes sure at least three rows exist by cloning row 0. The rows hold the upgrade count,
        // attack and passive, in that order.
        int defaultCount = 3;
        int curCount = Upg_Stat_Base. childCount;
        int makeCount = defaultCount - curCount;
        for(int i = 0; i < makeCount; i++)
        {
            Instantiate(obj, Upg_Stat_Base);
        }
        Debug. Log(makeCount);

        if(makeCount < 0)
        {
            for(int j = -makeCount, m = 0; m < j; m++)
            {
                Debug. Log("삭제");
                Destroy(Upg_Stat_Base. transform. GetChild(Upg_Stat_Base.transform.childCount - 1). gameObject);
            }
        }

        string nextUpgCount = curSword.UpgradeCount.ToString();
        string statAtkField = epicSwordManager. GetAtkString(curSword, AtkStatType. Field);
        string statAtkPassive = epicSwordManager. GetAtkString(curSword, AtkStatType. Passive);

        // The preview is a copy with each filled slot's value added. Example: UpgradeCount 3 with
        // slots [own id, other id] previews +6.
        EpicSword upg_SwordPreview = curSword.Copy();
        foreach(string id in Hon_Slot)
        {
            if(id != "none")
            {
                upg_SwordPreview.UpgradeCount += GetUpgCount(id);
            }
        }

        if(IsPossibleUpgrade())
        {
            UpgradeButton. GetComponentInChildren<Text>(). text = gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 강화);
        }

        string upgDescription = "+ " + upg_SwordPreview.UpgradeCount.ToString();
        string statAtkFieldTarget = epicSwordManager. GetAtkString(upg_SwordPreview, AtkStatType. Field);
        string statAtkPassiveTarget = epicSwordManager. GetAtkString(upg_SwordPreview, AtkStatType. Passive);

        // At the maximum, the label is "MAX", the slots are reduced to none, and every next-value
        // column is blanked.
        if(IsMaxUpgrade(curSword.UpgradeCount))
        {
            UpgradeButton. GetComponentInChildren<Text>(). text = "MAX";
            SetHonSlotMaxCount(0);
            upgDescription = string. Empty;
            statAtkFieldTarget = string. Empty;
            statAtkPassiveTarget = string. Empty;
        }


        // Row 0 shows "+ current count" and the preview's "+ count".
        DisplayStat(Upg_Stat_Base. GetChild(0), gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 강화단계), "+ " + nextUpgCount, upgDescription);
        DisplayShortenedStat(Upg_Stat_Base. GetChild(1), gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 공격력), statAtkField, statAtkFieldTarget);
        DisplayShortenedStat(Upg_Stat_Base. GetChild(2), gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 패시브), statAtkPassive, statAtkPassiveTarget);
        DisplayHonSlot();
        DisplayHonListPanel();
    }


    /// <summary>
    /// Works out the next level and chooses between a normal level-up (exp cost, level-up tab) and
    /// an evolution (hon cost, upgrade tab with slots). It then sets the button, the material
    /// display and four stat rows.
    /// </summary>
    void DisplayInfo_LvUp()
    {
        EpicSword prevSword = GetCurSelectedEpicSword();

        EpicSword curSword = prevSword.Copy();
        // curSword is a preview copy one level above the real sword.
        curSword.Level++;

        // A next level that is a multiple of 10 is an evolution. For example, 19 to 20 is an
        // evolution, and 15 to 16 is a normal level-up.
        bool isNormal = (curSword.Level % 10 != 0);

        // 만렙 인지 체크 후
        if(epicSwordManager. DataHolder. GetMaxTargetLevel(curSword.RankType) < curSword.Level)
        {
            curSword.Level--;
            isNormal = true;
        }

        // Cleared and then assigned in both branches. An evolution uses the upgrade tab's button
        // and stat area instead of the level-up tab's.
        LvUpButton = null;
        // 노말 레벨업 인지 체크.
        if(isNormal)
        {
            LvUp_Stat_Base = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_LvUp"). Find("Mask_Change_Stat"). Find("Base");
            LvUpButton = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_LvUp"). Find("Button_LvUp"). gameObject;
            Text requireCoin_Text = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_LvUp"). Find("Required_Material"). GetChild(0). Find("Text_material_require_count"). GetComponent<Text>();
            requireCoin_Text. supportRichText = true;
            int curCoin = GameManager. instance.exp;
            Sword_Win_MenuBehaviour. Open_Menu(EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_LvUp"). gameObject);

            string color = "white";
            // The requirement is for curSword.Level, which is the real level + 1, the same level
            // that IsPossibleLvUp and TryLvUp charge for.
            int reqCoin = epicSwordManager. DataHolder. GetExpReqForLvUp(curSword.Level);
            if(curCoin >= reqCoin)
            {
                color = "white";
            }
            else
            {
                color = "red";
            }

            // The N0 format adds group separators, so 12345 is shown as "12,345" under cultures
            // that use commas.
            requireCoin_Text. text = "<Color=" + color + "> " + string. Format("{0:N0}", curCoin) + "</Color>" + " / " + string. Format("{0:N0}", reqCoin);
            OpenSowrdListWindow();

        }
        // 진화 레벨업
        else
        {
            RefreshDisplaySwordForHon();
            LvUpButton = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Upgrade"). Find("Button_Upgrade"). gameObject;
            LvUp_Stat_Base = EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Upgrade"). Find("Mask_Change_Stat"). Find("Base");

            // The required hon count sets the number of slots, and the required rank limits which
            // hons are listed.
            int needHonCount = epicSwordManager. DataHolder. GetHonReqCountForLvUp(curSword.RankType, curSword.Level);
            Sword_Win_MenuBehaviour. Open_Menu(EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_Upgrade"). gameObject);
            EpicSwordRankType requireRank = epicSwordManager. DataHolder. GetHonReqTypeForLvUp(curSword.Level);
            CollectHonInventory(requireRank);
            SetHonSlotMaxCount(needHonCount);
            DisplayHonListPanel();
            DisplayHonSlot();
            OpenHonListWindow();

            // Forced to LevelUp so that hon clicks refresh the evolution button rather than the
            // upgrade preview, even though the upgrade tab's widgets are on screen.
            windowState = EpicSwordWindowStateType. LevelUp;

        }


        LvUpButton. GetComponent<Button>(). onClick. RemoveAllListeners();
        LvUpButton. GetComponentInChildren<Text>(). text = gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 레벨업);

        EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_LvUp"). Find("Required_Material"). GetChild(0). gameObject. SetActive(true);

        string lv = curSword.Level.ToString();
        string statAtkField = epicSwordManager. GetAtkString(curSword, AtkStatType. Field);
        string statAtkPassive = epicSwordManager. GetAtkString(curSword, AtkStatType. Passive);
        string statPvp = epicSwordManager. GetAtkString(curSword, AtkStatType. Pvp);

        // Level cap shown in row 3, at 5 per full ten levels. Example: going from level 19 to 20
        // shows 5 as current and 10 as next.
        string curMaxLv = (5 * (curSword.Level / 10)). ToString();
        string prevMaxLv = (5 * (prevSword.Level / 10)). ToString();

        // Uses prevSword.Level + 1, the real next level, because curSword may already have been
        // pulled back to the cap.
        if(epicSwordManager. DataHolder. GetMaxTargetLevel(curSword.RankType) < (prevSword.Level + 1))
        {
            LvUpButton. GetComponentInChildren<Text>(). text = "MAX";

            EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_LvUp"). Find("Required_Material"). GetChild(0). gameObject. SetActive(false);

            lv = string. Empty;
            statAtkField = string. Empty;
            statAtkPassive = string. Empty;
            statPvp = string. Empty;
            curMaxLv = string. Empty;
            EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_LvUp"). Find("Required_Material"). gameObject. SetActive(false);




        }
        else
        {
            EpicSwordWindowObject.transform. Find("Win_Sword"). Find("Tab_LvUp"). Find("Required_Material"). gameObject. SetActive(true);

            // The action is attached only when the cost can be paid now. For an evolution with
            // empty slots, LvUpButtonSetting_JustForEvolution adds it later as the slots fill.
            if(IsPossibleLvUp(isNormal))
            {
                LvUpButton. GetComponent<Button>(). onClick. AddListener(() => { TryLvUp(isNormal); });
            }
        }



        // Makes sure four rows exist by cloning row 0. Rows 0 to 2 show level, attack and passive,
        // and row 3 shows the level cap.
        GameObject obj = LvUp_Stat_Base.GetChild(0).gameObject;
        int defaultCount = 4;
        int curCount = LvUp_Stat_Base.childCount;
        int makeCount = defaultCount - curCount;
        for(int i = 0; i < makeCount; i++)
        {
            Instantiate(obj, LvUp_Stat_Base);
        }

        string textprevMaxLv = prevSword.Level.ToString();
        string prevStatAtkField = epicSwordManager. GetAtkString(prevSword, AtkStatType. Field);
        string prevStatAtkPassive = epicSwordManager. GetAtkString(prevSword, AtkStatType. Passive);

        DisplayStat(LvUp_Stat_Base. GetChild(3), gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 제한레벨), prevMaxLv, curMaxLv);
        DisplayStat(LvUp_Stat_Base. GetChild(0), gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 레벨), textprevMaxLv, lv);
        DisplayShortenedStat(LvUp_Stat_Base. GetChild(1), gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 공격력), prevStatAtkField, statAtkField);
        DisplayShortenedStat(LvUp_Stat_Base. GetChild(2), gm. LanguageChanger_v2(gm. ep.ld_epicSword, (int)epicSwordDictionaryEnum. 패시브), prevStatAtkPassive, statAtkPassive);

    }

    /// <summary>
    /// Writes three strings verbatim into the stat row's name, current and next text children.
    /// </summary>
    void DisplayStat(Transform statObj, string statName, string curStat, string nextStat)
    {
        Text statNameText = statObj.Find("Text_stat_name"). GetComponent<Text>();
        Text curStatText = statObj.Find("Text_cur_stat"). GetComponent<Text>();
        Text nextStatText = statObj.Find("Text_next_stat"). GetComponent<Text>();

        statNameText. text = statName;
        curStatText. text = curStat;
        nextStatText. text = nextStat;
    }

    /// <summary>
    /// Passes both values through BigIntStringfier.ConverToAbridgedStr and appends " %" only to a
    /// non-empty result, so blanked next values stay blank.
    /// </summary>
    void DisplayShortenedStat(Transform statObj, string statName, string curStat, string nextStat)
    {
        Text statNameText = statObj.Find("Text_stat_name"). GetComponent<Text>();
        Text curStatText = statObj.Find("Text_cur_stat"). GetComponent<Text>();
        Text nextStatText = statObj.Find("Text_next_stat"). GetComponent<Text>();

        statNameText. text = statName;
        curStatText. text = bigIntStringfier. ConverToAbridgedStr(curStat);
        nextStatText. text = bigIntStringfier. ConverToAbridgedStr(nextStat);

        if(!string. IsNullOrEmpty(curStatText. text))
            curStatText. text += " %";

        if(!string. IsNullOrEmpty(nextStatText. text))
            nextStatText. text += " %";
    }






    /// <summary>
    /// A sword is kept unless a filter that is turned off matches it. The ownership and rank checks
    /// are independent. Example: with Rank_B off and NotHave on, every B sword is hidden, owned or
    /// not.
    /// </summary>
    List<EpicSword> FilterSwordInventory(List<EpicSword> originInventory)
    {
        List<EpicSword> sword_Inventory = originInventory;
        List<EpicSword> result = new List<EpicSword>();

        // inventoryFilter

        foreach(EpicSword sword in sword_Inventory)
        {
            bool IsPassed = true;
            if(!IsFilter_Have && sword.IsHave == true)
            {
                IsPassed = false;
            }


            if(!IsFilter_NotHave && sword.IsHave == false)
            {
                IsPassed = false;
            }


            if(!IsFilter_Rank_S && sword.RankType == EpicSwordRankType. S)
            {
                IsPassed = false;
            }


            if(!IsFilter_Rank_A && sword.RankType == EpicSwordRankType. A)
            {
                IsPassed = false;
            }


            if(!IsFilter_Rank_B && sword.RankType == EpicSwordRankType. B)
            {
                IsPassed = false;
            }


            if(!IsFilter_Rank_C && sword.RankType == EpicSwordRankType. C)
            {
                IsPassed = false;
            }


            if(IsPassed == true)
            {
                result.Add(sword);
            }
        }
        return result;
    }
    /// <summary>
    /// Sorts the given list in place and returns the same list. A comparator return of -1
    /// (x_wins_y) puts x first. List.Sort is not stable, so each mode breaks ties by GetSwordIndex
    /// to keep the order fixed.
    /// </summary>
    List<EpicSword> SortDisplaySwordList(List<EpicSword> originInventory, bool IsJustDefaultSort = false)
    {
        int x_wins_y = -1;
        int y_wins_x = 1;
        int x_draw_y = 0;

        List<EpicSword> sword_Inventory = originInventory;

        if(!IsJustDefaultSort)
        {

            switch(curSortingType)
            {
                // Lower rank enum value first. Ties go to the lower sword index first.
                case SwordInventorySortingType. RankAscending:
                    sword_Inventory. Sort(delegate (EpicSword x, EpicSword y)
                    {


                        // 랭크가 더 좋은 것이 앞으로
                        if(x.RankType < y.RankType)
                        {
                            return x_wins_y;
                        }
                        else if(x.RankType > y.RankType)
                        {
                            return y_wins_x;
                        }
                        else
                        {
                            if(x.RankType == y.RankType)
                            {
                                if(epicSwordManager. GetSwordIndex(x.Id) > epicSwordManager. GetSwordIndex(y.Id))
                                    return y_wins_x;
                                else if(epicSwordManager. GetSwordIndex(x.Id) < epicSwordManager. GetSwordIndex(y.Id))
                                    return x_wins_y;
                                else
                                    return x_draw_y;
                            }
                            else return y_wins_x;
                        }
                    });
                    break;
                // Higher Level first. Ties go to the lower sword index first.
                case SwordInventorySortingType. LevelAscending:
                    sword_Inventory. Sort(delegate (EpicSword x, EpicSword y)
                    {


                        // 레벨들로 비교
                        if(x.Level > y.Level)
                        {
                            return x_wins_y;
                        }
                        else
                        {
                            if(x.Level == y.Level)
                            {
                                if(epicSwordManager. GetSwordIndex(x.Id) > epicSwordManager. GetSwordIndex(y.Id))
                                    return y_wins_x;
                                else if(epicSwordManager. GetSwordIndex(x.Id) < epicSwordManager. GetSwordIndex(y.Id))
                                    return x_wins_y;
                                else
                                    return x_draw_y;
                            }
                            else
                                return y_wins_x;
                        }
                    });
                    break;
                // More Hon first. Ties go to the lower sword index first.
                case SwordInventorySortingType. HonCountAscending:
                    sword_Inventory. Sort(delegate (EpicSword x, EpicSword y)
                    {


                        if(x.Hon > y.Hon)
                        {
                            return x_wins_y;
                        }
                        else if(x.Hon < y.Hon)
                        {
                            return y_wins_x;
                        }
                        else
                        {
                            if(x.Hon == y.Hon)
                            {
                                if(epicSwordManager. GetSwordIndex(x.Id) > epicSwordManager. GetSwordIndex(y.Id))
                                    return y_wins_x;
                                else if(epicSwordManager. GetSwordIndex(x.Id) < epicSwordManager. GetSwordIndex(y.Id))
                                    return x_wins_y;
                                else
                                    return x_draw_y;
                            }
                            else return y_wins_x;
                        }
                    });
                    break;
                // Higher UpgradeCount first. Ties go to the lower sword index first.
                case SwordInventorySortingType. UpgradeAscending:
                    sword_Inventory. Sort(delegate (EpicSword x, EpicSword y)
                    {

                        if(x.UpgradeCount > y.UpgradeCount)
                        {
                            return x_wins_y;
                        }
                        else if(x.UpgradeCount < y.UpgradeCount)
                        {
                            return y_wins_x;
                        }
                        else
                        {
                            if(x.UpgradeCount == y.UpgradeCount)
                            {
                                if(epicSwordManager. GetSwordIndex(x.Id) > epicSwordManager. GetSwordIndex(y.Id))
                                    return y_wins_x;
                                else if(epicSwordManager. GetSwordIndex(x.Id) < epicSwordManager. GetSwordIndex(y.Id))
                                    return x_wins_y;
                                else
                                    return x_draw_y;
                            }
                            else return y_wins_x;
                        }
                    });
                    break;
            }

        }
        else
        {
            // Default order used for the hon-only and default blocks: lower rank enum value first.
            // Ties go to the higher sword index first, which is the reverse of the sort modes
            // above.
            sword_Inventory. Sort(delegate (EpicSword x, EpicSword y)
            {



                if(x.RankType < y.RankType)
                {
                    return x_wins_y;
                }
                else
                {
                    if(x.RankType == y.RankType)
                    {
                        if(epicSwordManager. GetSwordIndex(x.Id) > epicSwordManager. GetSwordIndex(y.Id))
                            return x_wins_y;
                        else if(epicSwordManager. GetSwordIndex(x.Id) < epicSwordManager. GetSwordIndex(y.Id))
                            return y_wins_x;
                        else
                            return x_draw_y;
                    }
                    else return y_wins_x;
                }
            });
        }



        return sword_Inventory;
    }

    /// <summary>
    /// Returns a new list of the manager's inventory entries whose IsHave is true, in the manager's
    /// order.
    /// </summary>
    List<EpicSword> CollectSwordListUserHave()
    {
        List<EpicSword> swordInventory = new List<EpicSword>();

        List<EpicSword> prevInventory = epicSwordManager. UserEpicSwordInventory;

        foreach(EpicSword sword in prevInventory)
        {
            if(sword.IsHave == true)
            {
                swordInventory.Add(sword);
            }
        }
        return swordInventory;
    }

    /// <summary>
    /// Makes the equipped sword the selection. OnClickSelectSword already rebuilds the main view,
    /// so the view is rebuilt twice. With nothing equipped, the previous selection is kept.
    /// </summary>
    public void OnClick_Button_Open_Main()
    {
        if(epicSwordManager. GetEquippedSword() != null)
        {
            string equippedID = epicSwordManager. GetEquippedSword(). Id;
            epicSwordManager. CurSelectingSwordId = equippedID;
            OnClickSelectSword(equippedID);
        }

        OnChangeView(EpicSwordWindowStateType. MainInfo);
    }
    public void OnClick_Button_Open_Upgrade_Window()
    {
        OnChangeView(EpicSwordWindowStateType. Upgarde);
    }
    public void OnClick_Button_Open_LvUp_Window()
    {
        OnChangeView(EpicSwordWindowStateType. LevelUp);
    }

    public void OnClick_Button_Open_Perk_Window()
    {
        OnChangeView(EpicSwordWindowStateType. Mastery);
    }

    /// <summary>
    /// Returns to the main view without changing the selection.
    /// </summary>
    public void OnClick_Button_Back_Main()
    {

        OnChangeView(EpicSwordWindowStateType. MainInfo);
    }


    /// <summary>
    /// Names of the child objects inside a slot prefab. They are turned into strings with ToString
    /// for Find, so each member must match its child's name exactly.
    /// </summary>
    public enum EpicSwordWindowMemberObjectType
    {
        Text_Info,
        Text_Hon_Count,
        Image_Hon_Icon,
        Image_Sword,
        Mask_Sword
    }
}
