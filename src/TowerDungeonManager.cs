/*
 * Runs the tower dungeon, a ticket-gated mode where a floor is cleared by five kills within 30
 * seconds. EnterDungeon spends a ticket, or offers a ruby refill when none are left, and switches
 * the game into this mode. DungeonSetting and ReadyAndStart then prepare the floor, keep the
 * player invincible during a ready sign and start a timer coroutine. A clear in CheckDungeonClear
 * or a timeout in the timer ends the run through DungeonOver, and grade, highest floor, tickets
 * and usage counters are kept in PlayerPrefs under the keys declared at the top.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TowerDungeonManager : MonoBehaviour
{
    public static TowerDungeonManager instance;

    public readonly int TICKET_MAX = 5;
    private GameManager gm
    {
        get { return GameManager.instance; }
    }
    /// <summary>
    /// Seconds per run; the timer gauge shows timeCur as a fraction of this.
    /// </summary>
    private readonly float TIME_ORIGIN = 30f;
    private readonly int STAGE_PER_FLOOR = 20;
    private readonly int REPEAT_REWARD = 50000;
    private readonly int MAX_FLOOR = 100;
    private readonly int CLEAR_KILL_STANDARD = 5;
    private readonly int MULT_AMOUNT_PER_GRADE = 3;
    /// <summary>
    /// Stage offset added for each grade above 1 when CurMonsterHp picks a stage.
    /// </summary>
    private readonly int TARGET_STAGE_INCREASE_AMOUNT = 1600;
    /// <summary>
    /// Game-type number saved under gm.gt_savename on entry; TownManager uses 9 for the town.
    /// </summary>
    private readonly int DUNGEON_NUMBER = 10;
    /// <summary>
    /// Limits refills stored in ticketRefillCount, and is also the starting ticket count when
    /// nothing is saved.
    /// </summary>
    private readonly int MAX_REFILL_COUNT = 5;
    private readonly int REFILL_COST = 200;
    public readonly string TOWER_DUNGEON_TICKET_COUNT_SAVENAME = "tower_dungeon_ticket_count";
    public readonly string CURRENT_GRADE_SAVENAME = "tower_dungeon_current_grade";
    public readonly string HIGHEST_FLOOR_SAVENAME = "tower_dungeon_highest_floor";
    public readonly string CURRENT_FLOOR_SAVENAME = "tower_dungeon_current_floor";
    public readonly string TOWER_DUNGEON_TICKET_REFILL_COUNT_SAVENAME = "tower_dungeon_ticket_refill_count";
    public readonly string ENTER_COUNT_SAVENAME = "tower_dungeon_enter_count";
    public readonly string CLEAR_COUNT_SAVENAME = "tower_dungeon_clear_count";
    public readonly string CLEAR_REWARD_GET_COUNT_SAVENAME = "tower_dungeon_clear_reward_get_count";
    public readonly string REPEAT_REWARD_GET_COUNT_SAVENAME = "tower_dungeon_repeat_reward_get_count";

    //UI
    public GameObject towerDungeonUi;
    public GameObject winClear;
    public Text txtClearFloor;
    public Text txtResult;
    public GameObject btnNextFloor;
    public Text txtTicketCountMain;
    public Text txtTicketCountDungeon;
    public Image imgReadySign;
    public Image imgTimerGauge;

    //AudioClip
    public AudioClip audioClipBgm;

    //Value
    public bool isRewarded;
    public int killCount;
    public int ticketRefillCount;
    public int _towerDungeonTicketCount;
    public int towerDungeonTicketCount
    {
        get { return _towerDungeonTicketCount; }
        // The count is clamped to 0–999, and every change updates both ticket labels and the
        // dungeon list's opened mark, so gm.dungeon_mgr and both texts must exist before the first
        // assignment in Awake.
        set { _towerDungeonTicketCount = Mathf.Clamp(value, 0, 999); PlayerPrefs.SetInt(TOWER_DUNGEON_TICKET_COUNT_SAVENAME, value); RefreshTicketCount(); gm.dungeon_mgr.RefreshOpenedDungeonMark(); }
    }
    public int grade;
    public int _highestFloor;
    public int highestFloor
    {
        get { return _highestFloor; }
        // Kept within 0 to MAX_FLOOR.
        set { _highestFloor = Mathf.Clamp(value, 0, MAX_FLOOR); }
    }
    public int _curFloor;
    public int curFloor
    {
        get { return _curFloor; }
        // Only cleared floors and the next one can be chosen: with highestFloor 7 the range is 1
        // to 8. highestFloor must be set first, since the clamp reads it.
        set { _curFloor = Mathf.Clamp(value, 1, highestFloor + 1); }
    }
    public int targetStageForHp;
    public float timeCur;

    //Monster
    public mob_list[] towerDungeonMonsters;

    //Coroutine
    IEnumerator CorTimerCur;

    private void Awake()
    {
        instance = this;

        towerDungeonTicketCount = gm.Load_Int_v3(
            TOWER_DUNGEON_TICKET_COUNT_SAVENAME, MAX_REFILL_COUNT); //MAX
        grade = gm.Load_Int_v3(CURRENT_GRADE_SAVENAME, 1);
        highestFloor = gm.Load_Int_v3(
            HIGHEST_FLOOR_SAVENAME, 0);
        ticketRefillCount = gm.Load_Int_v3(
            TOWER_DUNGEON_TICKET_REFILL_COUNT_SAVENAME, 0);
        gm.Load_Int_v3(ENTER_COUNT_SAVENAME, 0);
        gm.Load_Int_v3(CLEAR_COUNT_SAVENAME, 0);
        gm.Load_Int_v3(CLEAR_REWARD_GET_COUNT_SAVENAME, 0);
        gm.Load_Int_v3(REPEAT_REWARD_GET_COUNT_SAVENAME, 0);

        // Must run after highestFloor is loaded so the next uncleared floor is selected.
        CountDefaultTargetFloor();
        RefreshTicketCount();
    }

    public void EnterDungeon()
    {
        // Ignored while the tower UI is moving.
        if (TowerUISystem.instance.isMoving == false)
        {
            if (towerDungeonTicketCount > 0)
            {
                // Goes through the property, so the new count is saved and the labels refresh at
                // once.
                towerDungeonTicketCount--;
                gm.player.ps = player_state.stop;
                // Saves this mode's game-type number before leaving through gm.GoToMain.
                PlayerPrefs.SetInt(gm.gt_savename, DUNGEON_NUMBER);

                // Per-run state is reset so the new run can be rewarded again.
                killCount = 0;
                isRewarded = false;
                winClear.SetActive(false);

                var count = PlayerPrefs.GetInt(ENTER_COUNT_SAVENAME) + 1;
                PlayerPrefs.SetInt(ENTER_COUNT_SAVENAME, count);
                gm.GoToMain();
            }
            else
            {
                // With no tickets, a purchase is offered only while refills remain, passing
                // RefillTicket as the dialog's callback.
                if(ticketRefillCount < MAX_REFILL_COUNT)
                {
                    gm.mm.Open_Buy_Message(buy_message_type.buy,
                        "TowerDungeonTicket",
                        gm.LanguageChanger_v2(gm.ep.ld_dungeon_category, 7)
                            + " "
                            + gm.LanguageChanger_v2(gm.ep.ld_global_info, 166),
                        "ruby",
                        REFILL_COST,
                        RefillTicket);
                }
                else
                {
                    Manager.Messaging(gm.lm.canNotEnterAnymore);
                }
            }
        }
    }

    public void RefillTicket()
    {
        // Limits are checked again because this runs later from the buy dialog; the dialog closes
        // in every case, including when nothing was bought.
        if (ticketRefillCount < MAX_REFILL_COUNT)
        {
            if (gm.ruby >= REFILL_COST)
            {
                gm.ruby -= REFILL_COST;
                towerDungeonTicketCount++;
                ticketRefillCount++;
                // Refill usage is saved here; the ticket count saves itself through its property.
                PlayerPrefs.SetInt(TOWER_DUNGEON_TICKET_REFILL_COUNT_SAVENAME, ticketRefillCount);
                gm.Play_SoundEff("Cash");
            }
            else
            {
                Manager.Messaging(gm.lm.not_enough_ruby);
            }
        }
        gm.Close_Buy_Message();
    }

    public void EnterNextDungeon()
    {
        // Clamped by curFloor, so this goes at most one past highestFloor.
        curFloor += 1;
        EnterDungeon();
    }

    public void CheckDungeonClear()
    {
        // The 5 in the label matches CLEAR_KILL_STANDARD.
        gm.sm.txt_killcount.text = killCount + " / 5";

        // Counts a clear only while time remains and before any reward, so extra kills after a
        // clear or a timeout do nothing.
        if (timeCur > 0)
        {
            if (!isRewarded && killCount >= CLEAR_KILL_STANDARD)
            {
                // Ends the run first, which stops the timer and shows the result window.
                DungeonOver(true);

                // First clear of a floor: the reward comes from the reward table row at curFloor,
                // whose kind must name a Resourse_Type member and whose amount must parse as an
                // int, or these calls throw.
                if (curFloor > highestFloor)
                {
                    Manager.Get_Item(
                        (Resourse_Type)System.Enum.Parse(
                            typeof(Resourse_Type), gm.ep.data_TowerDungeonReward[curFloor].rewardKind),
                        0, int.Parse(gm.ep.data_TowerDungeonReward[curFloor].rewardAmount));

                    // Clearing floor 100 instead resets highestFloor to 0 and raises grade, so the
                    // next climb starts at floor 1 of the new grade.
                    if (curFloor < MAX_FLOOR)
                    {
                        highestFloor = curFloor;
                    }
                    else
                    {
                        highestFloor = 0;
                        grade += 1;
                        PlayerPrefs.SetInt(CURRENT_GRADE_SAVENAME, grade);
                    }

                    PlayerPrefs.SetInt(HIGHEST_FLOOR_SAVENAME, highestFloor);

                    var count = PlayerPrefs.GetInt(CLEAR_REWARD_GET_COUNT_SAVENAME) + 1;
                    PlayerPrefs.SetInt(CLEAR_REWARD_GET_COUNT_SAVENAME, count);
                }
                else
                {
                    // Replaying an already cleared floor gives the fixed exp amount from
                    // CountRepeatReward.
                    Manager.Get_Item(Resourse_Type.exp, 0, CountRepeatReward());

                    var count = PlayerPrefs.GetInt(REPEAT_REWARD_GET_COUNT_SAVENAME) + 1;
                    PlayerPrefs.SetInt(REPEAT_REWARD_GET_COUNT_SAVENAME, count);
                }

                gm.qc.Add_Dungeon_Count();
                gm.info.totalDungeonClear += 1;

                var tempCount = PlayerPrefs.GetInt(CLEAR_COUNT_SAVENAME) + 1;
                PlayerPrefs.SetInt(CLEAR_COUNT_SAVENAME, tempCount);

                WorldEffect.instace.ActiveUiEffect(EWorldEffectType.fireWork, new Vector3(0, 0), 1f);

                // Set last so this block runs once per run.
                isRewarded = true;
            }
        }
    }

    public void CountDefaultTargetFloor()
    {
        // Example: with highestFloor 12 this selects floor 13.
        curFloor = highestFloor + 1;
    }

    public void DungeonSetting()
    {
        gm.sm.txt_stage.text =
            gm.LanguageChanger_v2(gm.ep.ld_dungeon_category, 7) +
                string.Format("{0}-{1}",grade, curFloor);
        gm.sm.txt_killcount.text = "0 / 5";
        gm.sm.RefreshTowerDungeonMonster();
        // The player stays invincible until CorReadyAndStart ends the ready sign.
        Player.instace.mob.god = true;
        imgTimerGauge.fillAmount = 1f;
    }

    public void ReadyAndStart()
    {
        if(gm.sm.gt == SpawnManager.game_type.tower)
        {
            StartCoroutine(CorReadyAndStart());
        }
    }

    IEnumerator CorReadyAndStart()
    {
        imgReadySign.gameObject.SetActive(true);
        imgReadySign.transform.localPosition = new Vector3(0, 0);
        imgReadySign.transform.DOShakePosition(5f, 5f, 50, 90f, false, false);
        // A realtime wait ignores Time.timeScale; the 5-second shake is cut short when the sign is
        // hidden after 2.5 seconds.
        yield return new WaitForSecondsRealtime(2.5f);
        imgReadySign.gameObject.SetActive(false);
        Player.instace.mob.god = false;
        Player.instace.ps = player_state.battle;
        StartTimer();
    }

    void RefreshTicketCount()
    {
        txtTicketCountMain.text = $"{towerDungeonTicketCount} / {TICKET_MAX}";
        txtTicketCountDungeon.text = $"{towerDungeonTicketCount} / {TICKET_MAX}";
    }

    public void SelectNextFloor()
    {
        curFloor += 1;
    }

    public void SelectPrevFloor()
    {
        curFloor -= 1;
    }

    public Keiwando.BigInteger.BigInteger CurMonsterHp()
    {
        // Example: grade 1, floor 3 reads stage 60; grade 2, floor 3 reads stage 1660.
        targetStageForHp = (curFloor * STAGE_PER_FLOOR) + (TARGET_STAGE_INCREASE_AMOUNT * (grade - 1));
        var partialValue = new Keiwando.BigInteger.BigInteger(gm.ep.list_zip_data_monster[targetStageForHp].hp_boss);

        if(grade == 1)
        {
            return partialValue;
        }
        else if(grade > 1)
        {
            // Grade i adds a factor of 3×2^(i−2): grade 2 multiplies by 3, grade 3 by 3×6 = 18,
            // grade 4 by 18×12 = 216. A grade below 1 returns the base value.
            for (int i = 2; i <= grade; i++)
            {
                var multAmount = MULT_AMOUNT_PER_GRADE;
                for (int j = 2; j < i; j++)
                {
                    multAmount *= 2;
                }

                partialValue *= multAmount;
            }

            return partialValue;
        }
        else
        {
            return partialValue;
        }
    }

    private void DungeonOver(bool isClear)
    {
        if (gm.sm.gt == SpawnManager.game_type.tower)
        {
            // Stops the running timer, whether the run ended by a clear or a timeout.
            StopCoroutine(CorTimerCur);
            gm.player.ps = player_state.stop;
            // Both player mob references are made invincible while the result window is shown.
            gm.player.mob.god = true;
            gm.player.wait_mob.god = true;

            gm.sm.mob.obj_monster_info.SetActive(false);
            gm.dungeon_mgr.CloseExitWindow();

            gm.dungeon_over = true;
            winClear.SetActive(true);

            txtClearFloor.text = string.Format("{0} - {1}", grade, curFloor);

            if (isClear)
            {
                txtResult.text = "Clear!!";
                btnNextFloor.SetActive(true);
            }
            else
            {
                txtResult.text = "Failed..";
                btnNextFloor.SetActive(false);
            }

            // With dungeon looping on, the same floor is entered again while tickets remain, since
            // curFloor is unchanged; otherwise the game returns to main only when auto exit is
            // set.
            if (gm.dungeon_mgr.dungeon_loop)
            {
                if (towerDungeonTicketCount > 0)
                {
                    gm.dungeon_mgr.Wait_And_Enter(() => { EnterDungeon(); Manager.CloseGetItem(); });
                }
                else
                {
                    if (gm.dungeon_mgr.auto_exit)
                    {
                        gm.dungeon_mgr.Wait_And_GotoMain(Manager.CloseGetItem);
                    }
                }
            }
        }
    }

    public int CountRepeatReward()
    {
        return REPEAT_REWARD;
    }

    IEnumerator CorTimer()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(0.1f);
            timeCur -= 0.1f;
            // The gauge drains linearly: 15 seconds left shows half.
            imgTimerGauge.fillAmount = timeCur / TIME_ORIGIN;

            // Setting isRewarded after DungeonOver also blocks any clear reward once time is up.
            if (timeCur <= 0)
            {
                DungeonOver(false);
                isRewarded = true;
            }
        }
    }

    public void StartTimer()
    {
        timeCur = TIME_ORIGIN;
        // The enumerator is kept so DungeonOver and StopTimer can stop this exact coroutine.
        CorTimerCur = CorTimer();
        StartCoroutine(CorTimerCur); 
    }

    public void StopTimer()
    {
        // Does nothing when no timer was ever started.
        if (CorTimerCur != null)
        {
            StopCoroutine(CorTimerCur);
        }
    }
}
