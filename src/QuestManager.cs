/*
 * Runs one randomly chosen quest at a time out of six kinds. Its kind, grade and progress are kept
 * in PlayerPrefs so the quest survives restarts. Start calls Load_Quest, which either restores the
 * saved kind, goal and counter, or rolls a new quest through Set_Quest and then Quest_Select. Each
 * counter property clamps its value to the current goal. Only while its kind is active does it
 * save the value, call Refresh to redraw the text and gauge, and show the reward button once the
 * goal is met. Get_Reward pays out and rolls the next quest, and Quest_Change rerolls the quest
 * for rubies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class QuestManager : MonoBehaviour
{
    /// <summary>
    /// Active quest kind. Load_Quest, Set_Quest and Quest_Change overwrite it, and the counter
    /// setters save and redraw only for the kind stored here.
    /// </summary>
    [SerializeField] private quest_kind qk;

    public GameObject obj_reward;
    public GameObject obj_reward_window;

    public Text txt_percent; // 현재 수치/목표 수치
    public Text txt_quest_goal; // 퀘스트 목표
    public Text txt_reward; // 퀘스트 보상
    public Image img_gauge; // 퀘스트 진행도
    public Image img_reward_type; // 퀘스트 보상 타입

    /// <summary>
    /// Goal tables indexed by quest_grade, which is rolled in 0..3, so each array needs at least
    /// four entries; rebirth always reads index 2.
    /// </summary>
    public int[] data_tap_count; // 클릭 횟수
    public int[] data_monster_hunt; // 몬스터 사냥
    public int[] data_boss_hunt; // 보스 사냥
    public int[] data_play_time; // 플레이 시간
    public int[] data_get_mail; // 우편 받기
    public int[] data_rebirth; // 환생

    /// <summary>
    /// PlayerPrefs key names for each kind's saved counter; each key is written only by its own
    /// property setter while that kind is active.
    /// </summary>
    public string tap_count_save;
    public string mob_hunt_save;
    public string boss_hunt_save;
    public string play_time_save;
    public string get_mail_save;
    public string rebirth_save;

    private GameManager gm;

    /// <summary>
    /// Difficulty index 0..3 into the data_* goal arrays and, for research-point rewards, into
    /// reward_grade.
    /// </summary>
    private int quest_grade; // 난이도
    /// <summary>
    /// Target of the active quest, in seconds for play time. Every counter setter clamps to it, so
    /// Quest_Select must set it before a saved counter is restored.
    /// </summary>
    private int quest_goal; // 도전과제 목표
    /// <summary>
    /// Saved number of the quest kind, 1 for tap count up to 6 for rebirth, matching the enum order
    /// after none.
    /// </summary>
    private int quest_kind_num;

    private int _tap_count;
    private int _mob_count;
    private int _boss_count;
    private float _time_count;
    private int _mail_count;
    private int _rebirth_count;

    // 퀘스트 보상.
    private BigInteger reward;
    private int reward_ruby;
    private int reward_type; // 0: 연구 포인트, 1: 루비
    private int ran_chance; // 퀘스트 보상 - 루비 확률
    private float quest_percent; // 진행도 계산

    private quest_kind last_quest; // 퀘스트 변경
    /// <summary>
    /// Ruby price of Quest_Change.
    /// </summary>
    private int cost = 20;

    enum quest_kind
    {
        none,tap_count,monster_hunt,boss_hunt,play_time,get_mail,rebirth
    }

    private void Awake()
    {
        gm = GameManager.instance;
    }
    private void Start()
    {
        Load_Quest();
    }
    /// <summary>
    /// Clamping to [0, quest_goal] keeps the gauge ratio in Refresh between 0 and 1; e.g. with goal
    /// 500, setting 620 stores 500. The other five counters below follow the same pattern with
    /// their own save key and kind.
    /// </summary>
    public int tap_count { get { return _tap_count; } 
        set { _tap_count = Mathf.Clamp(value, 0, quest_goal); 
            if (qk == quest_kind.tap_count)
            {
                PlayerPrefs.SetInt(tap_count_save, tap_count);
                Refresh();
                // Reaching the goal only reveals the reward button; the quest stays until
                // Get_Reward runs. This also fires on load when the restored counter is already at
                // the goal, so an unclaimed reward shows again.
                if (tap_count >= quest_goal)
                {
                    obj_reward.SetActive(true);
                }
            }        
        } }
    public int mob_count { get { return _mob_count; }
        set { _mob_count = Mathf.Clamp(value, 0, quest_goal);
            if (qk == quest_kind.monster_hunt)
            {
                PlayerPrefs.SetInt(mob_hunt_save, mob_count);
                Refresh();
                if (mob_count >= quest_goal)
                {
                    obj_reward.SetActive(true);
                }
            }   
        } }
    public int boss_count { get { return _boss_count; }
        set { _boss_count = Mathf.Clamp(value, 0, quest_goal);
            if (qk == quest_kind.boss_hunt)
            {
                PlayerPrefs.SetInt(boss_hunt_save, boss_count);
                Refresh();
                if (boss_count >= quest_goal)
                {
                    obj_reward.SetActive(true);
                }
            }
        } }
    /// <summary>
    /// Held as float seconds and saved with SetFloat, unlike the other counters; Cor_Play_Timer
    /// advances it.
    /// </summary>
    public float time_count { get { return _time_count; }
        set { _time_count = Mathf.Clamp(value, 0f, quest_goal);
            if (qk == quest_kind.play_time)
            {
                PlayerPrefs.SetFloat(play_time_save, time_count);
                Refresh();
                if (time_count >= quest_goal)
                {
                    obj_reward.SetActive(true);
                }
            }
        } }
    public int mail_count { get { return _mail_count; }
        set { _mail_count = Mathf.Clamp(value, 0, quest_goal);
            if (qk == quest_kind.get_mail)
            {
                PlayerPrefs.SetInt(get_mail_save, mail_count);
                Refresh();
                if (mail_count >= quest_goal)
                {
                    obj_reward.SetActive(true);
                }
            }       
        } }
    public int rebirth_count { get { return _rebirth_count; }
        set { _rebirth_count = Mathf.Clamp(value, 0, quest_goal);
            if (qk == quest_kind.rebirth)
            {
                PlayerPrefs.SetInt(rebirth_save, rebirth_count);
                Refresh();
                if (rebirth_count >= quest_goal)
                {
                    obj_reward.SetActive(true);
                }
            }
        } }

    /// <summary>
    /// Missing keys leave quest_grade and reward_type at 0. The saved grade is read before
    /// Quest_Select so the goal is looked up at the saved difficulty.
    /// </summary>
    private void Load_Quest()
    {
        if (PlayerPrefs.HasKey("quest_grade"))
        {
            quest_grade = PlayerPrefs.GetInt("quest_grade");
        }
        if (PlayerPrefs.HasKey("quest_reward_type"))
        {
            reward_type = PlayerPrefs.GetInt("quest_reward_type");
        }
        if (PlayerPrefs.HasKey("quest_kind_num")) // 2. 저장된 퀘스트 종류가 있다면 해당 도전과제로 돌입.
        {
            quest_kind_num = PlayerPrefs.GetInt("quest_kind_num");
            // A stored number outside 1..6 leaves qk as it was.
            switch (quest_kind_num)
            {
                case 1: qk = quest_kind.tap_count; break;
                case 2: qk = quest_kind.monster_hunt; break;
                case 3: qk = quest_kind.boss_hunt; break;
                case 4: qk = quest_kind.play_time; break;
                case 5: qk = quest_kind.get_mail; break;
                case 6: qk = quest_kind.rebirth; break;
            }
            // Must run before the counter is restored. It sets quest_goal, and the setters clamp
            // to it, so restoring first would clamp the saved count against the old goal (0 on a
            // fresh start) and lose it.
            Quest_Select();
            switch (quest_kind_num)
            {
                case 1: tap_count = PlayerPrefs.GetInt(tap_count_save); break;
                case 2: mob_count = PlayerPrefs.GetInt(mob_hunt_save); break;
                case 3: boss_count = PlayerPrefs.GetInt(boss_hunt_save); break;
                case 4: time_count = PlayerPrefs.GetFloat(play_time_save); break;
                case 5: mail_count = PlayerPrefs.GetInt(get_mail_save); break;
                case 6: rebirth_count = PlayerPrefs.GetInt(rebirth_save); break;
            }
        }
        else // 1. 처음 할당을 맞았다면, 퀘스트를 선정하고 진행도를 0으로 만들기. 보상은 보류
        {
            Set_Quest();
            Quest_Select();
        }
    }
    /// <summary>
    /// Runs while qk still holds the previous kind. Of the resets below, only that kind's setter
    /// writes 0 to its save key and refreshes; the other counters are just zeroed in memory.
    /// </summary>
    private void Set_Quest() // 1. 퀘스트 종류 선정
    {
        // 리셋
        tap_count = 0;
        mob_count = 0;
        boss_count = 0;
        time_count = 0f;
        mail_count = 0;
        rebirth_count = 0;

        // Integer Random.Range excludes the maximum, so the grade is 0, 1, 2 or 3.
        quest_grade = Random.Range(0, 4); // 퀘스트 난이도
        PlayerPrefs.SetInt("quest_grade", quest_grade);

        // GetValues returns 7 members, so the roll is 1..6 and never none.
        qk = (quest_kind)Random.Range(1, System.Enum.GetValues(typeof(quest_kind)).Length); // 랜덤 돌리기

        // Rebirth is pinned to grade 2 whatever was rolled, overwriting the grade just saved.
        if (qk == quest_kind.rebirth) // 환생 퀘스트는 최대 3단계임. 최저 레벨30 / 최고레벨800의 목표 레벨 800인것
        {
            quest_grade = 2;
            PlayerPrefs.SetInt("quest_grade", quest_grade);
        }
    }

    private void Quest_Select() // 2. 해당 퀘스트 종류 및 난이도에 따른 데이터 생성
    {
        // Each branch reads the goal for the current grade, writes the localized goal text and
        // saves the kind number so Load_Quest can rebuild the same quest.
        switch (qk)
        {
            case quest_kind.tap_count:
                quest_goal = data_tap_count[quest_grade];
                txt_quest_goal.text = string.Format(gm.lm.tap + " x{0}", quest_goal);
                PlayerPrefs.SetInt("quest_kind_num", 1);
                break;
                
            case quest_kind.monster_hunt:
                quest_goal = data_monster_hunt[quest_grade];
                txt_quest_goal.text = string.Format(gm.lm.mob_kill + " x{0}", quest_goal);
                PlayerPrefs.SetInt("quest_kind_num", 2);
                break;

            case quest_kind.boss_hunt:
                quest_goal = data_boss_hunt[quest_grade];
                txt_quest_goal.text = string.Format(gm.lm.boss_kill + " x{0}", quest_goal);
                PlayerPrefs.SetInt("quest_kind_num", 3);
                break;

            case quest_kind.play_time:
                quest_goal = data_play_time[quest_grade]; // 퀘스트 '최대치'를 초로 변경해서 퀘스트 구성, 실질적 플레이 타임 증가 값은 time_count
                // The goal is in seconds and shown as whole minutes; e.g. 1800 gives "00:30:00"
                // after the label.
                txt_quest_goal.text = string.Format(gm.lm.play_time + " " + "00:{0:00}:00", quest_goal / 60);
                PlayerPrefs.SetInt("quest_kind_num", 4);
                // Stops a timer left from an earlier play-time quest, so two coroutines never each
                // add a second per tick.
                if (Cor_Current_Play_Timer != null) StopCoroutine(Cor_Current_Play_Timer);
                Cor_Current_Play_Timer = Cor_Play_Timer();
                StartCoroutine(Cor_Current_Play_Timer);
                break;

            case quest_kind.get_mail:
                quest_goal = data_get_mail[quest_grade];
                txt_quest_goal.text = string.Format(gm.lm.got_mail + " x{0}", quest_goal);
                PlayerPrefs.SetInt("quest_kind_num", 5);
                break;

            case quest_kind.rebirth:
                quest_goal = data_rebirth[quest_grade];
                txt_quest_goal.text = string.Format(gm.lm.rebirth + " x{0}", quest_goal);
                PlayerPrefs.SetInt("quest_kind_num", 6);
                break;
        }
        Refresh();
    }

    private System.Collections.IEnumerator Cor_Current_Play_Timer;
    /// <summary>
    /// Waits one second scaled by gm.time_mult, then adds one to time_count through the setter,
    /// which saves it and may show the reward. It then starts a fresh copy of itself until the goal
    /// is reached, storing it so Quest_Select can stop the chain.
    /// </summary>
    private IEnumerator Cor_Play_Timer()
    {
        yield return new WaitForSeconds(1f * gm.time_mult);
        time_count += 1;
        if (time_count < quest_goal)
        {
            Cor_Current_Play_Timer = Cor_Play_Timer();
            StartCoroutine(Cor_Current_Play_Timer);
        }
    }

    /// <summary>
    /// Rolls the reward type and amount at claim time, overwriting any saved reward_type, and sets
    /// the icon and reward text for the result window.
    /// </summary>
    private void Count_Reward() // 보상 관련 코드
    {
        reward = new BigInteger("0");
        reward_ruby = 0;

        // Range(0, 10) gives ten equally likely values 0..9, and only 0 picks rubies.
        ran_chance = Random.Range(0, 10);
        if (ran_chance == 0) // 10% 확률로 루비 보상
        {
            reward_type = 1;
            PlayerPrefs.SetInt("quest_reward_type", reward_type);
            img_reward_type.sprite = Resources.Load<Sprite>("Icon/ruby");
        }
        else // 90% 확률로 연구 포인트 보상
        {
            reward_type = 0;
            PlayerPrefs.SetInt("quest_reward_type", reward_type);
        }

        switch (reward_type) // 보상 타입
        {
            case 0:
                img_reward_type.sprite = Resources.Load<Sprite>("Icon/rp");

                BigInteger amount = new BigInteger("0");

                // 연구 포인트
                reward = new BigInteger(gm.ep.data_quest_reward[gm.sm.highest_lv].reward_grade[quest_grade]);

                // 스킨 연구
                if (gm.skin_costume.skin_stat_repeat > 0)
                {
                    // The bonus is read from gm.nc.percent_answer right after each call, so each
                    // read must follow its own call, before the next one.
                    gm.nc.Percent_Counter(reward, gm.skin_costume.skin_stat_amount, gm.skin_costume.skin_stat_repeat);
                    amount += gm.nc.percent_answer;
                }
                // 연구 박스 '연구 포인트 배율'
                if (gm.st_rp_mult.lv > 0)
                {
                    gm.nc.Percent_Counter(reward, gm.st_rp_mult.base_amount, gm.st_rp_mult.repeat_time);
                    amount += gm.nc.percent_answer;
                }
                // 힘 지식 스탯
                if (gm.jobkind_str.item[4].lv > 0)
                {
                    gm.nc.Percent_Counter(reward, 10, gm.ep.data_job[gm.jobkind_str.item[4].lv].job_str_4 / 10);
                    amount += gm.nc.percent_answer;
                }
                // 민첩 지식 스탯
                if (gm.jobkind_dex.item[4].lv > 0)
                {
                    gm.nc.Percent_Counter(reward, 10, gm.ep.data_job[gm.jobkind_dex.item[4].lv].job_dex_4 / 10);
                    amount += gm.nc.percent_answer;
                }
                // 지력 지식 스탯
                if (gm.jobkind_wis.item[4].lv > 0)
                {
                    gm.nc.Percent_Counter(reward, 10, gm.ep.data_job[gm.jobkind_wis.item[4].lv].job_wis_4 / 10);
                    amount += gm.nc.percent_answer;
                }
                // 뱃지 4번
                if (gm.bhm.store.badge[4].badge_lv > 0)
                {
                    gm.nc.Percent_Counter(reward, 10, gm.ep.data_bounty[gm.bhm.store.badge[4].badge_lv].bounty_badge_stat_4 / 10);
                    amount += gm.nc.percent_answer;
                }

                reward += amount;

                gm.nc.Changer(null, reward, txt_reward);

                break;
            case 1:
                img_reward_type.sprite = Resources.Load<Sprite>("Icon/ruby");
                // Five rubies per grade step: grade 0 gives 5, grade 3 gives 20.
                reward_ruby = 5 * (quest_grade + 1);
                txt_reward.text = string.Format("{0}", reward_ruby);
                break;
        }
    }

    /// <summary>
    /// Writes current/goal text and sets the gauge fill to their ratio, for the active kind only.
    /// </summary>
    private void Refresh() // 새로고침
    {
        switch (qk)
        {
            case quest_kind.tap_count:
                txt_percent.text = string.Format("{0} / {1}", tap_count, quest_goal);
                quest_percent = (float)tap_count / quest_goal;
                break;
            case quest_kind.monster_hunt:
                txt_percent.text = string.Format("{0} / {1}", mob_count, quest_goal);
                quest_percent = (float)mob_count / quest_goal;
                break;
            case quest_kind.boss_hunt:
                txt_percent.text = string.Format("{0} / {1}", boss_count, quest_goal);
                quest_percent = (float)boss_count / quest_goal;
                break;
            case quest_kind.play_time:
                // Shows elapsed minutes and seconds against the goal in minutes; e.g. 75 s of 1800
                // gives "1:15/ 30:00" and a fill of about 0.042.
                txt_percent.text = string.Format("{0:0}:{1:00}/ {2}:00", (int)time_count / 60, time_count % 60, quest_goal / 60);
                quest_percent = time_count / (float)quest_goal;
                break;
            case quest_kind.get_mail:
                txt_percent.text = string.Format("{0} / {1}", mail_count, quest_goal);
                quest_percent = (float)mail_count / quest_goal;
                break;
            case quest_kind.rebirth:
                txt_percent.text = string.Format("{0} / {1}", rebirth_count, quest_goal);
                quest_percent = (float)rebirth_count / quest_goal;
                break;
        }
        img_gauge.fillAmount = quest_percent;
    }

    /// <summary>
    /// Count_Reward has to run first, since it sets reward_type and the amount paid here.
    /// Afterwards the clear total is shown and saved, the reward button hidden, the result window
    /// opened and a new quest rolled.
    /// </summary>
    public void Get_Reward() // 보상을 받고 퀘스트를 갈아주는 코드
    {
        Count_Reward();
        switch (reward_type)
        {
            case 0:
                gm.rm.rp += reward;
                break;
            case 1:
                gm.ruby += reward_ruby;
                break;
        }
        gm.info.total_quest_clear++;
        gm.daily_quest.count[3]++;
        gm.info.info_total_quest_clear.text = string.Format("{0}", gm.info.total_quest_clear);
        PlayerPrefs.SetInt("total_quest_clear", gm.info.total_quest_clear);
        obj_reward.SetActive(false);
        obj_reward_window.SetActive(true);
        Set_Quest();
        Quest_Select();
    }

    /// <summary>
    /// Spends cost rubies to replace the quest, with the same resets and rolls as Set_Quest plus a
    /// reroll that forbids the current kind. Without enough rubies only a message is shown.
    /// </summary>
    public void Quest_Change() // 루비를 통한 퀘스트 변경
    {
        if (gm.ruby >= cost)
        {
            // Kept so the loop below can reject the same kind.
            last_quest = qk;
            gm.ruby -= cost;
            // 리셋
            tap_count = 0;
            mob_count = 0;
            boss_count = 0;
            time_count = 0f;
            mail_count = 0;
            rebirth_count = 0;

            quest_grade = Random.Range(0, 4); // 퀘스트 난이도
            PlayerPrefs.SetInt("quest_grade", quest_grade);

            qk = (quest_kind)Random.Range(1, System.Enum.GetValues(typeof(quest_kind)).Length); // 랜덤 돌리기

            // Five of the six kinds are allowed, so each roll ends the loop with chance 5/6.
            while (qk == last_quest) // 전에 나왔던 퀘스트와 같으면 다시 돌리기. 퀘스트가 동일하면 바꾸는 의미가 없음
            {
                qk = (quest_kind)Random.Range(1, System.Enum.GetValues(typeof(quest_kind)).Length); // 랜덤 돌리기
            }

            if (qk == quest_kind.rebirth) // 환생 퀘스트는 최대 3단계임. 최저 레벨30 / 최고레벨800의 목표 레벨 800인것
            {
                quest_grade = 2;
                PlayerPrefs.SetInt("quest_grade", quest_grade);
            }

            Quest_Select();
        }
        else
        {
            gm.mm.Pop_Message(gm.lm.not_enough_ruby);
        }
    }
}
