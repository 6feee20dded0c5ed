/*
 * Runs the sealed-sword draw. It keeps the normal draw stock and the bonus points, each clamped to
 * 0–9999999 and written to PlayerPrefs on every change, and turns each draw into a grade roll
 * followed by a weighted sword roll inside that grade. OpenGachaX1, OpenGachaX5 and OpenGachaBonus
 * check the cost, reset the result slots, call ActiveGacha for slot 0 or, for x5, once per slot
 * with instanceOpenCount naming the slot, then play the entry animation and persist the use
 * counts. OpenAll, SkipAllOpenSeq and CloseGachaWindow drive the result window afterward, and the
 * shop and the odds sheet reach this class through the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EpicSwordGachaManager : MonoBehaviour
{
    public EGachaType curGachaType;
    /// <summary>
    /// Set in Awake; EpicSwordGachaShop and EpicSwordGachaPercentSheet read normalGacha and the
    /// chance tables through it.
    /// </summary>
    public static EpicSwordGachaManager instance;

    [SerializeField]
    [Header("봉인된마검 보유량")]
    public int _normalGacha;
    /// <summary>
    /// The setter clamps to 0–9999999, then RefreshNormalGacha writes the value to PlayerPrefs and
    /// both labels, so every spend or purchase is saved at once; for example, subtracting 1 from 0
    /// stores 0.
    /// </summary>
    public int normalGacha
    {
        get => _normalGacha;
        set
        {
            _normalGacha = Mathf.Clamp(value, 0, 9999999);

            RefreshNormalGacha();
        }
    }
    public int _bonusGachaPoint;
    /// <summary>
    /// Same clamp-and-save rule as normalGacha. A bonus draw costs 500 points and each normal draw
    /// adds 10, so 50 single draws fund one bonus draw.
    /// </summary>
    public int bonusGachaPoint
    {
        get => _bonusGachaPoint;
        set
        {
            _bonusGachaPoint = Mathf.Clamp(value, 0, 9999999);

            RefreshBonusPoint();
        }
    }

    [SerializeField]
    [Header("봉인된마검 사용 횟수")]
    public int gachaX1UseCount;
    public int gachaX5UseCount;
    public int bonusGachaUseCount;
    public int totalGachaUseCount;
    public int sGradeHonGetCount;
    public int aGradeHonGetCount;
    public int bGradeHonGetCount;
    public int cGradeHonGetCount;

    public Text txtNormalGacha;
    public Text txtNormalGacha_Reopen; 
    public Text txtBonusGachaPoint;
    public Text txtBonusPoint_Reopen;
    public GameObject winOpenGacha;
    public GameObject tabReOpen;
    public Button btnSkip;
    public GameObject tabOpenAll;
    public GameObject winGachaMenu;
    public EpicSwordGacha[] epicSwordGachas;
    public Sprite[] imgsStoneShine;
    public Sprite[] imgsStone;
    /// <summary>
    /// Index into epicSwordGachas that ActiveGacha writes its result to; ResetGachaIcon sets it to
    /// 0 and OpenGachaX5 steps it through each slot.
    /// </summary>
    private int instanceOpenCount;
    private EGachaType gachaType;

    /// <summary>
    /// PlayerPrefs keys. The two seed keys are also passed to RandomSeedManager.CurrentSeed to get
    /// the seed for normal or bonus draws.
    /// </summary>
    public readonly string NORMAL_GACHA_SEED_STATE_SAVENAME = "epic_sword_normal_gacha_seed";
    public readonly string BONUS_GACHA_SEED_STATE_SAVENAME = "epic_sword_bonus_gacha_seed";
    public readonly string NORMAL_GACHA_EA_SAVENAME = "epic_sword_normal_gacha_ea";
    public readonly string BONUS_GACHA_POINT_SAVENAME = "epic_sword_bonus_gacha_point";
    public readonly string GACHA_X1_USE_COUNT_SAVENAME = "epic_sword_gacha_x1_open_count";
    public readonly string GACHA_X5_USE_COUNT_SAVENAME = "epic_sword_gacha_x5_open_count";
    public readonly string GACHA_BONUS_USE_COUNT_SAVENAME = "epic_sword_gacha_bonus_open_count";
    public readonly string GACHA_TOTAL_USE_COUNT_SAVENAME = "epic_sword_gacha_total_open_count";
    public readonly string S_GRADE_HON_GET_COUNT_SAVENAME = "epic_sword_s_grade_hon_get_count";
    public readonly string A_GRADE_HON_GET_COUNT_SAVENAME = "epic_sword_a_grade_hon_get_count";
    public readonly string B_GRADE_HON_GET_COUNT_SAVENAME = "epic_sword_b_grade_hon_get_count";
    public readonly string C_GRADE_HON_GET_COUNT_SAVENAME = "epic_sword_c_grade_hon_get_count";
    /// <summary>
    /// Grade weights in percent, paired by index with the grade letters. Each table sums to 100,
    /// and the roll in ActiveGacha is at most 100, so it always lands on a grade.
    /// </summary>
    public float[] dataNormalGachaGradeChance = new float[] { 5f, 15f, 45f, 35f };
    public string[] dataNormalGachaGradeString = new string[] { "s", "a", "b", "c" };
    /// <summary>
    /// Bonus draws only yield S (20%) or A (80%).
    /// </summary>
    public float[] dataBonusGachaGradeChance = new float[] { 20f, 80f };
    public string[] dataBonusGachaGradeString = new string[] { "s", "a" };


    private readonly int GACHA_X1_REQUIREMENT = 1;
    private readonly int GACHA_X5_REQUIREMENT = 5;
    private readonly int BONUS_GACHA_REQUIREMENT = 500;
    private readonly int X1_GACHA_BONUS_POINT = 10;
    private GameManager gm => GameManager.instance;
    /// <summary>
    /// Setting runs in Awake, so saved stock and counters are loaded before any Start method runs.
    /// </summary>
    private void Awake()
    {
        instance = this;
        Setting();
    }

    /// <summary>
    /// Calls CurrentSeed for each key that PlayerPrefs does not hold yet; ActiveGacha calls it
    /// again on every draw.
    /// </summary>
    private void Start()
    {
        if (!PlayerPrefs.HasKey(NORMAL_GACHA_SEED_STATE_SAVENAME))
        {
            RandomSeedManager.instance.CurrentSeed(NORMAL_GACHA_SEED_STATE_SAVENAME);
        }

        if (!PlayerPrefs.HasKey(BONUS_GACHA_SEED_STATE_SAVENAME))
        {
            RandomSeedManager.instance.CurrentSeed(BONUS_GACHA_SEED_STATE_SAVENAME);
        }
    }

    void Setting()
    {
        // Fills the three menu descriptions; the x5 line hardcodes 50, which equals five draws of
        // X1_GACHA_BONUS_POINT.
        winGachaMenu.transform.Find("Item_Openx1").Find("Text_Info").GetComponent<Text>().text = string.Format("C~S {0} +1\n{1} +{2}", gm.LanguageChanger_v2(gm.ep.ld_epicSword, 41), gm.LanguageChanger_v2(gm.ep.ld_epicSword, 42), X1_GACHA_BONUS_POINT);
        winGachaMenu.transform.Find("Item_Openx5").Find("Text_Info").GetComponent<Text>().text = string.Format("C~S {0} +5\n{1} +{2}", gm.LanguageChanger_v2(gm.ep.ld_epicSword, 41), gm.LanguageChanger_v2(gm.ep.ld_epicSword, 42), 50);
        winGachaMenu.transform.Find("Item_Bonus").Find("Text_Info").GetComponent<Text>().text = string.Format("A~S {0} +1", gm.LanguageChanger_v2(gm.ep.ld_epicSword, 41));

        // Loading through the setters clamps the saved values and writes them straight back to
        // PlayerPrefs.
        normalGacha = gm.Load_Int_v3(NORMAL_GACHA_EA_SAVENAME, 0);
        RefreshNormalGacha();

        bonusGachaPoint = gm.Load_Int_v3(BONUS_GACHA_POINT_SAVENAME, 0);
        RefreshBonusPoint();

        gachaX1UseCount = gm.Load_Int_v3(GACHA_X1_USE_COUNT_SAVENAME, 0);
        gachaX5UseCount = gm.Load_Int_v3(GACHA_X5_USE_COUNT_SAVENAME, 0);
        bonusGachaUseCount = gm.Load_Int_v3(GACHA_BONUS_USE_COUNT_SAVENAME, 0);
        totalGachaUseCount = gm.Load_Int_v3(GACHA_TOTAL_USE_COUNT_SAVENAME, 0);
        sGradeHonGetCount = gm.Load_Int_v3(S_GRADE_HON_GET_COUNT_SAVENAME, 0);
        aGradeHonGetCount = gm.Load_Int_v3(A_GRADE_HON_GET_COUNT_SAVENAME, 0);
        bGradeHonGetCount = gm.Load_Int_v3(B_GRADE_HON_GET_COUNT_SAVENAME, 0);
        cGradeHonGetCount = gm.Load_Int_v3(C_GRADE_HON_GET_COUNT_SAVENAME, 0);
    }
    /// <summary>
    /// Performs one draw into slot instanceOpenCount. It checks and takes the cost for gachaType,
    /// seeds Random, rolls a grade, rolls a sword within that grade by its sheet weights, registers
    /// the result with EpicSwordManager and counts the grade. If the cost is not met, or the type
    /// is neither normal nor bonus (normalx5 included), nothing changes.
    /// </summary>
    public void ActiveGacha(EGachaType gachaType)
    {
        var isAcitveGecha = false;
        float[] gradeChances = null;
        string[] gradeStrings = null;
        string randomSeed = null;
        switch (gachaType)
        {
            default:
                isAcitveGecha = false;
                break;

            case EGachaType.normal:
                if (normalGacha >= GACHA_X1_REQUIREMENT)
                {
                    randomSeed = NORMAL_GACHA_SEED_STATE_SAVENAME;
                    gradeChances = dataNormalGachaGradeChance;
                    gradeStrings = dataNormalGachaGradeString;
                    // The cost is taken through the setter, so the lowered stock is saved before
                    // the roll happens.
                    normalGacha -= GACHA_X1_REQUIREMENT;

                    isAcitveGecha = true;
                }
                break;

            case EGachaType.bonus:
                if (bonusGachaPoint >= BONUS_GACHA_REQUIREMENT)
                {
                    randomSeed = BONUS_GACHA_SEED_STATE_SAVENAME;
                    gradeChances = dataBonusGachaGradeChance;
                    gradeStrings = dataBonusGachaGradeString;
                    bonusGachaPoint -= BONUS_GACHA_REQUIREMENT;

                    isAcitveGecha = true;
                }
                break;
        }
        if (isAcitveGecha)
        {
            // Each draw reseeds UnityEngine.Random with what CurrentSeed returns for this type's
            // key, so both the grade roll and the sword roll below come from that seed.
            UnityEngine.Random.seed = RandomSeedManager.instance.CurrentSeed(randomSeed);

            string result = "none";
            // percent lies in 0 to 100 and is compared against running sums. For the normal
            // table the bounds are 5, 20, 65 and 100.
            float percent = UnityEngine.Random.Range(0f, 100f);
            float acc = 0f;
            // The first running sum that reaches percent picks the grade: percent 50 passes 5 and
            // 20, stops at 65 and gives "b". The letter is then mapped to the slot's rank, and
            // that rank drives the sword lookup and the grade counters.
            for (int i = 0; i < gradeChances.Length; i++)
            {
                acc += gradeChances[i];
                if (percent <= acc)
                {
                    result = gradeStrings[i];
                    switch (result)
                    {
                        case "s":
                            epicSwordGachas[instanceOpenCount].rank = EpicSwordRankType.S;
                            break;

                        case "a":
                            epicSwordGachas[instanceOpenCount].rank = EpicSwordRankType.A;
                            break;

                        case "b":
                            epicSwordGachas[instanceOpenCount].rank = EpicSwordRankType.B;
                            break;

                        case "c":
                            epicSwordGachas[instanceOpenCount].rank = EpicSwordRankType.C;
                            break;
                    }

                    break;
                }
            }

            // Sword rows of the drawn grade. Each row's sword_chance is parsed as an integer
            // weight, so a non-numeric value makes int.Parse throw.
            List<EpicSwordInfo> info = EpicSwordManager.instance.GetSwordInfoFromSheetData(epicSwordGachas[instanceOpenCount].rank);

            int totalChance = 0;
            for (int i = 0; i < info.Count; i++)
            {
                totalChance += int.Parse(info[i].sword_chance);
            }

            int selectedSwordIndex = 0;
            // chance is an integer from 0 to totalChance minus 1, checked with < against a
            // running sum. For weights 3 and 5, chance 0 to 2 picks index 0 and 3 to 7 picks index
            // 1.
            int chance = UnityEngine.Random.Range(0, totalChance);

            int totalSwordCount = info.Count;
            int chanceAcc = 0;
            // If no running sum exceeds chance, selectedSwordIndex stays 0.
            for (int i = 0; i < totalSwordCount; i++)
            {
                chanceAcc += int.Parse(info[i].sword_chance);
                if (chance < chanceAcc)
                {
                    selectedSwordIndex = i;
                    break;
                }
            }

            // The result key is the sword's index within its grade, an underscore and the grade
            // letter, for example "2_b". The same key goes to AddHon and to the slot's image.
            var gachaResultHon = string.Format("{0}_{1}", selectedSwordIndex, result);

            EpicSwordManager.instance.AddHon(gachaResultHon);

            Debug.Log(gachaResultHon);

            // Bonus points depend on curGachaType, which the Open methods set before calling here.
            // A single draw adds 10, an x5 draw (normalx5) adds 10 per slot, and a bonus draw adds
            // nothing.
            if (curGachaType != EGachaType.bonus)
            {
                bonusGachaPoint += X1_GACHA_BONUS_POINT;
            }

            epicSwordGachas[instanceOpenCount].gachaType = gachaType;
            epicSwordGachas[instanceOpenCount].SetResultImage(gachaResultHon);

            // Each drawn grade bumps its own counter and saves it immediately, separately from
            // RecordGachaUseCount.
            switch (epicSwordGachas[instanceOpenCount].rank)
            {
                case EpicSwordRankType.C:
                    cGradeHonGetCount++;
                    PlayerPrefs.SetInt(C_GRADE_HON_GET_COUNT_SAVENAME, cGradeHonGetCount);
                    break;

                case EpicSwordRankType.B:
                    bGradeHonGetCount++;
                    PlayerPrefs.SetInt(B_GRADE_HON_GET_COUNT_SAVENAME, bGradeHonGetCount);
                    break;

                case EpicSwordRankType.A:
                    aGradeHonGetCount++;
                    PlayerPrefs.SetInt(A_GRADE_HON_GET_COUNT_SAVENAME, aGradeHonGetCount);
                    break;

                case EpicSwordRankType.S:
                    sGradeHonGetCount++;
                    PlayerPrefs.SetInt(S_GRADE_HON_GET_COUNT_SAVENAME, sGradeHonGetCount);
                    break;
            }
        }
    }

    /// <summary>
    /// Must run before ActiveGacha. It hides the open-all, reopen and skip controls, resets each
    /// slot and points instanceOpenCount back at slot 0, where single and bonus draws land.
    /// </summary>
    private void ResetGachaIcon()
    {
        tabOpenAll.SetActive(false);
        tabReOpen.SetActive(false);
        btnSkip.gameObject.SetActive(false);

        instanceOpenCount = 0;
        for (int i = 0; i < epicSwordGachas.Length; i++)
        {
            epicSwordGachas[i].Reset();
        }
    }

    /// <summary>
    /// Pauses the potion buff while the window is open, and CloseGachaWindow resumes it. Without
    /// enough stock it only shows a message.
    /// </summary>
    public void OpenGachaX1()
    {
        if (normalGacha >= GACHA_X1_REQUIREMENT)
        {
            gm.buff_tm100.PausePotion();

            curGachaType = EGachaType.normal;

            winOpenGacha.SetActive(true);

            ResetGachaIcon();

            // One draw into slot 0; the use counters and the EpicSwordManager save follow it.
            ActiveGacha(EGachaType.normal);
            epicSwordGachas[0].aniStone.SetTrigger("Enter");

            epicSwordGachas[0].audio.clip = Resources.Load<AudioClip>("Sounds/click 2");
            epicSwordGachas[0].audio.loop = false;
            epicSwordGachas[0].audio.Play(1);

            gachaX1UseCount++;
            totalGachaUseCount++;

            RecordGachaUseCount();
            EpicSwordManager.instance.Save(true);
        }
        else
        {
            Manager.Messaging(gm.lm.not_enough_metarial);
        }
    }

    public void OpenGachaX5()
    {
        // Checks for 5 up front; the loop then draws once per slot, and each ActiveGacha call
        // takes one from normalGacha.
        if (normalGacha >= GACHA_X5_REQUIREMENT)
        {
            gm.buff_tm100.PausePotion();

            curGachaType = EGachaType.normalx5;

            winOpenGacha.SetActive(true);

            ResetGachaIcon();

            for (int i = 0; i < epicSwordGachas.Length; i++)
            {
                instanceOpenCount = i;
                ActiveGacha(EGachaType.normal);
            }
            // Slot animations start 0.1 s apart in real time, and the open-all tab appears after
            // 1.3 s through Invoke.
            StartCoroutine(CorEnterGachas());

            Invoke(nameof(EnableOpenAllMenu), 1.3f);

            gachaX5UseCount++;
            // The total counts five draws while gachaX5UseCount counts one x5 use.
            totalGachaUseCount += 5;

            RecordGachaUseCount();
            EpicSwordManager.instance.Save(true);
        }
        else
        {
            Manager.Messaging(gm.lm.not_enough_metarial);
        }
    }

    /// <summary>
    /// WaitForSecondsRealtime keeps the stagger running even when timeScale is 0.
    /// </summary>
    private IEnumerator CorEnterGachas()
    {
        for (int i = 0; i < epicSwordGachas.Length; i++)
        {
            epicSwordGachas[i].aniStone.SetTrigger("Enter");
            epicSwordGachas[i].audio.clip = Resources.Load<AudioClip>("Sounds/click 2");
            epicSwordGachas[i].audio.loop = false;
            epicSwordGachas[i].audio.Play(1);

            yield return new WaitForSecondsRealtime(0.1f);
        }
    }

    /// <summary>
    /// Needs 500 bonus points. curGachaType is set to bonus first, so this draw adds no bonus
    /// points back.
    /// </summary>
    public void OpenGachaBonus()
    {
        if (bonusGachaPoint >= BONUS_GACHA_REQUIREMENT)
        {
            gm.buff_tm100.PausePotion();

            curGachaType = EGachaType.bonus;

            winOpenGacha.SetActive(true);

            ResetGachaIcon();

            ActiveGacha(EGachaType.bonus);
            epicSwordGachas[0].aniStone.SetTrigger("Enter");

            epicSwordGachas[0].audio.clip = Resources.Load<AudioClip>("Sounds/click 2");
            epicSwordGachas[0].audio.loop = false;
            epicSwordGachas[0].audio.Play(1);

            bonusGachaUseCount++;
            totalGachaUseCount++;

            RecordGachaUseCount();
            EpicSwordManager.instance.Save(true);
        }
        else
        {
            Manager.Messaging(gm.lm.not_enough_metarial);
        }
    }

    public void RefreshNormalGacha()
    {
        PlayerPrefs.SetInt(NORMAL_GACHA_EA_SAVENAME, normalGacha);
        // N0 adds group separators; for example, 12345 shows as x12,345 under a culture that uses
        // commas.
        txtNormalGacha.text = string.Format("x{0:N0}", normalGacha);
        txtNormalGacha_Reopen.text = string.Format("x{0:N0}", normalGacha);
    }

    public void RefreshBonusPoint()
    {
        PlayerPrefs.SetInt(BONUS_GACHA_POINT_SAVENAME, bonusGachaPoint);
        txtBonusGachaPoint.text = string.Format("x{0:N0}", bonusGachaPoint);
        txtBonusPoint_Reopen.text = string.Format("x{0:N0}", bonusGachaPoint);
    }

    public void EnableOpenAllMenu()
    {
        tabOpenAll.SetActive(true);
    }

    /// <summary>
    /// Opens the first five slots whether or not they are active, then decides whether the skip
    /// button shows.
    /// </summary>
    public void OpenAll()
    {
        tabOpenAll.SetActive(false);

        for (int i = 0; i < 5; i++)
        {
            epicSwordGachas[i].OpenGacha();
        }

        CheckSkipCondition();
    }

    /// <summary>
    /// Only active slots get SkipOpenSeq.
    /// </summary>
    public void SkipAllOpenSeq()
    {
        btnSkip.gameObject.SetActive(false);
        for (int i = 0; i < epicSwordGachas.Length; i++)
        {
            if (epicSwordGachas[i].gameObject.activeSelf)
            {
                epicSwordGachas[i].SkipOpenSeq();
            }
        }
    }

    /// <summary>
    /// Pairs with PausePotion in the Open methods.
    /// </summary>
    public void CloseGachaWindow()
    {
        gm.buff_tm100.ResumePotion();
        winOpenGacha.SetActive(false);
    }

    /// <summary>
    /// Writes all four use counters together after each draw method.
    /// </summary>
    private void RecordGachaUseCount()
    {
        PlayerPrefs.SetInt(GACHA_X1_USE_COUNT_SAVENAME, gachaX1UseCount);
        PlayerPrefs.SetInt(GACHA_X5_USE_COUNT_SAVENAME, gachaX5UseCount);
        PlayerPrefs.SetInt(GACHA_BONUS_USE_COUNT_SAVENAME, bonusGachaUseCount);
        PlayerPrefs.SetInt(GACHA_TOTAL_USE_COUNT_SAVENAME, totalGachaUseCount);
    }

    /// <summary>
    /// Shows the skip button unless an active slot holds an S rank; the first such slot hides the
    /// button and ends the scan.
    /// </summary>
    private void CheckSkipCondition()
    {
        btnSkip.gameObject.SetActive(true);
        for (int i = 0; i < epicSwordGachas.Length; i++)
        {
            if (epicSwordGachas[i].gameObject.activeSelf && epicSwordGachas[i].rank == EpicSwordRankType.S)
            {
                btnSkip.gameObject.SetActive(false);
                break;
            }
        }
    }
}
